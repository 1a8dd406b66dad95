using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent
{
    /// <summary>
    /// The Description holds a lowercase key rather than a display label, so changing it changes
    /// that key.
    /// </summary>
    public enum eNonHostContentType
    {
        /// <summary>
        /// RAIL
        /// </summary>
        [Description("nonhostcontentrail")]
        RAIL = 1,

        /// <summary>
        /// AIR
        /// </summary>
        [Description("nonhostcontentair")]
        AIR = 2,

        /// <summary>
        /// Low-cost ticket content, whose refunds and retrievals go to the rail service of the
        /// content broker (part 057).
        /// </summary>
        eLowCostTicket = 3
    }
}
