using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Seat allocation
    /// </summary>
    public sealed class SeatAllocation : IEquatable<SeatAllocation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SeatAllocation" /> class.
        /// </summary>
        internal SeatAllocation()
        { }

        /// <summary>
        /// Get or sets the air segment for the seat preferences
        /// </summary>
        public AirSegment Segment { get; internal set; }

        /// <summary>
        /// Get or sets the passenger the seat belongs to
        /// </summary>
        public Person Passenger { get; internal set; }

        /// <summary>
        /// Gets or sets a status code about what the status of the seat is.
        /// </summary>
        public string StatusCode { get; internal set; }

        /// <summary>
        /// Gets or sets the row number of the seat
        /// </summary>
        public int RowNumber { get; internal set; }

        /// <summary>
        /// Gets or sets the code of the given seat
        /// </summary>
        public string SeatCode { get; internal set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the seat is non-smoking
        /// </summary>
        public bool NonSmoking { get; internal set; }

        /// <summary>
        /// Gets or sets the description of that extra information that is present with seats like - bulk head etc
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether the seat selection is chargeable.
        /// </summary>
        public bool IsChargeable { get; internal set; }

        /// <summary>
        /// Gets or sets the seat price tag
        /// </summary>
        public decimal? SeatPrice { get; internal set; }

        /// <summary>
        /// Gets or sets the currency code for the seat
        /// </summary>
        public string CurrencyCode { get; internal set; }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        ///   <c>true</c> if the specified System.Object is equal to the current System.Object; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(SeatAllocation other)
        {
            // Passenger and Segment are compared from the other side, after checking that the
            // other side is non-null.
            if (other == null)
            {
                return false;
            }
            else if (other.CurrencyCode == CurrencyCode 
                && other.Description == this.Description 
                && other.NonSmoking == NonSmoking 
                && (
                        (Passenger == null && other.Passenger == null)
                        || (Passenger != null && other.Passenger != null && other.Passenger.Equals(Passenger))
                )
                && other.RowNumber == RowNumber 
                && other.SeatCode == SeatCode 
                && other.SeatPrice == SeatPrice
                && ((this.Segment == null && other.Segment == null) || (this.Segment != null && other.Segment != null && other.Segment.Equals(this.Segment)))
                && other.StatusCode == StatusCode
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var result = obj as SeatAllocation;

            if (result == null)
            {
                // Reached for null or a non-SeatAllocation object, so this is false unless obj is
                // this same instance, which cannot happen here.
                return (object)this == obj;
            }
            else
            {
                return Equals(result);
            }
        }

        /// <summary>
        /// Serves as a hash function consistent with <see cref="Equals(SeatAllocation)" />.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (CurrencyCode != null ? CurrencyCode.GetHashCode() : 0);
                hash = hash * 31 + (Description != null ? Description.GetHashCode() : 0);
                hash = hash * 31 + NonSmoking.GetHashCode();
                hash = hash * 31 + RowNumber;
                hash = hash * 31 + (SeatCode != null ? SeatCode.GetHashCode() : 0);
                hash = hash * 31 + SeatPrice.GetHashCode();
                hash = hash * 31 + (StatusCode != null ? StatusCode.GetHashCode() : 0);
                return hash;
            }
        }
    }
}
