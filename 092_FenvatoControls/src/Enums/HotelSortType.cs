/*
 * Enums for hotel sort keys, rate sort keys, and a set of two-letter members.
 */
using System.ComponentModel;

namespace Fenvato.Controls.Enums
{
    public enum HotelSortType
    {
        HotelName,
        Distance,
        Rating,
        NegotiatedRate,
        ConsortiumRate,
        ExclusiveRate,
        OtherRate,
        /// <summary>
        /// Code reading DescriptionAttribute gets "Preferred" for Original; no other member carries
        /// such an attribute.
        /// </summary>
        [Description("Preferred")]
        Original,
        AllRates,
        None
    }
    
    /// <summary>
    /// Represents a type of rates sorting.
    /// </summary>
    public enum RateSortType
    {
        RateType,
        NightRate,
        ApproximateTotalRate
    }

    public enum NonDetectableCreditCards
    {
        TP,
        BD,
        BE,
        CB,
        DC,
        EL,
        EC,
        VE,
        DM,
        CA,
        PI,
        RP,
        UP,
        DL,
        EV
    }
}
