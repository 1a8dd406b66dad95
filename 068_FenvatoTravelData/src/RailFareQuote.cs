using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Rail fare quote.
    /// </summary>
    [Serializable]
    [SuppressMessage("Gendarme.Rules.Serialization", "SerializableTypesMustHaveTheSerializableAttributeRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "ImplementISerializableCorrectlyRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "DeclareDeserializationConstructorRule", Justification = "Constructor is private.")]
    public sealed class RailFareQuote
    {
        /// <summary>
        /// Fares and OriginDestinations stay null until they are set internally.
        /// </summary>
        internal RailFareQuote() { }

        /// <summary>
        /// The rail fare quotes.
        /// </summary>
        public ReadOnlyCollection<RailFare> Fares { get; internal set; }

        /// <summary>
        /// The origin destinations for this rail fare quote.
        /// </summary>
        public ReadOnlyCollection<RailOriginDestination> OriginDestinations { get; internal set; }
    }
}
