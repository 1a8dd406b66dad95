using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents boarding fees that are usually included in the fare when a ticket is issued.
    /// </summary>
    public sealed class PassengerFacilityCharge : IEquatable<PassengerFacilityCharge>
    {
        /// <summary>
        /// The airport code.
        /// </summary>
        public string AirportCode { get; set; }

        /// <summary>
        /// The amount.
        /// </summary>
        public string Amount { get; set; }

        /// <summary>
        /// The currency.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Determines if two <see cref="PassengerFacilityCharge"/> objects are equal.
        /// </summary>
        /// <param name="other">The object to compare against.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public bool Equals(PassengerFacilityCharge other)
        {
            // A null argument is never equal.
            if (other == null)
            {
                return false;
            }

            // Amount here is a string, so "5.0" and "5.00" are not equal, unlike TicketPFC, which
            // compares decimal amounts.
            return other.AirportCode == AirportCode && other.Amount == Amount &&
                other.Currency == Currency;
        }

        /// <summary>
        /// Determines if two objects are equal.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // If the cast fails then go straight to the simple reference check to prevent
            // the chance of a stack overflow.
            PassengerFacilityCharge facilityCharge = obj as PassengerFacilityCharge;
            // A null argument or a different type falls back to reference equality.
            if (facilityCharge == null)
            {
                return object.ReferenceEquals(this, obj);
            }

            // Both Equals overloads share the same field comparison.
            return Equals(facilityCharge);
        }

        /// <summary>
        /// Returns a hash code based on the same fields used for equality.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (AirportCode == null ? 0 : AirportCode.GetHashCode());
                hash = hash * 31 + (Amount == null ? 0 : Amount.GetHashCode());
                hash = hash * 31 + (Currency == null ? 0 : Currency.GetHashCode());
                return hash;
            }
        }
    }
}
