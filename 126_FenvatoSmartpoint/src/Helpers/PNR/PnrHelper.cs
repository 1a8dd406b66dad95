/*
 * Keeps the booking files shown in the terminals' PNR viewers in step with the host, through one
 * shared instance reached via Instance. Each retrieval path stores the outgoing file as "previous"
 * for its connection, then fetches a new file through PnrCore. The paths are by record locator, by
 * list number, or a refresh of the current file. The new file is cached as "current", and every
 * path ends in RefreshPnrWithSameConnection. That method redraws each viewer on the same
 * connection type and work area and raises the displaying and displayed events. Comparing previous
 * with current decides whether the OpenBookingFile plugin command is sent.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.AreaSwitcher;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;

#endregion

namespace Fenvato.Smartpoint.Helpers.PNR
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// Holds the per-connection current and previous booking files, the last search lists and the
    /// PnrCore used for host retrieval and rendering. Nearly every public entry point forwards to a
    /// fuller overload through Instance, so all callers share this one state.
    /// </summary>
    public class PnrHelper
    {
        #region Static Fields

        /// <summary>
        /// The one instance, created when the type is first used; the private constructor allows no
        /// other.
        /// </summary>
        private static readonly PnrHelper pnrHelperInstance = new PnrHelper();

        #endregion

        #region Fields

        /// <summary>
        /// Raised once per refresh, after all matching viewers are redrawn; the sender is the
        /// current terminal's viewer, not necessarily the one that was redrawn.
        /// </summary>
        public event EventHandler<BookingFileDisplayedEventArgs> OnBookingFileDisplayed;

        /// <summary>
        /// Raised for each matching viewer just before its rebuilt document is shown, so handlers
        /// see the booking file before it reaches the screen.
        /// </summary>
        public event EventHandler<BookingFileDisplayedEventArgs> OnBookingFileDisplaying;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Starts with empty caches and auto refresh enabled; the dictionaries are never replaced
        /// here, so lookups through them never meet a null dictionary.
        /// </summary>
        private PnrHelper()
        {
            LastBookingListDictionary =
               new Dictionary<TEControl, Dictionary<int, BookingFileSearchResult>>();
            LastBookingFilesFoundDictionary =
               new Dictionary<TEControl, BookingFileSearchResultCollection>();
            CurrentBookingFiles =
               new Dictionary<Connection, BookingFile>();
            PreviousBookingFiles =
               new Dictionary<Connection, BookingFile>();
            Core = new PnrCore();
            AutoRefreshEnabled = true;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Booking file last set as current for each connection, written by SetCurrentBookingFile
        /// and read by the remark helpers and by every refresh.
        /// </summary>
        private Dictionary<Connection, BookingFile> CurrentBookingFiles { get; set; }

        /// <summary>
        /// The file that was current before the latest retrieval on each connection;
        /// RefreshPnrWithSameConnection compares it with the new file when refreshWorkflow is set.
        /// </summary>
        private Dictionary<Connection, BookingFile> PreviousBookingFiles { get; set; }

        public string LastPnrCreatingAgent { get; internal set; }

        public string LastPnrRecordLocator { get; set; }

        /// <summary>
        /// Last search result list for each terminal control, keyed by list number;
        /// BookingFileByLineNumber uses it when follow-up entries are not shared.
        /// </summary>
        public Dictionary<TEControl, Dictionary<int, BookingFileSearchResult>> LastBookingListDictionary { get; set; }

        public Dictionary<TEControl, BookingFileSearchResultCollection> LastBookingFilesFoundDictionary { get; set; }

        /// <summary>
        /// Single search result list shared by all terminals, used by BookingFileByLineNumber only
        /// when SettingsHelper.ShareFollowupEntry is on.
        /// </summary>
        public Dictionary<int, BookingFileSearchResult> LastBookingList { get; set; }

        public BookingFileSearchResultCollection LastBookingFilesFound { get; set; }

        public RetrievedReservationResponses ApiConnectedReservations { get; set; }

        /// <summary>
        /// Set only through EnableAutoRefresh and DisableAutoRefresh; starts as true.
        /// </summary>
        public bool AutoRefreshEnabled { get; private set; }

        /// <summary>
        /// Gets the solo instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static PnrHelper Instance
        {
            get
            {
                return pnrHelperInstance;
            }
        }

        /// <summary>
        /// Pnr Core Object.
        /// </summary>
        /// <value>The core.</value>
        public PnrCore Core { get; internal set; }

        /// <summary>
        /// Get list of Pnr Controls
        /// </summary>
        public Collection<PnrViewerControl> PnrViewerControls
        {
            get
            {
                // Builds a new collection from every smart terminal window on each call, so adding
                // to or removing from the returned collection does not change the windows or their
                // controls.
                ReadOnlyCollection<ISmartTerminalWindow> terminals = UIHelper.Instance.SmartTerminalWindows;
                IEnumerable<SmartpointUserControl> smartTerminalWindows =
                    terminals.Select(p => p.SmartpointUserControl);
                IEnumerable<PnrViewerControl> pnrControls = smartTerminalWindows.Select(p => p.PnrViewerControl);
                return new Collection<PnrViewerControl>(pnrControls.ToList());
            }
        }

        public PnrViewerControl CurrentPnrViewerControl
        {
            get
            {
                // Follows the current terminal to its window and user control, so this throws if
                // no terminal is current.
                return UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.SmartpointUserControl.PnrViewerControl;
            }
        }

        public Collection<PnrViewerControl> GetListOfActualPnrControls
        {
            get
            {
                return PnrViewerControls;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Shows the PNR.
        /// </summary>
        /// <param name="pnrDocument">The PNR document.</param>
        public void ShowFlowDocumentPnr(FlowDocument pnrDocument)
        {
            // The document goes to the current terminal's viewer with no booking file attached,
            // and its text is then sent to the RecordXMLPNR plugin command.
            Core.ShowResults(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.SmartpointUserControl.PnrViewerControl, pnrDocument, null);
            RecordXmlPNR(pnrDocument);
        }

        /// <summary>
        /// Determine if we're using Host Retrieval
        /// (Global Operations)
        /// Per-Agent Emulation
        /// </summary>
        /// <param name="isInstalled">If plugin not installed, returns false, but isInstalled will be set to False</param>
        /// <returns></returns>
        public bool GlobalOperationsUseHostRetrieval(out bool isInstalled)
        {
            // Asks the GlobalOperations plugin whether it is configured; CoreHelper returns null
            // when no plugin answers, which is read as "not installed".
            var p = new Dictionary<string, object>
                    {
                        {"Command", "PluginConfigured"}
                    };

            Dictionary<string, object> results = CoreHelper.Instance.InvokePluginCommand("GlobalOperations", p);

            if (results != null)
            {
                isInstalled = true;
                // The plugin is present, so its PluginConfigured entry is the answer; isInstalled
                // is true even when the value is false.
                return (bool)results["PluginConfigured"];
            }

            isInstalled = false;
            return false;
        }

        /// <summary>
        /// Creates pnr control.
        /// </summary>
        /// <param name="smartpointUserControl">The smartpoint user control.</param>
        /// <returns></returns>
        public PnrViewerControl CreatePnrControl(SmartpointUserControl smartpointUserControl)
        {
            // No user control means no viewer to create.
            if (smartpointUserControl == null)
            {
                return null;
            }

            // Replaces any viewer the user control already holds and returns the new one.
            smartpointUserControl.PnrViewerControl = new PnrViewerControl(smartpointUserControl);
            return smartpointUserControl.PnrViewerControl;
        }

        /// <summary>
        /// Gets the winId and delete the pnr control .
        /// </summary>
        /// <param name="windowId">The terminal Control.</param>
        public void DeletePnrControl(string windowId)
        {
            // Matches on the terminal window ID with an ordinal string comparison.
            var pnrControlToRemove =
               PnrViewerControls.FirstOrDefault(x => x.SmartpointUserControl.SmartTerminalWindow.SmartWindowID.Equals(windowId));
            if (pnrControlToRemove != null)
            {
                PnrViewerControls.Remove(pnrControlToRemove);
            }
        }

        /// <summary>
        /// Shortcut that targets the current terminal; the targeted overload uses that terminal
        /// when it calls ShowResults.
        /// </summary>
        internal void RefreshPnrWithSameConnection(
                                          Connection connection,
                                          BookingFile bookingFile = null,
                                          bool showAll = false,
                                          bool stayView = false,
                                          bool lastViewAgent = false,
                                          bool hideAll = false,
                                          bool refreshWorkflow = false)
        {
            Instance.RefreshPnrWithSameConnection(
                                          connection,
                                          UIHelper.Instance.CurrentTEControl,
                                          bookingFile,
                                          showAll,
                                          stayView,
                                          lastViewAgent,
                                          hideAll,
                                          refreshWorkflow);
        }

        internal void RefreshPnrWithSameConnection(
                                          Connection connection,
                                          TEControl targetTerminal,
                                          BookingFile bookingFile = null,
                                          bool showAll = false,
                                          bool stayView = false,
                                          bool lastViewAgent = false,
                                          bool hideAll = false,
                                          bool refreshWorkflow = false)
        {
            // With no connection there is nothing to match viewers against, so nothing is redrawn
            // and no event is raised.
            if (connection == null)
            {
                return;
            }

            FlowDocument pnr = null;
            // A viewer is refreshed only if its connection has the same connection type ID and the
            // same current work area as the given connection. The query is lazy and is run later
            // by the foreach.
            var pnrControls =
                PnrViewerControls.Where(
                    pnrControl =>
                    connection.ConnectionType.Id.Equals(pnrControl.SmartpointUserControl.Connection.ConnectionType.Id) &&
                    pnrControl.SmartpointUserControl.Connection.HostUserSettings.CurrentWorkArea
                        .Equals(connection.HostUserSettings.CurrentWorkArea));

            // refreshWorkflow decides whether to send OpenBookingFile by comparing the previous
            // and new record locators. Callers must store the previous file before this method
            // runs, because bookingFile is written as current below.
            if (refreshWorkflow)
            {
                string previousRecordLocator = string.Empty;
                string newRecordLocator = string.Empty;

                // Retrieves current booking file before it is overwritten.
                BookingFile previousBookingFile = Instance.GetPreviousBookingFile(connection);
                if (previousBookingFile != null)
                {
                    if (!string.IsNullOrEmpty(previousBookingFile.RecordLocator))
                    {
                        previousRecordLocator = previousBookingFile.RecordLocator;
                    }
                }

                if (bookingFile != null)
                {
                    Instance.SetCurrentBookingFile(bookingFile, connection);

                    if (!string.IsNullOrEmpty(bookingFile.RecordLocator))
                    {
                        newRecordLocator = bookingFile.RecordLocator;
                    }
                }

                // Locators differ. Going from none to one, as with "" then "ABC123", is a newly
                // created booking and sends nothing. Any other change, such as "ABC123" then "" or
                // "ABC123" then "XYZ789", sends OpenBookingFile.
                if (newRecordLocator != previousRecordLocator)
                {
                    // The Pnr Changed
                    bool openBookingFile;

                    // No previous pnr.
                    if (string.IsNullOrEmpty(previousRecordLocator) && !string.IsNullOrEmpty(newRecordLocator))
                    {
                        openBookingFile = false;
                    }
                    else
                    {
                        // Previous pnr was created.
                        openBookingFile = true;
                    }

                    if (openBookingFile)
                    {
                        CoreHelper.Instance.InvokePluginCommand("OpenBookingFile",
                            new Dictionary<string, object>());
                    }
                }
                else if (string.IsNullOrEmpty(newRecordLocator))
                {
                    if (IsBookingEmpty(bookingFile) &&
                        previousBookingFile != null && (previousBookingFile.Passengers != null && previousBookingFile.Passengers.Count > 0 ||
                        previousBookingFile.Segments != null && previousBookingFile.Segments.Count > 0))
                    {
                        CoreHelper.Instance.InvokePluginCommand("OpenBookingFile",
                            new Dictionary<string, object>());
                    }
                }
            }

            // Each matching viewer gets its own document built from the same booking file. The
            // displaying event fires between build and show.
            foreach (PnrViewerControl pnrControl in pnrControls)
            {
                pnr = Core.BuildResults(bookingFile, pnrControl, showAll, stayView, lastViewAgent, hideAll);
                Instance.RaiseOnBookingFileDisplaying(pnrControl, bookingFile, connection);
                Core.ShowResults(pnrControl, pnr, bookingFile, targetTerminal);
            }
            // Every user control on this connection gets the booking file, even those whose viewer
            // was not in the work-area match above. A null bookingFile leaves their existing file
            // in place.
            ReadOnlyCollection<SmartpointUserControl> userControls = UIHelper.Instance.GetSmartpointUserControlsByConnection(connection);
            if (userControls != null)
            {
                foreach (var userControl in userControls)
                {
                    if (userControl != null && userControl.PnrViewerControl != null && bookingFile != null)
                    {
                        userControl.PnrViewerControl.BookingFile = bookingFile;
                    }
                }
            }

            AreaSwitcherHelper.Instance.UpdateAreaSwitcherPanel(connection);
            // pnr holds the document from the last viewer in the loop, or null if no viewer
            // matched. Status text and the spinner change on the current terminal whatever
            // targetTerminal is.
            Instance.RaiseOnBookingFileDisplayedEvent(CurrentPnrViewerControl, bookingFile, pnr, connection);
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowStatusText(Resources.READY);
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.HideSpinner();
        }

        public double UpdateBorderArea()
        {
            // Gives the PNR viewer's actual width when it is visible on the current terminal,
            // otherwise the whole terminal window's width.
            return UIHelper.Instance.CurrentTEControl.SmartpointUserControl.IsPnrViewerVisible ? Instance.CurrentPnrViewerControl.ActualWidth : UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.Width;
        }

        public BookingFile RetrieveCurrentBookingFileInfo()
        {
            // Reads only the cached current file for the current terminal's connection; no host
            // call is made.
            return Instance.GetCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Returns null when nothing has been cached for the connection.
        /// </summary>
        public BookingFile GetCurrentBookingFile(Connection connection)
        {
            BookingFile bookingFile = null;
            if (CurrentBookingFiles.ContainsKey(connection))
            {
                bookingFile = CurrentBookingFiles[connection];
            }

            return bookingFile;
        }

        /// <summary>
        /// Adds or overwrites the entry for the connection; a null file can be stored.
        /// </summary>
        public void SetCurrentBookingFile(BookingFile bookingFile, Connection connection)
        {
            if (!CurrentBookingFiles.ContainsKey(connection))
            {
                CurrentBookingFiles.Add(connection, bookingFile);
            }
            else
            {
                CurrentBookingFiles[connection] = bookingFile;
            }
        }

        internal BookingFile RetrievePreviousBookingFileInfo()
        {
            return Instance.GetPreviousBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Returns null when no previous file has been stored for the connection.
        /// </summary>
        internal BookingFile GetPreviousBookingFile(Connection connection)
        {
            BookingFile bookingFile = null;
            if (PreviousBookingFiles.ContainsKey(connection))
            {
                bookingFile = PreviousBookingFiles[connection];
            }

            return bookingFile;
        }

        internal void SetPreviousBookingFileInfo(BookingFile previousBookingFile)
        {
            Instance.SetPreviousBookingFile(previousBookingFile, UIHelper.Instance.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Adds or overwrites, like SetCurrentBookingFile, but for the previous-file cache.
        /// </summary>
        internal void SetPreviousBookingFile(BookingFile previousBookingFile, Connection connection)
        {
            if (!PreviousBookingFiles.ContainsKey(connection))
            {
                PreviousBookingFiles.Add(connection, previousBookingFile);
            }
            else
            {
                PreviousBookingFiles[connection] = previousBookingFile;
            }
        }

        public string CaptureFlowDocumentReader(SmartpointUserControl spuc)
        {
            if (spuc != null)
            {
                var pnrControl = spuc.PnrViewerControl;
                // The type test on a PnrViewerControl variable works as a null check, so a user
                // control without a viewer gives null.
                return
                    pnrControl is PnrViewerControl
                        ? UIHelper.Instance.GetTextFromTerminal(pnrControl.PnrDocument)
                        : null;
            }

            return null;
        }

        public FlowDocument ActualFlowDocumentReader(TEControl terminalControl)
        {
            if (terminalControl != null)
            {
                var pnrControl = terminalControl.SmartpointUserControl.PnrViewerControl;
                return
                    pnrControl is PnrViewerControl
                        ? pnrControl.PnrDocument
                        : null;
            }

            return null;
        }

        /// <summary>
        /// Gives null when the terminal has no viewer. It gives false when the viewer is not
        /// showing a CurrentPnrScreen, or when that screen's booking file has no air segments;
        /// otherwise it gives true.
        /// </summary>
        public bool? CurrentBookingFileHasAirSegments(TEControl terminalControl)
        {
            var pnrControl = terminalControl.SmartpointUserControl.PnrViewerControl;
            if (pnrControl is PnrViewerControl)
            {
                var currentPnrScreen = pnrControl.PnrDocument as CurrentPnrScreen;
                if (currentPnrScreen != null)
                {
                    var bf = ((CurrentPnrScreenVM)currentPnrScreen.DataContext).BookingFileProperty;
                    if (bf != null && bf.AirSegments != null && bf.AirSegments.Count > 0)
                    {
                        return true;
                    }
                }

                return false;
            }

            return null;
        }

        /// <summary>
        /// Same three-way result as CurrentBookingFileHasAirSegments, but tested on passengers.
        /// </summary>
        public bool? CurrentBookingFileHasPassengers(TEControl terminalControl)
        {
            var pnrControl = terminalControl.SmartpointUserControl.PnrViewerControl;
            if (pnrControl is PnrViewerControl)
            {
                var currentPnrScreen = pnrControl.PnrDocument as CurrentPnrScreen;
                if (currentPnrScreen != null)
                {
                    var bf = ((CurrentPnrScreenVM)currentPnrScreen.DataContext).BookingFileProperty;
                    if (bf != null && bf.Passengers != null && bf.Passengers.Count > 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            return null;
        }

        public void AddAirSegmentsSellResponsesToPnrViewer(
                                     Dictionary<AirSegment, Span> parameters, TEControl terminalControl)
        {
            if (terminalControl != null)
            {
                var pnrControl = terminalControl.SmartpointUserControl.PnrViewerControl;
                var currentPnrScreen = pnrControl.PnrDocument as CurrentPnrScreen;
                // Sell responses go only into a viewer that is showing a CurrentPnrScreen; any
                // other document is left untouched.
                if (currentPnrScreen != null)
                {
                    ((CurrentPnrScreenVM)currentPnrScreen.DataContext).AddAirSegmentSellResponses(parameters);
                }
            }
        }

        public int CountVisibleSegmentsInCurrentPnr()
        {
            // Takes the booking file from PnrCore rather than from this helper's cache.
            var bookingFile = Instance.Core.GetCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
            // Only air, other, train, car rental and hotel segments count; segments of any other
            // type are left out.
            int segmentsCount = bookingFile.Segments.Count(segment => segment.SegmentType == SegmentType.Air ||
                                                                 segment.SegmentType == SegmentType.Other ||
                                                                     segment.SegmentType == SegmentType.Train ||
                                                                     segment.SegmentType == SegmentType.CarRental ||
                                                                     segment.SegmentType == SegmentType.Hotel);
            return segmentsCount;
        }

        public void DisplayFilteredBookingFileRemarks(Collection<string> parameters)
        {
            DisplayFilteredNotepadRemarks(parameters);
        }

        /// <summary>
        /// Retrieves the booking file at the given position in the last search list and moves the
        /// current terminal to its last start-of-message mark. The list holding that position
        /// depends on ShareFollowupEntry.
        /// </summary>
        public void BookingFileByLineNumber(int listNumber)
        {
            var newParagraph = new SmartParagraph();

            // select by WA from THE LIST
            if (SettingsHelper.ShareFollowupEntry)
            {
                if (Instance.LastBookingList != null)
                {
                    if (Instance.LastBookingList.ContainsKey(listNumber))
                    {
                        BookingFileSearchResult selecteBooking = Instance.LastBookingList[listNumber];

                        // A file address is passed only when the result names a host; for Gds.None
                        // an empty string goes through.
                        string fileAddress = selecteBooking.Host != Gds.None ? selecteBooking.FileAddress : string.Empty;

                        // showAll and stayView are false and lastAgentView is true; the retrieval
                        // itself runs on a task, so the file may arrive after this method returns.
                        Instance.RetrieveBookingFileByLocator(selecteBooking.RecordLocator, fileAddress, selecteBooking.Host, false, false, true);
                    }
                    else
                    {
                        // A number not present in the shared list writes a "list number does not
                        // exist" message through PnrCore.
                        Core.ListNumberNotExistControl(newParagraph);
                    }
                }
                else
                {
                    Core.ListNumberNotExistControl(newParagraph);
                }
            }
            else // select by TE from THE List
            {
                TEControl currentTeControl = UIHelper.Instance.CurrentTEControl;
                // The terminal needs both a dictionary entry and a non-null list before its list
                // numbers are looked up.
                if (Instance.LastBookingListDictionary.ContainsKey(currentTeControl) &&
                    Instance.LastBookingListDictionary[currentTeControl] != null)
                {
                    if (Instance.LastBookingListDictionary[currentTeControl].ContainsKey(listNumber))
                    {
                        BookingFileSearchResult selectedBooking = Instance.LastBookingListDictionary[currentTeControl][listNumber];

                        string fileAddress = selectedBooking.Host != Gds.None ? selectedBooking.FileAddress : string.Empty;

                        Instance.RetrieveBookingFileByLocator(selectedBooking.RecordLocator, fileAddress, selectedBooking.Host, false, false, true);
                    }
                    else
                    {
                        Core.ListNumberNotExistControl(newParagraph, currentTeControl);
                    }
                }
                else
                {
                    // With no list for this terminal, the number is sent straight to the host as
                    // an entry. For listNumber 3 the entry is "RT3"; the invariant culture keeps
                    // the digits plain.
                    string command = string.Format("RT{0}", listNumber.ToString(CultureInfo.InvariantCulture));
                    ReadOnlyCollection<string> result = currentTeControl.Connection.SendEntry(command);
                    FlowDocument pnrDocument = UIHelper.Instance.CreateFlowDocumentWithContent(currentTeControl, result, null, true);
                    UIHelper.Instance.SetTerminalContent(currentTeControl, pnrDocument, true);

                    string firstElementString = result.FirstOrDefault();
                    // A first response line matching the MESSAGE_IGNORED_ALREADY_ACTIVE resource
                    // pattern causes a refresh of the current booking file.
                    if (!string.IsNullOrEmpty(firstElementString) && Regex.Match(firstElementString, Resources.MESSAGE_IGNORED_ALREADY_ACTIVE).Success)
                    {
                        Instance.RefreshCurrentBookingFile();
                    }
                }
            }

            UIHelper.Instance.GoToLastSOM(UIHelper.Instance.CurrentTEControl);
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.HideSpinner();
        }

        public SmartParagraph GetNotePadRemarks(string command)
        {
            return Instance.GetNotePadRemarks(command, UIHelper.Instance.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Returns null when PnrCore has no current PNR screen or the command is null. Commands of
        /// one or two characters list all remarks; longer ones drop the first two characters and
        /// filter on the rest. For example, "ABQ" filters on category "Q".
        /// </summary>
        public SmartParagraph GetNotePadRemarks(string command, Connection connection)
        {
            var newParagraph = new SmartParagraph();
            if (Core.CurrentPnr == null || command == null)
            {
                return null;
            }

            // Fills the cache from PnrCore only if this connection has no current file yet; a
            // cached file is used as it stands.
            if (Instance.GetCurrentBookingFile(connection) == null)
            {
                Instance.SetCurrentBookingFile(Core.GetCurrentBookingFile(connection), connection);
            }

            BookingFile bookingFileProperty = GetCurrentBookingFile(connection);

            if (bookingFileProperty.Remarks.Count > 0)
            {
                if (command.Length > 2)
                {
                    command = command.Substring(2);
                    ReadOnlyCollection<BookingFileRemark> notePadList = GetNotePadList(bookingFileProperty, command);
                    if (notePadList != null && notePadList.Any())
                    {
                        // Replaces the paragraph made above with the one filled from the filtered
                        // remarks.
                        this.FillParagraphFromNotePadRemarks(notePadList, out newParagraph);
                    }
                    else
                    {
                        newParagraph.Inlines.Add(NonLocalizableResources.NOTEPAD_NOITEMS);
                    }
                }
                else
                {
                    this.FillParagraphFromNotePadRemarks(bookingFileProperty.Remarks, out newParagraph);
                }
            }
            else
            {
                newParagraph.Inlines.Add(NonLocalizableResources.NOTEPAD_NOITEMS);
            }

            return newParagraph;
        }

        /// <summary>
        /// Returns null when the file is missing or has no remarks, otherwise a read-only list that
        /// may be empty. The branch is chosen by comparing the current terminal's Gds name to
        /// "apollo" with a case-sensitive match.
        /// </summary>
        private static ReadOnlyCollection<BookingFileRemark> GetNotePadList(BookingFile currentBookingFile, string category)
        {
            ReadOnlyCollection<BookingFileRemark> list = null;
            if (currentBookingFile != null && currentBookingFile.Remarks != null && currentBookingFile.Remarks.Any())
            {
                if (string.Equals(UIHelper.Instance.CurrentTEControl.Gds.ToString(), "apollo"))
                {
                    // Category is compared after trimming '*'. It matches when it equals the
                    // category, equals "T" plus the category, or has the category as its second
                    // character. For category "Q", "*TQ", "Q" and "XQ" all match.
                    list =
                       currentBookingFile.Remarks.Where(
                          p =>
                          p.Category != null && (p.Category.Trim(new[] { '*' }) == category ||
                                                 p.Category.Trim(new[] { '*' }) == "T" + category || (p.Category.Length > 1 && p.Category.Substring(1, 1) == category)))
                                         .ToList()
                                         .AsReadOnly();
                }
                else
                {
                    // Every other GDS name goes through an exact regular-expression match on the
                    // trimmed category.
                    list =
                        GetApolloNotepadRemarksList(currentBookingFile, category).ToList()
                                        .AsReadOnly();
                }
            }

            return list;
        }

        private static Collection<BookingFileRemark> GetApolloNotepadRemarksList(BookingFile currentBookingFile, string category)
        {
           Collection<BookingFileRemark> list = new Collection<BookingFileRemark>();

            // The category is put into the pattern unescaped, anchored at both ends, so any regex
            // characters in it are read as regex syntax.
            string pattern = @"^" + category + @"$";
            var regex = new Regex(pattern);

            foreach (BookingFileRemark remark in currentBookingFile.Remarks)
            {
                // Remarks without a category can never match.
                if (remark.Category == null)
                {
                    continue;
                }

                Match match = regex.Match(remark.Category.Trim(new[] { '*' }));
                if (match.Success)
                {
                    list.Add(remark);
                }
            }

            return list;
        }

        /// <summary>
        /// Always returns a new paragraph holding one span filled by the PNR section button
        /// control; Core.CurrentPnr must not be null.
        /// </summary>
        public void FillParagraphFromNotePadRemarks(ReadOnlyCollection<BookingFileRemark> notePadList, out SmartParagraph newParagraph)
        {
            newParagraph = new SmartParagraph();
            var d = new Span();
            Core.CurrentPnr.PnrSectionButtonControl.LoadnotePadRemark(notePadList, d);
            newParagraph.Inlines.Add(d);
        }

        public SmartParagraph GetInvoiceRemarks()
        {
            return Instance.GetInvoiceRemarks(UIHelper.Instance.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Returns null when there is no current PNR screen. Otherwise it copies the cached current
        /// file into the screen's BookingFileProperty, then shows its invoice remarks or a "no
        /// document" text.
        /// </summary>
        public SmartParagraph GetInvoiceRemarks(Connection connection)
        {
            var newParagraph = new SmartParagraph();
            if (Core.CurrentPnr == null)
            {
                return null;
            }

            Core.CurrentPnr.BookingFileProperty = Instance.GetCurrentBookingFile(connection);
            if (Core.CurrentPnr.BookingFileProperty.InvoiceRemarks.Count > 0)
            {
                var d = new Span();
                Core.CurrentPnr.PnrSectionButtonControl.LoadInvoiceRemark(Core.CurrentPnr.BookingFileProperty, d);
                newParagraph.Inlines.Add(d);
            }
            else
            {
                newParagraph.Inlines.Add(NonLocalizableResources.INVOICEREMARKS_NODOCUMENT);
            }

            return newParagraph;
        }

        public SmartParagraph GetServiceInformation()
        {
            return Instance.GetServiceInformation(UIHelper.Instance.CurrentTEControl.Connection);
        }

        public SmartParagraph GetServiceInformation(Connection connection)
        {
            var newParagraph = new SmartParagraph();
            if (Core.CurrentPnr == null)
            {
                return null;
            }

            // Copies the cached current file into the screen before reading it, so the paragraph
            // reflects this connection's file.
            Core.CurrentPnr.BookingFileProperty = Instance.GetCurrentBookingFile(connection);
            // Any manual SSR, programmatic SSR or other supplementary information remark is enough
            // to build the section; only when all three are empty is the "no document" text shown.
            if (Core.CurrentPnr.BookingFileProperty.ManualSsrs.Any() ||
                Core.CurrentPnr.BookingFileProperty.ProgrammaticSsrs.Any() ||
                Core.CurrentPnr.BookingFileProperty.OtherSupplementaryInformationRemarks.Any())
            {
                var d = new Span();
                Core.CurrentPnr.PnrSectionButtonControl.LoadServiceSpecialRequirements(Core.CurrentPnr.BookingFileProperty, d);
                newParagraph.Inlines.Add(d);
            }
            else
            {
                newParagraph.Inlines.Add(Resources.SPECIAL_SERVICES_NODOCUMENT);
            }

            return newParagraph;
        }

        public SmartParagraph GetItineraryRemarks()
        {
            return Instance.GetItineraryRemarks(UIHelper.Instance.CurrentTEControl.Connection);
        }

        public SmartParagraph GetItineraryRemarks(Connection connection)
        {
            var newParagraph = new SmartParagraph();
            if (Core.CurrentPnr == null)
            {
                return null;
            }

            // Refreshes this helper's cache from PnrCore. The itinerary remarks are then read from
            // the PNR screen's own BookingFileProperty.
            Instance.SetCurrentBookingFile(this.Core.GetCurrentBookingFile(connection), connection);

            if (Core.CurrentPnr.BookingFileProperty.ItineraryRemarks.Count > 0)
            {
                var d = new Span();
                Core.CurrentPnr.PnrSectionButtonControl.LoadItineraryRemark(Core.CurrentPnr.BookingFileProperty, d);
                newParagraph.Inlines.Add(d);
            }
            else
            {
                newParagraph.Inlines.Add(NonLocalizableResources.INVOICEREMARKS_NOITINERARY);
            }

            return newParagraph;
        }

        public BookingFile RefreshCurrentBookingFile()
        {
            // hideAll and lastViewAgent are both false, and the current terminal is both target
            // and connection source.
            return Instance.RefreshCurrentBookingFile(false, false, UIHelper.Instance.CurrentTEControl, UIHelper.Instance.CurrentTEControl.Connection);
        }

        public BookingFile RefreshCurrentBookingFile(Connection connection)
        {
            return Instance.RefreshCurrentBookingFile(false, false, UIHelper.Instance.CurrentTEControl, connection);
        }

        /// <summary>
        /// Asks the GetMarketingMessages plugin command to run. Any exception is logged, not
        /// rethrown, so the caller carries on.
        /// </summary>
        public void RefreshAdvertisements()
        {
            var p = new Dictionary<string, object>();
            try
            {
                Dictionary<string, object> results = CoreHelper.Instance.InvokePluginCommand("GetMarketingMessages", p);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, string.Format("PNRHelper RefreshPNRWithAdvertisements"));
            }
        }

        /// <summary>
        /// Despite the name this performs a full refresh, so the viewer is redrawn as well as the
        /// file fetched.
        /// </summary>
        public BookingFile RetrieveCurrentBookingFile(Connection connection)
        {
            return Instance.RefreshCurrentBookingFile(false, false, UIHelper.Instance.CurrentTEControl, connection);
        }

        public BookingFile RefreshCurrentBookingFile(bool hideAll, TEControl terminalControl)
        {
            return Instance.RefreshCurrentBookingFile(hideAll, terminalControl, UIHelper.Instance.CurrentTEControl.Connection);
        }

        public BookingFile RefreshCurrentBookingFile(bool hideAll, TEControl terminalControl, Connection connection)
        {
            // lastViewAgent is passed as true on this path.
            return this.RefreshCurrentBookingFile(hideAll, true, terminalControl, connection);
        }

        /// <summary>
        /// Moves the cached current file to previous, fetches the current file from PnrCore, caches
        /// it and redraws.
        /// </summary>
        public BookingFile RefreshCurrentBookingFile(bool hideAll, bool lastViewAgent, TEControl terminalControl, Connection connection)
        {
            Instance.SetPreviousBookingFile(Instance.GetCurrentBookingFile(connection), connection);
            BookingFile currentBookingFile = Instance.Core.GetCurrentBookingFile(connection);

            // Terrible datamodel in SmartPoint, but we have no other choice.
            Instance.SetCurrentBookingFile(currentBookingFile, connection);

            // With hideAll the redraw targets terminalControl's own connection and hides all
            // sections. Otherwise it targets the given connection. The redraw passes true for
            // lastViewAgent whatever value was given.
            if (hideAll)
            {
                Instance.RefreshResultsByBookingFile(currentBookingFile, true, true, terminalControl);
            }
            else
            {
                Instance.RefreshResultsByBookingFile(currentBookingFile, true, connection, terminalControl);
            }

            // A null terminalControl still refreshes the viewer but skips the area switcher
            // update.
            if (terminalControl != null)
            {
                AreaSwitcherHelper.Instance.UpdateAreaSwitcherPanel(terminalControl.SmartpointUserControl.Connection);
            }

            return currentBookingFile;
        }

        public void RefreshPnrByLocator(string locator)
        {
            Instance.RefreshPnrByLocator(locator, UIHelper.Instance.CurrentTEControl);
        }

        public void RefreshPnrByLocator(string locator, TEControl terminalControl)
        {
            Instance.RefreshPnrByLocator(locator, terminalControl, false);
        }

        public void RefreshPnrByLocator(string locator, bool isRefreshingDividedPNR)
        {
            Instance.RefreshPnrByLocator(locator, UIHelper.Instance.CurrentTEControl, isRefreshingDividedPNR);
        }

        public void RefreshPnrByLocator(string locator, TEControl terminalControl, bool isRefreshingDividedPNR)
        {
            // A null locator does nothing at all.
            if (locator != null)
            {
                Connection connection = terminalControl.Connection;

                // Retrieves current booking file before it is overwritten.
                Instance.SetPreviousBookingFile(Instance.GetCurrentBookingFile(connection), connection);

                // No file address or host is given, so PnrCore chooses; the retrieval runs
                // synchronously on the calling thread.
                BookingFile currentBookingFile = Instance.Core.GetBookingFileByRecordLocator(locator, null, Gds.None, terminalControl);
                // isRefreshingDividedPNR is passed on as RefreshPnrWithSameConnection's
                // refreshWorkflow, and the current terminal is the target, not terminalControl.
                // The file is cached as current only after the redraw, while the redraw itself
                // also caches it when the flag is true.
                Instance.RefreshResultsByBookingFile(currentBookingFile, false, connection, isRefreshingDividedPNR);

                // Terrible datamodel in SmartPoint, but we have no other choice.
                Instance.SetCurrentBookingFile(currentBookingFile, connection);
            }
        }

        public void RefreshResultsByLocator(string recordLocator, bool showAll, bool stayView, bool lastAgentView)
        {
            RefreshResultsByLocator(recordLocator, showAll, stayView, lastAgentView, UIHelper.Instance.CurrentTEControl);
        }

        public void RefreshResultsByLocator(string recordLocator, bool showAll, bool stayView, bool lastAgentView, TEControl targetTerminal)
        {
            // A null locator refreshes the current booking file instead of fetching a named one.
            RetrieveBookingFileByLocator(recordLocator, null, Gds.None, showAll, stayView, lastAgentView, targetTerminal);
        }

        public void RetrieveBookingFileByLocator(
                                          string recordLocator, string fileAddress, Gds host, bool showAll, bool stayView, bool lastAgentView)
        {
            Instance.RetrieveBookingFileByLocator(recordLocator, fileAddress, host, showAll, stayView, lastAgentView, UIHelper.Instance.CurrentTEControl);
        }

        /// <summary>
        /// Stores the previous file at once, then fetches the new one on a task and finishes on the
        /// terminal's dispatcher. That thread caches the file, attaches it to the viewer, and
        /// redraws with refreshWorkflow true. With a null recordLocator the current file is
        /// re-read; otherwise the named file is fetched.
        /// </summary>
        public void RetrieveBookingFileByLocator(
                              string recordLocator,
                              string fileAddress,
                              Gds host,
                              bool showAll,
                              bool stayView,
                              bool lastAgentView,
                              TEControl terminalControl)
        {
            Connection connection = terminalControl.Connection;
            Instance.SetPreviousBookingFile(Instance.GetCurrentBookingFile(connection), connection);

            if (recordLocator == null)
            {
                // The task is not awaited; the method returns before the file arrives.
                var fireAndForgetTask = new Task(() =>
                    {
                        BookingFile currentBookingFile = Instance.Core.GetCurrentBookingFile(connection);
                        // Cache, viewer and redraw updates must run on the terminal's UI thread,
                        // so they are queued to its Dispatcher.
                        var refreshCurrentTask = terminalControl.Dispatcher.BeginInvoke((Action)delegate
                        {
                            PnrHelper.Instance.SetCurrentBookingFile(currentBookingFile, connection);
                            terminalControl.SmartpointUserControl.PnrViewerControl.BookingFile = currentBookingFile;
                            PnrHelper.Instance.RefreshPnrWithSameConnection(connection, terminalControl, currentBookingFile, showAll, stayView, lastAgentView, false, true);
                            AreaSwitcherHelper.Instance.UpdateAreaSwitcherPanel(connection);
                        });
                    });

                // Specifying TaskContinuationOptions.OnlyOnFaulted option will tell the Task
                // to execute the faulted-task continuation only if the antecedent faults
                var fireAndForgetTaskHandler = fireAndForgetTask.ContinueWith(
                  t => terminalControl.Dispatcher.BeginInvoke((Action)delegate
                    {
                        throw t.Exception;
                    }), TaskContinuationOptions.OnlyOnFaulted);

                // Start the task.
                fireAndForgetTask.Start();
            }
            else
            {
                var fireAndForgetTask = new Task(() =>
                {
                    BookingFile bookingFile = Instance.Core.GetBookingFileByRecordLocator(recordLocator, fileAddress, host, terminalControl);
                    var refreshLocatorTask = terminalControl.Dispatcher.BeginInvoke((Action)delegate
                    {
                        PnrHelper.Instance.SetCurrentBookingFile(bookingFile, connection);
                        terminalControl.SmartpointUserControl.PnrViewerControl.BookingFile = bookingFile;

                        bool isInstalled;
                        // When the GlobalOperations plugin is installed but not set for host
                        // retrieval, a file owned by a different agency PCC is handled as an
                        // emulation. PnrCore ignores the file, emulates into the owning PCC and
                        // retrieves the locator again. That second result replaces the cached
                        // current file.
                        var apolloAE = PnrHelper.Instance.GlobalOperationsUseHostRetrieval(out isInstalled);
                        if (isInstalled && apolloAE == false && bookingFile.CurrentAgencyPcc != bookingFile.OwningAgencyPcc )
                        {
                            // Since we're not using GO, treat locator retrieve as an emulate
                            Core.IgnoreBookingFile();
                            bool emulated = Core.GlobalOperationsEmulate(bookingFile.OwningAgencyPcc);
                            bookingFile = Core.GetBookingFileByRecordLocator(
                                recordLocator, fileAddress, host, terminalControl);
                            PnrHelper.Instance.SetCurrentBookingFile(bookingFile, connection);
                        }
                        // Redraws from the cached current file, so the re-retrieved file wins over
                        // the first one when emulation happened.
                        PnrHelper.Instance.RefreshPnrWithSameConnection(connection, terminalControl, Instance.GetCurrentBookingFile(connection), showAll, stayView, lastAgentView, false, true);
                        AreaSwitcherHelper.Instance.UpdateAreaSwitcherPanel(connection);
                    });
                });

                // Specifying TaskContinuationOptions.OnlyOnFaulted option will tell the Task
                // to execute the faulted-task continuation only if the antecedent faults
                var fireAndForgetTaskHandler = fireAndForgetTask.ContinueWith(
                  t => terminalControl.Dispatcher.BeginInvoke((Action)delegate
                    {
                        throw t.Exception;
                    }), TaskContinuationOptions.OnlyOnFaulted);

                // Start the task.
                fireAndForgetTask.Start();
            }
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile)
        {
            RefreshResultsByBookingFile(bookingFile, UIHelper.Instance.CurrentTEControl);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, TEControl targetTerminal)
        {
            // Runs the previous/current bookkeeping for the terminal's connection, then redraws
            // without the refreshWorkflow check.
            RefreshResultsByBookingFile(bookingFile, targetTerminal.Connection, targetTerminal, false);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, Connection connection)
        {
            RefreshResultsByBookingFile(bookingFile, connection, UIHelper.Instance.CurrentTEControl);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, Connection connection, TEControl targetTerminal)
        {
            RefreshResultsByBookingFile(bookingFile, connection, targetTerminal, false);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, Connection connection, bool isRefreshingDividedPNR)
        {
            RefreshResultsByBookingFile(bookingFile, connection, UIHelper.Instance.CurrentTEControl, isRefreshingDividedPNR);
        }

        /// <summary>
        /// Stores the outgoing file as previous and caches bookingFile, or an empty BookingFile
        /// when it is null, so the cache never holds null from this path. The redraw still receives
        /// the original, possibly null, argument.
        /// </summary>
        public void RefreshResultsByBookingFile(BookingFile bookingFile, Connection connection, TEControl targetTerminal, bool isRefreshingDividedPNR)
        {
            Instance.SetPreviousBookingFile(Instance.GetCurrentBookingFile(connection), connection);
            Instance.SetCurrentBookingFile(bookingFile ?? new BookingFile(), connection);

            // isRefreshingDividedPNR is passed on as refreshWorkflow, so a true value makes the
            // redraw compare previous and new locators.
            Instance.RefreshResultsByBookingFile(bookingFile, false, connection, targetTerminal, isRefreshingDividedPNR);
        }

        /// <summary>
        /// Always runs the refreshWorkflow check and redraws against the current terminal's
        /// connection.
        /// </summary>
        public void RefreshResultsByBookingFile(BookingFile bookingFile, bool showAll, bool stayView, bool lastAgentView, bool hideAll = false)
        {
            Instance.RefreshPnrWithSameConnection(UIHelper.Instance.CurrentTEControl.Connection,
                bookingFile,
                showAll,
                stayView,
                lastAgentView,
                hideAll,
                true);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, bool lastViewAgent, Connection connection)
        {
            Instance.RefreshResultsByBookingFile(bookingFile, lastViewAgent, connection, false);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, bool lastViewAgent, Connection connection, bool isRefreshingDividedPNR)
        {
            // The last argument becomes refreshWorkflow, and the target terminal is the current
            // one.
            Instance.RefreshPnrWithSameConnection(connection, bookingFile, false, false, lastViewAgent, false, isRefreshingDividedPNR);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, bool lastViewAgent, Connection connection, TEControl targetTerminal)
        {
            Instance.RefreshPnrWithSameConnection(connection, targetTerminal, bookingFile, false, false, lastViewAgent, false, false);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, bool lastViewAgent, Connection connection, TEControl targetTerminal, bool isRefreshingDividedPNR)
        {
            Instance.RefreshPnrWithSameConnection(connection, targetTerminal, bookingFile, false, false, lastViewAgent, false, isRefreshingDividedPNR);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, bool lastViewAgent)
        {
            // Unlike the overloads around it, this one passes true for refreshWorkflow.
            Instance.RefreshPnrWithSameConnection(UIHelper.Instance.CurrentTEControl.Connection, bookingFile, false, false, lastViewAgent, false, true);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, bool lastViewAgent, bool hideAll)
        {
            Instance.RefreshPnrWithSameConnection(UIHelper.Instance.CurrentTEControl.Connection, bookingFile, false, false, lastViewAgent, hideAll, false);
        }

        public void RefreshResultsByBookingFile(BookingFile bookingFile, bool lastViewAgent, bool hideAll, TEControl targetTerminal)
        {
            // Uses targetTerminal's own connection and leaves refreshWorkflow at its default of
            // false.
            Instance.RefreshPnrWithSameConnection(targetTerminal.Connection, targetTerminal, bookingFile, false, false, lastViewAgent, hideAll);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows in the current viewer only the notepad remarks whose '*'-trimmed category equals a
        /// qualifier or "T" plus a qualifier. The viewer must be showing a CurrentPnrScreen; any
        /// other document leaves the display as it is.
        /// </summary>
        internal void DisplayFilteredNotepadRemarks(Collection<string> qualifiers)
        {
            FlowDocument pnrDoc = UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.SmartpointUserControl.PnrViewerControl.PnrDocument;
            var currentPnrScreen = pnrDoc as CurrentPnrScreen;
            if (currentPnrScreen != null)
            {
                var viewModel = (CurrentPnrScreenVM)pnrDoc.DataContext;
                var filteredRemarks = new List<BookingFileRemark>();
                foreach (BookingFileRemark remark in viewModel.BookingFileProperty.Remarks)
                {
                    // DF 027, DF 045
                    // Look at current remark and compare to every item in the qualifier list
                    // to find out if the remark's qualifier is a T|{qualifier} or simply {qualifier}
                    filteredRemarks.AddRange(from qualifier in qualifiers
                                             where remark.Category != null &&
                                                   (remark.Category.Trim(new[] { '*' }) == qualifier || remark.Category.Trim(new[] { '*' }) == "T" + qualifier)
                                             select remark);
                }

                viewModel.DisplayNotepadRemarks(filteredRemarks.AsReadOnly());
            }
        }

        internal void RefreshFromSeatMap()
        {
            // The casts throw if the current viewer is not showing a CurrentPnrScreen with its
            // view model.
            var currentPnrScreen =
                (CurrentPnrScreen)UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.SmartpointUserControl.PnrViewerControl.PnrDocument;
            var viewModel =
                (CurrentPnrScreenVM)currentPnrScreen.DataContext;

            // A null locator re-reads the current booking file; the screen's ShowAll is kept and
            // stayView is true.
            Instance.RefreshResultsByLocator(null, viewModel.ShowAll, true, false);
        }

        /// <summary>
        /// Logs the PNR.
        /// </summary>
        /// <param name="pnrDocument">The PNR document.</param>
        private void RecordXmlPNR(FlowDocument pnrDocument)
        {
            // The plugin receives the document's plain text under the key "RecordXMLPNR", the same
            // name as the command.
            string strPNRContent = UIHelper.Instance.GetTextFromTerminal(pnrDocument);
            var p = new Dictionary<string, object>()
                    {
                        {"RecordXMLPNR", strPNRContent}
                    };
            CoreHelper.Instance.InvokePluginCommand("RecordXMLPNR", p);
        }

        private bool IsBookingEmpty(BookingFile bookingFile)
        {
            if (bookingFile != null)
            {
                // Counts as empty only with no passengers and no segments; a null file returns
                // false.
                if (bookingFile.Passengers.Count == 0 && bookingFile.Segments.Count == 0)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raises the on booking file displayed event.
        /// </summary>
        /// <param name="pnrViewerControl">The PNR viewer control.</param>
        /// <param name="bookingFile">The booking file.</param>
        /// <param name="pnr">The PNR.</param>
        internal void RaiseOnBookingFileDisplayedEvent(PnrViewerControl pnrViewerControl, BookingFile bookingFile, FlowDocument pnr, Connection connection)
        {
            if (OnBookingFileDisplayed != null)
            {
                // ViewModel is null when the document's DataContext is not a CurrentPnrScreenVM;
                // the text is extracted only when a handler is attached.
                var viewModel = pnr.DataContext as CurrentPnrScreenVM;
                var eArgs = new BookingFileDisplayedEventArgs
                {
                    BookingFile = bookingFile,
                    Document = pnr,
                    ViewModel = viewModel,
                    PnrAsText = UIHelper.Instance.GetTextFromTerminal(pnr),
                    Connection = connection
                };
                OnBookingFileDisplayed(pnrViewerControl, eArgs);
            }
        }

        /// <summary>
        /// Raises the on booking file displaying event.
        /// </summary>
        /// <param name="pnrViewerControl">The PNR viewer control.</param>
        /// <param name="bookingFile">The booking file.</param>
        internal void RaiseOnBookingFileDisplaying(PnrViewerControl pnrViewerControl, BookingFile bookingFile, Connection connection)
        {
            if (OnBookingFileDisplaying != null)
            {
                // No document exists yet at this point, so Document and ViewModel stay unset and
                // PnrAsText is empty.
                var eArgs = new BookingFileDisplayedEventArgs
                {
                    BookingFile = bookingFile,
                    PnrAsText = string.Empty,
                    Connection = connection
                };
                OnBookingFileDisplaying(pnrViewerControl, eArgs);
            }
        }

        /// <summary>
        /// Refreshes the electronic data.
        /// </summary>
        /// <param name="hteItem">The hte item span.</param>
        public void RefreshElectronicData(Span hteItem)
        {
           // Passes the span to the current PNR screen's section button control; Core.CurrentPnr
           // must not be null.
           this.Core.CurrentPnr.PnrSectionButtonControl.RefreshElectronicData(hteItem);
        }

        public void AddPnrSectionButton(PnrSectionModel vm, Connection connection)
        {
            // Picks windows that have a PNR document and whose user control's Connection is the
            // given connection under ==. Only documents whose DataContext is a CurrentPnrScreenVM
            // take part.
            var pnrControls = UIHelper.Instance.SmartTerminalWindows
                .Where(x => x.SmartpointUserControl.PnrViewerControl.PnrDocument != null)
                .Where(terminalWindow => terminalWindow.SmartpointUserControl.Connection == connection)
                .Select(terminalWindow => terminalWindow.SmartpointUserControl.PnrViewerControl.PnrDocument.DataContext)
                .OfType<CurrentPnrScreenVM>();

            foreach (var viewModel in pnrControls)
            {
                viewModel.AddCustomButtonToList(vm);
                // After adding the button, the list is replaced with a fresh ObservableCollection
                // copy of itself, so the property holds a new instance.
                viewModel.ListButtonsControls = new System.Collections.ObjectModel.ObservableCollection<PnrSectionModel>(viewModel.ListButtonsControls);
            }
        }

        /// <summary>
        /// Besides setting the flag, this re-fetches and redraws the current terminal's booking
        /// file when one is active; the returned file is not used here.
        /// </summary>
        public void EnableAutoRefresh()
        {
            AutoRefreshEnabled = true;
            TEControl currentControl = UIHelper.Instance.CurrentTEControl;
            if (currentControl != null)
            {
                BookingFile pnrfile = RetrieveCurrentBookingFile(currentControl.Connection);
            }
        }

        public void DisableAutoRefresh()
        {
            AutoRefreshEnabled = false;
        }
        #endregion
    }
}
