/*
 * Booking assistant areas, each with display text in a Description attribute.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent
{
    /// <summary>
    /// Numbering starts at 1, so default(eBookingAssistantAreas), which is 0, matches no area and
    /// Enum.IsDefined returns false for it.
    /// </summary>
    public enum eBookingAssistantAreas
    {
        /// <summary>
        /// PASSENGER
        /// </summary>
        [Description("Passenger")]
        Passenger = 1,

        /// <summary>
        /// CONTACT
        /// </summary>
        [Description("Contact details")]
        Contact = 2,

        /// <summary>
        /// BILLING
        /// </summary>
        [Description("Billing details")]
        Billing = 3
    }
}
