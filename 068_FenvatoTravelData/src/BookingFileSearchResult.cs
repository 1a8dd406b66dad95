using System;

namespace Fenvato.TravelData
{
    /// <summary>

    /// Represents a booking file search result

    /// </summary>

    public sealed class BookingFileSearchResult
    {
        
        /// <summary>
        /// Only code in this assembly creates results. The host starts as UnknownOrMultiple, so a
        /// result whose source is never assigned does not claim a specific host.
        /// </summary>
        internal BookingFileSearchResult()
        {
            this.Host = Gds.UnknownOrMultiple;
        }

        /// <summary>

        /// Gets the host.

        /// </summary>

        public Gds Host { get; internal set; }

        /// <summary>

        /// Gets the PNR record locator.

        /// </summary>

        public string RecordLocator { get; internal set; }

        /// <summary>

        /// Gets a unique identifier for the booking file.

        /// </summary>

        public string FileAddress { get; internal set; }
        
        /// <summary>

        /// Gets the number of seats/passengers.

        /// </summary>

        public int NumberOfSeats { get; internal set; }

        /// <summary>

        /// Gets the date of the first segment in the PNR.

        /// </summary>

        public DateTime FirstSegmentDate { get; internal set; }

        /// <summary>

        /// Gets a value indicating whether the booking file has been cancelled.

        /// </summary>

        public bool Canceled { get; internal set; }

        /// <summary>

        /// Gets the first passenger name.

        /// </summary>

        public string PassengerName { get; internal set; }

        /// <summary>

        /// Gets a list of cities covered in the itinerary.

        /// </summary>

        /// <remarks>Only populated by Elsavan.</remarks>

        public string Cities { get; internal set; }

        /// <summary>

        /// Returns a <see cref="System.String"/> that represents this instance.

        /// </summary>

        /// <returns>

        /// A <see cref="System.String"/> that represents this instance.

        /// </returns>

        public override string ToString()
        {
            // Both the locator and the passenger name must be non-empty to get the "<locator> -
            // <name>" form. If either is null or empty, the full type name from base.ToString is
            // returned instead.
            if (!string.IsNullOrEmpty(this.RecordLocator) && !string.IsNullOrEmpty(this.PassengerName))
            {
                return this.RecordLocator + " - " + this.PassengerName;
            }

            return base.ToString();
        }
    }
}
