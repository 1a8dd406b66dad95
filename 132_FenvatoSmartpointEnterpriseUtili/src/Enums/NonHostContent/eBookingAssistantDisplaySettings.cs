/*
 * Three display modes for a booking assistant field, from hidden through read-only to editable.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent
{
    /// <summary>
    /// Values rise with what the field allows: 1 hides it, 2 shows it, 3 also lets it be edited; 0
    /// is no member.
    /// </summary>
    public enum eBookingAssistantDisplaySettings
    {
        /// <summary>
        /// DONT_DISPLAY
        /// </summary>
        [Description("Don't display")]
        DONT_DISPLAY = 1,

        /// <summary>
        /// READ_ONLY
        /// </summary>
        [Description("Read only")]
        READ_ONLY = 2,

        /// <summary>
        /// EDITABLE
        /// </summary>
        [Description("Editable")]
        EDITABLE = 3
    }
}
