/*
 * Maps bed kinds to fixed numeric codes with Description text for display; the values are set
 * explicitly and are not in ascending order.
 */
using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    public enum BedType
    {
        [Description("No Bed")]
        None = 0,
        [Description("Double Bed")]
        Double = 33,
        [Description("Crib Bed")]
        Crib = 26,
        [Description("Futon Bed")]
        Futon = 200,
        [Description("King Bed")]
        King = 58,
        [Description("Murphy Bed")]
        MurphyBed = 201,
        [Description("Queen Bed")]
        Queen = 86,
        [Description("Sofa Bed")]
        SofaBed = 102, 
        [Description("Tatami Mats")]
        TatamiMats = 202,
        [Description("Single Bed")]
        SingleBed = 203,
        [Description("Rollaway Child Bed")]
        RollawayChild = 252,
        [Description("Rollaway Adult Bed")]
        RollawayAdult = 91,
        [Description("Twin Bed")]
        Twin = 113,
        [Description("Accessible Room")]
        AccessibleRoom = 161,
        /// <summary>
        /// Shares its Description with AccessibleRoom, so mapping the text back to a value cannot
        /// tell the two apart.
        /// </summary>
        [Description("Accessible Room")]
        AccessibleRoomToo = 221,
        [Description("Bedding type unknown or unspecified")]
        Unknown = 248,
        SingleSofa = 204,
        TwinSofa = 205,
        DoubleSofa = 206,
        /// <summary>
        /// With no explicit value, QueenDouble takes the previous member's value plus one:
        /// DoubleSofa is 206, so QueenDouble is 207.
        /// </summary>
        QueenDouble
    }
}
