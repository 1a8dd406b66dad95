namespace Fenvato.TravelData
{
    /// <summary>
    /// A passive (auxiliary) segment that is none of the typed segments: its subtype (HTL, CAR,
    /// TUR, LIM...), vendor, status, start point and free description.
    /// </summary>
    public sealed class OtherSegment : Segment
    {
        internal OtherSegment()
        {
        }

        /// <summary>A service (SVC) segment is a special service; the other passive segments are Other.</summary>
        public override SegmentType SegmentType
        {
            get { return SegmentSubtype == "SVC" ? SegmentType.SpecialService : SegmentType.Other; }
        }

        /// <summary>The kind of passive segment, for example HTL, CAR, TUR or LIM.</summary>
        public string SegmentSubtype { get; internal set; }

        public string VendorCode { get; internal set; }

        public string SegmentStatusCode { get; internal set; }

        public int NumberOfPersons { get; internal set; }

        public IataLocation StartLocation { get; internal set; }

        /// <summary>The free text of the segment.</summary>
        public string Description { get; internal set; }

        /// <summary>Where the passive segment ends (a tour's or a stay's end point).</summary>
        public IataLocation EndLocation { get; internal set; }

        /// <summary>The number of nights of a passive stay.</summary>
        public int NumberOfNights { get; internal set; }
    }
}
