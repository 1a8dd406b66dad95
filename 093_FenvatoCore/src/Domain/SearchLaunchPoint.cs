/*
 * Unknown is the zero default, so an unset launch point reads as Unknown rather than as a real
 * source. All values are implicit and follow declaration order.
 */
namespace Fenvato.Core.Domain
{
    public enum SearchLaunchPoint
    {
        Unknown,
        SmartpointTerminal,
        HotelRetailTerminal,
        ViewpointTerminal,
        HotelRetailMap,
        HotelRetailMapSearchBar,
        HotelRetailAdvertisement,
        Flight,
        Car,
        Hotel,
        Rail,
        TmcGui,
        SellConnect,
        Other
    }
}
