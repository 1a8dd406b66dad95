using System;
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.TravelData
{
    /// <summary>
    /// The rail fare component.
    /// </summary>
    [Serializable]
    [SuppressMessage("Gendarme.Rules.Serialization", "SerializableTypesMustHaveTheSerializableAttributeRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "ImplementISerializableCorrectlyRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "DeclareDeserializationConstructorRule", Justification = "Constructor is private.")]
    public sealed class RailFareComponent
    {
        /// <summary>
        /// All members are set internally, so instances only come from within this library.
        /// </summary>
        internal RailFareComponent() { }

        /// <summary>
        /// The origin code of the fare segment.
        /// </summary>
        public string OriginCode { get; internal set; }

        /// <summary>
        /// The origin station name of the fare segment.
        /// </summary>
        public string OriginStationName { get; internal set; }

        /// <summary>
        /// The destination code of the fare segment.
        /// </summary>
        public string DestinationCode { get; internal set; }

        /// <summary>
        /// The destination station name.
        /// </summary>
        public string DestinationStationName { get; internal set; }

        /// <summary>
        /// The cabin class of this rail fare component.
        /// </summary>
        public string CabinClass { get; internal set; }

        /// <summary>
        /// The fare basis of this rail fare component.
        /// </summary>
        public string FareBasis { get; internal set; }

        /// <summary>
        /// The passenger type code for this rail fare component.
        /// </summary>
        public string PassengerTypeCode { get; internal set; }

        /// <summary>
        /// The fare effective date for this rail fare component.
        /// </summary>
        public DateTimeOffset FareEffectiveDate { get; internal set; }

        /// <summary>
        /// The amount of this rail fare component.
        /// </summary>
        public double FareAmount { get; internal set; }

        /// <summary>
        /// The currency of the fare amount.
        /// </summary>
        public string FareAmountCurrency { get; internal set; }

        /// <summary>
        /// The description of the route associated with the rail fare component.
        /// </summary>
        public string RouteDescription { get; internal set; }
    }
}
