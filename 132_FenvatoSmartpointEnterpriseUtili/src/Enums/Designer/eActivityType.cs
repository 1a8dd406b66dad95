/*
 * Lists designer activity types with upper-case descriptions that match the text values in
 * ActivityTypes.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Designer
{
    public enum eActivityType
    {
        [Description("ADD TO BOOKING")]
        AddToBooking = 0,
        [Description("BAR CREATION")]
        BarCreation,
        [Description("GLOBAL LABELS")]
        GlobalLabels,
        [Description("PAR CREATION")]
        ParCreation,
        [Description("QUALITY CONTROL")]
        QualityControl
    }
}
