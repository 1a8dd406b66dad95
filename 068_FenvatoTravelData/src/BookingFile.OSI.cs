/*
 * Holds one other-supplementary-information entry of a booking file: a carrier, a free-text
 * message and a sequence number that only assembly code can assign. Equality is by value over all
 * three, and the hash code mixes the same three fields, so two entries that differ only in Number
 * are unequal.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.TravelData
{
    /// <summary>
    /// BookingFileOtherSupplementaryInformation entity class.
    /// </summary>
    [Serializable]
    [SuppressMessage("Gendarme.Rules.Serialization", "SerializableTypesMustHaveTheSerializableAttributeRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "ImplementISerializableCorrectlyRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "DeclareDeserializationConstructorRule", Justification = "Constructor is private.")]
    [DebuggerDisplay("Number = {Number}, Carrier = {Carrier}, Message = {Message}")]
    public sealed class BookingFileOtherSupplementaryInformation : IEquatable<BookingFileOtherSupplementaryInformation>
    {
        public BookingFileOtherSupplementaryInformation(AirVendor carrier, string message)
        {
            Carrier = carrier;
            Message = message;
        }

        internal BookingFileOtherSupplementaryInformation()
        {
        }

        public int Number
        {
            get;
            internal set;
        }

        public AirVendor Carrier
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public bool Equals(BookingFileOtherSupplementaryInformation other)
        {
            // A null Carrier equals only another null Carrier; otherwise the other side's
            // Carrier.Equals decides. Message uses ordinal string equality, so letter case
            // matters.
            return other != null
                && ((Carrier == null && other.Carrier == null) || (Carrier != null && other.Carrier != null && other.Carrier.Equals(Carrier)))
                && other.Message == Message
                && other.Number == Number;
        }

        public override bool Equals(object obj)
        {
            if (obj is BookingFileOtherSupplementaryInformation info)
            {
                return Equals(info);
            }

            // Reached only when obj is null or another type; this instance is of this type, so the
            // reference check returns false in both cases.
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap on overflow rather than throw in a checked
            // build. With null Carrier and Message and Number 2: 17*31 = 527, 527*31 = 16337,
            // 16337*31 + 2 = 506449.
            unchecked
            {
                int hash = 17;
                hash = (hash * 31) + (Carrier != null ? Carrier.GetHashCode() : 0);
                hash = (hash * 31) + (Message != null ? Message.GetHashCode() : 0);
                hash = (hash * 31) + Number;
                return hash;
            }
        }
    }
}
