using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents the flight availability returns by the AvailabilityRepository.AirAvailabilitySearch call.
    /// </summary>
    public sealed class AirAvailabilityResponse
    {
        /// <summary>
        /// Empty constructor to initialize collections.
        /// </summary>
        internal AirAvailabilityResponse()
        {
            // The backing list starts empty, so Segments is never null, even when the search finds
            // no flights.
            SegmentList = new List<AirSegment>();
        }

        /// <summary>
        /// A token that can be used in future calls to return a next set of availability
        /// results for the same query.
        /// </summary>
        public string MoreAvailabilityToken { get; internal set; }

        /// <summary>
        /// Warning message returned as placeholder message #1, placeholder details #1, and placeholder
        /// message #2, or null.
        /// </summary>
        /// <remarks>"Neutral agent SPID facility is not allowed to use LFS. RQD."[ValidatingCarrier]"OB/0435972"</remarks>
        public WarningMessage WarningMessage { get; internal set; }

        /// <summary>
        /// Messages providing additional info (i.e. "To see more availability, please select a
        /// request type other than Indirect").
        /// </summary>
        /// <remarks>"To search for more than 99 segments, please enter PLUS00."</remarks>
        public ReadOnlyCollection<string> InfoMessages { get; internal set; }

        /// <summary>
        /// The segments returns from the availability search.
        /// </summary>
        public ReadOnlyCollection<AirSegment> Segments
        {
            // Each call returns a new read-only wrapper over the live list. Callers cannot add
            // segments, but they will see any later changes made internally to SegmentList.
            get { return SegmentList.AsReadOnly(); }
        }

        /// <summary>
        /// Contains airline information for codeshare carriers that are not allowed to book codeshare.
        /// This list does not include carriers whose flights we are searching for.
        /// </summary>
        public ReadOnlyCollection<AirVendor> BlacklistedCarriers { get; internal set; }

        /// <summary>
        /// The factory name or Smartpoint marketing message.
        /// </summary>
        /// <remarks>"Air Availability Search Version 2.2.0."</remarks>
        public string FactoryName { get; internal set; }

        /// <summary>
        /// Effective user preferences used with a host availability search.
        /// </summary>
        public TravelScreenPreferences TravelScreenPreferences { get; internal set; }

        /// <summary>
        /// Advertising headlines.
        /// </summary>
        public ReadOnlyCollection<string> AdvertisingHeadlines { get; internal set; }

        /// <summary>
        /// Text in a warning message.
        /// </summary>
        public string WarningText { get; internal set; }

        /// <summary>
        /// The list of air segments, used to build AirSegments.
        /// </summary>
        internal List<AirSegment> SegmentList { get; set; }

        /// <summary>
        /// The name of the marketing agreement.
        /// </summary>
        internal string CarrierAllianceName { get; set; }
    }
}
