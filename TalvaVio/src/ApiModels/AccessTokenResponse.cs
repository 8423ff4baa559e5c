using Newtonsoft.Json;

namespace TalvaVio.ApiModels
{
    /// <summary>
    /// The OAuth2 client-credentials reply of the token endpoint.
    /// </summary>
    public class AccessTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresInSeconds { get; set; }
    }
}
