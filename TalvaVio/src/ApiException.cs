using System;
using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// An exception received from the backend along with the status code and the error message.
    /// </summary>
    public abstract class ApiException : Exception
    {
        /// <summary>
        /// The status code of the HTTP response.
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// The error code returned by the backend.
        /// </summary>
        public string ErrorCode { get; }

        /// <summary>
        /// A detailed description of the error.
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
