using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules
{
    /// <summary>
    /// Values start at 0, so a default value reads as AccountCodes; ColumnPicker follows
    /// RateCategories.
    /// </summary>
    public enum eDetailType
    {
        /// <summary>
        /// ACCOUNT CODES
        /// </summary>
        [Description("ACCOUNT CODES")]
        AccountCodes = 0,
        /// <summary>
        /// TAX EXEMPT
        /// </summary>
        [Description("TAX EXEMPT")]
        TaxExempt = 1,
        /// <summary>
        /// CARRIERS
        /// </summary>
        [Description("CARRIERS")]
        Carriers = 2,
        /// <summary>
        /// RATE ACCESS
        /// </summary>
        [Description("RATE ACCESS")]
        RateAccess = 3,
        /// <summary>
        /// RATE CATEGORIES
        /// </summary>
        [Description("RATE CATEGORIES")]
        RateCategories = 4,

        /// <summary>
        /// Column Picker
        /// </summary>
        [Description("COLUMN PICKER")]
        ColumnPicker = 5
    }
}
