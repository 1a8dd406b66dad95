/*
 * Shows the booking file (PNR) of the current terminal, either in a WPF window with a flow
 * document reader or in the terminal itself, and answers PNR display entries typed at the
 * terminal. Execute does all the wiring: command bindings, terminal event handlers, the window,
 * and the static state (Instance and the per-terminal list dictionaries) that later handlers read.
 * Typed entries pass through TerminalPreSend, which routes recognised display requests to
 * RenderResults, ListBookingFiles, BookingFileByLineNumber, DisplayRemarks or
 * RedisplayBookingFilesList, while the PreResponse and Response handlers re-render after entries
 * that match configured triggers. Booking files come from the current connection's factory,
 * LoadResults turns them into a FlowDocument, and showFlowDocumentPNR displays and records it.
 * Other plugins reach the same paths through the PluginInvokedMethod commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.CrypticConverter;
using Fenvato.TravelData;
using Fenvato.DesktopHelper;
using System.Windows.Xps;
using Fenvato.Smartpoint.Plugins.PNRViewer.Properties;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Factory;
using Fenvato.CrypticConverter.Search;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Xml.Serialization;


namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// This Plugin displays the PNR Data properly in
    /// a Windows Look and Feel
    /// </summary>
    [SmartPointPlugin(Developer = "Jordan Example", Company = "Grupo Brivetia.", Description = "This Plugin implements a PNR Viewer", Version = "1.2", Build = "1")]
    public class PNRViewer : HostPlugin
    {
        #region Toolbar commands
        /// <summary>
        /// Toolbar command bound in Execute to RefreshFromWPFCommand; its command parameter, if
        /// any, is read as a record locator.
        /// </summary>
        public static RoutedCommand PNR = new RoutedCommand("PNR", typeof(TEControl));
        /// <summary>
        /// Toolbar command bound in Execute to DoInvokeShowMapsPlugin, which hands
        /// BookingFileProperty to another plugin.
        /// </summary>
        public static RoutedCommand OpenMap = new RoutedCommand("OpenMap", typeof(TEControl));
        #endregion

        /// <summary>
        /// Name-search results keyed by terminal, then by list line number; BookingFileByLineNumber
        /// reads it when follow-up entries are not shared between terminals. It is created only at
        /// the end of Execute, so the Store helpers cannot run before that.
        /// </summary>
        public static Dictionary<TEControl, Dictionary<int, BookingFileSearchResult>> LastBookingListDictionary;
        /// <summary>
        /// Full search result collection per terminal, read by RedisplayBookingFilesList when
        /// follow-up entries are not shared; it is filled together with LastBookingListDictionary.
        /// </summary>
        public static Dictionary<TEControl, BookingFileSearchResultCollection> LastBookingFilesFoundDictionary;

        #region Properties

        public bool ShowPhone
        {
            get;
            set;
        }

        public bool ShowFormOfPayments
        {
            get;
            set;
        }

        public bool ShowTicket
        {
            get;
            set;
        }

        public bool ShowInvoiceRemarks
        {
            get;
            set;
        }

        public bool ShowAddressData
        {
            get;
            set;
        }

        public bool ShowClientFileReference
        {
            get;
            set;
        }

        public bool ShowFiledFare
        {
            get;
            set;
        }

        public bool ShowVendorLocator
        {
            get;
            set;
        }

        public bool ShowVendorRemarks
        {
            get;
            set;
        }

        public bool ShowServiceSistemInfo
        {
            get;
            set;
        }

        public bool ShowAdditionalItinerary
        {
            get;
            set;
        }

        public bool ShowTinRemarks
        {
            get;
            set;
        }

        public bool ShowMiscellaneous
        {
            get;
            set;
        }

        public bool ShowMemberShip
        {
            get;
            set;
        }

        public bool ShowEmailAddress
        {
            get;
            set;
        }

        public bool ShowItineraryRemarks
        {
            get;
            set;
        }

        public bool ShowSeatData
        {
            get;
            set;
        }

        public bool ShowElectronicData
        {
            get;
            set;
        }

        public bool ShowDividedBooking
        {
            get;
            set;
        }

        public bool ShowReviewBookingItem
        {
            get;
            set;
        }

        public bool ShowNotepadRemarks
        {
            get;
            set;
        }

        public bool ShowReceivedField
        {
            get;
            set;
        }

        public bool ShowPassengerInfo
        {
            get;
            set;
        }

        public bool ShowGlobalInformation
        {
            get;
            set;
        }

        public bool ShowCustomCheckRules
        {
            get;
            set;
        }

        public bool ShowCorporateIdentification
        {
            get;
            set;
        }

        /// <summary>
        /// Booking file most recently fetched by RenderResults, DisplayRemarks or the Response
        /// handler. RenderResultsBookingFile does not change it, so a file shown through that path
        /// is not what the map command or RetrieveCurrentBookingFileInfo receive.
        /// </summary>
        public BookingFile BookingFileProperty
        {
            get;
            private set;
        }

        /// <summary>
        /// Shared (not per-terminal) copy of the last name list, used by BookingFileByLineNumber
        /// when SettingsHelper.ShareFollowupEntry is true.
        /// </summary>
        public static Dictionary<int, BookingFileSearchResult> LastBookingList
        {
            get;
            set;
        }

        /// <summary>
        /// Shared copy of the last search result collection, used by RedisplayBookingFilesList when
        /// follow-up entries are shared.
        /// </summary>
        public static BookingFileSearchResultCollection LastBookingFilesFound
        {
            get;
            set;
        }

        public string LastPnrRecordLocator
        {
            get;
            set;
        }

        public string LastPnrCreatingAgent
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// The single viewer window created in Execute; RecordXmlPNR refreshes it before it reads
        /// the displayed text.
        /// </summary>
        internal static SmartpointWindow window;
        /// <summary>
        /// The user control that hosts FlowReader and the Toolbar panel; it is static, so plugin
        /// commands and UpdateToolbarLocation reach it without an instance.
        /// </summary>
        public static PNRViewerUserControl pnrUC;
        /// <summary>
        /// Set near the end of Execute; the screen classes and RetrieveCurrentBookingFileInfo go
        /// through it, so they need Execute to have completed first.
        /// </summary>
        public static PNRViewer Instance;


        /// <summary>
        /// Executes the Active function, This function runs when 
        /// the plugin loads, so this is the entry point of the
        /// plugin once it loads.
        /// </summary>
        public override void Execute()
        {
            // The bindings are only created here and are attached to the window's CommandBindings
            // further down, after the window exists.
            CommandBinding PNRCommand = new CommandBinding(PNR, RefreshFromWPFCommand);
            CommandBinding OpenMapCommand = new CommandBinding(OpenMap, DoInvokeShowMapsPlugin);

            //Initialize this Plugin User Control
            pnrUC = new PNRViewerUserControl();

            //Add this plugins host behavior
            App.HostContainer.TerminalCommunication.TerminalPreSend += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreSend);
            // PreResponse and Response both re-render the viewer after trigger entries; PreSend
            // answers display requests before they are sent.
            App.HostContainer.TerminalCommunication.TerminalPreResponse += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreResponse);
            App.HostContainer.TerminalCommunication.TerminalResponse += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalResponse);
            // Runs on every successful connection: it shows the current booking file with
            // lastAgentView true, ignoring a not-signed-on state so the allowed-entry pattern is
            // still registered afterwards.
            App.HostContainer.TerminalCommunication.TerminalConnectionSuccessful += delegate(object e, TerminalEventArgs i)
            {
                try
                {
                    this.RenderResults(null, false, false, true);
                }
                catch (DesktopUserNotSignedOnException) { }
                
                // The PNR-entry pattern depends on the terminal's primary cryptic language, so it
                // is fetched from a factory for that language at connect time.
                string primaryCrypticLanguage = this.UIHelper.GetPrimaryCrypticLanguage(this.UIHelper.CurrentTEControl);
                ConversionFactory factory = ConversionFactory.CreateFactory(primaryCrypticLanguage);
                string pnrEntriesRegex = factory.GetPnrEntriesRegex();
                base.AddTerminalEntryAllowedExpression(pnrEntriesRegex);
            };

            // Creates the hosting window with resizing on, dropping off and its content set to the
            // user control.
            window = SmartpointWindow.CreateControl("PNRVIEWER");
            window.ShowStatusText("");
            window.AllowWidthResize = true;
            window.AllowDrop = false;
            window.NoClose = false;
            window.ResizeMode = ResizeMode.CanResize;
            
            App.SmartpointWindows.Where(i => i.SmartWindowID.ToUpper().StartsWith("WINDOW"));

            
            window.Title = "PNR Viewer - Smartpoint App";
            window.Content = pnrUC;
            window.Closing += new System.ComponentModel.CancelEventHandler(window_Closing);
            // The toolbar is placed against the right edge of its canvas, so its position must be
            // recalculated whenever the window size changes.
            window.SizeChanged += delegate(object e, SizeChangedEventArgs i)
            {
                UpdateToolbarLocation();
            };

            // Runs after first render: it hides the template's close button (closing is also
            // cancelled in window_Closing) and places the window only when no saved
            // window-settings file exists.
            window.ContentRendered += delegate(object e, EventArgs i)
            {
                Button closeButton = window.Template.FindName("uiCloseButton", window) as Button;
                if (closeButton != null)
                    closeButton.Visibility = Visibility.Collapsed;

                if (App.UIHelper.WindowSettingsFile.Exists)
                    return;

                // Stays an all-zero rectangle for desktop types other than the two handled below.
                System.Windows.Rect clientRect = default(Rect);

                if (App.HostContainer.GetCurrentDesktopEnvironment.Equals(HostContainerClass.DesktopType.Elsavan))
                {
                    // On this desktop type the rectangle is the MDI area's window rectangle,
                    // obtained through its native handle.
                    ElsavanDesktop elsavanDesktop = new ElsavanDesktop();
                    Windows32APIHelper mdiAreaHelper = new Windows32APIHelper(new IntPtr(elsavanDesktop.GetMdiAreaHandle()));
                    clientRect = mdiAreaHelper.GetWindowRect();
                }
                else if (App.HostContainer.GetCurrentDesktopEnvironment.Equals(HostContainerClass.DesktopType.Direct))
                {
                    // On the Direct desktop type the rectangle is the primary screen size, with
                    // Top left at 0.
                    clientRect = new Rect();
                    clientRect.Height = SystemParameters.PrimaryScreenHeight;
                    clientRect.Width = SystemParameters.PrimaryScreenWidth;
                }
                
                // Only "left" and "right" (case-insensitive) move the window horizontally; any
                // other value keeps the current Left. For example, with a 1920-wide area and a
                // 400-wide window, "right" gives Left = 1520.
                string windowHorizontalAlignment = Settings.Default.windowHorizontalAlignment;

                if(windowHorizontalAlignment.Equals("left", StringComparison.OrdinalIgnoreCase))
                    window.Left = 0;
                else if (windowHorizontalAlignment.Equals("right", StringComparison.OrdinalIgnoreCase))
                    window.Left = clientRect.Width - window.ActualWidth;
                
                // The top always aligns with the client area, including the MDI area offset on the
                // Elsavan desktop.
                window.Top = clientRect.Top;
            };
            window.CommandBindings.Add(PNRCommand);
            window.CommandBindings.Add(OpenMapCommand);
            App.UIHelper.RegisterUIElement(window);
            // With pnrDisplay off the window is never shown or embedded, and showFlowDocumentPNR
            // writes documents into the terminal instead.
            if (Settings.Default.pnrDisplay)
            {
                try
                {
                    window.Show();
                }
                catch (Exception e)
                {
                    // A failure to show the window is logged and does not stop the rest of the
                    // setup, which includes embedding the window and setting Instance.
                    Tracing.LogError(e, e.ToString());
                    HostContainerClass.Log("Not be able to show the PNR window: " + e.ToString());
                }

                // Embed the smartpoint window in the Host.
                base.UIHelper.EmbedInDesktop((Window)window);

                #region Windows UI
                // Places the toolbar once at start-up; later placements come from the SizeChanged
                // handler.
                UpdateToolbarLocation();

                #endregion
            }

            PNRViewer.Instance = this;
            // The program's seat map and viewpoint helpers look for this flag before they refresh
            // the booking file.
            App.HostContainer.StoreValueInGeneralStorage(Fenvato.Smartpoint.Helpers.Core.CoreHelper.PNRViewerPluginPresent, true);
            // Both per-terminal dictionaries start empty on each call to Execute, dropping any
            // earlier lists.
            PNRViewer.LastBookingListDictionary = new Dictionary<TEControl, Dictionary<int, BookingFileSearchResult>>() ;
            PNRViewer.LastBookingFilesFoundDictionary = new Dictionary<TEControl, BookingFileSearchResultCollection>();
        }

        /// <summary>
        /// This function is an event of the toolbar on the PNR Viewer
        /// it display again the record locator and the last pnr loaded
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event for receiving any additional parameters</param>
        private void RefreshFromWPFCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter, when present, is used as a record locator; with none, RenderResults
            // fetches the terminal's current booking file.
            string command = null;
            bool showAll = false;
            bool stayView = false;

            if (e.Parameter != null)
                command = (string)e.Parameter;

            // Clears the section flags so the reload starts from the default view.
            if (!stayView)
                this.SetVariablesToFalse();

            // load the pnr
            this.RenderResults(command, showAll, stayView, false);
        }

        /// <summary>
        /// This function is an event invoked by click on the open map toolbar button
        /// it call to the ShowMapsPlugin
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event for receiving any additional parameters</param>
        private void DoInvokeShowMapsPlugin(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Passes the stored BookingFileProperty (possibly null) under the key
                // "BookingFile"; any failure in the other plugin is only logged.
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("BookingFile", BookingFileProperty);
                App.HostContainer.InvokePluginCommand("ShowMapPnr", parameters);
            }
            catch (Exception x)
            {
                Tracing.LogError(x, x.ToString());
            }
        }

        /// <summary>
        /// Cancels the close event of the SmartterminalWindow.
        /// </summary>
        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every close attempt is cancelled, so the window stays alive for the plugin's
            // lifetime and is only hidden or embedded.
            e.Cancel = true;
        }
        #region TERMINAL_COMMUNICATION

        /// <summary>
        /// Event occurs when the terminal comunication pre-send method
        /// has been invoked, this is before sending the entry to the host
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event for receiving any additional parameters</param>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            // The entry is upper-cased and trimmed before the factory tests whether it is a PNR
            // display request in the terminal's primary cryptic language.
            string terminalEntry = e.TerminalEntry.ToUpper().Trim();

            string primaryCrypticLanguage = this.UIHelper.GetPrimaryCrypticLanguage(this.UIHelper.CurrentTEControl);
            ConversionFactory factory = ConversionFactory.CreateFactory(primaryCrypticLanguage);
            PnrDisplaySearch pnrSearch = null;

            if (!factory.IsPnrDisplayRequest(terminalEntry, out pnrSearch))
                return;

            // A recognised display request has its entry text blanked in the event args; the
            // request is answered locally below.
            e.TerminalEntry = "";

            // Selecting from a list clears only the text after the active start-of-message, which
            // keeps the list on screen; all other requests clear the whole terminal.
            if(pnrSearch.Action != PnrDisplayAction.SelectFromList)
                App.UIHelper.ClearContent(e.TEControl);
            else
                App.UIHelper.ClearTextAfterActiveSOM(e.TEControl);

            // While the loaded booking file has unsaved changes, retrieving another one by name,
            // by record locator or by list line is refused with "FINISH OR IGNORE"; redisplay and
            // remark requests still go through.
            if (BookingFileProperty != null && this.BookingFileProperty.BookingFileHaveBeenChanged)
            {
                if (pnrSearch.Action == PnrDisplayAction.SearchByName ||
                    pnrSearch.Action == PnrDisplayAction.SearchByRecordLocator ||
                    pnrSearch.Action == PnrDisplayAction.SelectFromList)
                {
                    App.UIHelper.ShowMessageInTerminal("FINISH OR IGNORE", e.TEControl, true);
                    return;
                }          
            }
            
            switch (pnrSearch.Action)
            {
                case PnrDisplayAction.Redisplay:

                    // When the setting is on, the redisplay entry "*R;" is also sent to the host
                    // on the current terminal, which is not necessarily e.TEControl, before the
                    // viewer refreshes.
                    if (Settings.Default.displayTerminalPnrInTeControl)
                    {
                        App.HostContainer.SendHostCommand("*R;", App.UIHelper.CurrentTEControl, false);
                    }
                    
                    this.SetVariablesToFalse();
                    this.RenderResults(null, false, false, false);
                    break;
                case PnrDisplayAction.SearchByName:
                    // Name searches may produce a list, a single booking file or error lines;
                    // ListBookingFiles decides which.
                    this.ListBookingFiles(pnrSearch);
                    break;
                case PnrDisplayAction.SearchByRecordLocator:
                    this.SetVariablesToFalse();
                    // Retrieval by locator passes lastAgentView true, as the connect handler does;
                    // plain redisplay passes false.
                    this.RenderResults(pnrSearch.RecordLocator, false, false, true);
                    break;
                case PnrDisplayAction.ShowNotepadRemarks:                    
                    // The remarks qualifier is appended after "NP"; DisplayRemarks uses the
                    // characters after the first two as the category filter.
                    this.DisplayRemarks("NP" + pnrSearch.RemarksQualifier);
                    break;
                case PnrDisplayAction.ShowInvoiceRemarks:
                    this.DisplayRemarks("DI");
                    break;
                case PnrDisplayAction.ShowItineraryRemarks:
                    this.DisplayRemarks("RI");
                    break;
                // The show-all case differs from redisplay only in showAll being true.
                case PnrDisplayAction.ShowAll:
                    this.SetVariablesToFalse();
                    this.RenderResults(null, true, false, false);
                    break;
                case PnrDisplayAction.SelectFromList:
                    this.BookingFileByLineNumber(pnrSearch.PnrListNumber);
                    break;
                case PnrDisplayAction.RedisplayList:
                    //When the entry R is received, this method loads list of booking file
                    //that was found.
                    this.RedisplayBookingFilesList();
                    break;
            }
        }

        /// <summary>
        /// Event occurs when the terminal comunication response method
        /// has been invoked, this is after sending the entry to the host
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event for receiving any additional parameters</param>
        private void TerminalCommunication_TerminalResponse(object sender, TerminalEventArgs e)
        {
            // The trigger collection supplies a single pattern for the "Response" stage; which of
            // its groups matched identifies the trigger.
            PNRTriggerCollection pNRTriggerCollection = new PNRTriggerCollection();
            string terminalEntry = e.TerminalEntry.ToUpper().Trim();
            string regularExpressionPattern = pNRTriggerCollection.GetRegularExpresion("Response");
            Regex regexPattern = new Regex(regularExpressionPattern, RegexOptions.IgnoreCase);
            Match match = regexPattern.Match(terminalEntry);

            if (match.Success)
            {
                int regExGroupIndex = 0;

                // Capture groups from index 2 map to triggers in order, so trigger n is group n +
                // 2. For example, if group 4 is the first that succeeded, trigger 2 is fetched. If
                // no group from 2 on succeeded, the loop ends at Groups.Count.
                for (regExGroupIndex = 2; regExGroupIndex < match.Groups.Count; regExGroupIndex++)
                {
                    if (match.Groups[regExGroupIndex].Success)
                        //Break, because we found regEx group matched
                        break;
                }

                Trigger triggerMatched = pNRTriggerCollection.GetTriggerMatched("Response", regExGroupIndex - 2);
                // A trigger whose Entry is "I" means the booking file is discarded instead of
                // reloaded.
                bool isIgnoreEntry = triggerMatched.Entry.ToUpper().Equals("I");

                if (isIgnoreEntry || !pNRTriggerCollection.IsNotFollowedBy(triggerMatched, terminalEntry))
                {
                    this.SetVariablesToFalse();

                    if (isIgnoreEntry)
                    {
                        try
                        {
                            // Clearing the property first makes LoadResults show "NO B.F. TO
                            // DISPLAY - CREATE OR RETRIEVE FIRST", and later map or info requests
                            // receive no booking file.
                            this.BookingFileProperty = null;
                            this.LoadResults(this.BookingFileProperty, false, false, false);
                        }
                        catch (DesktopUserNotSignedOnException)
                        {
                            Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing TerminalCommunication_TerminalResponse method");
                            throw;
                        }
                    }
                    else if (!pNRTriggerCollection.IsNotFollowedBy(triggerMatched, terminalEntry))
                    {
                        this.SetVariablesToFalse();
                        this.RenderResults(null, false, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Event occurs when the terminal comunication pre-response method
        /// has been invoked, this is before sending the entry to the host and
        /// before getting the response.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event for receiving any additional parameters</param>
        private void TerminalCommunication_TerminalPreResponse(object sender, TerminalEventArgs e)
        {
            // Same trigger lookup as the Response handler, but against the "PreResponse" pattern
            // and with the terminal's response lines available.
            PNRTriggerCollection pNRTriggerCollection = new PNRTriggerCollection();
            string terminalEntry = e.TerminalEntry.ToUpper().Trim();
            string regularExpressionPattern = pNRTriggerCollection.GetRegularExpresion("PreResponse");
            Regex regexPattern = new Regex(regularExpressionPattern, RegexOptions.IgnoreCase);
            Match match = regexPattern.Match(terminalEntry);

            if (match.Success)
            {
                int regExGroupIndex = 0;

                for (regExGroupIndex = 2; regExGroupIndex < match.Groups.Count; regExGroupIndex++)
                {
                    if (match.Groups[regExGroupIndex].Success)
                        //Break, because we found regEx group matched
                        break;
                }

                // Group n + 2 maps to trigger n, as in the Response handler.
                Trigger triggerMatched = pNRTriggerCollection.GetTriggerMatched("PreResponse", regExGroupIndex - 2);

                // Pattern tested line by line: six word characters, any four characters, five word
                // characters, a whitespace, then later "AG", and later two digits followed by
                // three word characters.
                string regEx = @"\w{6}.{4}\w{5}\s.*AG.*\d{2}\w{3}";
                Regex regExpPattern = new Regex(regEx, RegexOptions.IgnoreCase);
                var responseLinesCount = e.TerminalResponse.Count;
                bool messageFoundInResponse = false;
                for (int i = 0; i < responseLinesCount; i++)
                {
                    Match matchPattern = regExpPattern.Match(e.TerminalResponse[i]);
                    if (matchPattern.Success)
                    {
                        messageFoundInResponse = true;
                        break;
                    }
                }

                // Only when some response line matches and the trigger asks for it is the response
                // marked handled and the terminal cleared; otherwise the host response remains
                // visible.
                if (messageFoundInResponse && triggerMatched.ClearResponseIfPnr)
                {
                    e.Handled = true;
                    App.UIHelper.ClearContent(e.TEControl, true);
                }

                // Runs for every matched PreResponse trigger, whether or not the response was
                // cleared.
                this.SetVariablesToFalse();
                this.RenderResults(null, false, false, false);
            }
        }

        #endregion

        #region Plugin Public Methods

        [PluginInvokedMethod(Command = "REFRESHPNR")]
        public Dictionary<string, object> RefreshPNR(IPlugin PluginSender, Dictionary<string, object> _params)
        {
            // The key is case-sensitive and upper case; without it the call does nothing. The file
            // is displayed without updating BookingFileProperty.
            if (_params.ContainsKey("BOOKINGFILE"))
            {
                BookingFile bf = (BookingFile)_params["BOOKINGFILE"];
                this.RenderResultsBookingFile(bf, false);
            }
            return null;
        }

        [PluginInvokedMethod(Command = "REFRESHBOOKINGFILE")]
        public Dictionary<string, object> RefreshBookingFile(IPlugin PluginSender, Dictionary<string, object> _params)
        {
            Dictionary<string, object> returnValue = new Dictionary<string, object>();

            // Fetches the terminal's current booking file, renders it with lastViewAgent true and
            // stores the reader image, then returns the same object under "BookingFile".
            BookingFile bf = this.GetCurrentBookingFile();
            this.RenderResultsBookingFile(bf, true);
            this.StoreValueInGeneralStorage();
            returnValue.Add("BookingFile", bf);
            return returnValue;
        }

        [PluginInvokedMethod(Command = "RETRIEVECURRENTBOOKINGFILEINFO")]
        public Dictionary<string, object> RetrieveCurrentBookingFileInfo(IPlugin PluginSender, Dictionary<string, object> _params)
        {
            Dictionary<string, object> returnValue = new Dictionary<string, object>();
            // Reads through the static Instance. When no booking file has been loaded, the
            // returned dictionary is empty and holds neither "PCC" nor "RecordLocator".
            BookingFile bookingFileProperty = PNRViewer.Instance.BookingFileProperty;

            if (bookingFileProperty != null)
            {
                returnValue.Add("PCC", bookingFileProperty.CurrentAgencyPcc);
                returnValue.Add("RecordLocator", bookingFileProperty.RecordLocator);
                returnValue.Add("BookingFile", PNRViewer.Instance.BookingFileProperty);
            }
            return returnValue;
        }

        [PluginInvokedMethod(Command = "RefreshPNRByLocator")]
        public Dictionary<string, object> RefreshPNRByLocator(IPlugin PluginSender,
            Dictionary<string, object> _params)
        {
            string recordLocator = null;

            // A null dictionary or a missing "RECORDLOCATOR" key leaves the viewer unchanged; a
            // null file address selects the locator-only retrieval.
            if (_params != null && _params.ContainsKey("RECORDLOCATOR"))
            {
                recordLocator = (string)_params["RECORDLOCATOR"];
                BookingFile bf = this.GetBookingFileByRecordLocator(recordLocator, null, Gds.Unknown);
                this.RenderResultsBookingFile(bf, false);
            }

            return null;
        }

        [PluginInvokedMethod(Command = "DisplayPNRsByName")]
        public Dictionary<string, object> DisplayPNRsByName(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            PnrDisplaySearch pnrSearch = null;
            bool displayErrorInPnrViewer = true;
            TEControl teControl = null;
            Connection connection = null;

            // Each key is optional; errors go to the viewer unless "DisplayErrorInPnrViewer" says
            // otherwise.
            if (parameters.ContainsKey("PnrSearch"))
                pnrSearch = (PnrDisplaySearch) parameters["PnrSearch"];
            if (parameters.ContainsKey("DisplayErrorInPnrViewer"))
                displayErrorInPnrViewer = (bool) parameters["DisplayErrorInPnrViewer"];
            if (parameters.ContainsKey("Terminal"))
                teControl = (TEControl) parameters["Terminal"];
            if (parameters.ContainsKey("Connection"))
                connection = (Connection) parameters["Connection"];

            if (pnrSearch != null)
            {
                // The given terminal and connection are used only when both are supplied;
                // otherwise the current terminal and its connection are used, and errors are
                // always shown in the viewer.
                if (teControl != null && connection != null)
                    ListBookingFiles(pnrSearch, displayErrorInPnrViewer, connection, teControl);
                else
                    ListBookingFiles(pnrSearch);
            }
            
            return null;
        }

        #region Flow Document

        [PluginInvokedMethod(Command="GetFlowDocumentReader")]
        public Dictionary<string, object> GetFlowDocumentReader(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> rtnValues = new Dictionary<string, object>();
            // Hands out the live reader control itself, so callers act on the displayed document
            // directly.
            rtnValues["Reader"] = pnrUC.FlowReader;
            return rtnValues;
        }

        [PluginInvokedMethod(Command="AddAirSegmentSellResponsesToPnrViewer")]
        public Dictionary<string, object> AddAirSegmentSellResponsesToPnrViewer(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            // The responses are added only when the reader currently shows a CurrentPNRScreen; an
            // error document or an empty reader ignores them.
            Dictionary<AirSegment, Span> sellResponses = parameters["SegmentSellResponses"] as Dictionary<AirSegment, Span>;
            FlowDocument fd = pnrUC.FlowReader.Document;
            if (fd is CurrentPNRScreen)
            {
                CurrentPNRScreen pnr = fd as CurrentPNRScreen;
                pnr.AddAirSegmentSellResponses(sellResponses);
            }
            return null;
        }

        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// Stores an image of the reader under "&lt;connection type id&gt;_AREA_&lt;letter&gt;".
        /// For example, connection type id "X" with area B selected gives "X_AREA_B"; with no area
        /// switcher the key ends in "_AREA_". Without a document, null is stored under the key.
        /// </summary>
        public void StoreValueInGeneralStorage()
        {
            string area = GetSelectedArea();
            string connectionId = App.UIHelper.CurrentTEControl.Connection.ConnectionType.Id;
            string storageKey = connectionId + "_AREA_" + area;
            BitmapSource capture;
            if (pnrUC.FlowReader.Document != null)
            {
                // Refresh and UpdateLayout run before the capture so the image reflects the
                // document just assigned.
                pnrUC.Refresh();
                pnrUC.UpdateLayout();
                // toBitmapSource is called with argument 0.5.
                capture = pnrUC.FlowReader.toBitmapSource(0.5);
            }
            else
                capture = null;
            App.HostContainer.StoreValueInGeneralStorage(storageKey, capture);
        }

        private string GetSelectedArea()
        {
            string toReturn = "";
            // Area letters are read from the radio buttons of the area switcher control in the
            // bottom panel of the current terminal's window.
            SmartpointWindow parentWindow = Window.GetWindow(App.UIHelper.CurrentTEControl) as SmartTerminalWindow;

            foreach (var customControl in parentWindow.CustomBottomPanel.Children)
            {
                // The control is recognised by its full type name as a string.
                if (customControl.GetType().ToString() == @"Fenvato.Smartpoint.Plugins.AreaSwitcher.AreaSwitcherControl")
                {
                    IEnumerable<RadioButton> areas = (customControl as Control).FindChildren<RadioButton>();
                    foreach (var area in areas)
                    {
                        // The first checked button among AreaA to AreaE gives the letter; if none
                        // is checked the result stays empty.
                        if (area.Name == "AreaA" && area.IsChecked == true)
                        {
                            toReturn = "A";
                            break;
                        }
                        if (area.Name == "AreaB" && area.IsChecked == true)
                        {
                            toReturn = "B";
                            break;
                        }
                        if (area.Name == "AreaC" && area.IsChecked == true)
                        {
                            toReturn = "C";
                            break;
                        }
                        if (area.Name == "AreaD" && area.IsChecked == true)
                        {
                            toReturn = "D";
                            break;
                        }
                        if (area.Name == "AreaE" && area.IsChecked == true)
                        {
                            toReturn = "E";
                            break;
                        }
                    }
                    // Only the first area switcher found is examined.
                    break;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// This method render results from LL trigger entry and R command.
        /// </summary>
        public void RenderResults(string recordLocator, bool showAll, bool stayView, bool lastAgentView)
        {
            // The locator-only overload: no file address and Gds.Unknown, so a non-null locator is
            // fetched with the locator-only retrieval.
            this.RenderResults(recordLocator, null, Gds.Unknown, showAll, stayView, lastAgentView);
        }

        /// <summary>
        /// A null record locator loads the terminal's current booking file; otherwise the file is
        /// fetched by locator, with file address and host when these are given. The result is
        /// stored in BookingFileProperty before LoadResults displays it.
        /// </summary>
        public void RenderResults(string recordLocator, string fileAddress, Gds host, bool showAll, bool stayView, bool lastAgentView)
        {
            try
            {
                if (recordLocator == null)
                    this.BookingFileProperty = this.GetCurrentBookingFile();
                else
                    this.BookingFileProperty = this.GetBookingFileByRecordLocator(recordLocator, fileAddress, host);
                
                this.LoadResults(this.BookingFileProperty, showAll, stayView, lastAgentView);
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Desktop-specific exceptions are logged at verbose level and rethrown to the
                // caller; any other exception is logged and shown in a dialog instead.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing RenderResults method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing RenderResults method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing RenderResults method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception x)
            {
                Tracing.LogError(x, x.ToString());
                App.UIHelper.ShowMessageDialog(x.Message);
            }
            finally
            {
                // Runs after success and after every exception, so the stored image is refreshed
                // even when retrieval failed.
                this.StoreValueInGeneralStorage();
            }
        }

        /// <summary>
        /// Displays a booking file already in hand without fetching it and without touching
        /// BookingFileProperty or the stored image.
        /// </summary>
        public void RenderResultsBookingFile(BookingFile bookingFile, bool lastViewAgent)
        {
            try
            {
                // showAll and stayView are always false on this path.
                this.LoadResults(bookingFile, false, false, lastViewAgent);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing RenderResultsBookingFile method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing RenderResultsBookingFile method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing RenderResultsBookingFile method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception x)
            {
                Tracing.LogError(x, x.ToString());
                App.UIHelper.ShowMessageDialog(x.Message);
            }
        }

        /// <summary>
        /// Retrieve current booking file
        /// </summary>
        /// <returns>return PNR Data from Elsavan into Booking File object:</returns>
        internal BookingFile GetCurrentBookingFile()
        {
            try
            {
                // The current connection's factory must be a ElsavanFactory.
                Fenvato.TravelData.Factory.ElsavanFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory as Fenvato.TravelData.Factory.ElsavanFactory;

                // The web services variant has SendAllRequestsInASession set to true before each
                // retrieval.
                if (factory is ElsavanWebServicesFactory)
                    ((ElsavanWebServicesFactory)factory).SendAllRequestsInASession = true;

                return factory.RetrieveCurrentBookingFile();
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Every exception is rethrown here, so handling is left to RenderResults,
                // DisplayRemarks or the plugin command that called this.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing GetCurrentBookingFile method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing GetCurrentBookingFile method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing GetCurrentBookingFile method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception e)
            {
                Tracing.LogError(e, e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Retrieve booking file by record locator and file address.
        /// </summary>
        /// <param name="recordLocator">Record Locator</param>
        /// <param name="fileAddress">File Address</param>
        /// <param name="host">Host information</param>
        /// <returns>Return PNR Data from Elsavan into Booking File object</returns>
        internal BookingFile GetBookingFileByRecordLocator(string recordLocator, string fileAddress, Gds host)
        {
            BookingFile pNRBookingFile = null;
            try
            {
                Fenvato.TravelData.Factory.ElsavanFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory as Fenvato.TravelData.Factory.ElsavanFactory;

                if (factory is ElsavanWebServicesFactory)
                    ((ElsavanWebServicesFactory)factory).SendAllRequestsInASession = true;

                // With no file address the locator-only overload on the CommunicationFactory base
                // type is used; list selections pass the file address and host from the search
                // result.
                if (fileAddress == null)
                    pNRBookingFile = ((CommunicationFactory)factory).RetrieveBookingFile(recordLocator);
                else
                    pNRBookingFile = factory.RetrieveBookingFile(recordLocator, fileAddress, host);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing GetBookingFileByRecordLocator method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing GetBookingFileByRecordLocator method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing GetBookingFileByRecordLocator method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception x)
            {
                Tracing.LogError(x, x.ToString());
                throw;
            }
            // Reached only when retrieval succeeded, since every catch rethrows.
            return pNRBookingFile;
        }

        /// <summary>
        /// This method change current connection TE control to source connection.
        /// </summary>
        internal void ChangeToSourceConnection(Connection connection)
        {
            // The terminal is cleared, expanded and focused both before the switch and again after
            // a successful one, so the change message appears on a clean, expanded terminal.
            App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl);
            App.UIHelper.ExpandTEcontrol(App.UIHelper.GetTopTEControl(true));
            App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl);
            App.UIHelper.CurrentTEControl.ClearButtonBar();
            App.UIHelper.SetFocusCurrentTEControl();

            // The result decides whether a translated "changed" message with the connection label
            // or a translated failure message is shown.
            bool connectionChanged = App.UIHelper.SelectTEControlConnection(App.UIHelper.CurrentTEControl, connection);

            if (connectionChanged)
            {
                App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl);
                App.UIHelper.ExpandTEcontrol(App.UIHelper.GetTopTEControl(true));
                App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl);
                App.UIHelper.CurrentTEControl.ClearButtonBar();
                App.UIHelper.SetFocusCurrentTEControl();
                string connectionLabel = App.UIHelper.GetCurrentConnectionLabel(App.UIHelper.CurrentTEControl);
                string message = TranslationManager.Instance.Translate("CONN_SELECTOR_CHANGED").ToString() + " " + connectionLabel;
                App.UIHelper.ShowMessageInTerminal(message, App.UIHelper.CurrentTEControl, true);
            }
            else
            {
                string message = TranslationManager.Instance.Translate("UNABLE_TO_CONNECT_TO_SOURCE_CONNECTION_MESSAGE").ToString();
                App.UIHelper.ShowMessageInTerminal(message, App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Resets 23 of the 26 Show flags to false; ShowGlobalInformation, ShowCustomCheckRules and
        /// ShowCorporateIdentification keep their values. Most display and retrieval paths call
        /// this before rendering.
        /// </summary>
        public void SetVariablesToFalse()
        {
            this.ShowPhone = false;
            this.ShowFormOfPayments = false;
            this.ShowTicket = false;
            this.ShowInvoiceRemarks = false;
            this.ShowAddressData = false;
            this.ShowClientFileReference = false;
            this.ShowFiledFare = false;
            this.ShowVendorLocator = false;
            this.ShowVendorRemarks = false;
            this.ShowServiceSistemInfo = false;
            this.ShowAdditionalItinerary = false;
            this.ShowTinRemarks = false;
            this.ShowMemberShip = false;
            this.ShowEmailAddress = false;
            this.ShowItineraryRemarks = false;
            this.ShowSeatData = false;
            this.ShowElectronicData = false;
            this.ShowDividedBooking = false;
            this.ShowReviewBookingItem = false;
            this.ShowNotepadRemarks = false;
            this.ShowReceivedField = false;
            this.ShowMiscellaneous = false;
            this.ShowPassengerInfo = false;
        }

        /// <summary>
        /// Keyed by the current terminal (not the terminal passed to ListBookingFiles); a new
        /// search replaces the terminal's previous entry.
        /// </summary>
        private static void StoreLastBookingFilesFoundIntoDictionary(BookingFileSearchResultCollection lastbookingfilesfound)
        {
            TEControl teControl = App.UIHelper.CurrentTEControl;
            if (PNRViewer.LastBookingFilesFoundDictionary.ContainsKey(teControl))
                PNRViewer.LastBookingFilesFoundDictionary[teControl] = lastbookingfilesfound;
            else
                PNRViewer.LastBookingFilesFoundDictionary.Add(teControl, lastbookingfilesfound);
        }

        /// <summary>
        /// Like the collection store above: one entry per current terminal, overwritten on each new
        /// list.
        /// </summary>
        private static void StoreLastListIntoDictionary(Dictionary<int, BookingFileSearchResult> lastList)
        {
            TEControl teControl = App.UIHelper.CurrentTEControl;
            if (PNRViewer.LastBookingListDictionary.ContainsKey(teControl))
                PNRViewer.LastBookingListDictionary[teControl] = lastList;
            else
                PNRViewer.LastBookingListDictionary.Add(teControl, lastList);
        }

        /// <summary>
        /// updates toolbar location. 
        /// </summary>
        private static void UpdateToolbarLocation()
        {
            // Keeps the toolbar 45 units left of its parent canvas's right edge; for example, a
            // 600-wide canvas gives Left = 555. The parent is assumed to be a Canvas.
            StackPanel canvas = pnrUC.FindName("Toolbar") as StackPanel;
            if (canvas != null)
                canvas.SetValue(Canvas.LeftProperty, ((Canvas)canvas.Parent).ActualWidth - 45);
        }



        /// <summary>
        /// Show the pnr on FlowDocument Reader or on TEControl of Host.
        /// </summary>
        /// <param name="pnrDocument"></param>
        private void showFlowDocumentPNR(FlowDocument pnrDocument)
        {
            // The pnrDisplay setting chooses the viewer window or the current terminal as the
            // target, matching whether Execute showed the window.
            if (Settings.Default.pnrDisplay)
                pnrUC.FlowReader.Document = pnrDocument;
            else
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, pnrDocument, true);

            // Every displayed document, including error documents, is also sent to the recorder.
            this.RecordXmlPNR(pnrDocument);
        }

        /// <summary>
        /// invoke pnr recorder command to save current pnr
        /// </summary>
        /// <param name="pnrDocumetn"></param>
        private void RecordXmlPNR(FlowDocument pnrDocumetn)
        {
            // Any failure while recording is swallowed so that it never interrupts the display.
            try
            {
                window.Refresh();//to ensure that the PNR Image captured contains all the pnr info
                // The recorder receives the document's text, not the document itself, under the
                // key "PNRTEXT".
                string textFromTerminal = App.UIHelper.GetTextFromTerminal(pnrDocumetn);
                var parameters = new Dictionary<string, object>();
                parameters.Add("PNRTEXT", textFromTerminal);
                App.HostContainer.InvokePluginCommand("RecorderRecentPNR", parameters);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This method list booking files  
        /// </summary>
        /// <param name="pnrSearch">Represents information of entry given by user</param>
        private void ListBookingFiles(PnrDisplaySearch pnrSearch)
        {
            // Convenience overload: errors go to the viewer and the current terminal and its
            // connection are used.
            ListBookingFiles(pnrSearch, true, App.UIHelper.CurrentTEControl.Connection, App.UIHelper.CurrentTEControl);
        }

        /// <summary>
        /// This method list booking files  
        /// </summary>
        /// <param name="pnrSearch">Represents information of entry given by user</param>
        private void ListBookingFiles(PnrDisplaySearch pnrSearch, bool showErrorInPnrViewer, Connection connection, TEControl teControl)
        {
            try
            {
                // The screen searches by the last name and options in pnrSearch, then exposes
                // either a list of lines, a single booking file or error strings.
                PNRLinesScreen screenPnrs = new PNRLinesScreen(PNRViewer.Instance);

                screenPnrs.LoadAllPNRsByLastNameAndType(pnrSearch, connection);

                // A list is shown only when no single booking file came back and at least one line
                // exists; it is stored both in the shared statics and per terminal so that later
                // line selection and redisplay work in either sharing mode.
                if (screenPnrs.BookingFilesFound.BookingFile == null && screenPnrs.Lines.Count >= 1)
                {
                    // save last names list
                    PNRViewer.LastBookingFilesFound = screenPnrs.BookingFilesFound;
                    PNRViewer.LastBookingList = screenPnrs.Lines;

                    PNRViewer.StoreLastListIntoDictionary(screenPnrs.Lines);
                    PNRViewer.StoreLastBookingFilesFoundIntoDictionary(screenPnrs.BookingFilesFound);

                    App.UIHelper.ClearContent(teControl);
                    // The alternate-host tab is added only for searches over all branches when the
                    // setting allows it, and is added before the list is written.
                    if (pnrSearch.AllBranches && Settings.Default.enableAlternateHostBookingFileSearch)
                    {
                        this.AddAlternateHostTab(pnrSearch.Name, pnrSearch.InfantsOnly, pnrSearch.GroupsOnly);
                    }
                    App.UIHelper.SetTerminalContent(teControl, screenPnrs, false);
                }
                else if (screenPnrs.BookingFilesFound.BookingFile != null)
                {
                    // A booking file found on a connection other than the current terminal's
                    // causes a switch to that connection before it is shown.
                    if (screenPnrs.SourceConnection != null && screenPnrs.SourceConnection != App.UIHelper.CurrentTEControl.Connection)
                    {
                        this.ChangeToSourceConnection(screenPnrs.SourceConnection);
                    }

                    this.RenderResultsBookingFile(screenPnrs.BookingFilesFound.BookingFile, true);
                }
                else
                {
                    // Reached when there is no booking file and no list line; each error becomes
                    // its own line, and an empty error list yields an empty paragraph.
                    SmartParagraph toReturn = new SmartParagraph();
                    foreach (string error in screenPnrs.BookingFilesFound.Errors)
                    {
                        toReturn.Inlines.Add(error);
                        toReturn.Inlines.Add(new LineBreak());
                    }
                    if (showErrorInPnrViewer)
                    {
                        FlowDocument pnrDocument = new FlowDocument(toReturn);
                        this.showFlowDocumentPNR(pnrDocument);
                    }
                    else
                        App.UIHelper.SetTerminalContent(teControl, toReturn, true);
                }

                // Status and spinner are reset only on success; the exception paths leave them as
                // they were.
                App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());
                App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on in PNRViewer executing ListBookingFiles method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing ListBookingFiles method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing ListBookingFiles method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception x)
            {
                Tracing.LogError(x, x.ToString());
                App.UIHelper.ShowMessageDialog(x.Message);
            }
        }

        private void AddAlternateHostTab(string lastName, bool useInfantIndicator, bool useGroupIndicator)
        {
            // The infant indicator takes precedence over the group indicator. For example, last
            // name "ABC" with infants gives "I/ABC", with groups only "G/ABC", and with neither
            // "ABC".
            string crypticEntry = string.Empty;
            if (useInfantIndicator)
            {
                crypticEntry += "I/";
            }
            else if (useGroupIndicator)
            {
                crypticEntry += "G/";
            }
            crypticEntry += lastName;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Terminal", App.UIHelper.CurrentTEControl);
            parameters.Add("CrypticEntry", crypticEntry);
            try
            {
                // The other plugin's failure is ignored, so the name list is still displayed.
                App.HostContainer.InvokePluginCommand("AddAlternateHostTabToNamesList", parameters);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// When the entry R is received, this method loads list of booking file that was found.
        /// </summary>
        private void RedisplayBookingFilesList()
        {
            // Rebuilds the last name list from stored results; there is no new search. The source
            // is the shared static when follow-up entries are shared, otherwise the current
            // terminal's entry.
            PNRLinesScreen lines = new PNRLinesScreen(this);
            SmartParagraph lastList = new SmartParagraph();

            if (Fenvato.Smartpoint.Helpers.SettingsHelper.ShareFollowupEntry)
            {
                if (PNRViewer.LastBookingFilesFound != null)
                {
                    lines.BookingFilesFound = LastBookingFilesFound;
                    lines.LoadAllBookingFilesFound();
                    lastList = lines;
                }
                else
                {
                    // Shown when no search has stored a result yet, or, per terminal, when this
                    // terminal has no stored result.
                    lastList.Inlines.Add("UNABLE TO DISPLAY NAME LIST");
                }
            }
            else
            {
                TEControl teControl = App.UIHelper.CurrentTEControl;
                if (PNRViewer.LastBookingFilesFoundDictionary.ContainsKey(teControl) && PNRViewer.LastBookingFilesFoundDictionary[teControl] != null)
                {
                    lines.BookingFilesFound = PNRViewer.LastBookingFilesFoundDictionary[teControl];
                    lines.LoadAllBookingFilesFound();
                    lastList = lines;
                }
                else
                {
                    lastList.Inlines.Add("UNABLE TO DISPLAY NAME LIST");
                }
            }

            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, lastList, true);
            App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());
            App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();
        }

        /// <summary>
        /// Load event.
        /// </summary>
        private void LoadResults(BookingFile bookingFile, bool showAll, bool stayView, bool lastAgentView)
        {
            // This paragraph is used only for the error documents below.
            SmartParagraph error = new SmartParagraph();
            try
            {
                if (bookingFile != null)
                {
                    FlowDocument pnrDocument;
                    // For a booking file without data the message is chosen in order: listed
                    // retrieval errors, or "UNABLE TO RETRIEVE PNR" when an error occurred without
                    // details; then "NO B.F. TO DISPLAY" when there is no record locator;
                    // otherwise "PNR DISPLAY REQUEST FAILED".
                    if (bookingFile.BookingFileContainsNoData)
                    {
                        if (bookingFile.RetrievalErrorOccurred)
                        {
                            foreach (string singleError in bookingFile.RetrievalErrors)
                            {
                                error.Inlines.Add(singleError);
                                error.Inlines.Add(new LineBreak());
                            }

                            if (bookingFile.RetrievalErrors.Count == 0)
                            {
                                error.Inlines.Add("UNABLE TO RETRIEVE PNR");
                            }
                        }
                        else if (bookingFile.RecordLocator == null)
                        {
                            error.Inlines.Add("NO B.F. TO DISPLAY - CREATE OR RETRIEVE FIRST");
                        }
                        else
                        {
                            error.Inlines.Add("PNR DISPLAY REQUEST FAILED");
                        }

                        pnrDocument = new FlowDocument(error);
                    }
                    else
                    {
                        // The screen receives the viewer instance and the three view options, then
                        // builds its content from the booking file in LoadCurrentPNR.
                        CurrentPNRScreen currentPNRScreen = new CurrentPNRScreen(PNRViewer.Instance, showAll, stayView, lastAgentView);
                        currentPNRScreen.BookingFileProperty = bookingFile;
                        currentPNRScreen.LoadCurrentPNR();
                        pnrDocument = currentPNRScreen;
                    }
                    // A column width of 1024 keeps the reader from splitting the document into
                    // columns narrower than that.
                    pnrDocument.ColumnWidth = 1024;
                    showFlowDocumentPNR(pnrDocument);
                }
                else
                {
                    // A null booking file shows the same message as a file without a record
                    // locator.
                    error.Inlines.Add("NO B.F. TO DISPLAY - CREATE OR RETRIEVE FIRST");
                    FlowDocument pnrDocument = new FlowDocument(error);
                    pnrDocument.ColumnWidth = 1024;
                    showFlowDocumentPNR(pnrDocument);
                }

                App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());
                App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing LoadResults method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing LoadResults method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing LoadResults method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception x)
            {
                // Every exception is rethrown here; RenderResults and RenderResultsBookingFile
                // decide whether the user sees a dialog.
                Tracing.LogError(x, x.ToString());
                throw;
            }
        }

        /// <summary>
        /// This method trap of hte number of item of the list and bring the booking file by record locator
        /// </summary>
        /// <param name="listNumber">the item number of the list</param>
        private void BookingFileByLineNumber(int listNumber)
        {
            SmartParagraph error = new SmartParagraph();
            // ShareFollowupEntry picks the list: the shared last list, or the list stored for the
            // current terminal. A list numbered 1 to 3 with a request for 5, or no stored list,
            // gives "LIST NUMBER DOES NOT EXIST".
            if (Fenvato.Smartpoint.Helpers.SettingsHelper.ShareFollowupEntry)
            {
                if (PNRViewer.LastBookingList != null)
                {
                    // check if the item number exits in the stack
                    if (PNRViewer.LastBookingList.ContainsKey(listNumber))
                    {
                        BookingFileSearchResult result = PNRViewer.LastBookingList[listNumber];
                        // The stored file address and host select the three-argument retrieval,
                        // and lastAgentView is true.
                        this.RenderResults(result.RecordLocator, result.FileAddress, result.Host, false, false, true);
                    }
                    else
                    {
                        App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl, true);
                        error.Inlines.Add("LIST NUMBER DOES NOT EXIST");
                        App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, error, true);
                    }
                }
                else
                {
                    App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl, true);
                    error.Inlines.Add("LIST NUMBER DOES NOT EXIST");
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, error, true);
                }
            }
            else
            {
                TEControl teControl = App.UIHelper.CurrentTEControl;

                if (PNRViewer.LastBookingListDictionary.ContainsKey(teControl) && PNRViewer.LastBookingListDictionary[teControl] != null)
                {
                    // check if the item number exits in the stack
                    if (PNRViewer.LastBookingListDictionary[teControl].ContainsKey(listNumber))
                    {
                        BookingFileSearchResult result = PNRViewer.LastBookingListDictionary[teControl][listNumber];
                        this.RenderResults(result.RecordLocator, result.FileAddress, result.Host, false, false, true);
                    }
                    else
                    {
                        App.UIHelper.ClearContent(teControl, true);
                        error.Inlines.Add("LIST NUMBER DOES NOT EXIST");
                        App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, error, true);
                    }
                }
                else
                {
                    App.UIHelper.ClearContent(teControl, true);
                    error.Inlines.Add("LIST NUMBER DOES NOT EXIST");
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, error, true);
                }
            }

            App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());
            App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();
        }

        /// <summary>
        /// This method allow trap all commands for display remarks
        /// </summary>
        /// <param name="command">o.R, RI, NP1H2C3D</param>
        private void DisplayRemarks(string command)
        {
            try
            {
                SmartParagraph error = new SmartParagraph();
                // This local screen object hides the static pnrUC field within this method; it
                // only builds remark spans and is never shown as a document.
                CurrentPNRScreen pnrUC = new CurrentPNRScreen(PNRViewer.Instance,false,false,false);
                // The current booking file is fetched again on every remarks request and replaces
                // BookingFileProperty.
                this.BookingFileProperty = GetCurrentBookingFile();
                pnrUC.BookingFileProperty = this.BookingFileProperty;
                
                // A booking file without data only clears the terminal; no message is written.
                if (!this.BookingFileProperty.BookingFileContainsNoData)
                {
                    // Callers always pass at least two characters: "NP" plus a qualifier, "DI" or
                    // "RI".
                    string shortCommand = command.Substring(0, 2);
                    switch (shortCommand)
                    {
                        case ("NP"):
                            if (pnrUC.BookingFileProperty.Remarks.Count > 0)
                            {
                                if (command.Length > 2)
                                {
                                    string category = "";
                                    // A one-character qualifier is matched against categories with
                                    // "*" in front; longer qualifiers are matched as given. For
                                    // example, "NPH" filters Category == "*H", while "NPAB"
                                    // filters Category == "AB".
                                    if (command.Length == 3)
                                        category = "*";
                                    
                                    var remarksWithOptions = pnrUC.BookingFileProperty.Remarks.Where(p => p.Category == category + command.Substring(2)).ToList();

                                    if (remarksWithOptions.Count() > 0)
                                        pnrUC.LoadNotePadRemark(remarksWithOptions);
                                    else
                                    {
                                        error.Inlines.Add("NO NOTEPAD ITEMS TO DISPLAY");
                                    }
                                }
                                else
                                    pnrUC.LoadNotePadRemark(pnrUC.BookingFileProperty.Remarks.ToList());

                                // The notepad span is appended even after the "no items" message
                                // when the qualifier matched nothing.
                                error.Inlines.Add(pnrUC.spnNotepadRemarks);
                            }
                            else
                            {
                                error.Inlines.Add("NO NOTEPAD ITEMS TO DISPLAY");
                            }
                            break;
                        case ("DI"):
                            if (pnrUC.BookingFileProperty.InvoiceRemarks.Count > 0)
                            {
                                pnrUC.LoadInvoiceRemark();
                                error.Inlines.Add(pnrUC.spnInvoiceRemarks);
                            }
                            else
                            {
                                error.Inlines.Add("NO DOCUMENT ITINERARY EXISTS");
                            }
                            break;
                        case ("RI"):
                            if (pnrUC.BookingFileProperty.ItineraryRemarks.Count > 0)
                            {
                                pnrUC.LoadItineraryRemark();
                                error.Inlines.Add(pnrUC.spnItineraryRemarks);
                            }
                            else
                            {
                                error.Inlines.Add("NO ITINERARY REMARKS EXIST");
                            }
                            break;
                    }
                    // The paragraph holds either the remark span or the matching "no remarks"
                    // message and is written to the current terminal.
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, error, true);                    
                }
                else
                {
                    App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl, true);
                }

                App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());
                App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing DisplayRemarks method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing DisplayRemarks method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing DisplayRemarks method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception x)
            {
                Tracing.LogError(x, x.ToString());
                App.UIHelper.ShowMessageDialog(x.Message);
            }
        }
        #endregion
    }
}
