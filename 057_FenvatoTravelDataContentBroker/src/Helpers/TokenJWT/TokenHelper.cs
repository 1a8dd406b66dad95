/*
 * Requests a token by POSTing the license key as JSON to the endpoint plus /GetServiceToken, and
 * returns the reply parsed as a JSON string. If the upload or the parsing fails, it returns an
 * empty string.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.TravelData.ContentBroker.Helpers.TokenJWT
{
    public static class TokenHelper
    {
        public static string GenerateToken(string endpoint)
        {

            var token = string.Empty;
            var licensekey = AuthorizationHelper.Instance.GetLicenseKey();
            using (WebClient webclient = new WebClient())
            {
                // The path is appended as is, so the endpoint should carry no trailing slash.
                endpoint += "/GetServiceToken";
                webclient.Headers.Clear();
                webclient.Headers.Add(HttpRequestHeader.ContentType, "application/json");

                var content = JsonConvert.SerializeObject(new RequestToken { Key = licensekey });
                try
                {
                    token = JsonConvert.DeserializeObject<string>(webclient.UploadString(endpoint, content));
                }
                catch (Exception)
                {

                }
                return token;
            }

        }
    }
}
