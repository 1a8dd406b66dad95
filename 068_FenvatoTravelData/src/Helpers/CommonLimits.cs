namespace Fenvato.TravelData.Helpers
{
    /// <summary>
    /// Limits shared by the domain classes when items are added to their collections.
    /// </summary>
    internal static class CommonLimits
    {
        /// <summary>The most items an itinerary collection (segments, baggage entries) may hold.</summary>
        internal const int MaximumItinerary = 400;
    }
}
