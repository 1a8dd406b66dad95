using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Defines current GDS session information.
    /// </summary>
    public sealed class SessionInformation
    {
        /// <summary>
        /// Created only inside this assembly. Areas stays null until it is assigned, and ActiveArea
        /// cannot be read before then.
        /// </summary>
        internal SessionInformation()
        {
        }

        /// <summary>
        /// Gets the processor name.
        /// </summary>
        public string Processor { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the terminal is in group mode.
        /// </summary>
        public bool GroupModeActive { get; internal set; }

        /// <summary>
        /// Gets a value that indicates whether the sixth work area is visible within the session.
        /// </summary>
        public bool IsSixthWorkAreaVisible { get; internal set; }

        /// <summary>
        /// Gets information about the active area of the session.
        /// </summary>
        public SessionAreaInformation ActiveArea
        {
            // SingleOrDefault returns null when no area is flagged active. It throws
            // InvalidOperationException when more than one area is flagged active, and
            // ArgumentNullException while Areas is null.
            get
            {
                return this.Areas.SingleOrDefault(area => area.AreaActive);
            }
        }

        /// <summary>
        /// Gets information about session areas.
        /// </summary>
        public ReadOnlyCollection<SessionAreaInformation> Areas { get; internal set; }
    }
}
