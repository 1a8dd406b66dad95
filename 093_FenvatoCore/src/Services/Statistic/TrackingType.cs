/*
 * Which search a tracker measures: hotels, rates or hotel details.
 */
namespace Fenvato.Core.Services.Statistic
{
    public enum TrackingType
    {
        HotelsSearch,
        RatesSearch,
        HotelDetailsSearch
    }
}
