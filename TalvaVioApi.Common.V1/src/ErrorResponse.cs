/*
 * Error payloads: a code with optional details, and a list of such errors.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    public class ErrorListResponse
    {
        /// <summary>
        /// Initialized so the empty and single-error constructors have a list ready.
        /// </summary>
        public List<ErrorResponse> Errors { get; set; } = new List<ErrorResponse>();

        public ErrorListResponse()
        { }

        public ErrorListResponse(ErrorResponse error)
        {
            Errors.Add(error);
        }

        public ErrorListResponse(List<ErrorResponse> errors)
        {
            // Uses the caller's list in place of the initialized one; passing null leaves Errors
            // null.
            Errors = errors;
        }
    }

    public class ErrorResponse
    {
        public string ErrorCode { get; set; }
        public string Details { get; set; }

        public ErrorResponse()
        { }

        public ErrorResponse(string errorCode, string details = null)
        {
            ErrorCode = errorCode;
            Details = details;
        }
    }
}
