using Newtonsoft.Json;

namespace Fenvato.BackendService.Models.Response
{
    /// <summary>
    /// The OAuth token the token endpoint returns.
    /// </summary>
    public class TokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
