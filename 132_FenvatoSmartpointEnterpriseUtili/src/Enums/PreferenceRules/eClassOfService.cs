using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    /// <summary>
    /// Unknown is 0, so a default value maps to it; its other values match eCabinType for the same
    /// names.
    /// </summary>
    public enum eClassOfService
    {
        [Description("UNKNOWN")]
        Unknown = 0,

        /// <summary>
        /// ECONOMY
        /// </summary>
        [Description("ECONOMY")]
        Economy = 1,

        /// <summary>
        /// PREMIUM_ECONOMY
        /// </summary>
        [Description("PREMIUM ECONOMY")]
        PremiumEconomy = 2,

        /// <summary>
        /// BUSINESS
        /// </summary>
        [Description("BUSINESS")]
        Business = 3,

        /// <summary>
        /// FIRST
        /// </summary>
        [Description("FIRST")]
        First = 4,

        /// <summary>
        /// PREMIUM FIRST
        /// </summary>
        [Description("PREMIUM FIRST")]
        PremiumFirst = 5,

        /// <summary>
        /// AS_BOOKED
        /// </summary>
        [Description("AS BOOKED")]
        AsBooked = 6
    }
}
