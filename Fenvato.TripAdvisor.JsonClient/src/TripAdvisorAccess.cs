using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Fenvato.TripAdvisor.JsonClient.Entities;
using Newtonsoft.Json;

namespace Fenvato.TripAdvisor.JsonClient
{
    /// <summary>
    /// Reads the reviews of a TripAdvisor location from the TripAdvisor reviews service (JSON).
    /// </summary>
    public class TripAdvisorAccess
    {
        /// <summary>
        /// The reviews address; "{0}" takes the location id.
        /// </summary>
        public string ReviewsUriFormat { get; set; } =
            "http://api.tripadvisor.com/api/partner/2.0/location/{0}/reviews?key=YOUR_TRIPADVISOR_API_KEY";

        /// <summary>
        /// The location's reviews, newest first as the service gives them; null when the answer
        /// holds no review list.
        /// </summary>
        public List<TripAdvisorEntity> GetReviewsTripAdvisorByLocation(string location)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                var json = client.DownloadString(new Uri(string.Format(ReviewsUriFormat, location)));
                return JsonConvert.DeserializeObject<ReviewsAnswer>(json)?.Data;
            }
        }

        private sealed class ReviewsAnswer
        {
            [JsonProperty("data")]
            public List<TripAdvisorEntity> Data { get; set; }
        }
    }
}
