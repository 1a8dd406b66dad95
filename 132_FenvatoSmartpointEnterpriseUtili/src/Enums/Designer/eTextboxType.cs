/*
 * Lists textbox kinds, each tagged with a two-letter description code such as FT or RO.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Designer
{
    public enum eTextboxType
    {
        [Description("FT")]
        FreeText = 0,
        [Description("MT")]
        FormattedText,
        [Description("AC")]
        AutoComplete,
        [Description("RO")]
        ReadOnly
    }
}
