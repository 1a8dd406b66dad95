/*
 * Kinds of session notification. HotelsLoaded is value zero and so the default, and SearchStarting
 * precedes SearchStarted in value.
 */
namespace Fenvato.Core.Domain
{
    public enum SessionNotificationType
    {
        HotelsLoaded,
        HotelsUpdated,
        RateRulesLoaded,
        HotelImagesLoaded,
        HotelDetailsLoaded,
        LoadingStatus,
        CurrencyChanged,
        SimilarNamedPlacesReceived,
        SearchStarting,
        SearchStarted
    }
}
