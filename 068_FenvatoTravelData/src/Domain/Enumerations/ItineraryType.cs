/*
 * Itinerary shapes; MultiCity is zero, so it is the default, not OneWay.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum ItineraryType
    {
        MultiCity,

        OneWay,

        RoundTrip,
    }
}
