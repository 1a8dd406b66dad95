/*
 * Obtains a service token by posting the licence key as JSON to the endpoint's GetServiceToken
 * path and reading the reply as a JSON string.
 */
using System.Net;
using Newtonsoft.Json;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.TravelData.ShoppingBroker.Helpers.TokenJWT
{
    /// <summary>
    /// Request body, serialised by Json.NET as an object with a single Key property.
    /// </summary>
    public class RequestToken
    {
        public string Key { set; get; }
    }

    public static class TokenHelper
    {
        public static string GenerateToken(string endpoint)
        {
            var token = string.Empty;

            var key = AuthorizationHelper.Instance.GetLicenseKey();
            WebClient webClient = new WebClient();
            endpoint += "/GetServiceToken";

            webClient.Headers.Clear();
            webClient.Headers.Add(HttpRequestHeader.ContentType, "application/json");
            var requestBody = JsonConvert.SerializeObject(new RequestToken { Key = key });
            // Any failure of the call or of reading the reply is swallowed, so callers get an
            // empty string instead of an exception and must check for it.
            try
            {
                var jsonResult = webClient.UploadString(endpoint, requestBody);
                token = JsonConvert.DeserializeObject<string>(jsonResult);
            }
            catch
            {
            }

            return token;
        }
    }
}
