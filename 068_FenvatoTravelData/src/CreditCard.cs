using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A card used to make a booking. 
    /// <para/>Certain numbers may invoke a bin number which changes the booking currency according to a currency settlement table

    /// </summary>
    public class CreditCard
    {
        /// <summary>
        /// Holds the caller's value, which is used only when Issuer is Unknown.
        /// </summary>
        private string _issuerCode;

        /// <summary>
        /// Initializes a new instance of <see cref="CreditCard"/> class.
        /// </summary>
        /// <param name="issuer">The issuer off the card.</param>
        /// <param name="cardNumber">The card number.</param>
        /// <param name="expiryMonth">The expiry month.</param>
        /// <param name="expiryYear">The expiry year.</param>
        /// <param name="nameOnCard">The name on card.</param>
        /// <param name="cardSecurityCode">The card security code.</param>
        /// <param name="issuerCode">Issuer code.</param>
        /// <param name="billingAddress">The billing address.</param>
        /// <exception cref="System.ArgumentNullException">cardNumber</exception>
        /// <exception cref="ArgumentNullException"><paramref name="cardNumber"/> is <see langword="null"/></exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="expiryMonth"/> is not between 1-12.</exception>
        public CreditCard(CreditCardIssuer issuer, string cardNumber, int expiryMonth, int expiryYear, string nameOnCard, string cardSecurityCode = null, string issuerCode = null, Address billingAddress = null)
        {
            // The month is checked before the card number, so an invalid month is reported first
            // even when the number is also missing.
            if (expiryMonth < 1 || expiryMonth > 12)
            {
                throw new ArgumentOutOfRangeException("expiryMonth");
            }

            // An empty number also throws ArgumentNullException, not only null.
            if (string.IsNullOrEmpty(cardNumber))
            {
                throw new ArgumentNullException("cardNumber");
            }

            Issuer = issuer;
            CardNumber = cardNumber;
            ExpiryMonth = expiryMonth;
            ExpiryYear = expiryYear;
            NameOnCard = nameOnCard;

            // Empty optional values are not stored, so the property keeps its default value.
            if (!string.IsNullOrEmpty(cardSecurityCode))
            {
                CardSecurityCode = cardSecurityCode;
            }

            if (!string.IsNullOrEmpty(issuerCode))
            {
                IssuerCode = issuerCode;
            }

            if (billingAddress != null)
            {
                BillingAddress = billingAddress;
            }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CreditCard"/> class..
        /// <para/>Extended for SellMchs method
        /// </summary>
        /// <param name="issuer">The issuer off the card.</param>
        /// <param name="cardNumber">The card number.</param>
        /// <param name="expiryMonth">The expiry month.</param>
        /// <param name="expiryYear">The expiry year.</param>
        /// <param name="nameOnCard">The name on card.</param>
        /// <param name="cardSecurityCode">The card security code.</param>
        /// <param name="issuerCode">Issuer code.</param>
        /// <param name="approvalCode">Approval code.</param>
        /// <exception cref="System.ArgumentNullException">cardNumber</exception>
        /// <exception cref="ArgumentNullException"><paramref name="cardNumber"/> is <see langword="null"/></exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="expiryMonth"/> is not between 1-12.</exception>
        public CreditCard(CreditCardIssuer issuer, string cardNumber, int expiryMonth, int expiryYear, string nameOnCard, string cardSecurityCode, string issuerCode, string approvalCode) 
            : this(issuer, cardNumber, expiryMonth, expiryYear, nameOnCard, cardSecurityCode, issuerCode)
        {
            if (!string.IsNullOrEmpty(approvalCode))
            {
                ApprovalCode = approvalCode;
            }
        }

       
        /// <summary>
        /// Initializes a new instance of <see cref="CreditCard"/> class..
        /// <para/>Extended for Garrino method
        /// </summary>
        /// <param name="issuer">The issuer off the card.</param>
        /// <param name="cardNumber">The card number.</param>
        /// <param name="expiryMonth">The expiry month.</param>
        /// <param name="expiryYear">The expiry year.</param>
        /// <param name="nameOnCard">The name on card.</param>
        /// <param name="cardSecurityCode">The card security code.</param>
        public CreditCard(CreditCardIssuer issuer, string cardNumber, int expiryMonth, int expiryYear, string nameOnCard, string cardSecurityCode) 
            : this(issuer, cardNumber, expiryMonth, expiryYear, nameOnCard)
        {
            // Unlike the main constructor, this one stores an empty or null security code as it
            // is.
            CardSecurityCode = cardSecurityCode;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CreditCard"/> class..
        /// <para/>Extended for Garrino method
        /// </summary>
        /// <param name="issuer">The issuer off the card.</param>
        /// <param name="cardNumber">The card number.</param>
        /// <param name="expiryMonth">The expiry month.</param>
        /// <param name="expiryYear">The expiry year.</param>
        /// <param name="nameOnCard">The name on card.</param>
        /// <param name="cardSecurityCode">The card security code.</param>
        /// <param name="issuerCode">Issuer code.</param>

        public CreditCard(CreditCardIssuer issuer, string cardNumber, int expiryMonth, int expiryYear, string nameOnCard, string cardSecurityCode, string issuerCode)
            : this(issuer, cardNumber, expiryMonth, expiryYear, nameOnCard, cardSecurityCode)
        {
            // Stores the issuer code even when it is null or empty. It is read only when Issuer is
            // Unknown.
            IssuerCode = issuerCode;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CreditCard"/> class..
        /// <para/>Extended no UATP cards
        /// </summary>
        /// <param name="issuer">The issuer off the card.</param>
        /// <param name="cardNumber">The card number.</param>
        /// <param name="expiryMonth">The expiry month.</param>
        /// <param name="expiryYear">The expiry year.</param>
        /// <param name="nameOnCard">The name on card.</param>
        /// <param name="cardSecurityCode">The card security code.</param>
        /// <param name="issuerCode">Issuer code.</param>
        /// <param name="singleUse">Is the card for a single booking only.</param>
        public CreditCard(CreditCardIssuer issuer, string cardNumber, int expiryMonth, int expiryYear, string nameOnCard, string cardSecurityCode, string issuerCode, bool singleUse)
            : this(issuer, cardNumber, expiryMonth, expiryYear, nameOnCard, cardSecurityCode, issuerCode)
        {

            SingleUse = singleUse;
        }

        /// <summary>
        /// Gets the card number.
        /// </summary>
        /// <value>
        /// The card number.
        /// </value>
        public string CardNumber
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the expiry month.
        /// </summary>
        /// <value>
        /// The expiry month.
        /// </value>
        public int ExpiryMonth
        {
            get;
            internal set;
        }
    

        /// <summary>
        /// Gets the expiry year.
        /// </summary>
        /// <value>
        /// The expiry year.
        /// </value>
        public int ExpiryYear
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the card security code.
        /// </summary>
        /// <value>
        /// The card security code.
        /// </value>
        public string CardSecurityCode 
        { 
            get; 
            internal set; 
        }

        /// <summary>
        /// Gets the credit card issuer.
        /// </summary>
        /// <value>
        /// The issuer.
        /// </value>
        public CreditCardIssuer Issuer
        {
            get;
            internal set;
        }

        /// <summary>
        /// Issuer code.
        /// <para/>Will return Issuer code in 2 chars defined in CreditCardIssuer enum, or, if value is not set there, value
        /// passed by user when constructor was used.
        /// </summary>
        public string IssuerCode
        {
            get
            {
                // A known issuer always overrides the stored code. Example: a known issuer returns
                // its ToCode value even after IssuerCode was set to another value.
                return Issuer != CreditCardIssuer.Unknown ? Issuer.ToCode() : _issuerCode;
            }
            set
            {
                _issuerCode = value;
            }
        }

        /// <summary>
        /// Gets the name on card.
        /// </summary>
        /// <value>
        /// The name on card.
        /// </value>
        public string NameOnCard { get; private set; }

        /// <summary>
        /// Gets the key value.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        /// <remarks>
        /// retreived from a previous booking only
        /// </remarks>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets the profile id.
        /// </summary>
        /// <value>
        /// The profile id.
        /// </value>
        public string ProfileId { get; internal set; }

        /// <summary>
        /// Gets a value indicating the approval code of an authorized card transaction.
        /// </summary>
        /// <value>
        /// The approval code.
        /// </value>
        /// <remarks>
        /// retreived from a previous booking only
        /// </remarks>
        public string ApprovalCode { get; internal set; }

        /// <summary>
        /// Gets the phone number used on the card.
        /// </summary>
        /// <value>
        /// The phone number.
        /// </value>
        public Phone Phone { get; internal set; }

        /// <summary>
        /// Gets the billing address used on the card.
        /// </summary>
        /// <value>
        /// The billing address.
        /// </value>
        public Address BillingAddress { get; internal set; }

        /// <summary>
        /// Gets the expiration date.
        /// </summary>
        /// <value>
        /// The expiration date.
        /// </value>
        public DateTime? ExpirationDate
        {
            get
            {

                // Years outside 2013 to 2049 give null, including two-digit years such as 25.
                if (ExpiryMonth > 0 && ExpiryMonth < 13 && ExpiryYear > 2012 && ExpiryYear < 2050)
                {
                    // The date is the first day of the expiry month, for example 3 and 2027 give 1
                    // March 2027.
                    return new DateTime(ExpiryYear, ExpiryMonth, 1);
                }

                return null;
            }
        }
         /// <summary>
        /// Some cards are marekd for a single use only.
        /// </summary>
        public bool SingleUse {get;internal set;}

        /// <summary>
        /// Gets a value indicating whether the Bin number has been specified when performing currency conversion.
        /// </summary>
        public bool BinNumberSpecified { get; internal set; }        
        
        [SuppressMessage("Microsoft.Design", "CA1308:NormalizeStringsToUppercase",Justification="The sell text is retrieved from a generic format attribute string")]
        internal string CreditCardSellText
        {
            get
            {
                // The year is reduced to its last two digits, so month 3 of year 2027 and month 3
                // of year 27 both give "EXP0327".
                return this.IssuerCode + this.CardNumber + "EXP" + this.ExpiryMonth.ToString("00", NumberFormatInfo.InvariantInfo) + (this.ExpiryYear % 100).ToString("00", NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
