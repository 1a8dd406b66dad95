using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// TripAdvisor rating data.
    /// </summary>
    public class HcpApiTripAdvisorData
    {
        /// <summary>
        /// Trip Advisor ID.
        /// </summary>
        [JsonProperty(PropertyName = "providerId")]
        public string TripAdvisorId { get; set; }

        /// <summary>
        /// Rating.
        /// </summary>
        [JsonProperty(PropertyName = "reviewRating")]
        public double? Rating { get; set; }

        /// <summary>
        /// Number of reviews.
        /// </summary>
        [JsonProperty(PropertyName = "numberOfReviews")]
        public int? NumberOfReviews { get; set; }
    }
}
