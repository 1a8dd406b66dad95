/*
 * Posts an EmailDto as UTF-8 JSON to the given URL and hands back the raw response without
 * checking its status.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using Fenvato.Smartpoint.Enterprise.Utilities.Helpers.Model;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Helpers
{
    public static class MailRestService
    {
        public static HttpResponseMessage PostMail(string url, EmailDto email)
        {
            var emailJson = new StringContent(JsonConvert.SerializeObject(email), Encoding.UTF8, "application/json");

            using (var httpClient = new HttpClient { BaseAddress = new Uri(url) })
            {
                // .Result blocks the calling thread, and a failure surfaces as an
                // AggregateException.
                return httpClient.PostAsync(url, emailJson).Result;
            }
        }
    }
}
