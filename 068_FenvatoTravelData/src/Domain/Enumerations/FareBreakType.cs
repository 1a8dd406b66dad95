namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of fare break for an origin and destination pair.
    /// </summary>
    public enum FareBreakType
    {
        /// <summary>
        /// Default value for the restriction type.
        /// </summary>
        PricingUnit,

        /// <summary>
        /// If there are open segments, then there must be a fare break.
        /// </summary>
        MustBreak,

        /// <summary>
        /// There must not be a fare break.
        /// </summary>
        MustNotBreak,

        /// <summary>
        /// Only MustBreak Indicator can be applied to this itinerary but combinations of the alternative use of MustBreak and MustNoBreak on different parts of the itinerary is permitted.
        /// </summary>
        MustOnlyBreak
    }
}
