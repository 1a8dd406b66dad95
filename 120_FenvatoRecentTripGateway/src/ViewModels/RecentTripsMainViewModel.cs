/*
 * Drives a booking-history panel: the user picks a booking from BookingHistoryCollection,
 * BookingHistoryCommand asks the RecentTripGateway singleton for that booking's PNR segments, and
 * RecordLocatorCommand sends the chosen record locator to the terminal. The two commands are
 * linked through RecordLocatorSelected, which only LoadPNRSegments fills, so segments must be
 * loaded before anything can be sent to the terminal. Each settable property raises a change
 * notification under its own name so bound views refresh.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Fenvato.MvvmHelper;
using Fenvato.RecentTripGateway.Models.BookingHistory;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.RecentTripGateway.ViewModels
{
    public class RecentTripsMainViewModel : ViewModelBase
    {
        #region Private Members

        private ObservableCollection<BaseBookingHistoryModel> bookingHistoryCollection;
        private RelayCommand bookingHistoryCommand;
        private BaseBookingHistoryModel bookingHistorySelected;
        private bool haveBookingsLoaded;
        private bool haveSelectedRecordLocator;
        private ObservableCollection<BaseSegmentModel> recentTripsResultsCollection;
        private RelayCommand recordLocatorCommand;
        private string recordLocatorSelected;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Starts with an empty locator and empty collections so bindings and HaveBookingsLoaded
        /// see empty data rather than null.
        /// </summary>
        public RecentTripsMainViewModel()
        {
            this.recordLocatorSelected = string.Empty;
            this.bookingHistoryCollection = new ObservableCollection<BaseBookingHistoryModel>();
            this.recentTripsResultsCollection = new ObservableCollection<BaseSegmentModel>();
        }

        /// <summary>
        /// Uses the caller's collection itself as the booking list; only that field is set here.
        /// </summary>
        public RecentTripsMainViewModel(ObservableCollection<BaseBookingHistoryModel> baseBookingHistoryCollection)
        {
            this.bookingHistoryCollection = baseBookingHistoryCollection;
        }

        #endregion Constructor

        #region Public Members

        public ObservableCollection<BaseBookingHistoryModel> BookingHistoryCollection
        {
            get => this.bookingHistoryCollection;

            set
            {
                this.bookingHistoryCollection = value;
                this.OnPropertyChanged("BookingHistoryCollection");
            }
        }

        /// <summary>
        /// Built on first read and cached, so every later read returns the same command instance.
        /// </summary>
        public ICommand BookingHistoryCommand =>
            this.bookingHistoryCommand ?? (this.bookingHistoryCommand = new RelayCommand(a => { this.LoadPNRSegments(); }));

        public BaseBookingHistoryModel BookingHistorySelected
        {
            get => this.bookingHistorySelected;

            set
            {
                this.bookingHistorySelected = value;
                this.OnPropertyChanged("BookingHistorySelected");
                // HaveSelectedRecordLocator is computed from this field, so its notification is
                // raised here as well; without it a bound view would not update when the selection
                // changes.
                this.OnPropertyChanged("HaveSelectedRecordLocator");
            }
        }

        /// <summary>
        /// Evaluated on each read; nothing raises a change notification under this name.
        /// </summary>
        public bool HaveBookingsLoaded => this.BookingHistoryCollection.Any();

        public bool HaveSelectedRecordLocator => this.bookingHistorySelected != null;
        public ObservableCollection<BaseSegmentModel> RecentTripsResultsCollection
        {
            get => this.recentTripsResultsCollection;

            set
            {
                this.recentTripsResultsCollection = value;
                this.OnPropertyChanged("RecentTripsResultsCollection");
            }
        }

        public ICommand RecordLocatorCommand =>
            this.recordLocatorCommand ?? (this.recordLocatorCommand = new RelayCommand(a => { this.SendRecordLocatorToTerminal(); }));

        public string RecordLocatorSelected
        {
            get => this.recordLocatorSelected;

            set
            {
                this.recordLocatorSelected = value;
                this.OnPropertyChanged("RecordLocatorSelected");
            }
        }
        #endregion Public Members

        #region Private Methods

        private void LoadPNRSegments()
        {
            if (this.bookingHistorySelected != null)
            {
                // Finds the first entry whose record locator equals the selected one; if none
                // matches, the locator and results stay as they were.
                var bookingHistory = this.bookingHistoryCollection.FirstOrDefault(bh => bh.RecordLocator.Equals(this.bookingHistorySelected.RecordLocator));

                if (bookingHistory != null)
                {
                    // Stored so SendRecordLocatorToTerminal can use it later.
                    this.RecordLocatorSelected = bookingHistory.RecordLocator;
                    var pnrSegmentsRequest = new BasePNRSegmentsRequestModel()
                    {
                        PNRCreationDate = bookingHistory.PNRCreationDate,
                        RecordLocator = bookingHistory.RecordLocator,
                    };

                    // The gateway returns an empty collection when no provider is configured, so
                    // in that case the results list is replaced by an empty one rather than left
                    // unchanged.
                    this.RecentTripsResultsCollection = RecentTripGateway.Instance.ShowPNRSegments(pnrSegmentsRequest);
                }
            }
        }

        private void SendRecordLocatorToTerminal()
        {
            // Does nothing while no locator has been loaded, for example before
            // BookingHistoryCommand has run.
            if (!string.IsNullOrEmpty(this.RecordLocatorSelected))
            {
                // When the current PNR already holds a booking file, the user must confirm before
                // the new one is loaded; answering No sends nothing.
                if (!PnrHelper.Instance.Core.CurrentPnr.BookingFileProperty.IsEmpty)
                {
                    if (UIHelper.Instance.ShowMessageBox("There is a booking in the PNR. This operation will ignore it and will load the one you specified.\nWould you like to continue?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The "I" command goes first, then the calling thread is blocked for one
                        // second before the retrieval command is sent.
                        CoreHelper.Instance.SendHostCommand("I", UIHelper.Instance.CurrentTEControl, true);
                        Thread.Sleep(1000);
                        // The retrieval command is the locator prefixed with an asterisk, e.g.
                        // ABC123 is sent as *ABC123.
                        CoreHelper.Instance.SendHostCommand(string.Concat("*", this.RecordLocatorSelected), UIHelper.Instance.CurrentTEControl, true);
                    }
                }
                else
                {
                    // With no booking file in the PNR, the retrieval is sent straight away, with
                    // no prompt and no pause.
                    CoreHelper.Instance.SendHostCommand(string.Concat("*", this.RecordLocatorSelected), UIHelper.Instance.CurrentTEControl, true);
                }
            }
        }
        #endregion Private Methods
    }
}
