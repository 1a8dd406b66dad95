/*
 * Fetches the incremental update list from the update server in one of two ways.
 * GetUpdatesHttpClient hands the relative URL to WebApiClientHelper. GetUpdatesWebClient builds
 * the absolute URL from the configured base URI, sends a Basic authorization header built from the
 * current date, and strips leading underscores from quoted JSON text before deserializing.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Marketplace.Services.Interface.Authentication;
using Fenvato.Smartpoint.Helpers.Json;
using Fenvato.Smartpoint.Marketplace.Core;

namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates.Helpers
{
    /// <summary>
    /// Represents the access to requests to our server to get the incremental updates
    /// </summary>
    public class GetSmartpointUpdateAccess
    {
        public static SmartpointIncrementalUpdateResponse GetUpdatesHttpClient(string requestUrl)
        {
            return WebApiClientHelper.Request(requestUrl);
        }

        public static SmartpointIncrementalUpdateResponse GetUpdatesWebClient(string requestUrl)
        {
            // WebClient is disposed when the block ends, including when DownloadString or
            // deserialization throws.
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;

                // Set the basic authentication headers
                wc.Headers.Add(HttpRequestHeader.Authorization, "Basic " + DateHashGenerator.GetMD5HashOfCurrentDate("LIMITED_USER_ID_PLACEHOLDER"));

                // Plain string concatenation: if the configured base URI failed validation it is
                // empty, and the relative URL alone reaches DownloadString.
                string jsonResult = wc.DownloadString(Plugin.Configuration.SmartpointUpdatesRequestBaseUri + requestUrl);

                JsonDataAccess<SmartpointIncrementalUpdateResponse> smartpointIinfrastructureRequest = new JsonDataAccess<SmartpointIncrementalUpdateResponse>();

                // Removes an underscore that directly follows any double quote, so "_Name" becomes
                // "Name". String values that begin with an underscore are changed the same way.
                jsonResult = Regex.Replace(jsonResult, "\"_", "\"", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

                return smartpointIinfrastructureRequest.DeserializeObject(jsonResult);
            }
        }
    }
}
