/*
 * Tabs of the hotel details view, with Overview at value zero.
 */
namespace Fenvato.Controls.Events.ViewModelEvents
{
    public enum HotelDetailsTabType
    {
        Overview,
        Amenities,
        Details,
        Photos,
        RateRules
    }
}
