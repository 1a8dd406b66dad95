using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents information about original and conjunction tickets. This information is provided in the
    /// AirExchange command, which is used to exchange a non-refundable air ticket for a different
    /// non-refundable air ticket.
    /// </summary>
    public sealed class ExchangeTicket : IEquatable<ExchangeTicket>
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public ExchangeTicket()
        {
        }

        /// <summary>
        /// The original ticket number.
        /// </summary>
        public string OriginalTicketNumber { get; set; }

        /// <summary>
        /// The conjunctive ticket suffix.
        /// </summary>
        public string ConjunctiveTicketSuffix { get; set; }

        /// <summary>
        /// The residual amount.
        /// </summary>
        public string ResidualAmount { get; set; }

        /// <summary>
        /// The residual currency.
        /// </summary>
        public string ResidualCurrency { get; set; }

        /// <summary>
        /// Determines if two objects of type <see cref="ExchangeTicket"/> are equal. This
        /// signature provides strong typing in .Net and opacity.
        /// </summary>
        /// <param name="other">The object to compare against.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public bool Equals(ExchangeTicket other)
        {
            // A null argument is never equal, which keeps the comparison symmetric with
            // Equals(object).
            if (other == null)
            {
                return false;
            }

            // Every field is compared as an ordinal string, so "10.00" and "10" count as different
            // residual amounts. GetHashCode combines the same four fields, so equal instances group
            // together in hash-based collections.
            return other.OriginalTicketNumber == OriginalTicketNumber &&
                other.ConjunctiveTicketSuffix == ConjunctiveTicketSuffix &&
                other.ResidualAmount == ResidualAmount &&
                other.ResidualCurrency == ResidualCurrency;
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
            ExchangeTicket exchangeTicket = obj as ExchangeTicket;
            // For a null or non-ExchangeTicket argument, the method falls back to reference
            // equality, which can only be true when obj is this object.
            if (exchangeTicket == null)
            {
                return object.ReferenceEquals(this, obj);
            }

            // A matching type is handed to the typed overload, so both paths compare the same four
            // fields.
            return Equals(exchangeTicket);
        }

        /// <summary>
        /// Returns a hash code built from the same fields that are used for equality.
        /// </summary>
        /// <returns>The hash code for this object.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (OriginalTicketNumber == null ? 0 : OriginalTicketNumber.GetHashCode());
                hash = hash * 31 + (ConjunctiveTicketSuffix == null ? 0 : ConjunctiveTicketSuffix.GetHashCode());
                hash = hash * 31 + (ResidualAmount == null ? 0 : ResidualAmount.GetHashCode());
                hash = hash * 31 + (ResidualCurrency == null ? 0 : ResidualCurrency.GetHashCode());
                return hash;
            }
        }
    }
}
