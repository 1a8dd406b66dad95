using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// The Connection class defines the list of flight info elements.
    /// </summary>
    public class Connection
    {
        #region Properties

        /// <summary>
        /// True if change by plane is required.
        /// </summary>
        public bool? ChangeOfPlane { get; internal set; }

        /// <summary>
        /// True if change by terminal is required. 
        /// </summary>
        public bool? ChangeOfTerminal { get; internal set; }

        /// <summary>
        /// True if change by airport is required 
        /// </summary>
        public bool? ChangeOfAirport { get; internal set; }

        /// <summary>
        /// True if stop over is required.
        /// </summary>
        public bool? StopOver { get; internal set; }

        /// <summary>
        /// Minimum connection time between segments.
        /// </summary>
        public int? MinimumConnectionTime { get; internal set; }

        /// <summary>
        /// Duration in between segments. 
        /// </summary>
        public int? Duration { get; internal set; }

        /// <summary>
        /// Segment Index is an index to the more specific connection information within a set of connection information.
        /// </summary>
        public int? SegmentIndex { get; internal set; }

        /// <summary>
        /// FlightDetailsIndex is an index that refers to the index in the implied flights mapping.
        /// </summary>
        public int? FlightDetailsIndex { get; internal set; }

        /// <summary>
        /// IncludeStopOverToFareQuote indicates how Stopovers should be treated when generating quotes.
        /// </summary>
        public IgnoreStopOverType? IncludeStopOverToFareQuote { get; internal set; }

        #region Fare Note

        /// <summary>
        /// Contains the values for fare note associated with the Connection
        /// </summary>
        public FareNote FareNote { get; internal set; }

        #endregion
        #endregion
    }
}
