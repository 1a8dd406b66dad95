/*
 * A view model for a WPF table of unused tickets. It keeps a header, a working ticket collection
 * and a deep copy of that collection taken at construction, plus flags that bindings read to show
 * record locators and enable ticket-number links. Setters raise PropertyChanged. The three
 * commands are created on first read. A record-locator click sends host commands that retrieve a
 * booking, asking for confirmation first when a booking is already loaded. A ticket-number click
 * sends a prefixed ticket command with the purchase date. A copy click writes the cell text to the
 * clipboard.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.TravelData;
using Fenvato.UnusedTicketGateway.Helpers;
using Fenvato.UnusedTicketGateway.Models;
using Fenvato.UnusedTicketGateway.Properties;

namespace Fenvato.UnusedTicketGateway.ViewModels
{
    [Serializable]
    public class UttTableViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Put in front of the ticket number to build the host command in SendTicketNumberClick.
        /// </summary>
        private const string TICKETNUMBER_PREFIX = "TRNE";
        #region Protected Members
        protected string header;
        protected bool hasUnusedTickets;
        protected bool isRecordLocatorVisible = true;
        protected bool isTicketNumberEnabled;
        /// <summary>
        /// Snapshot made with DeepCopy in the parameterized constructor, so edits to the working
        /// collection do not reach it. The parameterless constructor leaves it empty.
        /// </summary>
        protected ObservableCollection<BaseUnusedTicketModel> originalUnusedTicketCollection;
        protected ObservableCollection<BaseUnusedTicketModel> unusedTicketCollection;
        #endregion

        #region Commands
        private RelayCommand recordLocatorCommand;
        private RelayCommand ticketNumberCommand;
        private RelayCommand copyCommand;
        #endregion

        #region Constructors
        /// <summary>
        /// Defaults differ from the other constructor: ticket-number links start disabled here, and
        /// there is no header and no tickets.
        /// </summary>
        public UttTableViewModel()
        {
            isTicketNumberEnabled = false;
            isRecordLocatorVisible = true;
            header = string.Empty;
            hasUnusedTickets = false;
            unusedTicketCollection = new ObservableCollection<BaseUnusedTicketModel>();
            originalUnusedTicketCollection = new ObservableCollection<BaseUnusedTicketModel>();
            CreationTime = DateTime.Now;
        }

        /// <summary>
        /// uttCollection must not be null, because Any() throws on null. The caller's instance
        /// becomes the working collection directly, so later changes the caller makes show in the
        /// table. HasUnusedTickets is only computed here and does not follow later additions or
        /// removals.
        /// </summary>
        public UttTableViewModel(
            string strHeader,
            ObservableCollection<BaseUnusedTicketModel> uttCollection,
            bool isRecordLocatorVisible = true,
            bool isTicketNumberEnabled = true,
            Action<object> ticketNumberClickAction = null)
        {
            header = strHeader;
            hasUnusedTickets = uttCollection.Any();
            unusedTicketCollection = uttCollection;
            this.isTicketNumberEnabled = isTicketNumberEnabled;
            this.isRecordLocatorVisible = isRecordLocatorVisible;
            originalUnusedTicketCollection = uttCollection.DeepCopy();
            CreationTime = DateTime.Now;
            // A supplied action replaces the default SendTicketNumberClick handler, because the
            // TicketNumberCommand getter builds the default only while this field is null.
            if (ticketNumberClickAction != null)
            {
                ticketNumberCommand = new RelayCommand(ticketNumberClickAction);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Keeps subscribers (usually views) out of serialization of this [Serializable] instance.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Members
        #region Properties
        /// <summary>
        /// Get or Set a boolean indicating whether there are unused tickets in the collection.
        /// </summary>
        public bool HasUnusedTickets
        {
            get { return hasUnusedTickets; }
            set
            {
                hasUnusedTickets = value;
                OnPropertyChanged("HasUnusedTickets");
            }
        }
        /// <summary>
        /// Get or Set the header text
        /// </summary>
        public string Header
        {
            get { return header; }
            set
            {
                header = value;
                OnPropertyChanged("Header");
            }
        }
        /// <summary>
        /// Get a boolean indicating whether any transaction has one or more segments
        /// </summary>
        public bool HasSegments
        {
            get
            {
                // Re-evaluated on every read and never announced through PropertyChanged. Entries
                // with null or empty Segments count as having none, and reading it throws if
                // UnusedTicketCollection was set to null.
                return UnusedTicketCollection.Any(x => x.Segments != null && x.Segments.Any());
            }
        }
        /// <summary>
        /// Get or Set a boolean indicating whether the Ticket Number is enabled to be as link in the table.
        /// </summary>
        public bool IsTicketNumberEnabled
        {
            get { return isTicketNumberEnabled; }
            set
            {
                isTicketNumberEnabled = value;
                OnPropertyChanged("IsTicketNumberEnabled");
            }
        }
        /// <summary>
        /// Get the creation date of an instance of Unused Ticket Table
        /// </summary>
        public DateTime CreationTime { get; protected set; }
        /// <summary>
        /// Get or Set the original unused ticket collection.
        /// </summary>
        public ObservableCollection<BaseUnusedTicketModel> OriginalUnusedTicketCollection
        {
            get { return originalUnusedTicketCollection; }
            // Unlike the other setters, this one raises no PropertyChanged, so bindings to this
            // property do not refresh.
            set { originalUnusedTicketCollection = value; }
        }
		/// <summary>
		/// Get or Set the unused ticket collection.
		/// </summary>
        public ObservableCollection<BaseUnusedTicketModel> UnusedTicketCollection
        {
            get {return unusedTicketCollection; }
            set
            {
                unusedTicketCollection = value;
                OnPropertyChanged("UnusedTicketCollection");
            }
        }
        /// <summary>
        /// Get or Set the command bound to the Record Locator click event.
        /// </summary>
        public RelayCommand RecordLocatorCommand
        {
            // Lazily created on first read. Assigning null makes the next read build a fresh
            // default command again.
            get { return recordLocatorCommand ?? (recordLocatorCommand = new RelayCommand(SendRecordLocatorClick)); }
            set
            {
                recordLocatorCommand = value;
                OnPropertyChanged("RecordLocatorCommand");
            }
        }
        /// <summary>
        /// Get or Set the command bound to the Ticket Number click event.
        /// </summary>
        public RelayCommand TicketNumberCommand
        {
            get { return ticketNumberCommand ?? (ticketNumberCommand = new RelayCommand(SendTicketNumberClick)); }
            set
            {
                ticketNumberCommand = value;
                OnPropertyChanged("TicketNumberCommand");
            }
        }

        /// <summary>
        /// Get the command bound to the Copy text click event.
        /// </summary>
        public RelayCommand CopyCommand
        {
            get { return copyCommand ?? (copyCommand = new RelayCommand(CopyOnClipboard)); }
        }
        /// <summary>
        /// Get or Set a boolean indicating whether the Record Locator is visible
        /// </summary>
        public bool IsRecordLocatorVisible
        {
            get { return isRecordLocatorVisible; }
            set
            {
                isRecordLocatorVisible = value;
                OnPropertyChanged("IsRecordLocatorVisible");
            }
        }

        /// <summary>
        /// Gets or sets the selected page.
        /// </summary>
        /// <value>The selected page.</value>
        public int SelectedPage
        {
            get { return selectedPage; }
            set
            {
                selectedPage = value;
                OnPropertyChanged("SelectedPage");
            }
        }
        private int selectedPage;

        /// <summary>
        /// Plain auto-property with no change notification, so bindings only see the value present
        /// when they read it.
        /// </summary>
        public bool IsRetreivalCompleted { get; set; }
        #endregion

        #endregion

        #region Protected Methods
        /// <summary>
        /// Copies the delegate to a local first, so an unsubscribe between the null check and the
        /// call cannot leave a null handler to invoke.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Private Methods
        private void SendRecordLocatorClick(object obj)
        {
            // Ignores any parameter that is not a SmartRunHyperlink or has no BoundText, so clicks
            // on other elements send nothing.
            var clickedLink = obj as SmartRunHyperlink;
            if (clickedLink != null && clickedLink.BoundText != null)
            {
                var recordLocator = clickedLink.BoundText;

                // When a current PNR with a non-empty booking file exists, the user must confirm
                // first, and answering No sends nothing. On Yes, "I" is sent, then after a
                // one-second sleep the retrieval command. For example, locator ABC123 gives
                // "*ABC123". The sleep blocks the calling thread for that second.
                if (PnrHelper.Instance.Core.CurrentPnr != null &&
                    !PnrHelper.Instance.Core.CurrentPnr.BookingFileProperty.IsEmpty)
                {
                    if (UIHelper.Instance.ShowMessageBox(Resources.MESSAGE_CONFIRMATION_LOAD_PNR,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        CoreHelper.Instance.SendHostCommand("I", UIHelper.Instance.CurrentTEControl, true);
                        System.Threading.Thread.Sleep(1000);
                        CoreHelper.Instance.SendHostCommand("*" + recordLocator, UIHelper.Instance.CurrentTEControl, true);
                    }
                }
                else
                {
                    // With no current PNR, or an empty booking file, retrieval is sent at once
                    // without a prompt.
                    CoreHelper.Instance.SendHostCommand("*" + recordLocator, UIHelper.Instance.CurrentTEControl, true);
                }
            }
        }

        private void SendTicketNumberClick(object value)
        {
            // Acts only when the parameter is a BaseUnusedTicketModel and the user answers Yes.
            var unusedTicket = value as BaseUnusedTicketModel;

            if (unusedTicket != null)
            {
                if (UIHelper.Instance.ShowMessageBox(Resources.UNUSEDTICKET_TICKETNUMBER_MESSAGEBOX,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // A null PurchaseDateTime means nothing is sent, even after the user
                    // confirmed.
                    if (unusedTicket.PurchaseDateTime != null)
                    {
                        // DateTime.Parse uses the current culture and throws FormatException for
                        // text it cannot parse, which aborts the command.
                        var date = DateTime.Parse(unusedTicket.PurchaseDateTime);

                        // The command is "TRNE" + ticket number + "/" + the purchase date as
                        // produced by ToDDMMMFormatString. For example, ticket 1234567890 gives
                        // "TRNE1234567890/" followed by that formatted date.
                        CoreHelper.Instance.SendHostCommand(TICKETNUMBER_PREFIX + unusedTicket.TicketNumber + "/" + date.ToDDMMMFormatString(),
                            UIHelper.Instance.CurrentTEControl, true);
                    }
                }
            }
        }

        private void CopyOnClipboard(object cellSelectedObj)
        {
            // Only string parameters are copied. Any other type becomes null here and takes the
            // clearing branch.
            var strTemp = cellSelectedObj as string;

            if (!string.IsNullOrEmpty(strTemp))
            {
                Clipboard.SetText(strTemp);
            }
            else
            {
                // Null or empty text clears the clipboard instead of leaving earlier copied
                // content there.
                Clipboard.Clear();
            }
        }
        #endregion
    }
}
