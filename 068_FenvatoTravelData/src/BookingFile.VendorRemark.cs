/*
 * Record of one vendor remark on a booking file. It holds a number, vendor type and code, prefix,
 * remark text and creation time, and only assembly code can set them. Equality is by value over
 * all six properties. Any other object, including null, is unequal.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.TravelData
{
    /// <summary>
    /// BookingFileVendorRemark entity class.
    /// </summary>
    [Serializable]
    [SuppressMessage("Gendarme.Rules.Serialization", "SerializableTypesMustHaveTheSerializableAttributeRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "ImplementISerializableCorrectlyRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.BadPractice", "EnumsShouldUseInt32ByDefaultRule", Justification = "Enums are serialized (Int32 int an XML attribute value.")]
    [DebuggerDisplay("Number = {Number}, Remark = {Remark}, RemarkPrefix = {RemarkPrefix}, VendorCode = {VendorCode}, VendorType = {VendorType}, CreatedDateTime = {CreatedDateTime}")]
    public sealed class BookingFileVendorRemark : IEquatable<BookingFileVendorRemark>
    {
        internal BookingFileVendorRemark()
        {
        }

        public int Number
        {
            get;
            internal set;
        }

        public VendorType VendorType
        {
            get;
            internal set;
        }

        public DateTime CreatedDateTime
        {
            get;
            internal set;
        }

        public string RemarkPrefix
        {
            get;
            internal set;
        }

        public string VendorCode
        {
            get;
            internal set;
        }

        public string Remark
        {
            get;
            internal set;
        }

        public bool Equals(BookingFileVendorRemark other)
        {
            if (other == null)
            {
                return false;
            }

            // CreatedDateTime uses DateTime equality, which compares ticks and ignores Kind. The
            // string fields use ordinal, case-sensitive equality.
            return other.CreatedDateTime == CreatedDateTime
                && other.Number == Number
                && other.Remark == Remark
                && other.RemarkPrefix == RemarkPrefix
                && other.VendorCode == VendorCode
                && other.VendorType == VendorType;
        }

        public override bool Equals(object obj)
        {
            if (obj is BookingFileVendorRemark vendorRemark)
            {
                return Equals(vendorRemark);
            }

            // Reached only when obj is null or another type, so this reference check returns
            // false.
            return ReferenceEquals(this, obj);
        }
    }
}
