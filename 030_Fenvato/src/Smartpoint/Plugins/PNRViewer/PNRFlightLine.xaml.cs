/*
 * Builds one flight line of a booking-record display as a WPF Span. The constructor derives
 * display strings from an AirSegment: dates, times, day-change markers, guarantee level, marriage
 * number, e-ticket and low-cost flags. It also adds or removes inlines, then sets DataContext to
 * itself so the markup binds those read-only properties. Several strings depend on the host that
 * FormatsHelper.GetHost returns for the current GDS, so the same segment renders differently for
 * Elsavan and Apollo. Clicks on the line's links either toggle an ExpansionSpan under the line,
 * which runs a terminal entry or shows a content span, or pass the segment to host plugin commands
 * through App.HostContainer. Screen.ActiveExpander records which line's expander is open, so
 * opening one closes another.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using Fenvato.Smartpoint.Helpers;
using System.Collections.ObjectModel;
using System.Windows;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public partial class PNRFlightLine : Span
    {
        /// <summary>
        /// Created on the first link click and reused after that; it is null until then. Five links
        /// share it through its Activators list, and Screen.ActiveExpander points to it while it is
        /// open.
        /// </summary>
        private ExpansionSpan expander;
        /// <summary>
        /// Holds the sell-response expansion only while it is shown. It is set back to null when
        /// its close link is clicked or when ActivateExpander drops it in favour of the link
        /// expander.
        /// </summary>
        private ExpansionSpan segmentSellExpander;
     
        public CurrentPNRScreen Screen { get; private set; }
        public AirSegment AirSegmentProperty { get; private set; }
        public Segment NextSegmentProperty { get; private set; }
        public BookingFile BookingFileProperty { get; private set; }
        public string FirstSegmentDate { get; private set; }
        public string StartTime { get; private set; }
        public string EndTime { get; private set; }
        public string DayOfWeek { get; private set; }
        public string ETicket { get; private set; }
        public string GuaranteeLevel { get; private set; }
        /// <summary>
        /// Exactly one of ElsavanTimeOperator and ApolloTimeOperator gets a day-change marker. The
        /// other is a single space, so both bound cells still have text.
        /// </summary>
        public string ElsavanTimeOperator { get; private set; }
        public string ApolloTimeOperator { get; private set; }
        public string MarriageNumber { get; private set; }
        public string StatusToolTip { get; private set; }
        /// <summary>
        /// Either a linked "$" or a single space; see LoadLowCostCarrier.
        /// </summary>
        public string LowCostCarrier { get; private set; }
        

        /// <summary>
        /// nextSegment is only stored and later handed to the ShowHotelCarSearch command; nothing
        /// in this class dereferences it.
        /// </summary>
        public PNRFlightLine(AirSegment airSegment, Segment nextSegment, CurrentPNRScreen screen, BookingFile bookingFile)
        {
            // Must run first, because FormatETicket, GetOperatedBy, GetPlaneChange and
            // LoadLowCostCarrier change named markup elements such as ETicketRun, srOperatedBy,
            // spnOperatedBy and LowcostCarrierRun.
            InitializeComponent();

            this.AirSegmentProperty = airSegment;
            this.NextSegmentProperty = nextSegment;
            this.BookingFileProperty = bookingFile;
            this.Screen = screen;
            // airSegment is dereferenced from here on, so a null segment throws during
            // construction.
            this.FirstSegmentDate = Common.formatedDate(AirSegmentProperty.StartDateTime);
            this.StartTime = DateTimeHelper.ToTimeString(AirSegmentProperty.StartDateTime);
            this.EndTime = DateTimeHelper.ToTimeString(AirSegmentProperty.EndDateTime);
            this.DayOfWeek = Common.formatedDay(AirSegmentProperty.StartDateTime);
            this.ETicket = FormatETicket();
            GetOperatedBy();
            GetPlaneChange();
            this.GuaranteeLevel = GetGuaranteeLevel();
            FormatTimeOperator();
            this.MarriageNumber = FormatMarriageNumber();
            this.StatusToolTip = Common.getStatusCode(AirSegmentProperty.SegmentStatusCode);
            this.LowCostCarrier = LoadLowCostCarrier(AirSegmentProperty.Carrier.Code);

            // Set last, after every property holds its final value, so the bindings that read this
            // object see the computed strings.
            DataContext = this;
        }

        /// <summary>
        /// Every host other than Elsavan, Apollo included, gets the Apollo-style markers.
        /// </summary>
        private void FormatTimeOperator()
        {
            var host = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

            if (host == Gds.Elsavan)
            {
                ElsavanTimeOperator = FormatElsavanTimeOperator();
                ApolloTimeOperator = " ";
            }
            else
            {
                ApolloTimeOperator = FormatApolloTimeOperator();
                ElsavanTimeOperator = " ";
            }
        }
        private string FormatElsavanTimeOperator()
        {
            // Calendar-date differences include the year, so an arrival on 1 January after a 31
            // December departure gives 1 and shows "#". Example: depart day 100,
            // arrive day 101 gives 1, so "#".
            if ((AirSegmentProperty.EndDateTime.Date - AirSegmentProperty.StartDateTime.Date).Days == 1)
                return "#";
            // Example: depart on day 100 and arrive on day 102 gives 2, so "*".
            if ((AirSegmentProperty.EndDateTime.Date - AirSegmentProperty.StartDateTime.Date).Days == 2)
                return "*";
            // The subtraction is reversed here, so an arrival on the calendar day before departure
            // gives "-". Example: depart day 101 and arrive day 100 gives 1. A gap of 3 or more
            // days forward, or 2 or more back, falls through to a blank.
            if ((AirSegmentProperty.StartDateTime.Date - AirSegmentProperty.EndDateTime.Date).Days == 1)
                return "-";

            return " ";
        }

        private string FormatApolloTimeOperator()
        {
            // These are the same day-change rules as the Elsavan version, shown with Apollo
            // markers: +1 day gives "+", +2 days gives "2", and arriving a day earlier gives "-".
            // Any other difference, including zero, gives a blank.
            if ((AirSegmentProperty.EndDateTime.Date - AirSegmentProperty.StartDateTime.Date).Days == 1)
                return "+";
            if ((AirSegmentProperty.EndDateTime.Date - AirSegmentProperty.StartDateTime.Date).Days == 2)
                return "2";
            if ((AirSegmentProperty.StartDateTime.Date - AirSegmentProperty.EndDateTime.Date).Days == 1)
                return "-";

            return " ";
        }

        /// <summary>
        /// Zero is treated as no marriage group and shows a single space. Any other value shows its
        /// digits, so 3 shows "3".
        /// </summary>
        private string FormatMarriageNumber()
        {
            if (AirSegmentProperty.MarriageNumber == 0)
                return " ";

            return AirSegmentProperty.MarriageNumber.ToString();
        }

        /// <summary>
        /// A structured OperatedBy wins; otherwise the OperatedByText list is used. If neither
        /// yields text, the spnOperatedBy span is removed from this line's inlines, so no bare
        /// label remains.
        /// </summary>
        private void GetOperatedBy()
        {
            if (AirSegmentProperty.OperatedBy != null)
            {
                var strOperatedBy = "OPERATED BY ";
                if (AirSegmentProperty.OperatedBy.Name != null)
                {
                    // A known name is shown upper-cased, so a name "abc" gives "OPERATED BY ABC".
                    strOperatedBy += AirSegmentProperty.OperatedBy.Name.ToUpper();
                }
                else
                {
                    // Without a name, the carrier code is shown with a suffix, so code "xy" gives
                    // "OPERATED BY XY - UNKNOWN".
                    strOperatedBy += AirSegmentProperty.OperatedBy.Code.ToUpper() + " - UNKNOWN";
                }
                srOperatedBy.BoundText = strOperatedBy;
            }
            else if (AirSegmentProperty.OperatedByText != null)//show it for apollo when OperatedBy is not available in stateful
            {
                if (AirSegmentProperty.OperatedByText.Count > 0)
                {
                    // If no Operated by text retrieved, then remove the controls.
                    // And also the last Operated by text will only be shown.
                    foreach (var operatedByText in AirSegmentProperty.OperatedByText)
                    {
                        srOperatedBy.BoundText = "OPERATED BY " + operatedByText.ToUpper();
                    }
                }
                else
                {
                    this.Inlines.Remove(spnOperatedBy as Span);
                }
            }
            else
            {
                this.Inlines.Remove(spnOperatedBy as Span);
            }
        }

        /// <summary>
        /// Adds a line break and an indented "PLANE CHANGE AT" run naming the leg's origin, once
        /// for each leg flagged ChangeOfGauge, so two flagged legs add two lines. The runs go at
        /// the end of this span's inlines, and a null or empty leg list adds nothing.
        /// </summary>
        private void GetPlaneChange()
        {
            if (AirSegmentProperty.Legs != null && AirSegmentProperty.Legs.Count > 0)
            {
                foreach (AirSegmentLeg leg in AirSegmentProperty.Legs)
                {
                    if (leg.ChangeOfGauge)
                    {
                        var srPlaneChange = new SmartRun();
                        srPlaneChange.BoundText = "          PLANE CHANGE AT " + leg.Origin.Code;
                        this.Inlines.Add(new LineBreak());
                        this.Inlines.Add(srPlaneChange);
                    }
                }
            }
        }

        /// <summary>
        /// An eligible segment gets the LinkedRun style and an "E". Otherwise the ELink click
        /// handler is detached and the tooltip cleared, so the blank cell opens no ticketing
        /// expansion. FindResource throws if the LinkedRun resource cannot be found.
        /// </summary>
        private string FormatETicket()
        {
            if (AirSegmentProperty.IsETicketEligible)
            {
                this.ETicketRun.Style = (Style)FindResource("LinkedRun");
                return "E";
            }
            else
            {
                this.ELink.PreviewMouseLeftButtonDown -= Ticketing_PreviewMouseLeftButtonDown;
                this.ETicketRun.ToolTip = null;
                return " ";
            }
        }

        /// <summary>
        /// Picks one column value from the host and the segment's sell type; the first matching
        /// branch wins.
        /// </summary>
        private string GetGuaranteeLevel()
        {
            string glevel = string.Empty;
            var host = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

            if (host == Gds.Elsavan)
            {
                // For Elsavan, the sell type is checked before the low-cost carrier lookup, so a
                // guaranteed or sold segment of a low-cost carrier still shows its sell-type
                // letter. Every result is two characters: the letter plus "*" or a space.
                if (AirSegmentProperty.SellType.Equals(AirSegmentSellType.GuaranteedSold))
                    glevel = "G ";
                else if (AirSegmentProperty.SellType.Equals(AirSegmentSellType.Acknowledged))
                    glevel = "W" + GetVendorLocatorAsterisk();
                else if (AirSegmentProperty.SellType.Equals(AirSegmentSellType.InteractivelyWaitlisted))
                    glevel = "O" + GetVendorLocatorAsterisk();
                else if (AirSegmentProperty.SellType.Equals(AirSegmentSellType.LastSeatSold))
                    glevel = "S" + GetVendorLocatorAsterisk();
                else if (IsLowCostCarrier(AirSegmentProperty.Carrier.Code))
                    glevel = "L" + GetVendorLocatorAsterisk();
                else
                    glevel = "  ";
            }
            else if (host == Gds.Apollo)
            {
                // Apollo shows only two sell types, "*" for SecureSold and "¤" for GuaranteedSold,
                // each followed by a space. No low-cost lookup is made for this host.
                if (AirSegmentProperty.SellType.Equals(AirSegmentSellType.SecureSold))
                    glevel = "* ";
                else if (AirSegmentProperty.SellType.Equals(AirSegmentSellType.GuaranteedSold))
                    glevel = "¤ ";
                else
                    glevel = "  ";
            }

            // For a host that is neither Elsavan nor Apollo, the guarantee level is an empty
            // string, so this column adds no width.
            return glevel;
        }

        /// <summary>
        /// Gives the second character of the Elsavan guarantee level: "*" once the vendor response
        /// is confirmed, otherwise a space. An acknowledged, confirmed segment therefore shows
        /// "W*".
        /// </summary>
        private string GetVendorLocatorAsterisk()
        {
            if (!AirSegmentProperty.IsVendorResponseConfirmed) return " ";

            return "*";
        }

        /// <summary>
        /// Shows contentSpan in its own expander attached to this line, separate from the link
        /// expander; its close link detaches it and clears the field. It leaves
        /// Screen.ActiveExpander unchanged, and a later ActivateExpander call removes it.
        /// </summary>
        internal void ShowSegmentSellResponse(Span contentSpan)
        {
            segmentSellExpander = new ExpansionSpan();
            segmentSellExpander.CloseLink.PreviewMouseLeftButtonDown += (b, a) =>
            {
                segmentSellExpander.Detach();
                segmentSellExpander = null;
            };

            segmentSellExpander.Attach(this);
            segmentSellExpander.ShowContent(contentSpan);
        }

        /// <summary>
        /// Keeps one open link expansion per screen. It detaches another line's active expander,
        /// builds the local expander on first use, drops any sell-response expander, then attaches
        /// the local one and records it as the screen's active expander.
        /// </summary>
        private void ActivateExpander(Hyperlink link)
        {
            if (Screen.ActiveExpander != null && Screen.ActiveExpander != expander)
                Screen.ActiveExpander.Detach();

            if (expander == null)
            {
                expander = new ExpansionSpan();

                expander.CloseLink.PreviewMouseLeftButtonDown += CloseLink_PreviewMouseLeftButtonDown;
                // These five links share one expander; ToggleActivatorStatus is then given
                // whichever of them was clicked.
                expander.Activators = new Collection<DependencyObject>
                    {
                        this.FlightNumberLink, 
                        this.OriginLink, 
                        this.DestinationLink, 
                        this.StatusLink, 
                        this.ELink
                    };
            }

            if (segmentSellExpander != null)
            {
                segmentSellExpander.Detach();
                segmentSellExpander = null;
            }

            expander.Attach(this);
            expander.ToggleActivatorStatus(link);

            Screen.ActiveExpander = expander;
        }

        /// <summary>
        /// If no expander exists yet, or the clicked link's content is not the active one, the
        /// expander is activated and contentSpan is shown. That includes clicking a different link
        /// on the same line. A second click on the same link closes the expansion and clears
        /// Screen.ActiveExpander.
        /// </summary>
        private void ToggleExpansionDisplay(object clickedLink, Span contentSpan)
        {
            if (expander == null || !expander.IsContentActive(clickedLink as Hyperlink))
            {
                ActivateExpander(clickedLink as Hyperlink);
                expander.ShowContent(contentSpan);
            }
            else
            {
                expander.Detach();
                Screen.ActiveExpander = null;
            }
        }

        /// <summary>
        /// Uses the same toggle rule as the Span overload, but the expander runs terminalEntry
        /// through ProcessTerminalEntry instead of showing a ready-made span.
        /// </summary>
        private void ToggleExpansionDisplay(object clickedLink, string terminalEntry)
        {
            if (expander == null || !expander.IsContentActive(clickedLink as Hyperlink))
            {
                ActivateExpander(clickedLink as Hyperlink);
                expander.ProcessTerminalEntry(terminalEntry);
            }
            else
            {
                expander.Detach();
                Screen.ActiveExpander = null;
            }
        }

        /// <summary>
        /// Uses the same closing steps as the expander's close-link handler; expander must already
        /// exist when this runs.
        /// </summary>
        private void AirSegmentSellResponseCloseLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            expander.Detach();
            Screen.ActiveExpander = null;
        }

        /// <summary>
        /// Wired to the expander's close link in ActivateExpander. Clearing Screen.ActiveExpander
        /// means the next click on any line starts from a closed state.
        /// </summary>
        private void CloseLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            expander.Detach();
            Screen.ActiveExpander = null;
        }

        /// <summary>
        /// Shows a linked "$" only when the current GDS code equals "1G", ignoring case, and the
        /// visual-sell plugin query reports the carrier as low cost. Otherwise the click handler is
        /// detached and a single space is returned. Because of &amp;&amp;, the plugin query is not
        /// made for other GDS codes.
        /// </summary>
        private string LoadLowCostCarrier(string carrierCode)
        {
            string lowcostCarrier = " ";
            var gdsCode = App.UIHelper.CurrentTEControl.CurrentGds;
            if (gdsCode.Equals("1G", StringComparison.OrdinalIgnoreCase) && IsLowCostCarrierWithVisualSellEnabled(carrierCode))
            {
                this.LowcostCarrierRun.Style = (Style)FindResource("LinkedRun");
                lowcostCarrier = "$";
            }
            else
            {
                this.LowcostCarrierLink.PreviewMouseLeftButtonDown -= LowCostCarrier_PreviewMouseLeftButtonDown;
            }
            return lowcostCarrier;
        }

        /// <summary>
        /// A carrier counts as low cost if either plugin query says so. Because of ||, the
        /// interceptor query is skipped when the UAPI one returns true.
        /// </summary>
        private bool IsLowCostCarrier(string carrierCode)
        {
            var isLowCost = IsLowCostUapiCarrier(carrierCode) || IsLowCostInterceptorCarrier(carrierCode);
            return isLowCost;
        }

        private bool IsLowCostCarrierWithVisualSellEnabled(string carrierCode)
        {
            // Each of these three queries sends the carrier code under "Carrier" and reads a bool
            // back under "IsLowCost".
            var parameter = new Dictionary<string, object>() { { "Carrier", carrierCode } };
            return InvokeMethod("IsLowCostCarrierWithVisualSellEnabled", parameter, "IsLowCost");
        }

        private bool IsLowCostUapiCarrier(string carrierCode)
        {
            var parameter = new Dictionary<string, object>() { { "Carrier", carrierCode } };
            return InvokeMethod("IsLowCostUapiCarrier", parameter, "IsLowCost");
        }

        private bool IsLowCostInterceptorCarrier(string carrierCode)
        {
            var parameter = new Dictionary<string, object>() { { "Carrier", carrierCode } };
            return InvokeMethod("IsLowCostInterceptorCarrier", parameter, "IsLowCost");
        }

        /// <summary>
        /// Returns true only when the command's result contains resultKey and that value casts to
        /// true. Any exception is caught and gives false, including one from a null result or a
        /// value that is not a bool, so a failed lookup counts the carrier as not low cost.
        /// </summary>
        private bool InvokeMethod(string method, Dictionary<string, object> parameters, string resultKey)
        {
            bool isLowCost = false;
            try
            {
                var result = App.HostContainer.InvokePluginCommand(method, parameters, null);
                if (result.ContainsKey(resultKey))
                {
                    if ((bool)result[resultKey])
                    {
                        isLowCost = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return isLowCost;
        }

        /// <summary>
        /// Sends the segment, booking file and PNRViewer.window to the named plugin command. The
        /// five Desktop exception types are logged at verbose level and rethrown to the caller. Any
        /// other exception is logged as an error and shown in a message dialog, and the method then
        /// returns normally.
        /// </summary>
        private void InvokeAddLowCostData(string invokationMethod)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();

            try
            {
                param.Add("Segment", AirSegmentProperty);
                param.Add("BookingFile", BookingFileProperty);
                param.Add("PnrWindow", PNRViewer.window);
                App.HostContainer.InvokePluginCommand(invokationMethod, param, null);
            }
            catch (TravelData.DesktopUserNotSignedOnException)
            {
                Helpers.Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing InvokeAddLowCostData method");
                throw;
            }
            catch (TravelData.DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing InvokeAddLowCostData method");
                throw;
            }
            catch (TravelData.DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing InvokeAddLowCostData method");
                throw;
            }
            catch (TravelData.DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing InvokeAddLowCostData method");
                throw;
            }
            catch (TravelData.DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing InvokeAddLowCostData method");
                throw;
            }
            catch (Exception exception)
            {
                Tracing.LogError(exception, exception.ToString());
                App.UIHelper.ShowMessageDialog(exception.Message);
            }
        }

        /// <summary>
        /// Calls the ShowHotelCarSearch command with this segment, the following segment and the
        /// booking file, passing this segment's number as InsertAfter. Exceptions are handled the
        /// same way as in InvokeAddLowCostData.
        /// </summary>
        private void Segment_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            
            param.Add("InsertAfter", AirSegmentProperty.SegmentNumber);
            param.Add("Segment", AirSegmentProperty);
            param.Add("NextSegment", NextSegmentProperty);
            param.Add("BookingFile", BookingFileProperty);
            
            try
            {
                App.HostContainer.InvokePluginCommand("ShowHotelCarSearch", param, null);
            }
            catch (TravelData.DesktopUserNotSignedOnException)
            {
                Helpers.Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing Segment_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing Segment_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing Segment_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing Segment_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing Segment_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception exception)
            {
                Tracing.LogError(exception, exception.ToString());
                App.UIHelper.ShowMessageDialog(exception.Message);
            }
        }

        private void FlightNumber_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Runs "*SVC" plus the segment number as a terminal entry, so segment 2 gives "*SVC2".
            this.ToggleExpansionDisplay(sender, "*SVC" + AirSegmentProperty.SegmentNumber.ToString());
        }

        /// <summary>
        /// Builds a host-specific entry from the origin code: Elsavan uses the prefix ".CR" and
        /// Apollo "S*CTY/", so code "ABC" gives ".CRABC" or "S*CTY/ABC". For any other host the
        /// click does nothing.
        /// </summary>
        private void Origin_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var host = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

            if (host == Gds.Elsavan)
            {
                this.ToggleExpansionDisplay(sender, ".CR" + AirSegmentProperty.Origin.Code);
            }
            else if (host == Gds.Apollo)
            {
                this.ToggleExpansionDisplay(sender, "S*CTY/" + AirSegmentProperty.Origin.Code);
            }
        }

        /// <summary>
        /// Builds the same entries as the origin handler, from the destination code instead.
        /// </summary>
        private void Destination_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var host = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

            if (host == Gds.Elsavan)
            {
                this.ToggleExpansionDisplay(sender, ".CR" + AirSegmentProperty.Destination.Code);
            }
            else if (host == Gds.Apollo)
            {
                this.ToggleExpansionDisplay(sender, "S*CTY/" + AirSegmentProperty.Destination.Code);
            }
        }

        /// <summary>
        /// A new StatusSection is built on each click and shown as a ready-made span rather than as
        /// a terminal entry.
        /// </summary>
        private void Status_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var statusSection = new StatusSection(AirSegmentProperty);
            this.ToggleExpansionDisplay(sender, statusSection);
        }

        private void Ticketing_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // FormatETicket detaches this handler from ELink for segments that are not eligible.
            // The entry ends with the carrier code.
            this.ToggleExpansionDisplay(sender, "DT/IAT/DIS" + AirSegmentProperty.Carrier.Code);
        }

        /// <summary>
        /// Passes the segment number and -1 to the SeatMap dialog; when it returns true, the parent
        /// PNRViewer re-renders using the screen's current ShowAll value. Unlike the other click
        /// handlers, any remaining exception is logged and rethrown rather than shown in a dialog.
        /// </summary>
        private void bookingClassLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var i = new object[2] { AirSegmentProperty.SegmentNumber, -1 };
            try
            {
                var invokeResult = Common.ViewPointDialog("SeatMap", i);
                if (invokeResult)
                {
                    // The cast throws InvalidCastException if ParentPlugin is not a PNRViewer, and
                    // the last catch then logs and rethrows it.
                    PNRViewer display = (PNRViewer)Screen.ParentPlugin;
                    display.RenderResults(null, this.Screen.ShowAll, true, false);
                }
            }
            catch (TravelData.DesktopUserNotSignedOnException)
            {
                Helpers.Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing bookingClassLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing bookingClassLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing bookingClassLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing bookingClassLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing bookingClassLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception exception)
            {
                Tracing.LogError(exception, exception.ToString());
                throw;
            }
        }

        private void LowCostCarrier_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Invoking UapiLowCost or interceptor based on the Carrier. 
            // For UAPI lowcost carrier invoking UapiLowCost plugin else Interceptor plugin
            if (IsLowCostUapiCarrier(AirSegmentProperty.Carrier.Code))
            {
                InvokeAddLowCostData("AddLowCostUapiData");
            }
            else if (IsLowCostInterceptorCarrier(AirSegmentProperty.Carrier.Code))
            {
                // The UAPI query runs first, so a carrier reported by both queries goes to the
                // UAPI command. A carrier reported by neither does nothing on click.
                InvokeAddLowCostData("AddLowCostInterceptorData");
            }
        }
    }
}
