/*
 * Intercepts terminal entries before they are sent, turns air availability entries into searches,
 * and shows the result as an availability screen in the terminal. It also answers plugin commands
 * that other plugins use to read that screen. Execute subscribes the pre-send handler and creates
 * the per-terminal search dictionary, so it must run before any command or entry reaches this
 * class. The pre-send handler translates an entry with a ConversionFactory and dispatches it to
 * more, cancel, redisplay or a new request; a new request is defaulted, validated and passed to
 * ProcessAvailabilitySearch. All state is static and shared by every instance: the screen for each
 * terminal, the last search overall and for each terminal, and the low-cost flag read when a
 * screen is built.
 */
namespace Fenvato.Smartpoint.Plugins.AirAvailability
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Linq;
    using System.Collections.ObjectModel;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Plugins;
    using Fenvato.CrypticConverter;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;
    using Fenvato.Smartpoint.Properties;

    /// <summary>
    /// Registered with the host as a plugin. Each public method marked PluginInvokedMethod is
    /// reached through its Command string and receives its inputs in a string-keyed dictionary.
    /// </summary>
    [SmartPointPlugin(Description = "Captures air availability entries and displays the availability screen")]
    public class AirAvailability : HostPlugin
    {

        /// <summary>
        /// Current availability screen for each terminal. ProcessAvailabilitySearch replaces an
        /// entry and ClearPreviousAvailabilityRequest removes one. Segment lookups, follow-up
        /// checks and previous-search lookups all read from here.
        /// </summary>
        private static Dictionary<TEControl, AvailabilityScreen> screens = new Dictionary<TEControl, AvailabilityScreen>();
        /// <summary>
        /// Most recent search on any terminal. It is set by the plugin command and by new requests,
        /// taking the outbound one when an inbound entry follows. Cancel clears it, and
        /// RedisplayAvailability reads it when follow-up entries are shared.
        /// </summary>
        public static AirAvailabilitySearch LastAirSearch;
        /// <summary>
        /// Written whenever a search carries a DirectAccessCarrier, including the inbound request
        /// of a round trip.
        /// </summary>
        public static AirAvailabilitySearch LastDirectLinkSearch;
        /// <summary>
        /// Last search for each terminal, read by RedisplayAvailability when follow-up entries are
        /// not shared. It is null until Execute runs.
        /// </summary>
        public static Dictionary<TEControl, AirAvailabilitySearch> LastSeachDictionary;

        /// <summary>
        /// Set on every intercepted entry from whether it contained #+L, then passed to the screen
        /// factory. It therefore applies to the next screen built, including one built by the
        /// ProcessAirAvailability command.
        /// </summary>
        public static bool LccAvailabilityRequested { get; set; }

        /// <summary>
        /// Wires the plugin into the host: it creates a fresh search dictionary and adds the
        /// pre-send hook that sees every terminal entry.
        /// </summary>
        public override void Execute()
        {
            LastSeachDictionary = new Dictionary<TEControl, AirAvailabilitySearch>();
            App.HostContainer.TerminalCommunication.TerminalPreSend += (TerminalCommunication_TerminalPreSend);
            // The program's air availability search command is enabled once it finds this flag.
            App.HostContainer.StoreValueInGeneralStorage(Fenvato.Smartpoint.Controls.Search.Helpers.AFSConstants.AVAILABILITY_PLUGIN_EXISTS_KEY, true);
        }

        #region Plugin Methods

        /// <summary>
        /// Builds a screen from a search supplied by another plugin. The search is recorded as the
        /// last search, both globally and for the terminal, before the screen is built, so it is
        /// kept even when building fails. A failure is reported as IsError true with the exception
        /// message instead of being thrown. A missing Terminal or AvailabilitySearch key, or a
        /// value of the wrong type, throws before the try block.
        /// </summary>
        [PluginInvokedMethod(Command = "ProcessAirAvailability")]
        public Dictionary<String, Object> ProcessAirAvailability(IPlugin PluginSender,
                                                              Dictionary<String, Object> _params)
        {
            Dictionary<String, Object> result = new Dictionary<String, Object>();

            TEControl terminal = (TEControl)_params["Terminal"];
            AirAvailabilitySearch search = (AirAvailabilitySearch)_params["AvailabilitySearch"];

            LastAirSearch = search;
            StoreLastSearchIntoDictionary(search, terminal);
                       
            if (null != search.DirectAccessCarrier)
            {
                LastDirectLinkSearch = search;
            }    

            bool isError = false;
            string errorMessage = string.Empty;
            try
            {
                // Passes false for carrier-specific or last-seat availability, whereas typed
                // entries take that value from the parsed request.
                ProcessAvailabilitySearch(terminal, search, false);
            }
            catch (Exception ex)
            {
                isError = true;
                errorMessage = ex.Message;
            }

            result.Add("IsError", isError);
            result.Add("Message", errorMessage);

            return result;
        }

        [PluginInvokedMethod(Command = "GetAirAvailabilitySegments")]
        public Dictionary<String, Object> GetAirAvailabilitySegments(IPlugin PluginSender,
                                                                 Dictionary<String, Object> _params)
        {
            Dictionary<String, Object> result = new Dictionary<String, Object>();

            TEControl terminal = (TEControl)_params["Terminal"];
            Collection<int> segmentNumbers = (Collection<int>)_params["SegmentNumbers"];
            Collection<AirSegment> segments = new Collection<AirSegment>();

            bool isAvailabilityMode = false;

            if (screens.ContainsKey(terminal))
            {
                AvailabilityScreen screen = screens[terminal];
                isAvailabilityMode = true;

                foreach (int number in segmentNumbers)
                {
                    if (screen.Lines.ContainsKey(number))
                    {
                        segments.Add(screen.Lines[number].Segment);
                    }
                    else
                    {
                        segments.Add(null);
                    }
                }
            }

            result.Add("AvailabilityExists", isAvailabilityMode);
            result.Add("Segments", segments);

            return result;
        }

        /// <summary>
        /// Returns the search parameters of the terminal's current screen under the key
        /// PreviosSearch. The value is null when the terminal has no screen.
        /// </summary>
        [PluginInvokedMethod(Command = "GetPreviousSearchAir")]
        public Dictionary<String, Object> GetPreviousSearchAir(IPlugin PluginSender,
                                                              Dictionary<String, Object> _params)
        {
            Dictionary<String, Object> result = new Dictionary<String, Object>();

            TEControl terminal = (TEControl)_params["Terminal"];

            AirAvailabilitySearch search = this.GetPreviousSearch(terminal);

            result.Add("PreviosSearch", search);

            return result;
        }

        /// <summary>
        /// ScreenExists is true only when the terminal has a non-null screen recorded.
        /// </summary>
        [PluginInvokedMethod(Command = "CheckAirAvailabilityScreenExists")]
        public Dictionary<String, Object> CheckAirAvailabilityScreenExists(IPlugin PluginSender,
                                                                  Dictionary<String, Object> _params)
        {
            Dictionary<String, Object> result = new Dictionary<String, Object>();

            TEControl terminal = (TEControl)_params["Terminal"];

            bool isAirAvailabilityScreenExists = this.AvailabilityScreenExists((terminal));

            result.Add("ScreenExists", isAirAvailabilityScreenExists);

            return result;
        }

        /// <summary>
        /// Expands the terminal's button bar only when the second block of its rich text document
        /// is an availability screen. The returned dictionary is always empty.
        /// </summary>
        [PluginInvokedMethod(Command = "AirScreenShowButtonBar")]
        public Dictionary<String, Object> AirScreenShowButtonBar(IPlugin PluginSender,
                                                              Dictionary<String, Object> _params)
        {
            Dictionary<String, Object> result = new Dictionary<String, Object>();

            TEControl terminal = (TEControl)_params["Terminal"];

            FlowDocument document = (App.UIHelper.GetTerminalRTB(terminal) as RichTextBox).Document;
            var blocks = document.Blocks.ToArray();
            var screen = blocks[1] as AvailabilityScreen;

            if (screen != null)
            {
                terminal.ExpandButtonBar();
            }

            return result;
        }

        [PluginInvokedMethod(Command = "GetConnectedAirAvailabilitySegments")]
        public Dictionary<String, Object> GetConnectedAirAvailabilitySegments(IPlugin PluginSender,
                                                                Dictionary<String, Object> _params)
        {
            Dictionary<String, Object> result = new Dictionary<String, Object>();

            TEControl terminal = (TEControl)_params["Terminal"];
            int firstSegmentNumber = (int)_params["FirstSegmentNumber"];
            Collection<AirSegment> segments = new Collection<AirSegment>();

            bool isAvailabilityMode = false;

            if (screens.ContainsKey(terminal))
            {
                AvailabilityScreen screen = screens[terminal];
                isAvailabilityMode = true;

                if (screen.Lines.ContainsKey(firstSegmentNumber))
                {
                    AirSegment segment = screen.Lines[firstSegmentNumber].Segment;
                    segments.Add(segment);

                    while (segment.ConnectingToSegment != null)
                    {
                        segments.Add(segment.ConnectingToSegment);
                        segment = segment.ConnectingToSegment;
                    }
                }
            }

            result.Add("AvailabilityExists", isAvailabilityMode);
            result.Add("Segments", segments);

            return result;
        }
        #endregion


        #region Search Request

        /// <summary>
        /// The previous search comes from the screen, not from LastSeachDictionary. After a cancel
        /// removes the screen, translation therefore gets no previous search.
        /// </summary>
        private AirAvailabilitySearch GetPreviousSearch(TEControl terminal)
        {
            AirAvailabilitySearch airSearch = null;

            if (screens.ContainsKey(terminal))
            {
                var screen = screens[terminal];
                airSearch = screen.SearchParameters;
            }

            return airSearch;
        }

        private bool AvailabilityScreenExists(TEControl terminal)
        {
            
            var screenExists = false;

            if (screens.ContainsKey(terminal))
            {
                var screen = screens[terminal];
                if (screen != null)
                {
                    screenExists = true;
                }
            }

            return screenExists;
        }

        /// <summary>
        /// Fills defaults into the parsed request before validation and changes the SearchRequest
        /// object in place. The origin comes from the user's host settings. The departure date
        /// becomes the origin's local date when it was omitted or falls on today. For same-day
        /// searches the time filters are pulled back to within an hour of local time. Finally the
        /// date is shifted by a plus/minus offset or moved to the requested weekday.
        /// </summary>
        private void UpdateCrypticRequest(ref AirAvailabilityCrypticRequest crypticRequest,
                                          AirAvailabilitySearch previousSearch)
        {
            AirAvailabilitySearch search = crypticRequest.SearchRequest;

            // Update defaults
            if (search.Origin == null)
            {
                search.Origin = App.UIHelper.CurrentTEControl.Connection.HostUserSettings.DefaultAvailabilityOriginCity;
            }

            // Set local date as a departure date if the entry date is Empty of Current.
            bool departureDateEmptyOrCurrent = (search.DepartureDate == DateTime.MinValue);
            // MinValue counts as no date entered; ValidateSearchRequest rejects the request if the
            // date is still MinValue after these defaults.
            bool departureDateSameAsToday = false;
            bool departureDateAndTimeSameAsToday = false;
            if (!departureDateEmptyOrCurrent)
            {
                var todaysDate = DateTime.Now;
                int checkDayOfYear = Math.Abs(todaysDate.DayOfYear - search.DepartureDate.DayOfYear);
                // Compares day of year only and ignores the year. A difference of 0 or 1 counts as
                // today, and 364 or 365 covers the year boundary: today on day 1 with a departure
                // on day 365 gives 364. The exact day is then checked against the origin's local
                // date below.
                departureDateSameAsToday = ((checkDayOfYear <= 1) || (checkDayOfYear == 364) || (checkDayOfYear == 365));
            }

            DateTime localDateNow = DateTime.MinValue;
            if (search.Origin != null)
            {
                if (departureDateEmptyOrCurrent || departureDateSameAsToday)
                {
                    CommunicationFactory commFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                    // The origin's local date is fetched only when the date may need replacing.
                    // Otherwise localDateNow stays MinValue, which skips the next block.
                    localDateNow = commFactory.GetLocalDateTime(search.Origin);

                    if (departureDateSameAsToday)
                    {
                        // Confirms the rough match by day of month against the origin's local
                        // date, so a departure of yesterday or tomorrow is not replaced.
                        departureDateAndTimeSameAsToday = search.DepartureDate.Day == localDateNow.Day;
                    }
                }
            }

            if (localDateNow != DateTime.MinValue)
            {
                if (departureDateEmptyOrCurrent || departureDateAndTimeSameAsToday)
                {
                    // The date becomes the origin's local date and time. The time adjustments
                    // below run only when no offset or weekday shift follows, because a shifted
                    // date is no longer today.
                    search.DepartureDate = localDateNow;

                    if (crypticRequest.DepartureDatePlusMinus == 0
                        && crypticRequest.DepartureDateNextDayOfWeek == null)
                    {
                        // Make sure Time filtering works within the past hour
                        if ((search.Time.Value - localDateNow.TimeOfDay) < TimeSpan.Zero)
                        {
                            // Example: with local time 14:30, a requested time of 09:00 becomes
                            // 13:30. With local time 00:20 the result would be minus 40 minutes,
                            // which is clamped to 00:00.
                            search.Time = localDateNow.TimeOfDay - new TimeSpan(1, 0, 0);
                            if (search.Time.Value < TimeSpan.Zero)
                            {
                                search.Time = new TimeSpan(0, 0, 0);
                            }
                        }

                        // Make sure the time window works within the past hour
                        if ((search.TimeWindowStart.Value - localDateNow.TimeOfDay) < TimeSpan.Zero)
                        {
                            search.TimeWindowStart = localDateNow.TimeOfDay - new TimeSpan(1, 0, 0);
                            if (search.TimeWindowStart < TimeSpan.Zero)
                            {
                                search.TimeWindowStart = new TimeSpan(0, 0, 0);
                            }
                        }
                        // For a same-day search with no date shift, the window always ends at
                        // 23:59.
                        search.TimeWindowEnd = new TimeSpan(23, 59, 0);
                    }
                }
            }

            if (crypticRequest.DepartureDatePlusMinus != 0)
            {
                // The offset is applied after defaulting, so it counts from the local date when no
                // date was entered.
                search.DepartureDate = search.DepartureDate.AddDays(crypticRequest.DepartureDatePlusMinus);
            }
            else if (crypticRequest.DepartureDateNextDayOfWeek != null)
            {
                int dateDay = (int)search.DepartureDate.DayOfWeek;
                int nextDay = (int)crypticRequest.DepartureDateNextDayOfWeek.Value;
                // Days forward to the requested weekday, from 1 to 7. Wednesday (3) to Friday (5)
                // gives 9, reduced to 2. Wednesday to Monday (1) gives 5. The same weekday gives
                // 7, a week later, because 7 is not reduced.
                int diffDays = 7 - dateDay + nextDay;
                diffDays = diffDays > 7 ? (diffDays % 7) : diffDays;
                search.DepartureDate = search.DepartureDate.AddDays(diffDays);
            }
        }

        /// <summary>
        /// Adds default connection points from DefaultRoutings only for searches sorted by journey
        /// time. A null request or search is ignored. A failure is shown in a dialog, and the
        /// search goes on without the connection points.
        /// </summary>
        private void AddDefaultConnectionPoints(ref AirAvailabilityCrypticRequest request)
        {
            if (request == null
                || request.SearchRequest == null)
            {
                return;
            }

            if (request.SearchRequest.SortOrder == ResultSortOrder.ByJourneyTime)
            {
                try
                {
                    DefaultRoutings.AddDefaultConnectionPoints(ref request);
                }
                catch (Exception ex)
                {
                    App.UIHelper.ShowMessageDialog(ex.Message);
                }
            }
        }

        /// <summary>
        /// Builds the screen through the factory with the static LCC flag, records it as the
        /// terminal's current screen in place of any earlier one, and puts it into the terminal.
        /// The button bar then follows the user's minimized setting. New requests, redisplays and
        /// the plugin command all end here.
        /// </summary>
        private void ProcessAvailabilitySearch(TEControl terminal, AirAvailabilitySearch search, bool? carrierSpecificAndLastSeatAvailabilityPossible )
        {
            AvailabilityScreen screen = AirAvailablityFactory.GetInstance(this, terminal, search, carrierSpecificAndLastSeatAvailabilityPossible, LccAvailabilityRequested);
            // The screen is recorded before it is displayed, so follow-up entries and segment
            // lookups see it as soon as it appears.
            screens[terminal] = screen;

            App.UIHelper.SetTerminalContent(terminal, screen, true);
            screen.BottomToolbar.Visibility = Visibility.Visible;

            if (Settings.Default.TerminalBottomBarIsMinimized)
            {
                terminal.CollapseButtonBar();
            }
            else
            {
                terminal.ExpandButtonBar();
            }
        }

        /// <summary>
        /// Keeps only the latest search for each terminal.
        /// </summary>
        private void StoreLastSearchIntoDictionary(AirAvailabilitySearch airSearch, TEControl teControl)
        {
            if (LastSeachDictionary.ContainsKey(teControl))
            {
                LastSeachDictionary[teControl] = airSearch;
            }
            else
            {
                LastSeachDictionary.Add(teControl, airSearch);
            }
            
        }

        /// <summary>
        /// Clears trailing terminal text, runs the host's More command on the current terminal,
        /// then resets the status text and spinner. The button bar is expanded unless the user
        /// keeps it minimized, in which case it is only shown.
        /// </summary>
        private void ProcessMoreAvailability()
        {
            App.UIHelper.ClearTextAfterActiveSOM(App.UIHelper.CurrentTEControl);
            SmartpointCommands.MoreLink.Execute(this, App.UIHelper.CurrentTEControl);
            App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());
            App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();
            if (!Settings.Default.TerminalBottomBarIsMinimized)
            {
                App.UIHelper.CurrentTEControl.ExpandButtonBar();
            }
            else
            {
                App.UIHelper.CurrentTEControl.ShowButtonBar();
            }
        }

        /// <summary>
        /// Forgets the searches and the screen for this terminal, then confirms the cancellation in
        /// the terminal.
        /// </summary>
        private void CancelPreviousAvailability(TEControl teControl)
        {
            this.ClearPreviousAvailabilityRequest(teControl);
            App.UIHelper.ShowMessageInTerminal(TranslationManager.Instance.Translate("ORIGINAL_REQUEST_CNCLD").ToString(), teControl, true);
        }

        /// <summary>
        /// With ShareFollowupEntry set, only this terminal's stored search is dropped, because
        /// redisplay then reads the global LastAirSearch. Otherwise every terminal's stored search
        /// is cleared. LastAirSearch and this terminal's screen are removed in both cases, so
        /// follow-up entries are no longer intercepted for it.
        /// </summary>
        private void ClearPreviousAvailabilityRequest(TEControl teControl)
        {
            LastAirSearch = null;
            if (SettingsHelper.ShareFollowupEntry)
            {
                LastSeachDictionary.Remove(teControl);
            }
            else
            {
                LastSeachDictionary.Clear();
            }

            if (screens.ContainsKey(teControl))
            {
                screens.Remove(teControl);
            }
        }             

        /// <summary>
        /// Rebuilds the screen from a stored search instead of re-showing the old screen object. It
        /// uses the global last search when follow-ups are shared and this terminal's last search
        /// otherwise. With no stored search, a no-active-availability message is shown.
        /// </summary>
        private void RedisplayAvailability(TEControl teControl)
        {
            if (SettingsHelper.ShareFollowupEntry)
            {
                if (LastAirSearch != null)
                {
                    ProcessAvailabilitySearch(teControl, LastAirSearch, false);
                }
                else
                {
                    App.UIHelper.ShowMessageInTerminal(TranslationManager.Instance.Translate("NO_ACTIVE_AIR_AVAILABILITY_MESSAGE").ToString(), teControl, true);
                }
            }
            else
            {
                if (LastSeachDictionary != null && LastSeachDictionary.ContainsKey(teControl) && LastSeachDictionary[teControl] != null)
                {
                    ProcessAvailabilitySearch(teControl, LastSeachDictionary[teControl], false);
                }
                else
                {
                    App.UIHelper.ShowMessageInTerminal(TranslationManager.Instance.Translate("NO_ACTIVE_AIR_AVAILABILITY_MESSAGE").ToString(), teControl, true);
                }
            }
        }
        
        /// <summary>
        /// Runs a new request: defaults first, then connection points, then the outbound search.
        /// When the entry also has an inbound part, the outbound search goes to the container's
        /// first child terminal and the inbound one to its second, each through
        /// DoAvailabilityInTerminal. Host desktop exceptions are traced and rethrown to the
        /// pre-send caller; any other failure becomes a message dialog.
        /// </summary>
        private void ExecuteAvailability(TEControl teControl, AirAvailabilityCrypticRequest crypticRequest)
        {
            try
            {
                var previousSearch = GetPreviousSearch(teControl);
                TEControl outboundTeControl = teControl;
                TEControl inboundTeControl = null;

                UpdateCrypticRequest(ref crypticRequest, previousSearch);
                this.AddDefaultConnectionPoints(ref crypticRequest);

                if (!string.IsNullOrEmpty(crypticRequest.InboundEntry))
                {
                    outboundTeControl = teControl.ParentSmartpointContainer.SmartpointChildControls[0];
                    inboundTeControl = teControl.ParentSmartpointContainer.SmartpointChildControls[1];
                }

                // LastAirSearch keeps the outbound search even when an inbound search follows. The
                // inbound search is stored only in the per-terminal dictionary, under its own
                // terminal.
                LastAirSearch = crypticRequest.SearchRequest;
                if (crypticRequest.SearchRequest.DirectAccessCarrier != null)
                {
                    LastDirectLinkSearch = crypticRequest.SearchRequest;
                }

                DoAvailabilityInTerminal(crypticRequest, outboundTeControl);

                if (!string.IsNullOrEmpty(crypticRequest.InboundEntry))
                {
                    // The inbound request is translated after the outbound search has run, from
                    // the outbound search already defaulted above, and it does not pass through
                    // UpdateCrypticRequest.
                    AirAvailabilityCrypticRequest abi = GetInboundRequest(crypticRequest);
                    if (abi.SearchRequest.DirectAccessCarrier != null)
                    {
                        LastDirectLinkSearch = abi.SearchRequest;
                    }

                    this.AddDefaultConnectionPoints(ref abi);
                    DoAvailabilityInTerminal(abi, inboundTeControl);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Trace.Write("User not signed-on in [" + this.ToString() + "] in PreSend event handler");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing PreSend event handler");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing PreSend event handler");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing PreSend event handler");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException in [" + this.ToString() + "] executing DoCurrentPccQuery method");
                throw;
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }


        /// <summary>
        /// Only a valid request produces a screen and is stored as the terminal's last search. An
        /// invalid one leaves the previous screen and search in place and shows the error.
        /// </summary>
        private void DoAvailabilityInTerminal(AirAvailabilityCrypticRequest crypticRequest, TEControl terminal)
        {
            App.UIHelper.EnsureTEControlIsVisible(terminal);
            
            if (ValidateSearchRequest(ref crypticRequest, terminal))
            {
                this.ProcessAvailabilitySearch(terminal, crypticRequest.SearchRequest, crypticRequest.CarrierSpecificOrLastSeatAvailabilityOnly);
                this.StoreLastSearchIntoDictionary(crypticRequest.SearchRequest, terminal);
            }
            else
            {
                this.ShowEntryError(crypticRequest, terminal);
            }
        }

        /// <summary>
        /// An error already set by translation takes priority. Otherwise origin, destination and
        /// date are checked in that order, and only the first one missing is reported. The error is
        /// written back into the request for ShowEntryError to read.
        /// </summary>
        private bool ValidateSearchRequest(ref AirAvailabilityCrypticRequest crypticRequest, TEControl terminal)
        {
            if (crypticRequest.EntryError != null)
            {
                return false;
            }

            AirAvailabilitySearch search = crypticRequest.SearchRequest;

            if (search.Origin == null)
            {
                crypticRequest.EntryError = new InvalidCrypticEntryException("ORIGIN REQUIRED");
            }
            else if (search.Destination == null)
            {
                crypticRequest.EntryError = new InvalidCrypticEntryException("DESTINATION REQUIRED");
            }
            else if (search.DepartureDate == DateTime.MinValue)
            {
                crypticRequest.EntryError = new InvalidCrypticEntryException("DEPARTURE DATE REQUIRED");
            }

            if (crypticRequest.EntryError != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An InvalidCrypticEntryException is shown as a plain message on the current terminal. Any
        /// other error shows the unsupported-entry message together with the original entry text.
        /// </summary>
        private void ShowEntryError(AirAvailabilityCrypticRequest crypticRequest, TEControl terminal)
        {
            App.UIHelper.EnsureTEControlIsVisible(terminal);

            // Show message instead of entry error
            if (crypticRequest.EntryError is InvalidCrypticEntryException)
            {
                App.UIHelper.ShowMessageInTerminal(crypticRequest.EntryError.Message, App.UIHelper.CurrentTEControl);
            }
            else
            {
                App.UIHelper.ShowUnsupportedMessage(terminal, crypticRequest.Entry, crypticRequest.EntryError.Message);
            }
        }

        /// <summary>
        /// Translates the inbound part in the current terminal's cryptic language, with the
        /// outbound search as context.
        /// </summary>
        private AirAvailabilityCrypticRequest GetInboundRequest(AirAvailabilityCrypticRequest outboundRequest)
        {
            var primaryCrypticLanguage = this.UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);
            ConversionFactory conversionFactory = ConversionFactory.CreateFactory(primaryCrypticLanguage);

            AirAvailabilityCrypticRequest inboundRequest = conversionFactory.TranslateInboundEntry(outboundRequest.InboundEntry, outboundRequest.SearchRequest);
            return inboundRequest;
        }

        private DateTime GetLocalDate(IataLocation location)
        {
            if (location == null)
            {
                location = App.UIHelper.CurrentTEControl.Connection.HostUserSettings.DefaultAvailabilityOriginCity;
            }

            CommunicationFactory commFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            var localDatetime = commFactory.GetLocalDateTime(location);
            return localDatetime;
        }

        /// <summary>
        /// Sends this terminal and value through the UpdateLastLowCostNeutralEntry plugin command.
        /// Any exception from the call is discarded, so entry handling continues.
        /// </summary>
        private void UpdateLastLowCostNeutralEntry(TEControl teControl, bool value)
        {
            try
            {
                Dictionary<string, object> _dictioanry = new Dictionary<string, object>();
                _dictioanry.Add("Terminal", teControl);
                _dictioanry.Add("IsLowCostNeutralEntry", value);
                App.HostContainer.InvokePluginCommand("UpdateLastLowCostNeutralEntry", _dictioanry, null);
            }
            catch (Exception)
            { }            
        }

        private void UpdateLastLowCostLinkEntry(TEControl teControl, bool value)
        {
            try
            {
                Dictionary<string, object> _dictioanry = new Dictionary<string, object>();
                _dictioanry.Add("Terminal", teControl);
                _dictioanry.Add("IsLowCostLinkEntry", value);
                App.HostContainer.InvokePluginCommand("UpdateLastLowCostLinkEntry", _dictioanry, null);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Runs for each entry before it is sent. It leaves the entry untouched in four cases: a
        /// low-cost interceptor claims it, it is ACCEPT, translation says it is not air
        /// availability, or it is a follow-up with no screen to follow. In every other case the
        /// entry is taken over and handled here.
        /// </summary>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            string terminalEntry = (e as TerminalEventArgs).TerminalEntry.ToUpper();
            
            if (AirAvailablityFactory.IsLccInterceptorPresent() && AirAvailablityFactory.IsLowCostInterceptorEntry(terminalEntry))
            {
                return;
            }

            if (terminalEntry.ToUpper().Equals("ACCEPT"))
            {
                return;
            }


            // The #+L marker asks for low-cost availability and is stripped before translation, so
            // the parser sees an ordinary entry. Because the flag is set on every entry, it never
            // carries over from an earlier entry.
            if (terminalEntry.Contains("#+L")
                || terminalEntry.Contains("#+l"))
            {
                LccAvailabilityRequested = true;
                terminalEntry = terminalEntry.Replace("#+L", string.Empty)
                    .Replace("#+l", string.Empty);
            }
            else
            {
                LccAvailabilityRequested = false;
            }

            var primaryCrypticLanguage = this.UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);

            ConversionFactory conversionFactory = ConversionFactory.CreateFactory(primaryCrypticLanguage);

            // Translation receives this terminal's current screen search so that follow-up entries
            // can be resolved against it.
            var search = GetPreviousSearch(e.TEControl);
            AirAvailabilityCrypticRequest request = conversionFactory.TranslateCrypticEntry(terminalEntry, search);

            if (!request.IsAirAvailabilityEntry)
            {
                return;
            }

            if (request.IsFollowUpEntry && !this.AvailabilityScreenExists(e.TEControl))
            {
                return;
            }

            // From here the entry is taken over: it is marked handled, its text is emptied, and
            // both low-cost entry flags are reset for the terminal.
            e.Handled = true;
            e.TerminalEntry = "";
            UpdateLastLowCostNeutralEntry(e.TEControl, false);
            UpdateLastLowCostLinkEntry(e.TEControl, false);

            // An InvalidCrypticEntryException only shows its message and keeps the current screen.
            // Any other error also clears this terminal's screen and searches before the
            // unsupported-entry message is shown.
            if (request.EntryError != null || request.Action == AirAvailabilityAction.Unknown)
            {
                if (request.EntryError is InvalidCrypticEntryException)
                {
                    App.UIHelper.ShowMessageInTerminal(request.EntryError.Message, App.UIHelper.CurrentTEControl);
                }
                else
                {
                    this.ClearPreviousAvailabilityRequest(e.TEControl);
                    App.UIHelper.ShowUnsupportedMessage(e.TEControl, terminalEntry, request.EntryError.Message);
                }
                return;
            }

            // Any other action does nothing here, even though the entry has already been consumed.
            switch (request.Action)
            {
                case AirAvailabilityAction.MoreAvailability:
                    this.ProcessMoreAvailability();
                    break;
                case AirAvailabilityAction.CancelPreviousRequest:
                    this.CancelPreviousAvailability(e.TEControl);
                    break;
                case AirAvailabilityAction.RedisplayAvailability:
                    this.RedisplayAvailability(e.TEControl);
                    break;
                case AirAvailabilityAction.AvailabilityRequest:
                    this.ExecuteAvailability(e.TEControl, request);
                    break;
            }
        }
	  #endregion
    }
}
