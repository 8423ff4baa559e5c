using System;
using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// This exception indicates that a page was accessed without a filled-in authorization token
    /// </summary>
    public class ApiUnauthorizedException : SevereApiException
    {
        /// <summary>
        /// Derives from SevereApiException, so a catch on that type also catches this one.
        /// </summary>
        public ApiUnauthorizedException(string message, Exception innerException = null) : base(HttpStatusCode.Unauthorized, message, innerException)
        {
        }
    }
}
