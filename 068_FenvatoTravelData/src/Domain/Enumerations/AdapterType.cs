/*
 * Three adapter kinds; DirectConnect is zero, the default for unset fields.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum AdapterType
    {
        DirectConnect,

        ScreenScrape,

        ThirdPartyAggregator
    }
}
