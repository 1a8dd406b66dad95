/*
 * Travel leg with departure, arrival, origin, destination and a duration in minutes. Origin and
 * Destination refuse to refer to the same Location object, whichever of them is set second. When
 * no duration has been set, Duration works it out from the two times.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using System;
    using Interfaces.Common;

    public class TravelSegment : ITravelSegment
    {
        private DateTime arrival;

        private DateTime departure;

        private Location destination;

        private UInt64 duration;

        private Location origin;

        /// <summary>
        /// The estimated arrival time based upon departure time and travel duration
        /// </summary>
        public DateTime Arrival
        {
            get
            {
                return this.arrival;
            }

            set
            {
                this.arrival = value;
            }
        }

        /// <summary>
        /// Departure time of trip
        /// </summary>
        public DateTime Departure
        {
            get
            {
                return this.departure;
            }

            set
            {
                this.departure = value;
            }
        }

        /// <summary>
        /// Trip destination code
        /// </summary>
        public Location Destination
        {
            get
            {
                return this.destination;
            }

            set
            {
                // Compares references only, so two distinct Location objects with equal content
                // are still accepted.
                if (this.Origin != null && (object)value == (object)this.Origin)
                    throw new FormatException("Origin and Destination cannot be the same");
                
                destination = value;
            }
        }

        /// <summary>
        /// In minutes
        /// </summary>
        public UInt64 Duration
        {
            get
            {
                // With a stored duration of 0, Departure 10:00 and Arrival 12:30 give 150;
                // fractional minutes are truncated, and Arrival before Departure returns the
                // stored 0.
                if (duration == 0 && Departure is DateTime && Arrival is DateTime && Arrival >= Departure)
                    return (UInt64)(Arrival - Departure).TotalMinutes;

                return this.duration;
            }
            set
            {
                // Any non-zero value set here takes precedence over the computed difference.
                this.duration = value;
            }
        }

        /// <summary>
        /// Origin place
        /// </summary>
        public Location Origin
        {
            get
            {
                return this.origin;
            }

            set
            {
                // Same reference check as Destination, reading the backing field directly.
                if (this.destination != null && (object)this.destination == (object)value)
                    throw new FormatException("Origin and Destination cannot be the same");

                this.origin = value;
            }
        }
    }

}
