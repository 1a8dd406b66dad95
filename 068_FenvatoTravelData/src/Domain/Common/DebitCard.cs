#region Namespace Declarations

using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
	/// This information subelement provides details of debit cards used for payment.
	/// </summary>
    public class DebitCard : CreditCard
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="issuer">Issuer of the credit card</param>
        /// <param name="cardNumber">Number of the card</param>
        /// <param name="expiryMonth">Month card expires</param>
        /// <param name="expiryYear">Year card expires</param>
        /// <param name="nameOnCard">Name of person on card</param>
        /// <param name="cardSecurityCode">Optional security code from the card (may be required for acceptance)</param>
        /// <param name="issuerCode">OPTIONAL Issuer code for intial purchase, specified/mandated by provider (may be required for acceptance)</param>
        /// <param name="billingAddress">OPTIONAL Address card holder receives statements at (may be required for acceptance)</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <exception cref="System.ArgumentException">Raised when supplied argument is empty.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Raised if expiry date is invalid.</exception>
        public DebitCard(CreditCardIssuer issuer,
            string cardNumber,
            int expiryMonth,
            int expiryYear,
            string nameOnCard,
            string cardSecurityCode = null,
            string issuerCode = null,
            Address billingAddress = null)
            : base(issuer, cardNumber, expiryMonth, expiryYear, nameOnCard, cardSecurityCode, issuerCode, billingAddress)
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets IssueNumber
        /// </summary>
        public string IssueNumber { get; internal set; }

        #endregion
    }
}
