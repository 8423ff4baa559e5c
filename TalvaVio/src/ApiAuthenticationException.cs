using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// This response indicates that the user could not authenticate with the server without errors
    /// </summary>
    public class ApiAuthenticationException : ApiException
    {
        /// <summary>
        /// Carries BadRequest as its status and derives from ApiException, not from
        /// SevereApiException.
        /// </summary>
        public ApiAuthenticationException(string errorCode, string details)
            : base(HttpStatusCode.BadRequest, errorCode, details)
        {

        }
    }
}
