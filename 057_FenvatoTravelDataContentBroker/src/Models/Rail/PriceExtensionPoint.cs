namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    /// <summary>
    /// Data carried from the outward pricing to the return pricing of a round trip.
    /// </summary>
    public class PriceExtensionPoint
    {
        /// <summary>
        /// Gets or sets the outward offer id.
        /// </summary>
        /// <value>
        /// The outward offer id.
        /// </value>
        public string OutwardOfferId { get; set; }

        /// <summary>
        /// Gets or sets the rail shop cache key.
        /// </summary>
        /// <value>
        /// The cache key of the search session to use for finding the return offer if round trip booking.
        /// </value>
        public string RailShopCacheKey { get; set; }
    }
}
