using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents the all the data pertaining to a Penalty Fare
    /// </summary>
    public class PenaltyFareInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PenaltyFareInfo" /> class.
        /// </summary>
        /// <param name="prohibitPenaltyFares">if set to <c>true</c> [prohibit penalty fares].</param>
        /// <param name="amount">The amount.</param>
        /// <param name="currencyCode">The currency code.</param>
        public PenaltyFareInfo(bool prohibitPenaltyFares, decimal amount, string currencyCode) : this(prohibitPenaltyFares)
        {
            // Currency code must be present and well-formed before an Amount is built; errors
            // throw rather than return.
            Verify.ArgumentIsNotNullOrEmpty("currencyCode", currencyCode);

            var error = ValidationHelper.ValidateCurrencyCode(currencyCode);
            if (!(string.IsNullOrEmpty(error)))
            {
                throw new System.ArgumentException(error);
            }

            Amount = new Amount(currencyCode, amount);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PenaltyFareInfo" /> class.
        /// </summary>
        /// <param name="prohibitPenaltyFares">if set to <c>true</c> [prohibit penalty fares].</param>
        /// <param name="amount">The amount.</param>
        public PenaltyFareInfo(bool prohibitPenaltyFares, Amount amount) : this(prohibitPenaltyFares)
        {
            // Either an amount or a percentage is set, never both; the other stays null.
            Verify.ArgumentIsNotNull("amount", amount);

            Amount = amount;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PenaltyFareInfo" /> class.
        /// </summary>
        /// <param name="prohibitPenaltyFares">if set to <c>true</c> [prohibit penalty fares].</param>
        /// <param name="percentage">The percentage.</param>
        public PenaltyFareInfo(bool prohibitPenaltyFares, decimal percentage) : this(prohibitPenaltyFares)
        {
            // The percentage is stored without a range check.
            Percentage = percentage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PenaltyFareInfo" /> class.
        /// </summary>
        /// <param name="prohibitPenaltyFares">if set to <c>true</c> [prohibit penalty fares].</param>
        private PenaltyFareInfo(bool prohibitPenaltyFares)
        {
            // Shared by the public constructors so the prohibit flag is always set first.
            ProhibitPenaltyFares = prohibitPenaltyFares;
        }

        /// <summary>
        /// Gets whether penalty fares are prohibited.
        /// </summary>
        /// <value>The amount.</value>
        public bool ProhibitPenaltyFares { get; private set; }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public Amount Amount { get; private set; }

        /// <summary>
        /// Gets the percentage.
        /// </summary>
        /// <value>The percentage.</value>
        public decimal? Percentage { get; private set; }
    }
}
