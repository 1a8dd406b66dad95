using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    /// <summary>
    /// Values are not in declaration order: AsBooked is 6 and the no-downgrade cabins are 7 to 9,
    /// so sort or compare by value, not by position.
    /// </summary>
    public enum eCabinType
    {
        /// <summary>
        /// ECONOMY
        /// </summary>
        [Description("ECONOMY")]
        Economy = 1,

        /// <summary>
        /// PREMIUM_ECONOMY
        /// </summary>
        [Description("PREMIUMECONOMY")]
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
        [Description("PREMIUMFIRST")]
        PremiumFirst = 5,

        /// <summary>
        /// BUSINESS_NO_DOWNGRADE
        /// </summary>
        [Description("BUSINESSNODOWNGRADE")]
        BusinessNoDowngrade = 9,

        /// <summary>
        /// FIRST_NO_DOWNGRADE
        /// </summary>
        [Description("FIRSTNODOWNGRADE")]
        FirstNoDowngrade = 7,

        /// <summary>
        /// PREMIUM_ECONOMY_NO_DOWNGRADE
        /// </summary>
        [Description("PREMIUMECONOMYNODOWNGRADE")]
        PremiumEconomyNoDowngrade = 8,

        /// <summary>
        /// AS_BOOKED
        /// </summary>
        [Description("ASBOOKED")]
        AsBooked = 6,

        /// <summary>
        /// Upper has no summary and takes the next free value, 10.
        /// </summary>
        [Description("UPPER")]
        Upper = 10,

        /// <summary>
        /// PREMIUM_BUSINESS
        /// </summary>
        [Description("PREMIUMBUSS")]
        PremiumBusiness = 11
    }
}
