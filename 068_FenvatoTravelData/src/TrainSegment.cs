using System.Globalization;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a rail booking
    /// All kind of rail (Train) booking
    /// </summary>
    public sealed class TrainSegment : Segment
    {
        #region Properties
        /// <summary>
        /// Initializes a new instance of the <see cref="TrainSegment" /> class.
        /// </summary>
        internal TrainSegment()
            : base()
        {
        }

        /// <summary>
        /// Gets the type of the segment.
        /// </summary>
        /// <value>The type of the segment.</value>
        public override SegmentType SegmentType
        {
            get
            {
                // Fixed for every train segment; Segment.Equals compares this value, so a train
                // segment never equals another segment kind.
                return SegmentType.Train;
            }
        }

        /// <summary>
        /// Gets or sets the segment status.
        /// </summary>
        /// <value>The segment status.</value>
        public string SegmentStatus { get; internal set; }

        /// <summary>
        /// Gets or sets the type of the service.
        /// </summary>
        /// <value>The type of the service.</value>
        public TrainSegmentServiceType ServiceType { get; internal set; }

        /// <summary>
        /// Gets or sets the type of the sell.
        /// </summary>
        /// <value>The type of the sell.</value>
        public TrainSegmentSellType SellType { get; internal set; }

        /// <summary>
        /// Gets or sets the vendor.
        /// </summary>
        /// <value>The vendor.</value>
        public AirVendor Vendor { get; internal set; }

        /// <summary>
        /// Gets or sets the booking class.
        /// </summary>
        /// <value>The booking class.</value>
        public string BookingClass { get; internal set; }

        /// <summary>
        /// Gets or sets the train number.
        /// </summary>
        /// <value>The train number.</value>
        public string TrainNumber { get; internal set; }

        /// <summary>
        /// Gets or sets the number of seats booked on this Train segment.
        /// </summary>
        /// <value>The number of seats.</value>
        public int NumberOfSeats { get; internal set; }

        /// <summary>
        /// Gets or sets the confirmation number.
        /// </summary>
        /// <value>The confrimation number.</value>
        public string ConfirmationNumber { get; internal set; }

        /// <summary>
        /// Gets or sets the StartPoint.
        /// </summary>
        /// <value>The StartPoint.</value>
        public string StartPoint { get; internal set; }

        /// <summary>
        /// Gets or sets the EndPoint.
        /// </summary>
        /// <value>The EndPoint.</value>
        public string EndPoint { get; internal set; }

        /// <summary>
        /// Gets or sets the AddintionalText.
        /// </summary>
        /// <value>The AddintionalText.</value>
        public string AdditionalText { get; internal set; }

        #endregion

        /// <summary>
        /// Returns a <see cref="T:System.String">String</see> that represents the current <see cref="T:System.Object">Object</see>.
        /// </summary>
        /// <returns>A <see cref="T:System.String">String</see> that represents the current <see cref="T:System.Object">Object</see>.</returns>
        public override string ToString()
        {
            // Vendor and TrainNumber must both be set, or this throws; vendor code and train
            // number are joined with no space, for example "XY" and "123" with "AAA" and "BBB"
            // give "XY123 AAA BBB".
            return Vendor.Code + TrainNumber.ToString(CultureInfo.InvariantCulture) + " " + StartPoint + " " + EndPoint;
        }
    }
}
