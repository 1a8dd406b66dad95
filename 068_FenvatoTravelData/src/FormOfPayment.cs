using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Form of payment
    /// </summary>
    public sealed partial class FormOfPayment : IEquatable<FormOfPayment>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormOfPayment" /> class.
        /// </summary>
        /// <param name="creditCard">The credit card.</param>
        /// <exception cref="T:System.ArgumentNullException"/>
        public FormOfPayment(CreditCard creditCard)
        {
            if (creditCard == null)
            {
                // Unlike the two-argument constructor, a null card is rejected rather than
                // producing an empty payment.
                throw new ArgumentNullException("creditCard");
            }

            // TypeOfPayment is not set here and keeps its enum default.
            CreditCardCardholder = creditCard.NameOnCard;
            // Expiry is pinned to the first day of the month; ExpiryYear and ExpiryMonth must form
            // a valid date or DateTime throws.
            CreditCardExpirationDate = new DateTime(creditCard.ExpiryYear, creditCard.ExpiryMonth, 1);
            CreditCardNumber = creditCard.CardNumber;
            Issuer = creditCard.Issuer;
            IssuerCode = creditCard.IssuerCode;
            CardSecurityCode = creditCard.CardSecurityCode;
            BillingAddress = creditCard.BillingAddress;
            CreditCardApprovalCode = creditCard.ApprovalCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormOfPayment" /> class.
        /// </summary>
        /// <param name="typeOfPayment">The type of payment.</param>
        /// <param name="creditCard">The credit card.</param>
        public FormOfPayment(TypeOfPayment typeOfPayment, CreditCard creditCard)
        {
            // Card details are copied only for credit or debit payments with a card; otherwise
            // only the payment type is kept and the card is ignored.
            if ((typeOfPayment.Equals(TypeOfPayment.CreditCard) || typeOfPayment.Equals(TypeOfPayment.DebitCard)) && creditCard != null)
            {
                CreditCardCardholder = creditCard.NameOnCard;
                // Same first-of-month rule as the single-argument constructor.
                CreditCardExpirationDate = new DateTime(creditCard.ExpiryYear, creditCard.ExpiryMonth, 1);
                CreditCardNumber = creditCard.CardNumber;
                Issuer = creditCard.Issuer;
                CardSecurityCode = creditCard.CardSecurityCode;
                TypeOfPayment = typeOfPayment;
                IssuerCode = creditCard.IssuerCode;
                BillingAddress = creditCard.BillingAddress;
                CreditCardApprovalCode = creditCard.ApprovalCode;
            }
            else
            {
                TypeOfPayment = typeOfPayment;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormOfPayment" /> class.
        /// </summary>
        public FormOfPayment()
        {
        }

        #region Properties
        /// <summary>
        /// Gets or sets the amount of the transaction.
        /// </summary>
        /// <value>The amount.</value>
        public double Amount { get; internal set; }

        /// <summary>
        /// Gets or sets the credit card approval code.
        /// </summary>
        /// <value>The credit card approval code.</value>
        public string CreditCardApprovalCode { get; internal set; }

        /// <summary>
        /// Gets or sets the name on the credit card.
        /// </summary>
        /// <value>The name on the credit card.</value>
        public string CreditCardCardholder { get; internal set; }

        /// <summary>
        /// Gets or sets the credit card client reference.
        /// This reference is also known as  the AVS
        /// (Address Verification Service) number 
        /// </summary>
        /// <value>The credit card client reference.</value>
        public string CreditCardClientReference { get; internal set; }

        /// <summary>
        /// Gets or sets the expiration date of the credit card.
        /// </summary>
        /// <value>The credit card expiration date.</value>
        public DateTime CreditCardExpirationDate { get; internal set; }

        /// <summary>
        /// Gets or sets the expiration date of the credit card in a string form ie: 0112
        /// </summary>
        /// <value>The credit card expiration date.</value>
        public string CreditCardExpirationString { get; internal set; }

        /// <summary>
        /// Gets or sets the additional credit card information provided for the transaction.
        /// </summary>
        /// <value>The credit card extended payment.</value>
        public string CreditCardExtendedPayment { get; set; }

        /// <summary>
        /// Gets or sets the credit card number.
        /// </summary>
        /// <value>The credit number.</value>
        public string CreditCardNumber { get; internal set; }

        /// <summary>
        /// Keeps the last four digits and pads the rest with X to the full length; for example
        /// "4111111111111111" gives "XXXXXXXXXXXX1111".
        /// </summary>
        public string MaskedCreditCardNumber
        {
            get
            {
                if (!string.IsNullOrEmpty(this.CreditCardNumber))
                {
                    // A number shorter than four characters makes Substring throw.
                    return this.CreditCardNumber.Substring(this.CreditCardNumber.Length - 4).PadLeft(this.CreditCardNumber.Length, 'X');
                }

                // Null or empty numbers give an empty string, never null.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets a code used to determine the type of credit card applied towards the transaction.
        /// </summary>
        /// <value>The credit card type indicator.</value>
        public string CreditCardTypeIndicator { get; internal set; }

        /// <summary>
        /// Gets or sets the currency of the transaction.
        /// </summary>
        /// <value>The currency.</value>
        public Currency Currency { get; internal set; }
        /// <summary>
        /// Gets or sets the FreeTextRemark for 'Cash' Form Of Payment
        /// </summary>
        /// <value>The FreeTextRemark.</value>
        public string FreeTextRemark { get; set; }

        /// <summary>
        /// Settable from outside the assembly, like the cheque fields, and not compared in Equals.
        /// </summary>
        public string MicronNumber { get; set; }
        /// <summary>
        /// Gets or sets the name of the bank that issued the cheque
        /// </summary>
        /// <value>The BankCode.</value>
        public string BankCode { get; set; }

        /// <summary>
        /// Gets or sets the number of the cheque issued as payment
        /// </summary>
        /// <value>The ChequeNumber.</value>
        public string ChequeNumber { get; set; }

        /// <summary>
        /// Gets or sets the account holder of the account the cheque was issued from.
        /// </summary>
        /// <value>The DraweeName.</value>
        public string DraweeName { get; set; }

        /// <summary>
        /// Gets or sets the name of this cheque holder.
        /// </summary>
        /// <value>The HolderName.</value>
        public string HolderName { get; set; }

        /// <summary>
        /// Gets or sets the OB fees amount
        /// </summary>
        /// <value>The FeeAmount.</value>
        public string OBFeesCharged { get; set; }

        /// <summary>
        /// Gets or sets the money order or check number.
        /// </summary>
        /// <value>The MoneyOrderOrCheckNumber.</value>
        public string MoneyOrderOrCheckNumber { get; set; }

        /// <summary>
        /// Not compared in Equals.
        /// </summary>
        public string GovernmentRequestId { get; set; }

        /// <summary>
        /// Gets the invoice number.
        /// </summary>
        /// <value>The invoice number.</value>
        public string InvoiceNumber { get; internal set; }

        /// <summary>
        /// Gets the issuer of the credit card.
        /// </summary>
        /// <value>The issuer.</value>
        public CreditCardIssuer Issuer { get; internal set; }

        /// <summary>
        /// Gets or sets the security code on the app of the credit card.
        /// </summary>
        /// <value>The credit app security code.</value>
        public string CardSecurityCode { get; internal set; }

        /// <summary>
        /// Gets or sets the issuer code of the credit card.
        /// </summary>
        /// <value>The issuer code.</value>
        public string IssuerCode { get; internal set; }

        /// <summary>
        /// Gets the passengers to which this form of payment is to applied.
        /// </summary>
        /// <value>The passengers.</value>
        public ReadOnlyCollection<Person> Passengers { get; internal set; }

        /// <summary>
        /// Gets or sets the type of the payment.
        /// </summary>
        /// <value>The type of the payment.</value>
        public TypeOfPayment TypeOfPayment { get; set; }

        /// <summary>
        /// Gets a value indicating whether type of the form of payment is cash.
        /// </summary>
        /// <value>Returns true or false, if the form of payment is cash.</value>
        public bool TypeOfPaymentIsCash { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether type of the form of payment is credit, credit card or debit card.
        /// </summary>
        /// <value>Returns true or false, if the form of payment is a payment card.</value>
        public bool TypeOfPaymentIsCredit { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether type of the form of payment is original FOP.
        /// </summary>
        /// <value>Returns true or false, if the form of payment is a Original FOP.</value>
        public bool TypeOfPaymentIsOriginalFop { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether type of the form of payment is empty.
        /// </summary>
        /// <value>Returns true or false, if the form of payment is empty.</value>
        public bool TypeOfPaymentIsEmpty { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [credit card acceptance].
        /// </summary>
        /// <value><c>true</c> if [credit card acceptance]; otherwise, <c>false</c>.</value>
        public bool CreditCardAcceptance { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [validation by pass req].
        /// </summary>
        /// <value><c>true</c> if [validation by pass req]; otherwise, <c>false</c>.</value>
        public bool ValidationByPassReq { get; internal set; }

        /// <summary>
        /// Gets the exchanged ticket number.
        /// </summary>
        /// <value>The exchanged ticket number.</value>
        public string ExchangedTicketNumber { get; internal set; }

        /// <summary>
        /// Gets the billing address.
        /// </summary>
        /// <value>The billing address.</value>
        public Address BillingAddress { get; internal set; }

        /// <summary>
        /// Gets the agency billing identifier.
        /// </summary>
        /// <value>The agency billing identifier.</value>
        public string AgencyBillingIdentifier { get; internal set; }

        /// <summary>
        /// Gets the agency billing number.
        /// </summary>
        /// <value>The agency billing number.</value>
        public string AgencyBillingNumber { get; internal set; }

        /// <summary>
        /// Gets the agency billing password.
        /// </summary>
        /// <value>The agency billing password.</value>
        public string AgencyBillingPassword { get; internal set; }

        /// <summary>
        /// Not compared in Equals.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Not compared in Equals.
        /// </summary>
        public bool SignatureOnFile { get; internal set; }

        /// <summary>
        /// Compared in order; null only equals null.
        /// </summary>
        public List<string> ExtraInformation { get; internal set; }

        public string Comments { get; internal set; }

        /// <summary>
        /// Gets the form of payment data.
        /// The format of the raw call.
        /// </summary>
        /// <value>The form of payment data.</value>
        public string FormOfPaymentData { get; internal set; }
        #endregion

        #region IEquatable<FormOfPayment> Members

        /// <summary>
        /// Determines whether the specified <see cref="FormOfPayment" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the specified <see cref="FormOfPayment" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(FormOfPayment other)
        {
            if (other == null)
            {
                return false;
            }

            // Amount compares by double Equals, so tiny rounding differences make payments
            // unequal. Billing address, agency billing fields, the cheque and other payment
            // fields, SignatureOnFile and empty or debit flags do not take part.
            bool result = Amount.Equals(other.Amount) && CardSecurityCode == other.CardSecurityCode &&
                          CreditCardAcceptance == other.CreditCardAcceptance &&
                          CreditCardApprovalCode == other.CreditCardApprovalCode &&
                          CreditCardCardholder == other.CreditCardCardholder &&
                          CreditCardClientReference == other.CreditCardClientReference &&
                          CreditCardExpirationDate == other.CreditCardExpirationDate &&
                          CreditCardExpirationString == other.CreditCardExpirationString &&
                          CreditCardExtendedPayment == other.CreditCardExtendedPayment &&
                          CreditCardNumber == other.CreditCardNumber &&
                          (Currency == null && other.Currency == null || (Currency != null && Currency.Equals(other.Currency))) &&
                          ExchangedTicketNumber == other.ExchangedTicketNumber && FreeTextRemark == other.FreeTextRemark &&
                          InvoiceNumber == other.InvoiceNumber && Issuer == other.Issuer &&
                          IssuerCode == other.IssuerCode &&
                          (Passengers == null && other.Passengers == null ||
                           (Passengers != null && other.Passengers != null && Passengers.SequenceEqual(other.Passengers))) &&
                          (TypeOfPayment == other.TypeOfPayment && TypeOfPaymentIsCash == other.TypeOfPaymentIsCash &&
                           TypeOfPaymentIsCredit == other.TypeOfPaymentIsCredit &&
                           TypeOfPaymentIsOriginalFop == other.TypeOfPaymentIsOriginalFop &&
                           ValidationByPassReq == other.ValidationByPassReq) && Comments == other.Comments;
            // ExtraInformation is checked after the main result and can only turn a true result
            // false.
            if (ExtraInformation != null)
            {
                if (other.ExtraInformation == null || !ExtraInformation.SequenceEqual(other.ExtraInformation))
                {
                    result = false;
                }
            }
            else
            {
                if (other.ExtraInformation != null)
                {
                    result = false;
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            var result = obj as FormOfPayment;

            if (result == null)
            {
                // Reached for null or a non-FormOfPayment object, so the result is false here.
                return (object)this == obj;
            }
            else
            {
                return Equals(result);
            }
        }
    }
}
