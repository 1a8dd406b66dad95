/*
 * Sends a GET for the incremental update response, asking for JSON, to a request URL resolved
 * against the configured base URI. RequestAsync returns the content-reading task, or null when the
 * status is not a success. Request blocks on both the send and the read, and returns the object,
 * or null with a logged warning. Each call creates and disposes its own HttpClient.
 */
namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates.Helpers
{
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Marketplace.Core;
    using Fenvato.Marketplace.Services.Interface;

    /// <summary>
    /// Marketplace web api client helper
    /// </summary>
    internal class WebApiClientHelper
    {
        /// <summary>
        /// Requests the asynchronous.
        /// </summary>
        /// <param name="requestUrl">The request URL.</param>
        internal static Task<SmartpointIncrementalUpdateResponse> RequestAsync(string requestUrl)
        {
            Task<SmartpointIncrementalUpdateResponse> result = null;
            using (HttpClient client = new HttpClient())
            {
                // A relative requestUrl is resolved against BaseAddress by standard URI rules, so
                // if the base has no trailing slash, its last path segment is replaced.
                client.BaseAddress = new Uri(Plugin.Configuration.SmartpointUpdatesRequestBaseUri);
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // .Result blocks the calling thread, and a failed send surfaces as an
                // AggregateException.
                HttpResponseMessage response = client.GetAsync(requestUrl).Result;
                if (response != null && response.IsSuccessStatusCode)
                {
                    // The caller must check for null before awaiting, because a non-success status
                    // leaves no task to return.
                    result = response.Content.ReadAsAsync<SmartpointIncrementalUpdateResponse>();
                }
            }

            return result;
        }

        /// <summary>
        /// Requests the specified request URL.
        /// </summary>
        /// <param name="requestUrl">The request URL.</param>
        internal static SmartpointIncrementalUpdateResponse Request(string requestUrl)
        {
            SmartpointIncrementalUpdateResponse result = null;
            using (HttpClient client = new HttpClient())
            {
                client.BaseAddress = new Uri(Plugin.Configuration.SmartpointUpdatesRequestBaseUri);
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                MpTracing.TraceInfo($"Sending a query to the SmartpointIncrementalUpdateService: {client.BaseAddress}/{requestUrl}");

                HttpResponseMessage response = client.GetAsync(requestUrl).Result;

                if (response != null)
                {
                    if (response.IsSuccessStatusCode)
                    {
                        // Blocking on the read returns the deserialized object directly; a read or
                        // deserialization failure surfaces here as an AggregateException.
                        result = response.Content.ReadAsAsync<SmartpointIncrementalUpdateResponse>().Result;
                    }
                    else
                    {
                        // A non-success status is logged with the response's text form, and the
                        // method returns null.
                        MpTracing.TraceWarning("The query to the SmartpointIncrementalUpdateService did not return a valid response: {0}", response.ToString());
                    }
                }
            }

            return result;
        }
    }
}
