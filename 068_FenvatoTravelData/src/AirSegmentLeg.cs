/*
 * Describes one leg of an air segment: endpoints with terminals, departure time, duration,
 * equipment and a change-of-gauge flag. Equality covers all eight properties, and the hash code
 * uses only the value-typed members and terminals. Setters are internal, so legs are built inside
 * this assembly and read elsewhere.
 */
using System;

namespace Fenvato.TravelData
{
    public sealed class AirSegmentLeg : IEquatable<AirSegmentLeg>
    {
        #region Public Properties

        public IataLocation Origin { get; internal set; }

        public string OriginTerminal { get; internal set; }

        public IataLocation Destination { get; internal set; }

        public string DestinationTerminal { get; internal set; }

        public DateTime DepartureDate { get; internal set; }

        public TimeSpan FlightDuration { get; internal set; }

        public AirEquipment Equipment { get; internal set; }

        public bool ChangeOfGauge { get; internal set; }
        #endregion

        #region IEquatable
        /// <summary>
        /// Locations and equipment compare through their own Equals, with both null counting as
        /// equal and a single null as different. DepartureDate compares ticks only, so the same
        /// clock time marked UTC or local still matches.
        /// </summary>
        public bool Equals(AirSegmentLeg other)
        {
            if (other == null)
            {
                return false;
            }

            if (other.ChangeOfGauge == ChangeOfGauge &&
                other.DepartureDate == DepartureDate &&
                ((this.Destination == null && other.Destination == null) || (this.Destination != null && other.Destination != null && other.Destination.Equals(this.Destination))) &&
                other.DestinationTerminal == DestinationTerminal &&
                ((this.Equipment == null && other.Equipment == null) || (this.Equipment != null && other.Equipment != null && other.Equipment.Equals(this.Equipment))) &&
                other.FlightDuration == FlightDuration &&
                ((this.Origin == null && other.Origin == null) || (this.Origin != null && other.Origin != null && other.Origin.Equals(this.Origin))) &&
                other.OriginTerminal == OriginTerminal)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null or non-leg arguments give false through the reference check; leg arguments go to
        /// the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as AirSegmentLeg;

            if (other == null)
            {
                return this == obj;
            }

            return Equals(other);
        }

        /// <summary>
        /// Built from the value members only, so that it agrees with Equals whatever the
        /// location and equipment types do for their own hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            // Starts from the departure hash, then for each later field multiplies by 397 and XORs
            // in that field's hash; unchecked lets the product wrap. Null terminals contribute 0,
            // which keeps equal legs with two null terminals on the same hash.
            unchecked
            {
                int hash = DepartureDate.GetHashCode();
                hash = (hash * 397) ^ FlightDuration.GetHashCode();
                hash = (hash * 397) ^ ChangeOfGauge.GetHashCode();
                hash = (hash * 397) ^ (OriginTerminal != null ? OriginTerminal.GetHashCode() : 0);
                hash = (hash * 397) ^ (DestinationTerminal != null ? DestinationTerminal.GetHashCode() : 0);
                return hash;
            }
        }
        #endregion
    }
}
