/*
 * Sources of seat availability, several with a Cache variant beside the live one. Unknown is
 * member 0 and so the default. Values follow declaration order, so inserting a member renumbers
 * every later one.
 */
using Fenvato.TravelData;

namespace Fenvato.TravelData
{
    public enum AvailabilityType
    {
        Unknown,
        Avs,
        CachedAvs,
        ClosedStatusUpdateCache,
        DirectAccess,
        DirectAccessCache,
        SellFailuresUpdateCache,
        GuiUpdateCache,
        JourneyStatusCache,
        MixClassStatusCache,
        LinkStatusCache,
        LastSeatAvailability,
        LastSeatAvailabilityCache,
        ManualSell,
        OtherVendorsDirectAccessCache,
        StatusOverlaid,
        Seamless,
        SeamlessCache,
        StructuredDataSellUnknownSource
    }
}
