/*
 * Represents a discount card identified by a required code, with an optional number of at most 36
 * characters, a description and a key. Equality compares all four strings, while hashing uses only
 * code and number, so equal cards always hash alike.
 */
using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    public class DiscountCard : IEquatable<DiscountCard>
    {
        #region construction

        /// <summary>
        /// Number, description and key default to empty strings, which pass number validation.
        /// </summary>
        public DiscountCard(string code)
            : this(code, string.Empty, string.Empty, string.Empty)
        {
        }

        public DiscountCard(string code, string number, string description, string key)
        {
            Verify.ArgumentIsNotNullOrEmpty("code", code);

            ValidateNumber(number);

            Code = code;
            Number = number;
            Description = description;
            Key = key;
        }
        #endregion

        #region public properties

        public string Code { get; private set; }

        public string Number { get; private set; }

        public string Description { get; set; }

        public string Key { get; set; }

        #endregion

        #region static methods

        /// <summary>
        /// Null or empty numbers are accepted, while a 37-character number throws
        /// ArgumentException.
        /// </summary>
        private static void ValidateNumber(string number)
        {
            if (!string.IsNullOrEmpty(number) && number.Length > 36)
            {
                throw new ArgumentException("Discount Card Number cannot be longer than 36 characters.");
            }
        }

        #endregion

        #region IEquatable<DiscountCard> Members

        public bool Equals(DiscountCard other)
        {
            if (other == null)
            {
                return false;
            }

            // Two cards with the same code and number but different descriptions are unequal yet
            // share a hash, which hashing permits.
            return Code == other.Code && Description == other.Description && Key == other.Key && Number == other.Number;
        }

        #endregion

        #region object overrides

        public override bool Equals(object obj)
        {
            DiscountCard discountCard = obj as DiscountCard;

            if (discountCard == null)
            {
                // Reached only for null or an object that is not a DiscountCard, so this returns
                // false.
                return ReferenceEquals(this, obj);
            }

            return Equals(discountCard);
        }

        public override int GetHashCode()
        {
            // Uses only the fields that cannot change after construction.
            unchecked
            {
                // unchecked lets the multiply by 397 wrap on overflow instead of throwing. A null
                // Number contributes 0 to the hash.
                int hash = Code.GetHashCode();
                hash = (hash * 397) ^ (Number != null ? Number.GetHashCode() : 0);
                return hash;
            }
        }

        #endregion
    }
}
