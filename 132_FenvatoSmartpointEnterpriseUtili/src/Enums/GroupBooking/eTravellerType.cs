using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.GroupBooking
{
    /// <summary>
    /// Traveller codes start at 1, so a default value of 0 matches no member and shows an unset
    /// type.
    /// </summary>
    public enum eTravellerType
    {
        /// <summary>
        /// ADULT
        /// </summary>
        [Description("Adult")]
        ADT = 1,

        /// <summary>
        /// INFANT
        /// </summary>
        [Description("Infant")]
        INF = 2,

        /// <summary>
        /// CHILD
        /// </summary>
        [Description("Child")]
        CHD = 3
    }
}
