/*
 * Extends the base availability screen so that regular availability and LCC uAPI availability are
 * fetched in parallel on two worker threads, then merged into one list of terminal lines ordered
 * by departure time. ProcessAirAvailabilitySearch starts and joins both threads, which fill
 * _airResponse and _lccAirSegmentList or record their exception. It then renders through AddLines,
 * CustomAddLines and GetSegmentCollection, which skip regular segments whose carrier the host
 * reports as low cost and slot the sorted LCC segments in among the rest. The index cursor into
 * the LCC list survives across pages, so ProcessAirAvailabilitySearch must run before
 * LoadMoreAirSegments, and each LCC segment is emitted once across all pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Collections.ObjectModel;
using System.Threading;

namespace Fenvato.Smartpoint.Plugins.AirAvailability.LowCost
{
    public class AvailabilityScreen : Fenvato.Smartpoint.Plugins.AirAvailability.AvailabilityScreen
    {
        /// <summary>
        /// Written only by GetAirAvailability on its worker thread and read after the join; it
        /// stays null when that call fails.
        /// </summary>
        private AirAvailabilityResponse _airResponse;
        public AirAvailabilityResponse AirResponse
        {
            get
            {
                return _airResponse;
            }
        }

        /// <summary>
        /// Sorted by StartDateTime ascending, which the cursor merge in GetSegmentCollection
        /// depends on; null when the LCC call failed.
        /// </summary>
        private List<AirSegment> _lccAirSegmentList;
        public List<AirSegment> LccAirSegmentList
        {
            get { return _lccAirSegmentList; }
        }

        /// <summary>
        /// Position of the next LCC segment not yet emitted. It starts at 0, only grows, and is
        /// kept between pages so later pages do not repeat LCC segments.
        /// </summary>
        private int index { get; set; }
        public Exception ElsavanException { get; set; }
        public Exception LccException { get; set; }

        public AvailabilityScreen(Fenvato.Smartpoint.Common.HostPlugin plugin, TEControl terminal, AirAvailabilitySearch airSearch, bool? carrierSpecificAndLastSeatAvailabilityPossible)
            : base(plugin, terminal, airSearch, carrierSpecificAndLastSeatAvailabilityPossible)
        {
        }

        /// <summary>
        /// Blocks the calling thread until both fetches end, then sets the paging token, renders
        /// lines, warnings and any stored errors, and finally wires or drops the More link.
        /// </summary>
        public override void ProcessAirAvailabilitySearch(AirAvailabilitySearch search)
        {
            App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("PROCESSING_PLUGIN").ToString());
            App.UIHelper.CurrentTEControl.GetParentWindow().ShowSpinner();

            Thread ElsavanAvailabilityThread = new Thread(new ThreadStart(GetAirAvailability));
            Thread LccAvailabilityThread = new Thread(new ThreadStart(GetLccAvailability));
            ElsavanAvailabilityThread.Start();
            LccAvailabilityThread.Start();
            // Both joins must finish before AddLines, since the merge reads _airResponse and
            // _lccAirSegmentList together; reading earlier could see a null or missing LCC list.
            ElsavanAvailabilityThread.Join();
            LccAvailabilityThread.Join();

            if (AirResponse != null)
            {
                MoreFlightsToken = AirResponse.MoreAvailabilityToken;
            }

            // Called even when AirResponse is null, so LCC results still render when only the
            // regular call failed.
            AddLines(AirResponse);
            AddWarningMessagesToTerminal(AirResponse);
            AddExceptionMessagesToTerminal();

            // Add handler for more availability
            if ((AirResponse != null) && (!String.IsNullOrEmpty(AirResponse.MoreAvailabilityToken)))
            {
                // The handler is attached only when another page exists; otherwise the link is
                // taken out of the inlines so it cannot be clicked.
                MoreLink.MouseLeftButtonDown += new MouseButtonEventHandler(MoreLink_MouseLeftButtonDown);
            }
            else
            {
                this.Inlines.Remove(MoreLink);
            }
        }

        /// <summary>
        /// Adds at most two lines, the regular error first and then the LCC one, each upper-cased
        /// and followed by a line break.
        /// </summary>
        private void AddExceptionMessagesToTerminal()
        {
            if (ElsavanException != null)
            {
                this.Inlines.Add("G1 ERROR: " + ElsavanException.Message.ToUpper());
                this.Inlines.Add(new LineBreak());
            }
            if (LccException != null)
            {
                this.Inlines.Add("LCC Message: " + LccException.Message.ToUpper());
                this.Inlines.Add(new LineBreak());
            }
        }

        #region Method Override
        //These are events and overrides in parent AvailabilityScreen that CustomAddLines replaces

        internal override void LoadMoreAirSegments()
        {      
            // Fetches the next page with the stored token; the visible area is recorded before new
            // lines are added so the view can be restored afterward.
            var desktopFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            var response = desktopFactory.GetAdditionalAvailability(MoreFlightsToken);

            // The bottom edge of the current view, e.g. VerticalOffset 400 plus ViewportHeight 300
            // gives 700.
            var offset = App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).VerticalOffset + App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ViewportHeight;

            AddLines(response);
            AddWarningMessagesToTerminal(response);

            // On the last page the link is removed and the token cleared; the CustomAddLines run
            // inside AddLines above also sees no token and flushes the remaining LCC segments.
            if (String.IsNullOrEmpty(response.MoreAvailabilityToken))
            {
                this.Inlines.Remove(MoreLink);
                MoreFlightsToken = null;
            }
            else
            {
                MoreFlightsToken = response.MoreAvailabilityToken;
            }
            // Scrolls to the old bottom edge and steps up three lines so the last lines of the
            // previous view stay visible above the new page.
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ScrollToVerticalOffset(offset);
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
        }

        /// <summary>
        /// The first call only sets SOMFlag; each later page is preceded by a line break, an
        /// editable "&gt;" run and another break. The date check stops at the first segment whose
        /// date differs from StartDate.
        /// </summary>
        internal override void AddLines(AirAvailabilityResponse airResponse)
        {
            if (SOMFlag)
            {
                AvailLines.Inlines.Add(new LineBreak());
                AvailLines.Inlines.Add(new SmartRunEditable(">"));
                AvailLines.Inlines.Add(new LineBreak());
            }
            else
            {
                SOMFlag = true;
            }

            if (airResponse != null)
            {
                foreach (AirSegment seg in airResponse.Segments)
                {
                    if (seg.StartDateTime.Date != this.StartDate.Date)
                    {
                        DeparturesNotOnRequestedDateExist = true;
                        break;
                    }
                }
            }
            CustomAddLines(airResponse);
        }

        private void CustomAddLines(AirAvailabilityResponse airResponse)
        {
            // The base method's result is what gets merged with the LCC list below.
            var segments = GetLastSeatOrCarrierSpecificSegments(airResponse);
            // Also true when the response is null, since no further page can follow. In that case
            // the low-cost segments left after the last regular segment are added in this call.
            bool noMoreAvailabilityToken = airResponse == null || string.IsNullOrEmpty(airResponse.MoreAvailabilityToken);

            var filteredSegments = GetSegmentCollection(segments, noMoreAvailabilityToken);

            string timeFormat = DateTimeHelper.GetTimeStringPattern();
            foreach (AirSegment segment in filteredSegments)
            {
                // Keys are 1-based and consecutive, so key Lines.Count is the last line added.
                // Example: with 3 lines the new key is 4 and the previous line is key 3; with
                // none, key 0 is absent and no separator comes before the first line.
                int availabilityLineKey = Lines.Count + 1;
                AvailabilityLine line = new AvailabilityLine(this, segment, availabilityLineKey, timeFormat);
                if (Lines.ContainsKey(Lines.Count))
                {
                    var previousLine = Lines[Lines.Count];
                    // A segment that continues from the line just added is linked to it both ways
                    // and gets no separator; any other segment starts a new group behind a
                    // separator and placeholder.
                    if (line.Segment.ConnectingFromSegment == previousLine.Segment)
                    {
                        line.ConnectingFromLine = previousLine;
                        previousLine.ConnectingToLine = line;
                    }
                    else
                    {
                        AvailLines.Inlines.Add(new SeparatorLine { UseCurrentTEControlWidth = true });
                        AvailLines.Inlines.Add(new SmartPlaceHolder());
                    }
                }
                Lines.Add(availabilityLineKey, line);
                AvailLines.Inlines.Add(line);
            }

        }

        /// <summary>
        /// Regular segments whose carrier either host query reports as low cost are skipped; each
        /// such check sends one or two plugin commands per segment. Example: LCC starts 08:00,
        /// 10:00, 14:00 and regular starts 09:00 and 12:00 give 08:00, 09:00, 10:00, 12:00, and
        /// 14:00 is added only when no further page is expected.
        /// </summary>
        private Collection<AirSegment> GetSegmentCollection(List<AirSegment> segments, bool noMoreAvailabilityToken)
        {  
            Collection<AirSegment> filteredSegments = new Collection<AirSegment>();

            foreach (var segment in segments)
            {
                if (IsLowCostCarrierInterceptor(segment.Carrier.Code) || IsLowCostCarrierUapi(segment.Carrier.Code)) // Only add non LCC segments
                    continue;

                // LCC segments are emitted while they start strictly earlier than this segment, so
                // on equal times the regular segment comes first. When this segment has a
                // ConnectingToSegment, the loop drains every remaining LCC segment ahead of it.
                while (LccAirSegmentList != null && ((LccAirSegmentList.Count > index) && (
                           (segment.StartDateTime > LccAirSegmentList[index].StartDateTime) ||
                           segment.ConnectingToSegment != null)
                           ))
                {
                    filteredSegments.Add(LccAirSegmentList[index]);
                    index++;
                }
                filteredSegments.Add(segment);
            }

            // While a further page exists, the remaining LCC segments wait, since the next page
            // may hold regular segments that depart before them.
            if (noMoreAvailabilityToken && LccAirSegmentList != null)
            {
                while (index < LccAirSegmentList.Count)
                {
                    filteredSegments.Add(LccAirSegmentList[index]);
                    index++;
                }
            }

            return filteredSegments;
        }
        #endregion Method Override

        #region LCC YX uAPI calls
        /// <summary>
        /// The five Desktop exceptions are logged and rethrown, so they leave GetSegmentCollection
        /// and abort rendering. Any other exception, including a null result or a non-boolean
        /// IsLowCost, is logged and gives false; a missing key also gives false.
        /// </summary>
        private bool InvokeIsLowCostCarrier(string carrierCode, string invokationMethod)
        {
            bool isLowCost = false;

            Dictionary<string, object> invocationResults = new Dictionary<string, object>();
            Dictionary<string, object> invocationParameters = new Dictionary<string, object>();
            invocationParameters.Add("Carrier", carrierCode);

            try
            {
                // Replaces the empty dictionary created above with the host's result.
                invocationResults = App.HostContainer.InvokePluginCommand(invokationMethod, invocationParameters, null);
                if (invocationResults.ContainsKey("IsLowCost"))
                {
                    isLowCost = (bool)invocationResults["IsLowCost"];
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("DesktopUserNotSignedOnException on [" + this.ToString() + "] executing InvokeIsLowCostCarrier method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing InvokeIsLowCostCarrier method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing InvokeIsLowCostCarrier method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing InvokeIsLowCostCarrier method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing InvokeIsLowCostCarrier method");
                throw;
            }
            catch (Exception e)
            {
                HostContainerClass.Log("Error invoking " + invokationMethod + ": " + e.ToString());
            }

            return isLowCost;
        }

        private bool IsLowCostCarrierUapi(string carrierCode)
        {
            return InvokeIsLowCostCarrier(carrierCode, "IsLowCostUapiCarrier");
        }

        private bool IsLowCostCarrierInterceptor(string carrierCode)
        {
            return InvokeIsLowCostCarrier(carrierCode, "IsLowCostInterceptorCarrier");
        }

        /// <summary>
        /// Runs on a worker thread. Failures are stored in ElsavanException instead of being
        /// thrown, so they do not end the thread unobserved.
        /// </summary>
        public void GetAirAvailability()
        {
            // Runs at the same time as GetLccAvailability, and both read SearchParameters.
            try
            {
                var desktopFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                _airResponse = desktopFactory.GetAvailability(SearchParameters);
            }
            catch (Exception e)
            {
                HostContainerClass.Log("Error trying to get Air Availability." + e.ToString());
                ElsavanException = e;
            }
        }

        public void GetLccAvailability()
        {
            try
            {

                // Credentials, endpoint and branch come from the current connection; a null or
                // malformed endpoint makes new Uri throw, which lands in LccException.
                TEControl currentControl = App.UIHelper.CurrentTEControl;
                string UniversalApiUsername = currentControl.Connection.ConnectionType.UniversalApiUsername;
                string UniversalApiPassword = currentControl.Connection.ConnectionType.UniversalApiPassword;
                string UniversalApiEndpoint = currentControl.Connection.ConnectionType.UniversalApiEndpoint;
                string branchId = currentControl.Connection.ConnectionType.BranchId;

                // These three settings are passed to the factory and decide which content sources
                // the LCC search asks for.
                bool getG1Content = Properties.Settings.Default.UAPIGetG1Content;
                bool getACHContent = Properties.Settings.Default.UAPIGetACHContent;
                bool getRCHContent = Properties.Settings.Default.UAPIGetRCHContent;

                UniversalApiFactory universalApiFactory = new UniversalApiFactory(UniversalApiUsername, UniversalApiPassword, new Uri(UniversalApiEndpoint), branchId, getG1Content, getACHContent, getRCHContent);
                LowCostFareSearch lowCostFareSearch = new LowCostFareSearch();
                // Writes back into the shared SearchParameters, so a count of 0 becomes 1 for the
                // regular request too if it has not been read yet. Example: 3 passengers give
                // three Adult entries, as every passenger is added as Adult.
                if (SearchParameters.NumberOfPassengers < 1)
                    SearchParameters.NumberOfPassengers = 1;
                for (int i = 0; i < SearchParameters.NumberOfPassengers; i++)
                {
                    lowCostFareSearch.Passengers.Add(new Person { PassengerType = PassengerType.Adult });
                }
                lowCostFareSearch.Routing.Add(SearchParameters);
                var lowCostSellResponse = universalApiFactory.GetLowCostFares(lowCostFareSearch);
                //Ordering by StartDateTime
                _lccAirSegmentList = lowCostSellResponse.AllAirSegments.OrderBy(seg => seg.StartDateTime).ToList();
            }
            catch (Exception e)
            {
                HostContainerClass.Log("Error trying to get LCC uAPI Air Availability." + e.ToString());
                LccException = e;
            }
        }
        #endregion LCC YX GetLccAvailability
    }
}
