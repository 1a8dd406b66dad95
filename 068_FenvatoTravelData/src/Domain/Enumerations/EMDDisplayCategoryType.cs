namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// EMD display category type.
    /// </summary>
    public enum EMDDisplayCategoryType
    {
        /// <summary>
        /// Available as special service.
        /// </summary>
        SpecialService,

        /// <summary>
        /// Available as store.
        /// </summary>
        Store,

        /// <summary>
        /// Available with itinerary pricing.
        /// </summary>
        WithItineraryPricing
    }
}
