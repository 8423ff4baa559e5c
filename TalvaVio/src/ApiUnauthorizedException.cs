using System;
using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// Dieser Ausnahme deutet daraufhin, dass ein Zugriff auf eine Seite aufgrund einer nicht ausgefüllten Autorisierungstokens erfolgte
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
