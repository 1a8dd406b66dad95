using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.SpecialServices.ViewModels
{
    /// <summary>
    /// The special services dialog: the booking file's special service requests (programmatic and
    /// manual SSRs) and other supplementary information (OSI). The agent adds manual SSRs and
    /// OSIs and deletes existing ones; saving sends the changes as one booking file transaction.
    /// </summary>
    public class SpecialServicesViewModel : SimpleViewModelBase
    {
        private readonly List<object> added = new List<object>();

        private readonly List<object> deleted = new List<object>();

        private List<BookingFileManualSsr> manualSsrs = new List<BookingFileManualSsr>();

        private int selectedTabIndex;

        private string errorMessage;

        private RelayCommand addManualSsrCommand;

        private RelayCommand addOsiCommand;

        private RelayCommand deleteCommand;

        public SpecialServicesViewModel()
        {
            this.ProgrammaticSSRs = new ObservableCollection<BookingFileProgrammaticSsr>();
            this.OSIs = new ObservableCollection<BookingFileOtherSupplementaryInformation>();
            this.Passengers = new ObservableCollection<Person>();
        }

        public ITransaction Factory { get; private set; }

        public Gds Gds { get; private set; }

        public int SelectedTabIndex
        {
            get { return this.selectedTabIndex; }
            set { this.selectedTabIndex = value; this.OnPropertyChanged("SelectedTabIndex"); }
        }

        public ObservableCollection<BookingFileProgrammaticSsr> ProgrammaticSSRs { get; private set; }

        /// <summary>The manual SSRs: those of the booking file, less the deleted, plus the added.</summary>
        public List<BookingFileManualSsr> ManualSSRs
        {
            get { return this.manualSsrs; }
            private set { this.manualSsrs = value; this.OnPropertyChanged("ManualSSRs"); }
        }

        public ObservableCollection<BookingFileOtherSupplementaryInformation> OSIs { get; private set; }

        public ObservableCollection<Person> Passengers { get; private set; }

        public BookingFileProgrammaticSsr SelectedProgrammaticSsr { get; set; }

        public BookingFileManualSsr SelectedManualSsr { get; set; }

        public BookingFileOtherSupplementaryInformation SelectedOsi { get; set; }

        /// <summary>Passenger the new SSR is for; null for all.</summary>
        public Person SelectedPassenger { get; set; }

        /// <summary>Four-letter code of the new manual SSR.</summary>
        public string NewSsrCode { get; set; }

        /// <summary>Airline code of the new SSR or OSI (YY for all airlines).</summary>
        public string NewCarrierCode { get; set; }

        /// <summary>Free text of the new SSR or OSI.</summary>
        public string NewText { get; set; }

        public string ErrorMessage
        {
            get { return this.errorMessage; }
            private set { this.errorMessage = value; this.OnPropertyChanged("ErrorMessage"); }
        }

        /// <summary>The host's answer to the last save; null until one is sent.</summary>
        public BookingFileResponse Response { get; private set; }

        public ICommand AddManualSsrCommand
        {
            get { return this.addManualSsrCommand ?? (this.addManualSsrCommand = new RelayCommand(a => this.AddManualSsr())); }
        }

        public ICommand AddOsiCommand
        {
            get { return this.addOsiCommand ?? (this.addOsiCommand = new RelayCommand(a => this.AddOsi())); }
        }

        public ICommand DeleteCommand
        {
            get { return this.deleteCommand ?? (this.deleteCommand = new RelayCommand(a => this.DeleteSelected())); }
        }

        /// <summary>Opens the dialog on the booking file's SSRs and OSIs, on the tab and items given.</summary>
        public void LoadData(ITransaction factory, BookingFile bookingFile, int tabIndex, Gds gds, BookingFileProgrammaticSsr selectedProgrammaticSsr, BookingFileManualSsr selectedManualSsr, BookingFileOtherSupplementaryInformation selectedOsi, ReadOnlyCollection<Person> currentPersons, AirSegment currentSegment)
        {
            this.Factory = factory;
            this.Gds = gds;
            this.SelectedTabIndex = tabIndex;
            this.added.Clear();
            this.deleted.Clear();
            HotelDirectSellModifyViewModel.Fill(this.ProgrammaticSSRs, bookingFile == null || bookingFile.ProgrammaticSsrs == null ? Enumerable.Empty<BookingFileProgrammaticSsr>() : bookingFile.ProgrammaticSsrs);
            HotelDirectSellModifyViewModel.Fill(this.OSIs, bookingFile == null || bookingFile.OtherSupplementaryInformationRemarks == null ? Enumerable.Empty<BookingFileOtherSupplementaryInformation>() : bookingFile.OtherSupplementaryInformationRemarks);
            HotelDirectSellModifyViewModel.Fill(this.Passengers, currentPersons ?? (bookingFile == null ? Enumerable.Empty<Person>() : (IEnumerable<Person>)bookingFile.Passengers));
            this.ManualSSRs = bookingFile == null || bookingFile.ManualSsrs == null ? new List<BookingFileManualSsr>() : bookingFile.ManualSsrs.ToList();
            this.SelectedProgrammaticSsr = selectedProgrammaticSsr;
            this.SelectedManualSsr = selectedManualSsr;
            this.SelectedOsi = selectedOsi;
            this.SelectedPassenger = this.Passengers.Count == 1 ? this.Passengers[0] : null;
        }

        /// <summary>Adds a manual SSR from the new code, airline and text; false (with the reason) when they are not valid.</summary>
        public bool AddManualSsr()
        {
            string code = (this.NewSsrCode ?? string.Empty).Trim().ToUpperInvariant();
            string carrier = (this.NewCarrierCode ?? string.Empty).Trim().ToUpperInvariant();
            if (!Regex.IsMatch(code, "^[A-Z]{4}$"))
            {
                this.ErrorMessage = "SSR CODE MUST BE FOUR LETTERS";
                return false;
            }

            if (!Regex.IsMatch(carrier, "^[A-Z0-9]{2}$"))
            {
                this.ErrorMessage = "AIRLINE MUST BE TWO CHARACTERS";
                return false;
            }

            var ssr = new BookingFileManualSsr(code, "NN", carrier, (this.NewText ?? string.Empty).Trim().ToUpperInvariant(), this.SelectedPassenger, this.Gds);
            this.added.Add(ssr);
            this.ManualSSRs = this.ManualSSRs.Concat(new[] { ssr }).ToList();
            this.ClearNewEntry();
            return true;
        }

        /// <summary>Adds an OSI from the new airline and text; false (with the reason) when they are not valid.</summary>
        public bool AddOsi()
        {
            string carrier = (this.NewCarrierCode ?? string.Empty).Trim().ToUpperInvariant();
            string text = (this.NewText ?? string.Empty).Trim().ToUpperInvariant();
            if (!Regex.IsMatch(carrier, "^[A-Z0-9]{2}$"))
            {
                this.ErrorMessage = "AIRLINE MUST BE TWO CHARACTERS";
                return false;
            }

            if (text.Length == 0)
            {
                this.ErrorMessage = "OSI TEXT IS REQUIRED";
                return false;
            }

            var osi = new BookingFileOtherSupplementaryInformation(new AirVendor(carrier), text);
            this.added.Add(osi);
            this.OSIs.Add(osi);
            this.ClearNewEntry();
            return true;
        }

        /// <summary>Removes the selected item of the current tab; an item added in this dialog is simply dropped.</summary>
        public void DeleteSelected()
        {
            object item = this.SelectedTabIndex == 0 ? (object)this.SelectedProgrammaticSsr : this.SelectedTabIndex == 1 ? (object)this.SelectedManualSsr : this.SelectedOsi;
            if (item == null)
            {
                return;
            }

            if (!this.added.Remove(item))
            {
                this.deleted.Add(item);
            }

            this.ProgrammaticSSRs.Remove(item as BookingFileProgrammaticSsr);
            this.OSIs.Remove(item as BookingFileOtherSupplementaryInformation);
            this.ManualSSRs = this.ManualSSRs.Where(s => !ReferenceEquals(s, item)).ToList();
        }

        /// <summary>Sends the deletions and additions as one transaction; nothing is sent when there are none.</summary>
        public void Save()
        {
            if (this.Factory == null || (!this.added.Any() && !this.deleted.Any()))
            {
                return;
            }

            this.Factory.ClearTransaction();
            foreach (object item in this.deleted)
            {
                this.AddNode(item, TransactionAction.Delete);
            }

            foreach (object item in this.added)
            {
                this.AddNode(item, TransactionAction.Add);
            }

            this.Response = this.Factory.SendTransactionRequest();
            this.added.Clear();
            this.deleted.Clear();
        }

        private void AddNode(object item, TransactionAction action)
        {
            var manual = item as BookingFileManualSsr;
            var osi = item as BookingFileOtherSupplementaryInformation;
            var programmatic = item as BookingFileProgrammaticSsr;
            if (manual != null)
            {
                this.Factory.AddNodeToTransaction(manual, action);
            }
            else if (osi != null)
            {
                this.Factory.AddNodeToTransaction(osi, action);
            }
            else if (programmatic != null)
            {
                this.Factory.AddNodeToTransaction(programmatic, action);
            }
        }

        private void ClearNewEntry()
        {
            this.ErrorMessage = null;
            this.NewSsrCode = null;
            this.NewText = null;
            this.OnPropertyChanged("NewSsrCode");
            this.OnPropertyChanged("NewText");
        }
    }
}
