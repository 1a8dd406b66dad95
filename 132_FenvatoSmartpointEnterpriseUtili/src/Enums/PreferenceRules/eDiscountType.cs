using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    /// <summary>
    /// Description holds a short code, for example "DA" for DiscountAmount, which is 4 though
    /// declared after IncreaseAmount at 3.
    /// </summary>
    public enum eDiscountType
    {
        /// <summary>
        /// DISCOUNT PERCENTAGE
        /// </summary>
        [Description("DP")]
        DiscountPercentage = 0,
        /// <summary>
        /// DISCOUNT AMOUNT TOTAL
        /// </summary>
        [Description("DAT")]
        DiscountAmountTotal = 1,
        /// <summary>
        /// INCREASE PERCENTAGE
        /// </summary>
        [Description("IP")]
        IncreasePercentage = 2,
        /// <summary>
        /// INCREASE AMOUNT
        /// </summary>
        [Description("IA")]
        IncreaseAmount = 3,
        /// <summary>
        /// DISCOUNT AMOUNT
        /// </summary>
        [Description("DA")]
        DiscountAmount = 4
    }
}
