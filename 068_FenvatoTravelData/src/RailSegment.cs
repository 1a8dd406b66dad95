using System;
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A rail segment.
    /// </summary>
    [Serializable]
    [SuppressMessage("Gendarme.Rules.Serialization", "SerializableTypesMustHaveTheSerializableAttributeRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "ImplementISerializableCorrectlyRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "DeclareDeserializationConstructorRule", Justification = "Constructor is private.")]
    public sealed class RailSegment : Segment
    {
        /// <summary>
        /// All members are set internally, so instances only come from within this library.
        /// </summary>
        internal RailSegment() { }

        /// <summary>
        /// The type of this segment.
        /// </summary>
        public override SegmentType SegmentType
        {
            get
            {
                // Every rail segment reports this fixed type, whatever data it holds.
                return SegmentType.RailContentHub;
            }
        }

        /// <summary>
        /// The origin code of the rail segment.
        /// </summary>
        public string OriginCode { get; internal set; }

        /// <summary>
        /// The origin station name.
        /// </summary>
        public string OriginStationName { get; internal set; }

        /// <summary>
        /// The destination code of the rail segment.
        /// </summary>
        public string DestinationCode { get; internal set; }

        /// <summary>
        /// The destination station name.
        /// </summary>
        public string DestinationStationName { get; internal set; }

        /// <summary>
        /// The transport mode supporting this rail segment.
        /// </summary>
        public string TransportMode { get; internal set; }

        /// <summary>
        /// The transport code.
        /// </summary>
        public string TransportCode { get; internal set; }

        /// <summary>
        /// True if a reservation is required for this rail segment.
        /// </summary>
        public bool ReservationRequired { get; internal set; }

        /// <summary>
        /// True if seat assignment is available on this rail segment.
        /// </summary>
        public bool SeatAssignable { get; internal set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // Formats as "ORIGIN-DESTINATION" only when both codes exist; otherwise it falls back
            // to the base text.
            if (!string.IsNullOrEmpty(this.OriginCode) && !string.IsNullOrEmpty(this.DestinationCode))
            {
                return this.OriginCode + "-" + this.DestinationCode;
            }

            return base.ToString();
        }
    }
}
