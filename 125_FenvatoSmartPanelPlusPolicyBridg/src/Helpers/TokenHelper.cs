/*
 * Posts the license key as JSON to the configured token service and returns the token it sends
 * back, or an empty string if any step throws.
 */
using Newtonsoft.Json;
using GallaDor.Environment;
using System;
using Fenvato.SmartPanelPlus.PolicyBridge.Models;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.SmartPanelPlus.PolicyBridge.Helpers
{
    public static class TokenHelper
    {
        public static string GetJsonWebToken()
        {         
            string tokenKey = string.Empty;

            try { 
                string endpoint = EnvironmentHelper.Instance.Endpoints["JWTEndpoint"];               
                string key = GetLicenseKey();

                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    // The route is joined to the configured base address with no separator added.
                    endpoint = endpoint + "/GetServiceToken";
                    wc.Headers.Clear();
                    wc.Headers.Add(System.Net.HttpRequestHeader.ContentType, "application/json");
                    // Serializes to an object with one property, such as {"Key":"abc"}.
                    var token = JsonConvert.SerializeObject(new RequestToken { Key = key });                   
                    // The response body must be a JSON string literal; any other shape throws here
                    // and the method returns empty.
                    tokenKey = JsonConvert.DeserializeObject<string>(wc.UploadString(endpoint, token));
                }
            }
            catch (Exception)
            {
            }
              
            return tokenKey;
        }

        /// <summary>
        /// Gives an empty string if the lookup throws, so the request can still be sent with an
        /// empty key.
        /// </summary>
        private static string GetLicenseKey()
        {
            string mid = string.Empty;

            try
            {
                mid = AuthorizationHelper.Instance.GetLicenseKey();             
            }
            catch (Exception)
            {
            }
            return mid;
        } 
     }
}
