using System;
using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// Eine Ausnahme, die vom Backend neben dem Statuscode und der Fehlermeldung empfangen wird.
    /// </summary>
    public abstract class ApiException : Exception
    {
        /// <summary>
        /// Der Statuscode der HTTP-Antwort.
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Der Fehlercode, der vom Backend zurückgegeben wird.
        /// </summary>
        public string ErrorCode { get; }

        /// <summary>
        /// Eine detaillierte Beschreibung des Fehlers.
        /// </summary>
        public string Details { get; }

        /// <summary>
        /// No message is passed to the base, so Message is the default text. Callers read ErrorCode
        /// and Details instead.
        /// </summary>
        public ApiException(HttpStatusCode statusCode, string errorCode, string details)
        {
            this.ErrorCode = errorCode;
            this.Details = details;
            this.StatusCode = statusCode;
        }

        /// <summary>
        /// With this and the next constructor, ErrorCode and Details stay null.
        /// </summary>
        public ApiException(HttpStatusCode statusCode, string message, Exception innerException)
            : base(message, innerException)
        {
            this.StatusCode = statusCode;
        }

        public ApiException(HttpStatusCode statusCode, string message)
            : base(message)
        {
            this.StatusCode = statusCode;
        }
    }
}
