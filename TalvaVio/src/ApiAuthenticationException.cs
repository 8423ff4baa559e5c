using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// Dieser Antwort deutet darauf hin, dass der Benutzer sich nicht fehlerfrei am Server authentifizieren konnte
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
