using System;


namespace Fenvato.TravelData
{
    /// <summary>
    /// Encapsulates a Booking File Link between the original booking file of a divided booking and a linked booking file
    /// </summary>
    /// <remarks>Used to identify a divided booking</remarks>
    public sealed class BookingFileLink : IEquatable<BookingFileLink>
    {
        /// <summary>
        /// Only code in the same assembly creates links; every property has an internal setter, so
        /// outside callers cannot alter a link.
        /// </summary>
        internal BookingFileLink()
        {
        }

        /// <summary>
        /// Passenger Name
        /// </summary>
        /// <value>The &quot;name&quot; of the person associated to the Link</value>
        public string PassengerName { get; internal set; }


        /// <summary>
        /// Is the Passenger Name truncated?
        /// </summary>
        /// <value>True if the name associated to a Link is truncated</value>
        /// <remarks>Divide limits the part of a name to 10</remarks>
        public bool PassengerNameIsTruncated { get; internal set; }


        /// <summary>
        /// Determines if the data originate from a Child Booking
        /// </summary>
        /// <value>True if the Link corresponds to a linked booking</value>
        public bool DataIsForAChildBooking { get; internal set; }


        /// <summary>
        /// Record Locator of the linked booking
        /// </summary>
        /// <value>Booking File Reference of the linked booking associated to this Link</value>
        public string RecordLocator { get; internal set; }


        /// <summary>
        /// Date and time of the division
        /// </summary>
        /// <value>The Date and Time the booking has been divided</value>
        public DateTime DividedDateTime { get; internal set; }

        /// <summary>
        /// Determines if two BookingFileLink are equal
        /// </summary>
        /// <param name="other">Object to compare with</param>
        /// <returns>True if objects</returns>
        public bool Equals(BookingFileLink other)
        {
            // Equality uses every property, and DividedDateTime is compared down to the tick, so
            // two links that differ only in seconds are not equal.
            if (other == null)
            {
                return false;
            }

            // PassengerName is compared as stored; a truncated name and its full form differ both
            // in the name and in the truncation flag.
            return other.DataIsForAChildBooking == DataIsForAChildBooking && other.DividedDateTime == DividedDateTime &&
                   other.PassengerName == PassengerName && other.PassengerNameIsTruncated == PassengerNameIsTruncated &&
                   other.RecordLocator == RecordLocator;
        }

        /// <summary>
        /// Determines if two BookingFileLink are equal
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns>True if objects</returns>
        public override bool Equals(object obj)
        {
            // A null or non-matching type gives false through the reference check, since this
            // instance is never null.
            BookingFileLink other = obj as BookingFileLink;

            if (other == null)
            {
                return (this == obj);
            }

            return Equals(other);
        }
    }
}
