namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Gets or sets ApplicationRule
    /// </summary>
    public class ApplicationRule
    {
        /// <summary>
        /// Gets or sets RequiredForAllTravelers
        /// </summary>
        public bool? RequiredForAllTravelers { get; internal set; }

        /// <summary>
        /// Gets or sets RequiredForAllSegments
        /// </summary>
        public bool? RequiredForAllSegments { get; internal set; }

        /// <summary>
        /// Gets or sets RequiredForAllSegmentsWithConnection
        /// </summary>
        public bool? RequiredForAllSegmentsWithConnection { get; internal set; }

        /// <summary>
        /// Gets or sets UnselectedOptionRequired
        /// </summary>
        public bool? UnselectedOptionRequired { get; internal set; }

        /// <summary>
        /// Gets or sets SecondaryOptionCodeRequired
        /// </summary>
        public bool? SecondaryOptionCodeRequired { get; internal set; }
    }
}
