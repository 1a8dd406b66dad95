using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    /// <summary>
    /// Values start at 0, so a default value reads as exempting all taxes.
    /// </summary>
    public enum eTaxExemptType
    {
        /// <summary>
        /// EXEMPT ALL
        /// </summary>
        [Description("EXEMPT ALL TAXES")]
        ExemptAllTaxes = 0,
        /// <summary>
        /// EXEMPT TAX CODES
        /// </summary>
        [Description("EXEMPT TAX CODES")]
        ExemptTaxCodes = 1
    }
}
