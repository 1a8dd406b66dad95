namespace Fenvato.TravelData
{
    /// <summary>
    /// The ArrivalUnknownSegment class represents an Arrival Unknown status segment.
    /// </summary>
    public sealed class ArrivalUnknownSegment : Segment
    {
        /// <summary>
        /// The constructor is internal, so only this assembly creates these segments. The only
        /// thing the class adds to Segment is its SegmentType.
        /// </summary>
        internal ArrivalUnknownSegment()
        {
        }

        /// <summary>
        /// SegmentType property of ArrivalUnknownSegment class.
        /// </summary>
        public override SegmentType SegmentType { get { return SegmentType.ArrivalUnknown; } }
    }
}
