using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Represents a proximity type of the location of the hotel.
    /// </summary>
    public enum ProximityType
    {
        /// <summary>
        /// Hotel is on-site.
        /// </summary>
        [Description("Onsite")]
        Onsite = 1,

        /// <summary>
        /// Hotel is off-site.
        /// </summary>
        [Description("Offsite")]
        Offsite = 2,

        /// <summary>
        /// Hotel is nearby.
        /// </summary>
        [Description("Nearby")]
        Nearby = 3,

        /// <summary>
        /// Information not available about propximity.
        /// </summary>
        [Description("Information not available")]
        InformationNotAvailable = 4,

        /// <summary>
        /// Combination of OnSite and OffSite.
        /// </summary>
        [Description("Onsite and offsite")]
        OnsiteAndOffsite = 5
    }
}
