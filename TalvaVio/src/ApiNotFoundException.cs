using System;
using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// Diese Ausnahme deutet darauf hin, wenn eine Seite auf dem Server nicht gefunden werden kann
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
