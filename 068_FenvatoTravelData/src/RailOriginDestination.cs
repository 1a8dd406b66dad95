using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.TravelData
{
    /// <summary>
    /// The rail origin destination.
    /// </summary>
    [Serializable]
    [SuppressMessage("Gendarme.Rules.Serialization", "SerializableTypesMustHaveTheSerializableAttributeRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "ImplementISerializableCorrectlyRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.BadPractice", "EnumsShouldUseInt32ByDefaultRule", Justification = "Enums are serialized (Int32 int an XML attribute value.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "DeclareDeserializationConstructorRule", Justification = "Constructor is private.")]
    public sealed class RailOriginDestination
    {
        /// <summary>
        /// Segments stays null until it is set internally.
        /// </summary>
        internal RailOriginDestination() { }

        /// <summary>
        /// The rail segments.
        /// </summary>
        public ReadOnlyCollection<RailSegment> Segments { get; internal set; }

        /// <summary>
        /// The description of this origin destination.
        /// </summary>
        public string RouteDescription { get; internal set; }

        /// <summary>
        /// The supplier code.
        /// </summary>
        public string SupplierCode { get; internal set; }

        /// <summary>
        /// "Returns a string that represents the current object."
        /// </summary>
        public override string ToString()
        {
            // An empty description falls back to the type name.
            if (!string.IsNullOrEmpty(this.RouteDescription))
            {
                return this.RouteDescription;
            }

            return base.ToString();
        }
    }
}
