namespace Fenvato.TravelData
{
    /// <summary>
    /// A due-or-paid segment. Only this assembly can create one or set its values.
    /// </summary>
    public sealed class DueOrPaidSegment : Segment
    {
        internal DueOrPaidSegment()
            : base()
        { }

        #region Properties

        /// <summary>
        /// Type of segment.
        /// </summary>
        public override SegmentType SegmentType
        {
            // Fixed per subclass, so callers can switch on SegmentType instead of testing the
            // runtime type.
            get { return SegmentType.DueOrPaid; }
        }
        /// <summary>
        /// Segment identifier of the segment that this DK segment is associated to.
        /// </summary>
        public DueOrPaidRelatedSegmentType RelatedSegmentType { get; internal set; }
        /// <summary>
        /// Value that defined the type of DK segment.
        /// </summary>
        public DueOrPaidType DueOrPaidType { get; internal set; }
        /// <summary>
        /// Amount Value
        /// </summary>
        public double Amount { get; internal set; }
        /// <summary>
        /// The currency of the amount for the segment.  ISO 4217 Currency code.
        /// </summary>
        public Currency Currency { get; internal set; }
        /// <summary>
        /// Description for the segment
        /// </summary>
        public string Description { get; internal set; } 

        #endregion Properties
    }
}
