using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Booking segment.
    /// </summary>
    public abstract class Segment : IEquatable<Segment>
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Segment" /> class.
        /// </summary>
        internal Segment()
        {
            // MinValue marks a date not yet set.
            StartDateTime = DateTime.MinValue;
            EndDateTime = DateTime.MinValue;
            AssociateRemarks = new Collection<BookingFileRemark>();
            // Every new segment starts with "1G" as its source until a caller overrides it.
            DataSource = "1G";
            // A fresh Guid per instance; Id is not compared in Equals, so copies with different
            // Ids can be equal.
            Id = Guid.NewGuid();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets associated remarks.
        /// </summary>
        /// <value>The associated remarks.</value>
        public Collection<BookingFileRemark> AssociateRemarks { get; internal set; }

        /// <summary>
        /// Gets or sets the data source of the segment.
        /// </summary>
        /// <value>The data source.</value>
        public string DataSource { get; set; }

        /// <summary>
        /// Gets or sets the end date time.
        /// </summary>
        /// <value>The end date time.</value>
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// Gets the type of the segment.
        /// </summary>
        /// <value>The type of the segment.</value>
        public abstract SegmentType SegmentType { get; }

        /// <summary>
        /// Gets the segment number of the segment.
        /// </summary>
        /// <value>The segment number.</value>
        public int SegmentNumber { get; internal set; }

        /// <summary>
        /// Gets or sets the start date time.
        /// </summary>
        /// <value>The start date time.</value>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Gets or sets the pick up time.
        /// </summary>
        /// <value>The pick up time.</value>
        ///  <returns> pickup time</returns>
        public string PickUpTime { get; set; }

        /// <summary>
        /// Gets or sets the drop off time.
        /// </summary>
        /// <value>The drop off time.</value>
        ///  <returns> dropoff time</returns>
        public string DropOffTime { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The Id.</value>
        public Guid Id { get; set; }
        #endregion
        #region IEquatable<Segment> Members

        /// <summary>
        /// Determines whether the specified <see cref="Segment" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the specified <see cref="Segment" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(Segment other)
        {
            if (other == null)
            {
                return false;
            }
            // Remarks compare in order and by their own Equals. Pick-up and drop-off times and Id
            // are ignored, and fields of derived classes such as TrainSegment are not compared.
            return ((AssociateRemarks == null && other.AssociateRemarks == null) || (AssociateRemarks != null && other.AssociateRemarks.SequenceEqual(AssociateRemarks))) && other.DataSource == DataSource
                   && other.EndDateTime == EndDateTime && other.SegmentNumber == SegmentNumber && other.SegmentType == SegmentType && other.StartDateTime == StartDateTime;
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            var result = obj as Segment;

            if (result == null)
            {
                // Reached for null or a non-Segment object, so the result is false here.
                return (object)this == obj;
            }
            else
            {
                return Equals(result);
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String">String</see> that represents the current <see cref="T:System.Object">Object</see>.
        /// </summary>
        /// <returns>A <see cref="T:System.String">String</see> that represents the current <see cref="T:System.Object">Object</see>.</returns>
        public override string ToString()
        {
            // Gives the enum member name, for example "Train" for a TrainSegment.
            return Enum.GetName(SegmentType.GetType(), SegmentType);
        }
    }
}
