using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.ViewModels
{
    /// <summary>Kinds of the messages shown at the top of the customer information dialog.</summary>
    public enum ValidationMessageType
    {
        Information,

        Warning,

        Error,

        /// <summary>The host refused an entry built from the dialog.</summary>
        EntryError
    }

    /// <summary>A message shown at the top of the customer information dialog.</summary>
    public class ValidationMessage
    {
        public ValidationMessage(ValidationMessageType messageType, string message, string key)
        {
            this.MessageType = messageType;
            this.Message = message;
            this.Key = key;
        }

        public ValidationMessageType MessageType { get; private set; }

        public string Message { get; private set; }

        /// <summary>Identifies the message, so the same message is not listed twice.</summary>
        public string Key { get; private set; }

        public override string ToString()
        {
            return this.Message;
        }
    }

    /// <summary>Asks the agent for a text (the host program provides it).</summary>
    public interface IRetrieveUserInput
    {
        /// <summary>The edited text, or null when the agent cancelled.</summary>
        string GetUserInput(string title, string caption, string inputText);
    }

    /// <summary>
    /// An entry of the customer information dialog. <see cref="ID"/> is the identifier of the
    /// booking file item it shows, which is how a host error is traced back to the entry.
    /// </summary>
    public abstract class ViewModel : SimpleViewModelBase
    {
        private bool hasHostError;

        protected ViewModel(Guid id)
        {
            this.ID = id == Guid.Empty ? Guid.NewGuid() : id;
        }

        public Guid ID { get; private set; }

        /// <summary>Set when the host refused the entry; the view highlights it.</summary>
        public bool HasHostError
        {
            get { return this.hasHostError; }
            set { this.hasHostError = value; this.OnPropertyChanged("HasHostError"); }
        }

        /// <summary>Whether the entry can be sent as it is.</summary>
        public virtual bool IsValid
        {
            get { return true; }
        }
    }

    /// <summary>A booking file item shown read-only (loyalty card, address, ticketing, payment, document).</summary>
    public class ItemViewModel<T> : ViewModel where T : class
    {
        public ItemViewModel(T item, Guid id) : base(id)
        {
            this.Item = item;
        }

        /// <summary>The booking file item; null for an empty entry.</summary>
        public T Item { get; private set; }

        public string Description
        {
            get { return this.Item == null ? string.Empty : this.Item.ToString(); }
        }
    }

    /// <summary>A telephone of the booking file; the number can be edited.</summary>
    public class PhoneViewModel : ViewModel
    {
        private string phoneNumber;

        public PhoneViewModel(BookingFilePhone phone) : base(phone.ID)
        {
            this.Phone = phone;
            this.phoneNumber = phone.PhoneNumber;
        }

        public BookingFilePhone Phone { get; private set; }

        public string PhoneNumber
        {
            get { return this.phoneNumber; }
            set { this.phoneNumber = value; this.OnPropertyChanged("PhoneNumber"); }
        }

        public override bool IsValid
        {
            get { return !string.IsNullOrWhiteSpace(this.PhoneNumber); }
        }

        internal void Apply()
        {
            this.Phone.PhoneNumber = (this.PhoneNumber ?? string.Empty).Trim();
        }
    }

    /// <summary>An e-mail address of the booking file; the address can be edited.</summary>
    public class EmailAddressViewModel : ViewModel
    {
        private string address;

        public EmailAddressViewModel(BookingFileEmailAddress email) : base(email.ID)
        {
            this.Email = email;
            this.address = email.Address;
        }

        public BookingFileEmailAddress Email { get; private set; }

        public string Address
        {
            get { return this.address; }
            set { this.address = value; this.OnPropertyChanged("Address"); }
        }

        public override bool IsValid
        {
            get { return !string.IsNullOrWhiteSpace(this.Address) && this.Address.Contains("@"); }
        }

        internal void Apply()
        {
            this.Email.Address = (this.Address ?? string.Empty).Trim();
        }
    }

    /// <summary>
    /// The secure flight data and travel documents of a passenger, read from the passenger's
    /// DOCS (secure flight and primary documents), DOCO (visas, known traveller and redress
    /// numbers) and DOCA (residence "R" and destination "D" address) requests.
    /// </summary>
    public class PassengerSecurityViewModel
    {
        private const string DocsCode = "DOCS";

        private const string DocoCode = "DOCO";

        private const string DocaCode = "DOCA";

        public PassengerSecurityViewModel(Person passenger)
        {
            IList<BookingFileManualSsr> requests = (passenger == null ? null : passenger.ManualSpecialServiceRequests) ?? new Collection<BookingFileManualSsr>();
            List<BookingFileManualSsr> docs = requests.Where(r => r.Code == DocsCode).ToList();

            BookingFileManualSsr secureFlight = docs.FirstOrDefault(r => string.IsNullOrEmpty(r.TextCode));
            this.SecureFlightInfo = Wrap(secureFlight);
            this.PrimaryDocuments = new ObservableCollection<ItemViewModel<BookingFileManualSsr>>(docs.Where(r => !string.IsNullOrEmpty(r.TextCode)).Select(Wrap));
            this.SecondaryDocuments = new ObservableCollection<ItemViewModel<BookingFileManualSsr>>(requests.Where(r => r.Code == DocoCode).Select(Wrap));
            this.HomeAddressInfo = Wrap(requests.FirstOrDefault(r => r.Code == DocaCode && r.TextCode == "R"));
            this.DestinationAddressInfo = Wrap(requests.FirstOrDefault(r => r.Code == DocaCode && r.TextCode == "D"));
        }

        /// <summary>The passenger's secure flight data (an empty entry when there is none).</summary>
        public ItemViewModel<BookingFileManualSsr> SecureFlightInfo { get; private set; }

        public ObservableCollection<ItemViewModel<BookingFileManualSsr>> PrimaryDocuments { get; private set; }

        public ObservableCollection<ItemViewModel<BookingFileManualSsr>> SecondaryDocuments { get; private set; }

        public ItemViewModel<BookingFileManualSsr> HomeAddressInfo { get; private set; }

        public ItemViewModel<BookingFileManualSsr> DestinationAddressInfo { get; private set; }

        private static ItemViewModel<BookingFileManualSsr> Wrap(BookingFileManualSsr request)
        {
            return new ItemViewModel<BookingFileManualSsr>(request, request == null ? Guid.Empty : request.ID);
        }
    }

    /// <summary>A passenger of the booking file; the name can be edited.</summary>
    public class PassengerViewModel : ViewModel
    {
        private string lastName;

        private string firstName;

        public PassengerViewModel(Person passenger) : base(passenger.ID)
        {
            this.Passenger = passenger;
            this.lastName = passenger.LastName;
            this.firstName = passenger.FirstName;
            this.LoyaltyViewModels = new ObservableCollection<ItemViewModel<FrequentFlyer>>(
                (passenger.FrequentFlyerCards ?? new Collection<FrequentFlyer>()).Select(card => new ItemViewModel<FrequentFlyer>(card, card.ID)));
            this.SecurityViewModel = new PassengerSecurityViewModel(passenger);
        }

        public Person Passenger { get; private set; }

        public string LastName
        {
            get { return this.lastName; }
            set { this.lastName = value; this.OnPropertyChanged("LastName"); }
        }

        public string FirstName
        {
            get { return this.firstName; }
            set { this.firstName = value; this.OnPropertyChanged("FirstName"); }
        }

        public ObservableCollection<ItemViewModel<FrequentFlyer>> LoyaltyViewModels { get; private set; }

        public PassengerSecurityViewModel SecurityViewModel { get; private set; }

        public override bool IsValid
        {
            get { return !string.IsNullOrWhiteSpace(this.LastName); }
        }

        internal void Apply()
        {
            this.Passenger.LastName = CustomerNameModel.Normal(this.LastName);
            this.Passenger.FirstName = CustomerNameModel.Normal(this.FirstName);
        }
    }

    /// <summary>
    /// The customer information dialog of the booking file: passengers, loyalty cards, phones and
    /// e-mail addresses, addresses, ticketing, payment and secure flight data. OK writes the
    /// edited names, phones and e-mail addresses into <see cref="BookingFile"/> and sets
    /// <see cref="ChangesSavedToBookingFile"/>; the caller then compares it with the host's
    /// current booking file and sends the differences.
    /// </summary>
    public class CustomerInfoViewModel : SimpleViewModelBase
    {
        private const string GenericErrorKey = "GenericError";

        private int selectedCustomerInformationTabIndex;

        private string eNettVanHostCommand;

        private RelayCommand okCommand;

        private RelayCommand cancelCommand;

        public CustomerInfoViewModel(Gds gds, string currencyCode, BookingFile bookingFile, bool isEditable, IRetrieveUserInput userInput, bool hasAchFareQuote)
        {
            this.BookingFile = bookingFile;
            this.ValidationMessages = new ObservableCollection<ValidationMessage>();
            this.Passengers = new ObservableCollection<PassengerViewModel>();
            this.PhoneNumbers = new ObservableCollection<PhoneViewModel>();
            this.EmailAddresses = new ObservableCollection<EmailAddressViewModel>();
            this.Addresses = new ObservableCollection<ItemViewModel<Address>>();
            this.TicketingViewModels = new ObservableCollection<ItemViewModel<BookingFileTicketIssue>>();
            this.PaymentViewModels = new ObservableCollection<ItemViewModel<FormOfPayment>>();
            if (bookingFile == null)
            {
                return;
            }

            foreach (Person passenger in bookingFile.Passengers ?? new BookingFileCollection<Person>())
            {
                this.Passengers.Add(new PassengerViewModel(passenger));
            }

            foreach (BookingFilePhone phone in bookingFile.PhoneNumbers ?? new BookingFileCollection<BookingFilePhone>())
            {
                this.PhoneNumbers.Add(new PhoneViewModel(phone));
            }

            foreach (BookingFileEmailAddress email in bookingFile.EmailAddresses ?? new BookingFileCollection<BookingFileEmailAddress>())
            {
                this.EmailAddresses.Add(new EmailAddressViewModel(email));
            }

            foreach (Address address in new[] { bookingFile.CustomerAddress, bookingFile.DeliveryAddress, bookingFile.BillingAddress }.Where(a => a != null))
            {
                this.Addresses.Add(new ItemViewModel<Address>(address, address.ID));
            }

            if (bookingFile.TicketIssue != null)
            {
                this.TicketingViewModels.Add(new ItemViewModel<BookingFileTicketIssue>(bookingFile.TicketIssue, bookingFile.TicketIssue.ID));
            }

            if (bookingFile.FormOfPayment != null)
            {
                this.PaymentViewModels.Add(new ItemViewModel<FormOfPayment>(bookingFile.FormOfPayment, bookingFile.FormOfPayment.ID));
            }
        }

        /// <summary>The first entry the last validation found invalid; null when all were valid.</summary>
        public static ViewModel FirstInvalidViewModel { get; private set; }

        /// <summary>The booking file shown; OK writes the edits into it.</summary>
        public BookingFile BookingFile { get; private set; }

        public ObservableCollection<ValidationMessage> ValidationMessages { get; private set; }

        public ObservableCollection<PassengerViewModel> Passengers { get; private set; }

        public ObservableCollection<PhoneViewModel> PhoneNumbers { get; private set; }

        public ObservableCollection<EmailAddressViewModel> EmailAddresses { get; private set; }

        public ObservableCollection<ItemViewModel<Address>> Addresses { get; private set; }

        public ObservableCollection<ItemViewModel<BookingFileTicketIssue>> TicketingViewModels { get; private set; }

        public ObservableCollection<ItemViewModel<FormOfPayment>> PaymentViewModels { get; private set; }

        /// <summary>The selected tab, in the order of <see cref="CustomerInformationTabs"/>.</summary>
        public int SelectedCustomerInformationTabIndex
        {
            get { return this.selectedCustomerInformationTabIndex; }
            set { this.selectedCustomerInformationTabIndex = value; this.OnPropertyChanged("SelectedCustomerInformationTabIndex"); }
        }

        /// <summary>Set by OK once the edits are written into <see cref="BookingFile"/>; the caller clears it after sending.</summary>
        public bool ChangesSavedToBookingFile { get; set; }

        /// <summary>The eNett virtual account entry the agent composed; empty when none.</summary>
        public string ENettVanHostCommand
        {
            get { return this.eNettVanHostCommand; }
            set { this.eNettVanHostCommand = value == null ? null : value.Trim().ToUpperInvariant(); this.OnPropertyChanged("ENettVanHostCommand"); }
        }

        /// <summary>Set by the caller once the eNett entry was sent, so it is sent once.</summary>
        public bool IsENettVanSavedToHost { get; set; }

        /// <summary>Raised when OK or Cancel ends the dialog.</summary>
        public event EventHandler RequestClose;

        public ICommand OkCommand
        {
            get { return this.okCommand ?? (this.okCommand = new RelayCommand(a => this.Ok())); }
        }

        public ICommand CancelCommand
        {
            get { return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(a => this.OnRequestClose())); }
        }

        /// <summary>All entries, in the order of the tabs.</summary>
        public IEnumerable<ViewModel> AllViewModels
        {
            get
            {
                foreach (PassengerViewModel passenger in this.Passengers)
                {
                    yield return passenger;
                }

                foreach (ViewModel viewModel in this.Passengers.SelectMany(p => p.LoyaltyViewModels))
                {
                    yield return viewModel;
                }

                foreach (ViewModel viewModel in this.PhoneNumbers.Cast<ViewModel>().Concat(this.EmailAddresses).Concat(this.Addresses)
                    .Concat(this.TicketingViewModels).Concat(this.PaymentViewModels))
                {
                    yield return viewModel;
                }
            }
        }

        /// <summary>Whether the dialog may close without saving (Cancel discards the edits).</summary>
        public bool CanClose()
        {
            return true;
        }

        /// <summary>Adds <paramref name="message"/> (once per key); with <paramref name="clearOthers"/>, the others are removed first.</summary>
        public void AddValidationMessage(ValidationMessage message, bool clearOthers)
        {
            if (message == null)
            {
                return;
            }

            if (clearOthers)
            {
                this.ValidationMessages.Clear();
            }

            if (!this.ValidationMessages.Any(m => m.Key == message.Key))
            {
                this.ValidationMessages.Add(message);
            }
        }

        /// <summary>Validates the entries and adds the message that asks to correct the highlighted ones.</summary>
        public void AddGenericErrorValidationMessage()
        {
            this.Validate();
            this.AddValidationMessage(new ValidationMessage(ValidationMessageType.Error, "Please correct the highlighted entries.", GenericErrorKey), false);
        }

        /// <summary>Whether all entries are valid; sets <see cref="FirstInvalidViewModel"/>.</summary>
        public bool Validate()
        {
            FirstInvalidViewModel = this.AllViewModels.FirstOrDefault(v => !v.IsValid);
            return FirstInvalidViewModel == null;
        }

        /// <summary>Writes the edits into the booking file and ends the dialog; an invalid entry keeps it open.</summary>
        public void Ok()
        {
            if (!this.Validate())
            {
                FirstInvalidViewModel.HasHostError = true;
                this.AddGenericErrorValidationMessage();
                return;
            }

            foreach (PassengerViewModel passenger in this.Passengers)
            {
                passenger.Apply();
            }

            foreach (PhoneViewModel phone in this.PhoneNumbers)
            {
                phone.Apply();
            }

            foreach (EmailAddressViewModel email in this.EmailAddresses)
            {
                email.Apply();
            }

            this.ChangesSavedToBookingFile = true;
            this.OnRequestClose();
        }

        private void OnRequestClose()
        {
            this.RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Booking file checks the customer information dialog and its callers use.</summary>
    public static class CustomerInfoHelper
    {
        /// <summary>Whether any air segment is flown by a carrier booked through the airline clearing house (ACH).</summary>
        public static bool HasOneOrMoreAchSegments(IEnumerable<AirSegment> airSegments)
        {
            return airSegments != null && airSegments.Any(s => s != null && s.Carrier != null && s.Carrier.IsAchCarrier);
        }
    }
}
