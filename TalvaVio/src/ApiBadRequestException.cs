using System;
using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// This exception indicates that the request sent is invalid
    /// </summary>
    public class ApiBadRequestException : ApiException
    {
        /// <summary>
        /// Sets only Message; ErrorCode and Details stay null.
        /// </summary>
        public ApiBadRequestException(string message, Exception innerException = null)
            : base(HttpStatusCode.BadRequest, message, innerException)
        {

        }

        /// <summary>
        /// Sets ErrorCode and Details; Message keeps the default exception text.
        /// </summary>
        public ApiBadRequestException(string errorCode, string details)
            : base(HttpStatusCode.BadRequest, errorCode, details)
        {

        }
    }
}
