using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.ViewModels
{
    /// <summary>A passenger name of the customer information dialog, as loaded and as edited.</summary>
    public class CustomerNameModel : SimpleViewModelBase
    {
        private string lastName;

        private string firstName;

        public CustomerNameModel(Person passenger)
        {
            this.Passenger = passenger;
            this.lastName = passenger.LastName;
            this.firstName = passenger.FirstName;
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

        /// <summary>Whether the name differs from the booking file's (case and outer spaces ignored).</summary>
        public bool IsChanged
        {
            get { return Normal(this.LastName) != Normal(this.Passenger.LastName) || Normal(this.FirstName) != Normal(this.Passenger.FirstName); }
        }

        internal static string Normal(string value)
        {
            return (value ?? string.Empty).Trim().ToUpperInvariant();
        }
    }

    /// <summary>
    /// The customer information dialog: the passenger names, phones and e-mail addresses of the
    /// booking file. Changed names are saved as one booking file transaction. An eNett virtual
    /// account (VAN) entry composed in the dialog is kept for the caller to send when it closes.
    /// </summary>
    public class CustomerInformationViewModel : SimpleViewModelBase
    {
        private int selectedTabIndex;

        private string enettVanEntry;

        public CustomerInformationViewModel()
        {
            this.Names = new ObservableCollection<CustomerNameModel>();
            this.PhoneNumbers = new ObservableCollection<BookingFilePhone>();
            this.EmailAddresses = new ObservableCollection<BookingFileEmailAddress>();
        }

        public ITransaction Factory { get; private set; }

        public int SelectedTabIndex
        {
            get { return this.selectedTabIndex; }
            set { this.selectedTabIndex = value; this.OnPropertyChanged("SelectedTabIndex"); }
        }

        public ObservableCollection<CustomerNameModel> Names { get; private set; }

        public ObservableCollection<BookingFilePhone> PhoneNumbers { get; private set; }

        public ObservableCollection<BookingFileEmailAddress> EmailAddresses { get; private set; }

        /// <summary>The eNett virtual account entry to send to the host; empty when none is pending.</summary>
        public string ENettVanEntry
        {
            get { return this.enettVanEntry; }
            set { this.enettVanEntry = value; this.OnPropertyChanged("ENettVanEntry"); this.OnPropertyChanged("IsENettVanEntry"); }
        }

        public bool IsENettVanEntry
        {
            get { return !string.IsNullOrWhiteSpace(this.ENettVanEntry); }
        }

        /// <summary>Whether the last save changed a passenger name.</summary>
        public bool IsNameChangeEntry { get; private set; }

        /// <summary>The host's answer to the last save; null until one is sent.</summary>
        public BookingFileResponse Response { get; private set; }

        /// <summary>Opens the dialog on the booking file's passengers, phones and e-mail addresses.</summary>
        public void LoadData(ITransaction factory, BookingFile bookingFile, int tabIndex, Gds gds)
        {
            this.Factory = factory;
            this.SelectedTabIndex = tabIndex;
            this.Names.Clear();
            this.PhoneNumbers.Clear();
            this.EmailAddresses.Clear();
            if (bookingFile == null)
            {
                return;
            }

            foreach (Person passenger in bookingFile.Passengers ?? new Collection<Person>())
            {
                this.Names.Add(new CustomerNameModel(passenger));
            }

            foreach (BookingFilePhone phone in bookingFile.PhoneNumbers ?? new Collection<BookingFilePhone>())
            {
                this.PhoneNumbers.Add(phone);
            }

            foreach (BookingFileEmailAddress email in bookingFile.EmailAddresses ?? new Collection<BookingFileEmailAddress>())
            {
                this.EmailAddresses.Add(email);
            }
        }

        /// <summary>The pending eNett entry, which is then cleared (so it is sent once).</summary>
        public string GetAndClearEnettVanEntry()
        {
            string entry = (this.ENettVanEntry ?? string.Empty).Trim().ToUpperInvariant();
            this.ENettVanEntry = string.Empty;
            return entry;
        }

        /// <summary>Sends the changed names (new name replacing the old) as one transaction; nothing is sent when none changed.</summary>
        public void Save()
        {
            List<CustomerNameModel> changed = this.Names.Where(n => n.IsChanged).ToList();
            this.IsNameChangeEntry = false;
            if (this.Factory == null || !changed.Any())
            {
                return;
            }

            this.Factory.ClearTransaction();
            foreach (CustomerNameModel name in changed)
            {
                var renamed = (Person)name.Passenger.Clone();
                renamed.LastName = CustomerNameModel.Normal(name.LastName);
                renamed.FirstName = CustomerNameModel.Normal(name.FirstName);
                this.Factory.AddNodeToTransaction(name.Passenger, renamed, TransactionAction.Modify, true);
            }

            this.Response = this.Factory.SendTransactionRequest();
            this.IsNameChangeEntry = true;
        }
    }
}
