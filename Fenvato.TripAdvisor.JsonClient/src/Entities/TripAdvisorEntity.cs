/*
 * Holds one review that Json.NET fills from JSON; a property with a JsonProperty attribute takes
 * the named key, and the others match keys by their own names.
 */
using Newtonsoft.Json;

namespace Fenvato.TripAdvisor.JsonClient.Entities
{
    /// <summary>
    /// One TripAdvisor review as the reviews service returns it.
    /// </summary>
    public class TripAdvisorEntity
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Has no attribute, so the JSON key must read exactly location_id.
        /// </summary>
        public string location_id { get; set; }

        public string published_date { get; set; }

        public string rating { get; set; }

        [JsonProperty("rating_image_url")]
        public string ratingImageUrl { get; set; }

        public string text { get; set; }

        public string title { get; set; }
    }
}
