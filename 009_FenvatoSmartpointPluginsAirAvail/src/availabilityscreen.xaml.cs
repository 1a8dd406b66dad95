namespace Fenvato.Smartpoint.Plugins.AirAvailability {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// Interaction logic for AvailabilityScreen.xaml
    /// </summary>
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class AvailabilityScreen : SmartParagraph, System.Windows.Markup.IComponentConnector {
        public bool? CarrierSpecificAndLastSeatAvailabilityPossible;

        internal bool SOMFlag;
        internal Span SponsoredFlightsSpan;
        internal Span SponsoredAvailLines;
        internal Span HeaderLine;
        internal SmartRun NeutralOrCarrierSpecifier;
        internal SmartRun HeaderOrigin;
        internal SmartRun HeaderDestination;
        internal Span TravelScreenSpan;
        internal Span TravelScreenLine;
        internal Span MessageLines;
        internal Span AvailLines;
        internal Span AdvertisingLines;
        internal Span BlacklistLines;
        internal Span WarningLines;
        internal SmartMoreResultsLink MoreLink;
        internal Span TravelScreenToggleSpan;
        internal Run TravelScreenLinkSpacer;
        internal Hyperlink TravelScreenLink;
        internal LineBreak BottomLinksLineBreak;
        internal SearchBottomToolbar BottomToolbar;
        private bool _contentLoaded;

        /// <summary>
        /// AvailabilityScreen Constructor
        /// </summary>
        public AvailabilityScreen(HostPlugin plugin, TEControl terminal, AirAvailabilitySearch airSearch, bool? carrierSpecificAndLastSeatAvailabilityPossible) {
            this.InitializeComponent();

            //Remove line breaks
            this.Padding = new Thickness(0, 0, 0, 0);
            this.Margin = new Thickness(0);

            // Set binding source
            this.DataContext = this;

            // Set properties
            this.ParentPlugin = plugin;
            this.TerminalControl = terminal;
            this.SearchParameters = airSearch;
            this.StartDate = airSearch.DepartureDate;
            this.DeparturesNotOnRequestedDateExist = false;
            this.Lines = new Dictionary<int, AvailabilityLine>();
            this.CarrierSpecificAndLastSeatAvailabilityPossible = carrierSpecificAndLastSeatAvailabilityPossible;

            // Process search
            this.ProcessAirAvailabilitySearch(airSearch);
        }

      /// <summary>
      /// Add airAvailability results
      /// </summary>
      /// <param name="search">AirAvailabilitySearch object to use for search.</param>
        public virtual void ProcessAirAvailabilitySearch(AirAvailabilitySearch search) {

            CommunicationFactory desktopTerminal = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            AirAvailabilityResponse airResponse = desktopTerminal.GetAvailability(search);

            this.MoreFlightsToken = airResponse.MoreAvailabilityToken;
            this.AddInfoMessagesToTerminal(airResponse);
            this.LoadHeadlines(airResponse);
            this.AddLines(airResponse);
            this.AdjustHeadersForSponsoredFlights();
            this.AddWarningMessagesToTerminal(airResponse);

            //Configure links for further searching
            if (!string.IsNullOrEmpty(airResponse.MoreAvailabilityToken) && airResponse.WarningMessage == WarningMessage.NoWarningOrError) {
                this.MoreLink.MouseLeftButtonDown += new MouseButtonEventHandler(MoreLink_MouseLeftButtonDown);
            } else {
                this.Inlines.Remove(this.MoreLink);
            }

            this.AdjustTravelScreenHeaderAndLinks(airResponse);

            if (!this.Inlines.Contains(this.MoreLink) && !this.Inlines.Contains(this.TravelScreenSpan)) {
                this.Inlines.Remove(this.BottomLinksLineBreak);
            }
        }

        /// <summary>
        /// Gets the parent plugin.
        /// </summary>
        /// <value>The parent plugin.</value>
        public HostPlugin ParentPlugin {
            get;
            set;
        }

        /// <summary>
        /// Gets the search parameters used to generate the availability screen
        /// </summary>
        /// <value>The search parameters.</value>
        public AirAvailabilitySearch SearchParameters {
            get;
            set;
        }

        /// <summary>
        /// Gets the current terminal control.
        /// </summary>
        /// <value>The current terminal control.</value>
        public TEControl TerminalControl {
            get;
            set;
        }

        /// <summary>
        /// Gets the start date.
        /// </summary>
        /// <value>The start date.</value>
        public DateTime StartDate {
            get;
            set;
        }

        /// <summary>
        /// Gets the start date as the header writes it, in upper case: "15MAR".
        /// </summary>
        public string StartDateText {
            get { return this.StartDate.ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture).ToUpper(); }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether [departures not on requested date exist].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [departures not on requested date exist]; otherwise, <c>false</c>.
        /// </value>
        public bool DeparturesNotOnRequestedDateExist {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the more flights token.
        /// </summary>
        /// <value>The more flights token.</value>
        public string MoreFlightsToken {
            get;
            set;
        }

        /// <summary>
        /// Gets the lines.
        /// </summary>
        /// <value>The lines.</value>
        public Dictionary<int, AvailabilityLine> Lines {
            get;
            private set;
        }

        /// <summary>
        /// Gets the start time window.
        /// </summary>
        /// <value>The start time window.</value>
        public string StartTimeWindow {
            get {
                if (this.SearchParameters.TimeWindowStart != null) {
                    int hours = this.SearchParameters.TimeWindowStart.Value.Hours;
                    return hours.ToString().PadLeft(2, '0') + this.SearchParameters.TimeWindowStart.Value.Minutes.ToString().PadLeft(2, '0');
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the end time window.
        /// </summary>
        /// <value>The end time window.</value>
        public string EndTimeWindow {
            get {
                if (this.SearchParameters.TimeWindowEnd != null) {
                    int hours = this.SearchParameters.TimeWindowEnd.Value.Hours;
                    return hours.ToString().PadLeft(2, '0') + this.SearchParameters.TimeWindowEnd.Value.Minutes.ToString().PadLeft(2, '0');
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the text for the travel screen ON/OFF link
        /// </summary>
        /// <value>The travel screen preferences ON/OFF link text.</value>
        public string TravelScreenToggleText {
            get {
                string toggleLinkText = string.Empty;

                if (this.SearchParameters.IgnoreTravelScreenPreferences) {
                    toggleLinkText = TranslationManager.Instance.Translate("TRAVELSCREEN_PREF_ON").ToString();
                } else {
                    toggleLinkText = TranslationManager.Instance.Translate("TRAVELSCREEN_PREF_OFF").ToString();
                }

                return "«" + toggleLinkText + "»";
            }
        }

        /// <summary>
        /// Gets the text for the travel screen ON/OFF link tooltip
        /// </summary>
        /// <value>The travel screen preferences ON/OFF link text.</value>
        public string TravelScreenToggleTooltip {
            get {
                string toggleTooltipText = string.Empty;

                if (this.SearchParameters.IgnoreTravelScreenPreferences) {
                    toggleTooltipText = TranslationManager.Instance.Translate("TRAVELSCREEN_PREF_ON_TOOLTIP").ToString();
                } else {
                    toggleTooltipText = TranslationManager.Instance.Translate("TRAVELSCREEN_PREF_OFF_TOOLTIP").ToString();
                }

                return toggleTooltipText;
            }
        }

        /// <summary>
        /// Deselects the booking classes of all lines outside the group of the given line.
        /// </summary>
        /// <param name="lineToExclude">The line to exclude.</param>
        public void DeselectOtherLineGroups(AvailabilityLine lineToExclude) {

            Collection<AvailabilityLine> linesToExclude = new Collection<AvailabilityLine>();
            if (lineToExclude != null) {
                linesToExclude = lineToExclude.GetLineGroup();
            }

            foreach (AvailabilityLine line in this.Lines.Values) {
                if (!linesToExclude.Contains(line)) {
                    line.DeselectBookingClasses();
                }
            }
        }

        /// <summary>
        /// Unselect all lines, seats.
        /// </summary>
        public void DeselectAllLines() {
            this.DeselectOtherLineGroups(null);
        }

        /// <summary>
        /// Add lines to search result
        /// </summary>
        /// <param name="airResponse">AirAvailabilityResponse containing airSegments</param>        
        internal virtual void AddLines(AirAvailabilityResponse airResponse) {

            if (this.SOMFlag) {
                this.AvailLines.Inlines.Add(new LineBreak());
                this.AvailLines.Inlines.Add(new SmartRunEditable(">"));
                this.AvailLines.Inlines.Add(new LineBreak());
            } else {
                this.SOMFlag = true;
            }

            //Check for departures not on the requested date
            foreach (AirSegment seg in airResponse.Segments) {
                if (seg.StartDateTime.Date != this.StartDate.Date) {
                    this.DeparturesNotOnRequestedDateExist = true;
                    break;
                }
            }

            //Filter the segments if necessary
            List<AirSegment> segments = this.GetLastSeatOrCarrierSpecificSegments(airResponse);

            // Add the availability lines
            this.AddLines(segments);
        }

        /// <summary>
        /// This method determines if the RT request was a CARRIER SPECIFIC AIR request.
        /// If so it examines the response to the RT request and returns all UA segments
        /// that contain CARRIER SPECIFIC capability (Cap = M).  This is necessary because
        /// some of the UA lines returned could be carrier specific on a DIFFERENT carrier.
        /// If the RT request was NOT CARRIER SPECIFIC then this method simply returns all 
        /// UA lines.
        /// </summary>
        /// <param name="airResponse">The air response.</param>
        /// <returns>List containing segments passing the filter</returns>
        internal List<AirSegment> GetLastSeatOrCarrierSpecificSegments(AirAvailabilityResponse airResponse) {

            List<AirSegment> segments = new List<AirSegment>();
            if (this.CarrierSpecificAndLastSeatAvailabilityPossible.HasValue &&
                this.CarrierSpecificAndLastSeatAvailabilityPossible.Value == true && airResponse != null) {
                segments = airResponse.Segments.Where(seg => seg.CarrierSpecificAvailabilityPossible || seg.LastSeatAvailabilityPossible).ToList();
            } else if (airResponse != null) {
                segments = airResponse.Segments.ToList();
            }

            return segments;
        }

        /// <summary>
        /// Add availability lines for the segments given
        /// </summary>
        /// <param name="segments">Air segments in the response to be displayed</param>
        private void AddLines(IEnumerable<AirSegment> segments) {
            string timeDisplaySetting = DateTimeHelper.GetTimeStringPattern();

            foreach (AirSegment seg in segments) {
                if (AirAvailablityFactory.IsLowCostUapiCarrier(seg.Carrier.Code)) {
                    continue;
                }

                int lineNumber = this.Lines.Count + 1;
                AvailabilityLine availLine = new AvailabilityLine(this, seg, lineNumber, timeDisplaySetting);
                if (this.Lines.ContainsKey(this.Lines.Count)) {
                    AvailabilityLine lastLine = this.Lines[this.Lines.Count];
                    if (availLine.Segment.ConnectingFromSegment == lastLine.Segment) {
                        availLine.ConnectingFromLine = lastLine;
                        lastLine.ConnectingToLine = availLine;
                    } else {
                        if (this.AvailLines.Inlines.Count > 0) {
                            this.AvailLines.Inlines.Add(new SeparatorLine() { UseCurrentTEControlWidth = true });
                            this.AvailLines.Inlines.Add(new SmartPlaceHolder());
                        }
                    }
                }

                this.Lines.Add(lineNumber, availLine);

                if (availLine.Segment.IsSponsoredFlight && availLine.Segment.NeutralFlightLineNumber == 0) {
                    this.SponsoredAvailLines.Inlines.Add(availLine);
                } else {
                    this.AvailLines.Inlines.Add(availLine);
                }
            }
        }

        /// <summary>
        /// Adds the info messages to terminal.
        /// </summary>
        /// <param name="airResponse">The air response.</param>
        internal void AddInfoMessagesToTerminal(AirAvailabilityResponse airResponse) {

            if (airResponse == null || airResponse.InfoMessages == null) {
                return;
            }

            foreach (string s in airResponse.InfoMessages) {
                this.MessageLines.Inlines.Add(s);
                this.MessageLines.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Adds the travel screen header and links to terminal.
        /// </summary>
        /// <param name="airResponse">The air response.</param>
        internal void AdjustTravelScreenHeaderAndLinks(AirAvailabilityResponse airResponse) {

            if (airResponse.TravelScreenPreferences != null) {
                this.LoadTravelScreenLine(airResponse.TravelScreenPreferences);
            } else {
                this.Inlines.Remove(this.TravelScreenSpan);

                if (!this.SearchParameters.IgnoreTravelScreenPreferences) {
                    this.Inlines.Remove(this.TravelScreenToggleSpan);
                }
            }

            //Configure the travel screen toggle link
            if (this.Inlines.Contains(this.TravelScreenToggleSpan)) {
                if (this.Inlines.Contains(this.MoreLink)) {
                    this.TravelScreenLinkSpacer.Text = "     ";
                } else {
                    this.TravelScreenLinkSpacer.Text = string.Empty;
                }
            }

        }

        /// <summary>
        /// Adds the sponsored flight message if the search qualifies.
        /// </summary>
        internal void AdjustHeadersForSponsoredFlights() {
            if (this.SponsoredAvailLines.Inlines.Count == 0) {
                this.Inlines.Remove(this.SponsoredFlightsSpan);
                this.HeaderLine.Inlines.Remove(this.NeutralOrCarrierSpecifier);
                this.HeaderOrigin.TruncateAt = 11;
                this.HeaderOrigin.PadLeft = 11;
                this.HeaderOrigin.BoundText = this.SearchParameters.Origin.CityName;
                this.HeaderDestination.TruncateAt = 12;
                this.HeaderDestination.PadRight = 12;
                this.HeaderDestination.BoundText = this.SearchParameters.Destination.CityName;
            } else {
                this.HeaderOrigin.TruncateAt = 4;
                this.HeaderOrigin.PadLeft = 4;
                this.HeaderOrigin.BoundText = this.SearchParameters.Origin.CityCode;
                this.HeaderDestination.TruncateAt = 5;
                this.HeaderDestination.PadRight = 5;
                this.HeaderDestination.BoundText = this.SearchParameters.Destination.CityCode;
                this.NeutralOrCarrierSpecifier.PadRight = 19;

                if (this.SearchParameters.DirectAccessCarrier != null) {
                    this.NeutralOrCarrierSpecifier.BoundText = "*CARRIER SPECIFIC* ";
                } else {
                    if (this.SearchParameters.CarrierSearchItems.Count > 0) {
                        this.NeutralOrCarrierSpecifier.BoundText = "/CARRIER DISPLAY* ";
                    } else {
                        this.NeutralOrCarrierSpecifier.BoundText = "NEUTRAL DISPLAY* ";
                    }
                }
            }
        }

        /// <summary>
        /// Displays headlines with advertisements in the terminal
        /// </summary>
        /// <param name="airResponse">AirAvailabilityResponse with headlines to display</param>
        private void LoadHeadlines(AirAvailabilityResponse airResponse) {
            this.AvailLines.Inlines.Remove(this.AdvertisingLines);
            this.AdvertisingLines.Inlines.Clear();

            if (airResponse.AdvertisingHeadlines.Count == 0) {
                return;
            }

            this.AvailLines.Inlines.Add(this.AdvertisingLines);

            AdvertisingSection advertisement = new AdvertisingSection(airResponse.AdvertisingHeadlines);
            this.AdvertisingLines.Inlines.Add(advertisement);
        }

        /// <summary>
        /// Adds a warning message to the terminal if necessary (screen restricted, etc.)
        /// </summary>
        /// <param name="airResponse">AirAvailabilityResponse object with possible search warning</param>
        internal void AddWarningMessagesToTerminal(AirAvailabilityResponse airResponse) {
            this.BlacklistLines.Inlines.Clear();
            this.WarningLines.Inlines.Clear();

            if (airResponse == null) {
                return;
            }

            if (airResponse.BlacklistedCarriers != null) {
                foreach (AirVendor carrier in airResponse.BlacklistedCarriers) {
                    string banString = carrier.Code.ToUpper() + " BANNED FROM OPERATING WITHIN THE EU";
                    this.BlacklistLines.Inlines.Add(banString);
                    this.BlacklistLines.Inlines.Add(new LineBreak());
                }
            }

            if (airResponse.WarningMessage != WarningMessage.NoWarningOrError) {
                switch (airResponse.WarningMessage) {
                    case WarningMessage.InvalidCarrier:
                        string wrongCarrierCode = this.GetCarrierIntoSearch();
                        this.WarningLines.Inlines.Add(wrongCarrierCode + "  IS A NON-PARTICIPANT - ENTRY IS INVALID");
                        this.BottomToolbar.Content = null;
                        break;
                    case WarningMessage.NoDisplayableFlights:
                        this.WarningLines.Inlines.Add("NO DISPLAYABLE FLIGHTS");
                        break;
                    case WarningMessage.NoMoreLaterFlights:
                        this.WarningLines.Inlines.Add("NO MORE LATER FLIGHTS");
                        break;
                    case WarningMessage.NoMoreEarlierFlights:
                        this.WarningLines.Inlines.Add("NO MORE EARLIER FLIGHTS");
                        break;
                    case WarningMessage.NoCarrierSpecificAvailabilityForThisCarrier:
                        this.WarningLines.Inlines.Add("NO CARRIER SPECIFIC CAPABILITY FOR THIS CARRIER");
                        this.BottomToolbar.Content = null;
                        break;
                    case WarningMessage.CarrierLinkUnavailable:
                        this.WarningLines.Inlines.Add("CARRIER LINK UNAVAILABLE");
                        this.BottomToolbar.Content = null;
                        break;
                    case WarningMessage.DateOutsideSystemRange:
                        this.WarningLines.Inlines.Add("REQUESTED DATE OUTSIDE SYSTEM RANGE");
                        this.BottomToolbar.Content = null;
                        break;
                }

                this.WarningLines.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Loads the travel screen preferences line that comes after the header UNISoft-158
        /// </summary>
        /// <param name="preferences">Preferences to display</param>
        private void LoadTravelScreenLine(TravelScreenPreferences preferences) {

            string time = string.Empty;
            try {
                time = this.GetTravelScreenLine(preferences);
            } catch (Exception) {
                time = "TVLSCREEN DISPLAY* - ERROR OCCURRED DETERMINING PREFERENCES";
            }

            this.TravelScreenLine.Inlines.Add(new Run(time));
        }

        /// <summary>
        /// Gets the travel screen preferences line that comes after the header UNISoft-158
        /// </summary>
        /// <param name="preferences">Preferences to display</param>
        /// <returns>travel screen line</returns>
        private string GetTravelScreenLine(TravelScreenPreferences preferences) {
            //Determine the preferences applied to the search
            string time = "TVLSCREEN DISPLAY*                           ";
            string prefType = string.Empty;

            switch (preferences.PreferenceType) {
                case TravelScreenPreferenceType.Personal:
                    prefType += "PER";
                    break;
                case TravelScreenPreferenceType.Business:
                    prefType += "BUS";
                    break;
                case TravelScreenPreferenceType.Merged:
                    prefType += "MER";
                    break;
                default:
                    prefType += "   ";
                    break;
            }

            if ((!string.IsNullOrEmpty(preferences.RequiredStartPoint) && preferences.RequiredStartPoint != "PREF") ||
                 (!string.IsNullOrEmpty(preferences.RequiredEndPoint) && preferences.RequiredEndPoint != "PREF")) {
                time += prefType.Substring(0, 1);

                if (!string.IsNullOrEmpty(preferences.RequiredStartPoint) && preferences.RequiredStartPoint != "PREF") {
                    time += preferences.RequiredStartPoint.ToUpper().PadRight(3, ' ');
                }

                if (!string.IsNullOrEmpty(preferences.RequiredEndPoint) && preferences.RequiredEndPoint != "PREF") {
                    time += preferences.RequiredEndPoint.ToUpper().PadRight(3, ' ');
                }
            } else if (!string.IsNullOrEmpty(preferences.AvoidPoint)) {
                time += prefType.Substring(0, 1) + " A:" + preferences.AvoidPoint.ToUpper().PadRight(3, ' ');
            } else {
                time += prefType + "    ";
            }

            switch (preferences.CarrierPreferenceType) {
                case TravelScreenCarrierPreferenceType.ExcludeCarriers:
                    time += "+";
                    break;
                case TravelScreenCarrierPreferenceType.IncludeCarriers:
                    time += "-";
                    break;
                case TravelScreenCarrierPreferenceType.NoPreference:
                    time += " ";
                    break;
                default:
                    time += " ";
                    break;
            }

            string carrierCode = string.Empty;
            foreach (AirVendor carrier in preferences.Carriers) {
                carrierCode += carrier.Code.ToUpper() + " ";
            }
            time += carrierCode.PadRight(8, ' ');

            if (preferences.UpgradePreferenceExists) {
                time += "  " + preferences.UpgradeClass + "-" + preferences.UpgradeHours.ToString();
            }
            return time;
        }

        /// <summary>
        /// Parses the SearchParameters object to find the search carrier.
        /// Only to be used when search has failed due to invalid carrier.
        /// </summary>
        /// <returns>First carrier in the CarrierSearchItems list</returns>
        private string GetCarrierIntoSearch() {
            string cxrCode = string.Empty;
            CarrierSearchItem carrierItem = this.SearchParameters.CarrierSearchItems.FirstOrDefault();
            
            if (carrierItem != null) {
                AirVendor carrier = carrierItem.Carriers.FirstOrDefault();
                if (carrier != null) {
                    cxrCode = carrier.Code;
                }
            }

            return cxrCode;
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the MoreLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        internal void MoreLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                //This is a direct link search
                if (this.SearchParameters.DirectAccessCarrier != null &&
                    this.SearchParameters != AirAvailability.LastDirectLinkSearch) {
                    string promptMessage = TranslationManager.Instance.Translate("AIR_DIRECT_LINK_SESSION_EXPIRED_1").ToString() + System.Environment.NewLine +
                                           TranslationManager.Instance.Translate("AIR_DIRECT_LINK_SESSION_EXPIRED_2").ToString() + System.Environment.NewLine +
                                           System.Environment.NewLine + TranslationManager.Instance.Translate("AIR_DIRECT_LINK_SESSION_EXPIRED_3").ToString();
                    string caption = Application.Current.MainWindow.GetType().Assembly.GetName().Name;

                    MessageBoxResult redoSearchChoice = MessageBox.Show(promptMessage, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

                    if (redoSearchChoice == MessageBoxResult.Yes) {
                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        parameters.Add("AvailabilitySearch", this.SearchParameters);
                        parameters.Add("Terminal", App.UIHelper.CurrentTEControl);

                        App.HostContainer.InvokePluginCommand("ProcessAirAvailability", parameters, (IPlugin)null);
                    }
                } else {
                    this.LoadMoreAirSegments();
                }
            } catch (DesktopUserNotSignedOnException) {
                Trace.Write("User not signed-on in [" + this.ToString() + "] in MoreLink clicked event handler");
                throw;
            } catch (DesktopGeneralException) {
                Trace.Write("DesktopGeneralException on [" + this.ToString() + "] executing MoreLink clicked event handler");
                throw;
            } catch (DesktopKeyboardLockedException) {
                Trace.Write("DesktopKeyboardLockedException on [" + this.ToString() + "] executing MoreLink clicked event handler");
                throw;
            } catch (DesktopInvalidXmlOrVersionException) {
                Trace.Write("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing MoreLink clicked event handler");
                throw;
            } catch (DesktopResponseNullException) {
                Trace.Write("DesktopResponseNullException on [" + this.ToString() + "] executing MoreLink clicked event handler");
                throw;
            } catch (Exception ex) {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the TravelScreenLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void TravelScreenLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                this.SearchParameters.IgnoreTravelScreenPreferences = !this.SearchParameters.IgnoreTravelScreenPreferences;

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("AvailabilitySearch", this.SearchParameters);
                parameters.Add("Terminal", App.UIHelper.CurrentTEControl);

                App.HostContainer.InvokePluginCommand("ProcessAirAvailability", parameters, (IPlugin)null);
            } catch (DesktopUserNotSignedOnException) {
                Trace.Write("User not signed-on in [" + this.ToString() + "] in MoreLink clicked event handler");
                throw;
            } catch (DesktopGeneralException) {
                Trace.Write("DesktopGeneralException on [" + this.ToString() + "] executing MoreLink clicked event handler");
                throw;
            } catch (DesktopKeyboardLockedException) {
                Trace.Write("DesktopKeyboardLockedException on [" + this.ToString() + "] executing MoreLink clicked event handler");
                throw;
            } catch (DesktopInvalidXmlOrVersionException) {
                Trace.Write("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing MoreLink clicked event handler");
                throw;
            } catch (DesktopResponseNullException) {
                Trace.Write("DesktopResponseNullException on [" + this.ToString() + "] executing MoreLink clicked event handler");
                throw;
            } catch (Exception ex) {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        /// <summary>
        /// Handles additional availability requests.
        /// </summary>
        internal virtual void LoadMoreAirSegments() {
            CommunicationFactory desktopTerminal = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            AirAvailabilityResponse airResponse = desktopTerminal.GetAdditionalAvailability(this.MoreFlightsToken);

            double scrollOffset = App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).VerticalOffset + App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ViewportHeight;

            this.LoadHeadlines(airResponse);
            this.AddLines(airResponse);
            this.AddWarningMessagesToTerminal(airResponse);

            if (string.IsNullOrEmpty(airResponse.MoreAvailabilityToken) || airResponse.WarningMessage != WarningMessage.NoWarningOrError) {
                this.Inlines.Remove(this.MoreLink);
                this.MoreFlightsToken = null;
            } else {
                this.MoreFlightsToken = airResponse.MoreAvailabilityToken;
            }

            //Scroll to bottom
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ScrollToVerticalOffset(scrollOffset);
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
        }


        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/0100.00.AirAvailability;component/availabilityscreen.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.SponsoredFlightsSpan = ((System.Windows.Documents.Span)(target));
                return;
            case 2:
                this.SponsoredAvailLines = ((System.Windows.Documents.Span)(target));
                return;
            case 3:
                this.HeaderLine = ((System.Windows.Documents.Span)(target));
                return;
            case 4:
                this.NeutralOrCarrierSpecifier = ((Fenvato.Smartpoint.Plugins.AirAvailability.SmartRun)(target));
                return;
            case 5:
                this.HeaderOrigin = ((Fenvato.Smartpoint.Plugins.AirAvailability.SmartRun)(target));
                return;
            case 6:
                this.HeaderDestination = ((Fenvato.Smartpoint.Plugins.AirAvailability.SmartRun)(target));
                return;
            case 7:
                this.TravelScreenSpan = ((System.Windows.Documents.Span)(target));
                return;
            case 8:
                this.TravelScreenLine = ((System.Windows.Documents.Span)(target));
                return;
            case 9:
                this.MessageLines = ((System.Windows.Documents.Span)(target));
                return;
            case 10:
                this.AvailLines = ((System.Windows.Documents.Span)(target));
                return;
            case 11:
                this.AdvertisingLines = ((System.Windows.Documents.Span)(target));
                return;
            case 12:
                this.BlacklistLines = ((System.Windows.Documents.Span)(target));
                return;
            case 13:
                this.WarningLines = ((System.Windows.Documents.Span)(target));
                return;
            case 14:
                this.MoreLink = ((Fenvato.Smartpoint.SmartMoreResultsLink)(target));
                return;
            case 15:
                this.TravelScreenToggleSpan = ((System.Windows.Documents.Span)(target));
                return;
            case 16:
                this.TravelScreenLinkSpacer = ((System.Windows.Documents.Run)(target));
                return;
            case 17:
                this.TravelScreenLink = ((System.Windows.Documents.Hyperlink)(target));
                this.TravelScreenLink.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.TravelScreenLink_PreviewMouseLeftButtonDown);
                return;
            case 18:
                this.BottomLinksLineBreak = ((System.Windows.Documents.LineBreak)(target));
                return;
            case 19:
                this.BottomToolbar = ((Fenvato.Smartpoint.SearchBottomToolbar)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
