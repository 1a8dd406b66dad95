using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// The form-of-payment dialog of optional services (ancillaries): how the agent pays the
    /// amount to the carriers, with the card details and billing address for a card, or payment
    /// deferred (and held seats kept) when the caller allows it. OK builds
    /// <see cref="FormOfPayment"/>; the caller reads it once the dialog is closed.
    /// </summary>
    public class FormOfPaymentViewModel : SimpleViewModelBase
    {
        private TypeOfPayment selectedTypeOfPayment;

        private CreditCardIssuer selectedIssuer;

        private string cardNumber;

        private string expiryMonth;

        private string expiryYear;

        private string nameOnCard;

        private string securityCode;

        private bool isDeferredPayment;

        private bool keepHeldSeats;

        private string errorMessage;

        private RelayCommand okCommand;

        private RelayCommand cancelCommand;

        public FormOfPaymentViewModel(Gds gds, IList<AirVendor> airVendors, string currencyCode, double totalAmount, Fenvato.Smartpoint.Helpers.RetrieveUserInput userInput, FormOfPayment existingFormOfPayment, bool isDeferredPaymentOptionVisible, bool isHeldSeatOptionVisible)
        {
            this.Gds = gds;
            this.AirVendors = new ReadOnlyCollection<AirVendor>((airVendors ?? new List<AirVendor>()).ToList());
            this.CurrencyCode = currencyCode;
            this.TotalAmount = totalAmount;
            this.UserInput = userInput;
            this.IsDeferredPaymentOptionVisible = isDeferredPaymentOptionVisible;
            this.IsHeldSeatOptionVisible = isHeldSeatOptionVisible;
            this.TypesOfPayment = new ReadOnlyCollection<TypeOfPayment>(new[] { TypeOfPayment.CreditCard, TypeOfPayment.Cash, TypeOfPayment.Cheque, TypeOfPayment.Invoice });
            this.Issuers = new ReadOnlyCollection<CreditCardIssuer>(Enum.GetValues(typeof(CreditCardIssuer)).Cast<CreditCardIssuer>().Where(i => i != CreditCardIssuer.Unknown).ToList());
            this.selectedTypeOfPayment = TypeOfPayment.CreditCard;
            this.selectedIssuer = CreditCardIssuer.VisaCard;
            if (existingFormOfPayment != null)
            {
                this.selectedTypeOfPayment = existingFormOfPayment.TypeOfPayment;
                this.cardNumber = existingFormOfPayment.CreditCardNumber;
                this.nameOnCard = existingFormOfPayment.CreditCardCardholder;
            }
        }

        public Gds Gds { get; private set; }

        /// <summary>The carriers of the optional services paid (one per service).</summary>
        public ReadOnlyCollection<AirVendor> AirVendors { get; private set; }

        public string CurrencyCode { get; private set; }

        public double TotalAmount { get; private set; }

        /// <summary>The amount with its currency, as shown.</summary>
        public string TotalAmountText
        {
            get { return string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00}", this.CurrencyCode, this.TotalAmount); }
        }

        public Fenvato.Smartpoint.Helpers.RetrieveUserInput UserInput { get; private set; }

        public bool IsDeferredPaymentOptionVisible { get; private set; }

        public bool IsHeldSeatOptionVisible { get; private set; }

        public ReadOnlyCollection<TypeOfPayment> TypesOfPayment { get; private set; }

        public ReadOnlyCollection<CreditCardIssuer> Issuers { get; private set; }

        public TypeOfPayment SelectedTypeOfPayment
        {
            get { return this.selectedTypeOfPayment; }
            set { this.selectedTypeOfPayment = value; this.OnPropertyChanged("SelectedTypeOfPayment"); this.OnPropertyChanged("IsCreditCard"); }
        }

        public bool IsCreditCard
        {
            get { return this.SelectedTypeOfPayment == TypeOfPayment.CreditCard; }
        }

        public CreditCardIssuer SelectedIssuer
        {
            get { return this.selectedIssuer; }
            set { this.selectedIssuer = value; this.OnPropertyChanged("SelectedIssuer"); }
        }

        public string CardNumber
        {
            get { return this.cardNumber; }
            set { this.cardNumber = value; this.OnPropertyChanged("CardNumber"); }
        }

        /// <summary>Expiry month, 1 to 12.</summary>
        public string ExpiryMonth
        {
            get { return this.expiryMonth; }
            set { this.expiryMonth = value; this.OnPropertyChanged("ExpiryMonth"); }
        }

        /// <summary>Expiry year, two or four digits.</summary>
        public string ExpiryYear
        {
            get { return this.expiryYear; }
            set { this.expiryYear = value; this.OnPropertyChanged("ExpiryYear"); }
        }

        public string NameOnCard
        {
            get { return this.nameOnCard; }
            set { this.nameOnCard = value; this.OnPropertyChanged("NameOnCard"); }
        }

        public string SecurityCode
        {
            get { return this.securityCode; }
            set { this.securityCode = value; this.OnPropertyChanged("SecurityCode"); }
        }

        /// <summary>Pay later: no form of payment is sent now.</summary>
        public bool IsDeferredPayment
        {
            get { return this.isDeferredPayment; }
            set { this.isDeferredPayment = value; this.OnPropertyChanged("IsDeferredPayment"); }
        }

        /// <summary>With deferred payment, keep the held seats of the booking.</summary>
        public bool KeepHeldSeats
        {
            get { return this.keepHeldSeats; }
            set { this.keepHeldSeats = value; this.OnPropertyChanged("KeepHeldSeats"); }
        }

        /// <summary>The booking file's billing address, used for a card.</summary>
        public Address BillingAddress { get; private set; }

        public string ErrorMessage
        {
            get { return this.errorMessage; }
            private set { this.errorMessage = value; this.OnPropertyChanged("ErrorMessage"); }
        }

        /// <summary>Whether the dialog was ended with OK.</summary>
        public bool IsConfirmed { get; private set; }

        /// <summary>The form of payment built by OK; null with deferred payment or before OK.</summary>
        public FormOfPayment FormOfPayment { get; private set; }

        /// <summary>Raised when OK (with valid details) or Cancel ends the dialog.</summary>
        public event EventHandler RequestClose;

        public ICommand OkCommand
        {
            get { return this.okCommand ?? (this.okCommand = new RelayCommand(a => this.Ok())); }
        }

        public ICommand CancelCommand
        {
            get { return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(a => this.Close(false))); }
        }

        /// <summary>Takes the billing address of <paramref name="bookingFile"/> (none when it has none).</summary>
        public void PopulatePaymentViewModelBillingAddress(BookingFile bookingFile)
        {
            this.BillingAddress = bookingFile == null ? null : bookingFile.BillingAddress;
            this.OnPropertyChanged("BillingAddress");
        }

        /// <summary>Checks the details and builds <see cref="FormOfPayment"/>; an error keeps the dialog open.</summary>
        public void Ok()
        {
            this.ErrorMessage = null;
            this.FormOfPayment = null;
            if (this.IsDeferredPaymentOptionVisible && this.IsDeferredPayment)
            {
                this.Close(true);
                return;
            }

            if (!this.IsCreditCard)
            {
                this.FormOfPayment = new FormOfPayment { TypeOfPayment = this.SelectedTypeOfPayment };
                this.Close(true);
                return;
            }

            int month;
            int year;
            string number = (this.CardNumber ?? string.Empty).Replace(" ", string.Empty);
            if (number.Length < 12 || !number.All(char.IsDigit))
            {
                this.ErrorMessage = "Enter the card number.";
                return;
            }

            if (!int.TryParse(this.ExpiryMonth, NumberStyles.Integer, CultureInfo.InvariantCulture, out month) || month < 1 || month > 12
                || !int.TryParse(this.ExpiryYear, NumberStyles.Integer, CultureInfo.InvariantCulture, out year))
            {
                this.ErrorMessage = "Enter the expiry month and year.";
                return;
            }

            if (year < 100)
            {
                year += 2000;
            }

            var card = new CreditCard(this.SelectedIssuer, number, month, year, (this.NameOnCard ?? string.Empty).Trim(), this.SecurityCode, null, this.BillingAddress);
            this.FormOfPayment = new FormOfPayment(TypeOfPayment.CreditCard, card);
            this.Close(true);
        }

        private void Close(bool confirmed)
        {
            this.IsConfirmed = confirmed;
            this.RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
