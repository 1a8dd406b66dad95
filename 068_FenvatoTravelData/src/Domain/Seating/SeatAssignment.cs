using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Seating
{
    /// <summary>
    /// Encapsulates the sucess or failure of a seat assignment request for a passenger and segment.
    /// </summary>
    public class SeatAssignment : IEquatable<SeatAssignment>
    {
        /// <summary>
        /// Initializes a new instance of the SeatAssignment class.
        /// </summary>
        /// <param name="seatNumber">The seat number assigned.</param>
        /// <param name="status">The reason for failure if the seat assignment was unsuccessful, empty string if successful.</param>
        public SeatAssignment(string seatNumber, string status)
        {
            // Only the seat number is required; Status may be null or empty, and an empty Status
            // means success.
            Verify.ArgumentIsNotNullOrEmpty("seatNumber", seatNumber);
            Number = seatNumber;
            Status = status;
        }

        /// <summary>
        /// The seat number assigned.
        /// </summary>
        public string Number { get; private set; }

        /// <summary>
        /// The reason the seat number could not be assigned.
        /// </summary>
        public string Status { get; private set; }

        /// <summary>
        /// The key value for the assignment.
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// The type of seat assigned.
        /// </summary>
        public string SeatTypeCode { get; internal set; }

        /// <summary>
        /// The flight reference key.
        /// </summary>
        public string SegmentReference { get; internal set; }

        /// <summary>
        /// The flight detail reference key.
        /// </summary>
        public string FlightDetailReference { get; internal set; }

        /// <summary>
        /// The response air segment key.
        /// </summary>
        public string ResponseAirSegmentReference { get; internal set; }

        /// <summary>
        /// Determines if this instance equals another <see cref="SeatAssignment">SeatAssignment</see> equal.
        /// </summary>
        /// <param name="other">The other seat assignment.</param>
        /// <returns>True if this instance contains the same values</returns>
        public bool Equals(SeatAssignment other)
        {
            // The null check comes first, so the comparisons below never dereference a null other.
            if (other == null)
            {
                return false;
            }

            // ResponseAirSegmentReference is not compared, so two assignments that differ only in
            // it are equal. String comparison is ordinal and case sensitive, and two nulls compare
            // equal.
            return this.FlightDetailReference == other.FlightDetailReference && other.Key == this.Key && other.Number == this.Number && other.SeatTypeCode == this.SeatTypeCode && other.SegmentReference == this.SegmentReference && other.Status == this.Status;
        }

        /// <summary>
        /// Override for determining object equality.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>True if the properties of the objects equal each other.</returns>
        public override bool Equals(object obj)
        {
            // GetHashCode is overridden below over the same properties, so equal assignments hash
            // alike in dictionaries and sets.
            SeatAssignment otherAssignment = obj as SeatAssignment;
            if (otherAssignment == null)
            {
                // A non-SeatAssignment object only equals this one by reference; null therefore
                // returns false.
                return this == obj;
            }
            else
            {
                return this.Equals(otherAssignment);
            }
        }

        /// <summary>
        /// Override for computing a hash code consistent with equality.
        /// </summary>
        /// <returns>A hash code built from the properties compared for equality.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = (hash * 31) + (FlightDetailReference == null ? 0 : FlightDetailReference.GetHashCode());
                hash = (hash * 31) + (Key == null ? 0 : Key.GetHashCode());
                hash = (hash * 31) + (Number == null ? 0 : Number.GetHashCode());
                hash = (hash * 31) + (SeatTypeCode == null ? 0 : SeatTypeCode.GetHashCode());
                hash = (hash * 31) + (SegmentReference == null ? 0 : SegmentReference.GetHashCode());
                hash = (hash * 31) + (Status == null ? 0 : Status.GetHashCode());
                return hash;
            }
        }
    }
}
