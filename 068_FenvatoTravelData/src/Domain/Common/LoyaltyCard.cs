using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Encapsulates anything/everything to do with loyalty card
    /// </summary>
    public class LoyaltyCard : IEquatable<LoyaltyCard>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="LoyaltyCard" /> class.
        /// </summary>
        /// <param name="supplierCode">The supplier code.</param>
        /// <param name="cardNumber">The card number.</param>
        /// <exception cref="System.ArgumentNullException">
        /// supplierCode
        /// or
        /// cardNumber
        /// </exception>
        public LoyaltyCard(string supplierCode, string cardNumber)
        {
            // Only the two identifying values are required; all other card details are set through
            // internal setters.
            Verify.ArgumentIsNotNullOrEmpty("supplierCode", supplierCode);
            Verify.ArgumentIsNotNullOrEmpty("cardNumber", cardNumber); //value

            SupplierCode = supplierCode; //.SupplierCode
            CardNumber = cardNumber; //Value           
        }

        #region - properties -

        /// <summary>
        /// Gets the supplier code (MIN LENGTH: 2, MAX LENGTH: 2).
        /// </summary>
        /// <value>The supplier code.</value>
        public string SupplierCode { get; private set; }       
        
        /// <summary>
        /// Gets the card number (MIN LENGTH: 3, MAX LENGTH: 19).
        /// </summary>
        /// <value>The card number.</value>
        public string CardNumber { get; private set; } 

        /// <summary>
        /// Gets or sets the alliance level (UAPI reflects this with Type attribute)
        /// </summary>
        /// <value>The alliance level.</value>
        public string AllianceLevel { get; internal set; }

        /// <summary>
        /// Gets or sets the Value attribute - The existing Value property will not be used.
        /// As per latest requirement, the status information of LoyaltyCard type is stored in freeText
        /// This is to avoid conflict between other LoyaltyCards.
        /// </summary>
        /// <value>The free text.</value>
        public string FreeText { get; internal set; }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets or sets the level (refer to the message (UAPI/TPF Comparison Guide).doc; Section: 7.2.2.3 MEMBERSHIP MILEAGE for clarification)
        /// </summary>
        /// <value>The level.</value>
        public string Level { get; internal set; }

        /// <summary>
        /// Gets or sets the membership program (MAX LENGTH: 25)
        /// </summary>
        /// <value>The membership program.</value>
        public string MembershipProgram { get; internal set; }

        /// <summary>
        /// Gets or sets the membership status (MAX LENGTH: 15) In UAPI this is represented by the Type attribute.
        /// </summary>
        /// <value>The membership status.</value>
        public string MembershipStatus { get; internal set; }
        
        /// <summary>
        /// Gets or sets the priority code.
        /// </summary>
        /// <value>The priority code.</value>
        public string PriorityCode { get; internal set; }

        /// <summary>
        /// Gets or sets the status (MAX LENGTH: 15).  In UAPI this is represented by the RelatedType attribute.
        /// </summary>
        /// <value>The status.</value>
        public string Status { get; internal set; }
       
        /// <summary>
        /// Gets or sets the type of the supplier (associated supplier (SupplierCode)).
        /// </summary>
        /// <value>The type of the supplier.</value>
        public SegmentType? SupplierType { get; internal set; }
        #endregion

        #region - methods -
        #region IEquatable<LoyaltyCard> Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        public bool Equals(LoyaltyCard other)
        {
            // Every public property is compared, including Key and FreeText, so two cards with the
            // same supplier and number but different keys are not equal.
            if (other == null)
            {
                return false;
            }

            // Strings are compared with ==, which is ordinal and case-sensitive.
            return AllianceLevel == other.AllianceLevel &&
                   CardNumber == other.CardNumber &&
                   FreeText == other.FreeText &&
                   Key == other.Key &&
                   Level == other.Level &&
                   MembershipProgram == other.MembershipProgram &&
                   MembershipStatus == other.MembershipStatus &&
                   PriorityCode == other.PriorityCode &&
                   Status == other.Status &&
                   SupplierCode == other.SupplierCode &&
                   SupplierType == other.SupplierType;
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equals is overridden together with GetHashCode, so hash-based collections group
            // equal cards.
            var other = obj as LoyaltyCard;
            if (other == null)
            {
                // For a non-LoyaltyCard argument, including null, this reduces to a reference
                // check and is false.
                return (this == obj);
            }

            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code consistent with <see cref="Equals(LoyaltyCard)" />.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (AllianceLevel != null ? AllianceLevel.GetHashCode() : 0);
                hash = hash * 31 + (CardNumber != null ? CardNumber.GetHashCode() : 0);
                hash = hash * 31 + (FreeText != null ? FreeText.GetHashCode() : 0);
                hash = hash * 31 + (Key != null ? Key.GetHashCode() : 0);
                hash = hash * 31 + (Level != null ? Level.GetHashCode() : 0);
                hash = hash * 31 + (MembershipProgram != null ? MembershipProgram.GetHashCode() : 0);
                hash = hash * 31 + (MembershipStatus != null ? MembershipStatus.GetHashCode() : 0);
                hash = hash * 31 + (PriorityCode != null ? PriorityCode.GetHashCode() : 0);
                hash = hash * 31 + (Status != null ? Status.GetHashCode() : 0);
                hash = hash * 31 + (SupplierCode != null ? SupplierCode.GetHashCode() : 0);
                hash = hash * 31 + SupplierType.GetHashCode();
                return hash;
            }
        }

        #endregion
    }
}
