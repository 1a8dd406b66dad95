/*
 * Describes the brand data of one filed fare component in a quote, with value equality over all
 * eleven properties. The typed Equals compares the fields one by one. The object overload screens
 * out null, same-reference and different-type cases, then hands off to the typed Equals.
 * GetHashCode mixes the same eleven values, so equal instances hash alike in dictionaries and
 * sets.
 */
using System;

namespace Fenvato.TravelData.Air
{
    public class FiledFareBrandDetails : IEquatable<FiledFareBrandDetails>
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly can read and set the
        /// properties but cannot create instances with new.
        /// </summary>
        internal FiledFareBrandDetails()
        {
        }
        public Int32 QuoteNumber { get; set; }
        public Int32 FareComponentNumber { get; set; }
        public string FareBasisCode { get; set; }
        public string TicketDesignator { get; set; }
        public string BoardPointCity { get; set; }
        public string OffPointCity { get; set; }
        public string FareBrandToken { get; set; }
        public string BrandName { get; set; }
        public Int32 PriceByBrandModifier { get; set; }
        public string Spares { get; set; }
        public string SegmentNumberList { get; set; }

        #region Implementation of IEquatable
        /// <summary>
        /// Strings are compared with the static string.Equals, which is ordinal and case-sensitive
        /// and treats two nulls as equal; for example, BrandName "Flex" against "FLEX" makes the
        /// instances unequal.
        /// </summary>
        public bool Equals(FiledFareBrandDetails other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // SegmentNumberList uses ==, which for strings is the same value comparison as
            // string.Equals.
            return QuoteNumber == other.QuoteNumber
                   && FareComponentNumber == other.FareComponentNumber
                   && string.Equals(FareBasisCode, other.FareBasisCode)
                   && string.Equals(TicketDesignator, other.TicketDesignator)
                   && string.Equals(BoardPointCity, other.BoardPointCity)
                   && string.Equals(OffPointCity, other.OffPointCity)
                   && string.Equals(FareBrandToken, other.FareBrandToken)
                   && string.Equals(BrandName, other.BrandName)
                   && PriceByBrandModifier == other.PriceByBrandModifier
                   && string.Equals(Spares, other.Spares)
                   && SegmentNumberList == other.SegmentNumberList;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact type match, so through this overload a derived-class instance
            // never equals a base instance, even with identical properties.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((FiledFareBrandDetails)obj);
        }

        /// <summary>
        /// Any property added to or removed from the Equals comparison must be changed here too, or
        /// equal objects could hash differently. Because every property is settable, the hash
        /// changes when they do, so an instance should not be altered while it is a key in a set or
        /// dictionary.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing in
            // a checked build. Null strings add 0. For example, QuoteNumber 1 and
            // FareComponentNumber 2 give (1 * 397) ^ 2 = 399 after the first two steps.
            unchecked
            {
                int hashCode = QuoteNumber;
                hashCode = (hashCode * 397) ^ FareComponentNumber;
                hashCode = (hashCode * 397) ^ (FareBasisCode != null ? FareBasisCode.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (TicketDesignator != null ? TicketDesignator.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BoardPointCity != null ? BoardPointCity.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (OffPointCity != null ? OffPointCity.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (FareBrandToken != null ? FareBrandToken.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BrandName != null ? BrandName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ PriceByBrandModifier;
                hashCode = (hashCode * 397) ^ (Spares != null ? Spares.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SegmentNumberList != null ? SegmentNumberList.GetHashCode() : 0);
                return hashCode;
            }
        }
        #endregion
    }
}
