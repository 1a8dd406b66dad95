/*
 * Filed fare amounts and combinations of them, each with display text, numbered 1 to 8.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.SsSfNhc
{
    /// <summary>
    /// Combined members such as BaseAndFee (4) are distinct values, not bitwise unions; the enum
    /// has no Flags attribute, so members must not be OR-ed together.
    /// </summary>
    public enum eFiledFare
    {
        [Description("Tax")]
        Tax = 1,
        [Description("Total")]
        Total = 2,
        [Description("Base")]
        Base = 3,
        [Description("Base and Fee")]
        BaseAndFee = 4,
        [Description("Total and Fee")]
        TotalAndFee = 5,
        [Description("Tax and Tax Fee")]
        TaxAndTaxFee = 6,
        [Description("Base Fare Fee")]
        BaseFareFee = 7,
        [Description("Tax Fee")]
        TaxFee = 8
    }
}
