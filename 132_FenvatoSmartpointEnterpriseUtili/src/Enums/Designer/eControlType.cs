/*
 * Lists designer control types numbered from zero in declaration order; QualityControl is
 * described as QC TRIGGER, the same text as ConfigurationParametersInputType.QcTrigger.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Designer
{
    public enum eControlType
    {
        [Description("TEXTBOX")]
        Textbox = 0,
        [Description("CALENDAR")]
        Calendar,
        [Description("DROPDOWN")]
        DropDown,
        [Description("CHECKBOX")]
        CheckBox,
        [Description("QC TRIGGER")]
        QualityControl,
        [Description("CUSTOM QC")]
        CustomQualityControl,
        [Description("AUTOMATIC")]
        Automatic,
        [Description("EMPTYCONTROL")]
        EmptyControl,
        [Description("RADIO")]
        RadioButton
    }
}
