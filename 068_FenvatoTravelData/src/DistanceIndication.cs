using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData {
    /// <summary>
    /// Represents a vendor based distance indication.
    /// </summary>
    public sealed class DistanceIndication {
        /// <summary>
        /// Initializes a new instance of the DistanceIndication class.
        /// </summary>
        public DistanceIndication() {
            // Kilometers is the default unit; set Unit explicitly whenever distances arrive in
            // another unit.
            this.Unit = DistanceUnit.Kilometers;
        }

        /// <summary>
        /// Gets or sets the minimum distance away from the reference point.
        /// </summary>
        public int MinimumDistance { get; set; }

        /// <summary>
        /// Gets or sets a maximum distance away from the reference point.
        /// </summary>
        public int MaximumDistance { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure for the distance.
        /// </summary>
        public DistanceUnit Unit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the distance is greater than the maximum
        /// distance.
        /// </summary>
        public bool DistanceGreaterThanMaximumDistance { get; set; }

        /// <summary>
        /// Gets or sets how far the indication extends in a specific direction.
        /// </summary>
        public CompassHeading Heading { get; set; }
    }
}
