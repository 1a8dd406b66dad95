using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an office-configured O and D.
    /// </summary>
    public sealed class AirOriginDestinationSolution
    {
        /// <summary>
        /// Default AirOriginDestinationSolution constructor for internal use only.
        /// </summary>
        internal AirOriginDestinationSolution()
        {
            // Segments wraps this list on each read and reflects later additions.
            SegmentList = new List<AirSegment>();
        }

        /// <summary>
        /// Gets the list of segments that make up this AirOriginDestinationSolution.
        /// </summary>
        public ReadOnlyCollection<AirSegment> Segments { get { return SegmentList.AsReadOnly(); } }

        /// <summary>
        /// Gets the List of Segments.
        /// </summary>
        internal List<AirSegment> SegmentList { get; set; }
    }
}
