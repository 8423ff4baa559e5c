/*
 * Parses the token endpoint's error reply: TryParse turns its JSON into this object, or gives null
 * when the JSON is malformed, and TryGetErrorCode then takes the code that follows the login
 * prefix in the description.
 */
using Newtonsoft.Json;
using TalvaVioApi.Common.V1;

namespace TalvaVio.ApiModels
{
    /// <summary>
    /// The OAuth2 error reply of the token endpoint; the error code follows
    /// ApiErrorCodes.LoginErrorCodePrefix in the description.
    /// </summary>
    public class AuthenticationErrorResponse
    {
        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }

        public static AuthenticationErrorResponse TryParse(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<AuthenticationErrorResponse>(json);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public string TryGetErrorCode()
        {
            // A null description gives -1 and so a null code; otherwise the text after the first
            // prefix is taken and trimmed, so the prefix followed by " 42 " gives "42".
            int index = ErrorDescription?.IndexOf(ApiErrorCodes.LoginErrorCodePrefix) ?? -1;

            return index < 0 ? null : ErrorDescription.Substring(index + ApiErrorCodes.LoginErrorCodePrefix.Length).Trim();
        }
    }
}
