using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent
{
    /// <summary>
    /// Where a booking assistant field takes its content from; the Description text is the label
    /// shown, and 0 matches no member.
    /// </summary>
    public enum eBookingAssistantConfigurationTypes
    {
        /// <summary>
        /// Use Fixed Content
        /// </summary>
        [Description("Fixed text")]
        FixedText = 1,

        /// <summary>
        /// Use Content from the Partner Backoffice System
        /// </summary>
        [Description("Foreign key")]
        ForeignKey = 2,

        /// <summary>
        /// Use Marking software content
        /// </summary>
        [Description("PNR Marking")]
        PNR_Marking = 3,

        /// <summary>
        /// Use a Section of the PNR
        /// </summary>
        [Description("PNR Section")]
        PNR_Section = 4
    }
}
