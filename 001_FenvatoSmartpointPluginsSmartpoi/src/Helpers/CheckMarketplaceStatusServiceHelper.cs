/*
 * Downloads the marketplace status text from the configured URI with a Basic Authorization header
 * whose value comes from DateHashGenerator, then JSON-deserializes it into a string. A
 * WebException is logged and swallowed, which leaves the response empty.
 */
namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates.Helpers
{
    using System;
    using System.Net;
    using System.Text;
    using Marketplace.Core;
    using Fenvato.Marketplace.Services.Interface.Authentication;
    using Smartpoint.Helpers.Json;

    /// <summary>
    /// The Check Marketplace Status service helper.
    /// </summary>
    public class CheckMarketplaceStatusServiceHelper
    {
        /// <summary>
        /// Calls check marketplace status service.
        /// </summary>
        /// <returns>
        /// Service response.
        /// </returns>
        public static string CheckMarketplaceStatusWebClient()
        {
            var response = string.Empty;
            var jsonDataAccess = new JsonDataAccess<string>();
            using (var webClient = new WebClient())
            {
                webClient.Encoding = Encoding.UTF8;
                webClient.Headers.Add(
                    HttpRequestHeader.Authorization,
                    "Basic " + DateHashGenerator.GetMD5HashOfCurrentDate("FenvatoMarketplace"));

                // Perform Request
                try
                {
                    // Only WebException is caught here; any other failure propagates to the
                    // caller.
                    response = webClient.DownloadString(Plugin.Configuration.GetMarketplaceStatusUri);
                }
                catch (WebException ex)
                {
                    MpTracing.TraceError(ex, string.Format("Exception while connecting to the Check Marketplace service: {0}", ex.Message));
                }
            }

            // An empty or failed response comes back as string.Empty without deserializing; any
            // other body goes through JsonDataAccess<string>.
            return string.IsNullOrEmpty(response) ? response : jsonDataAccess.DeserializeObject(response);
        }
    }
}
