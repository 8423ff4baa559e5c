/*
 * Marks API errors as severe; ApiUnauthorizedException derives from it, so catching this type also
 * catches unauthorized responses.
 */
using System.Net;

namespace TalvaVio
{
    /// <summary>
    /// A severe exception thrown by the API
    /// </summary>
    public class SevereApiException : ApiException
    {
        public SevereApiException(HttpStatusCode statusCode, string message, System.Exception innerException) 
            : base(statusCode, message, innerException)
        {
        }

        public SevereApiException(HttpStatusCode statusCode, string message)
            : base(statusCode, message)
        {
        }
    }
}
