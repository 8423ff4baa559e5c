using System;
using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// This exception indicates that a page could not be found on the server
    /// </summary>
    public class ApiNotFoundException : ApiException
    {
        /// <summary>
        /// The status is always NotFound; ErrorCode and Details stay null.
        /// </summary>
        public ApiNotFoundException(string message, Exception innerException = null)
            : base(HttpStatusCode.NotFound, message, innerException)
        {

        }
    }
}
