using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for DirectionsView opening dimentions
    /// </summary>
    public class DirectionsViewOpeningDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets Tracked errors
        /// </summary>
        public string TrackedErrors { get; set; }

        /// <summary>
        /// Gets or sets Location
        /// </summary>
        public string Location { get; set; }
    }
}
