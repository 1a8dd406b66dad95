using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.PolicyGateway.Comparers;
using Fenvato.PolicyGateway.Models;
using Fenvato.PolicyGateway.Models.Highlighting;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Enterprise.Highlighting.Helpers;
using Fenvato.Smartpoint.Enterprise.Highlighting.Properties;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Interfaces;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.AirAvailability;
using Fenvato.Smartpoint.Plugins.AirAvailability.Module.Highlighting.ViewModels;
using Fenvato.Smartpoint.Plugins.AirAvailability.ViewModels;
using Fenvato.Smartpoint.Plugins.AirAvailability.Views;
using Fenvato.Smartpoint.Plugins.AirSell.ViewModels;
using Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Helpers;
using Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Models;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.Views;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using EnterpriseResource = Fenvato.Smartpoint.Enterprise.Highlighting.Properties.Resources;

namespace Fenvato.Smartpoint.AirSell.Module.ContentBroker
{
    /// <summary>
    /// Extends the Smartpoint ContentSell object to provide extra functionality.
    /// </summary>
    public class ContentSell : Fenvato.Smartpoint.Plugins.AirSell.Module.Std.ContentSell
    {
        /// <summary>
        /// Sells the air segment(s) that are collected in the terminal.
        /// </summary>
        /// <param name="terminal">TEControl contain the user defined terminal control</param>
        /// <param name="segments">The list of segments to be sold</param>
        /// <param name="numberOfSeats">Number of seats</param>
        /// <param name="sellResponse">Response after selling segments</param>
        /// <returns>True if the sell was successful. Otherwise, false.</returns>
        public override bool Sell(
            TEControl terminal,
            Collection<AirSegment> segments,
            int numberOfSeats,
            out SellResponseViewModel sellResponse)
        {
            CheckAvailabilityRisks(terminal, segments);
            // Calls the base overload directly, so the risk check in this class's other Sell
            // overloads does not run a second time for the same sell.
            return base.Sell(terminal, segments, numberOfSeats, null, new Collection<int>(), out sellResponse);
        }

        /// <summary>
        /// Sells the air segment(s) that are collected in the terminal.
        /// </summary>
        /// <param name="terminal">TEControl contain the user defined terminal control</param>
        /// <param name="segments">The list of segments to be sold</param>
        /// <param name="numberOfSeats">Number of seats</param>
        /// <param name="insertAfterSegment">SegmentNumber after which new segments should be inserted; pass null to add at the end of the PNR</param>
        /// <param name="segmentsToCancel">segment number of the segments to cancel</param>
        /// <param name="sellResponse">Response after selling segments</param>
        /// <returns>True if the sell was successful. Otherwise, false.</returns>
        public override bool Sell(
            TEControl terminal,
            Collection<AirSegment> segments,
            int numberOfSeats,
            int? insertAfterSegment,
            Collection<int> segmentsToCancel,
            out SellResponseViewModel sellResponse)
        {
            CheckAvailabilityRisks(terminal, segments);
            // The null is cast so the call binds to the overload that takes seat numbers; passing
            // no seat numbers leaves that choice to the base class.
            return base.Sell(terminal, segments, (Collection<int>)null, numberOfSeats, insertAfterSegment, segmentsToCancel, out sellResponse);
        }

        /// <summary>
        ///  Sell the air segment(s) that are collected in the terminal with seat number.
        /// </summary>
        /// <param name="terminal">TEControl contain the TEControl instance</param>
        /// <param name="segments">The list of segments to be sold</param>
        /// <param name="segmentNumbers">A collection containing list of seat(s)</param>
        /// <param name="numberOfSeats">Number of seats</param>
        /// <param name="insertAfterSegment">SegmentNumber after which new segments should be inserted; pass null to add at the end of the PNR</param>
        /// <param name="segmentsToCancel">segment number of the segments to cancel</param>
        /// <param name="sellResponse">Response after selling segments</param>
        /// <returns>True if the sell was successful. Otherwise, false.</returns>
        public override bool Sell(
            TEControl terminal,
            Collection<AirSegment> segments,
            Collection<int> segmentNumbers,
            int numberOfSeats,
            int? insertAfterSegment,
            Collection<int> segmentsToCancel,
            out SellResponseViewModel sellResponse)
        {
            CheckAvailabilityRisks(terminal, segments);
            return base.Sell(terminal, segments, segmentNumbers, numberOfSeats, insertAfterSegment, segmentsToCancel, out sellResponse);
        }

        /// <summary>
        /// Sells the air segment(s) that are collected in the terminal.
        /// </summary>
        /// <param name="terminal">TEControl contain the user defined terminal control</param>
        /// <param name="segments">The list of segments to be sold</param>
        /// <param name="numberOfSeats">Number of seats</param>
        /// <param name="sellResponse">Response after selling segments</param>
        /// <param name="isAlternateClassResponse"> bool value will be true if alternate availability response is obtained</param>
        /// <param name="responseTupleList">List of tuple containing the alternate availability response </param>
        /// <returns>True if the sell was successful. Otherwise, false.</returns>
        public override bool SellInvoke(
            TEControl terminal,
            Collection<AirSegment> segments,
            int numberOfSeats,
            out SellResponseViewModel sellResponse,
            out bool isAlternateClassResponse,
            out List<Tuple<string, string, string, string, string>> responseTupleList)
        {
            // Goes through this class's overload with an empty cancel list, so its risk check and
            // low-cost routing apply here too.
            return SellInvoke(terminal, segments, numberOfSeats, new Collection<int>(), out sellResponse, out isAlternateClassResponse, out responseTupleList);
        }

        /// <summary>
        /// Sells the air segment(s) that are collected in the terminal.
        /// </summary>
        /// <param name="terminal">TEControl contain the user defined terminal control</param>
        /// <param name="segments">The list of segments to be sold</param>
        /// <param name="numberOfSeats">Number of seats</param>
        /// <param name="segmentsToCancel">segments to cancel</param>
        /// <param name="sellResponse">Response after selling segments</param>
        /// <param name="isAlternateClassResponse"> bool value will be true if alternate availability response is obtained</param>
        /// <param name="responseTupleList">List of tuple containing the alternate availability response </param>
        /// <returns>True if the sell was successful. Otherwise, false.</returns>
        public override bool SellInvoke(
            TEControl terminal,
            Collection<AirSegment> segments,
            int numberOfSeats,
            Collection<int> segmentsToCancel,
            out SellResponseViewModel sellResponse,
            out bool isAlternateClassResponse,
            out List<Tuple<string, string, string, string, string>> responseTupleList)
        {
            // Risk alerts are sent before selling and regardless of whether the sell then
            // succeeds. An availability screen in the terminal takes precedence; otherwise the
            // selected shopping option is checked.
            if (terminal != null && IsAvailabilityScreen(terminal))
            {
                CheckAvailabilityRisks(terminal, segments);
            }
            else if (terminal != null)
            {
                CheckFocalpointShoppingRisks(terminal);
            }

            var sellSucceeded = false;
            isAlternateClassResponse = false;
            responseTupleList = null;
            sellResponse = null;

            // The low-cost path and the base sell are both skipped without a terminal, so the out
            // values stay as set above and false is returned.
            if (terminal != null)
            {
                if (IsSBLowcostSegment(segments))
                {
                    sellSucceeded = SellSBLowcostSegments_Traveldata((CommunicationFactory)terminal.Connection.CommunicationFactory, segments, numberOfSeats, out sellResponse);
                    // Runs after every low-cost attempt, success or not, in addition to the
                    // refresh requested inside the sell with the booking file.
                    RefreshCurrentPNR();
                }
                else
                {
                    sellSucceeded = base.SellInvoke(terminal, segments, numberOfSeats, segmentsToCancel, out sellResponse, out isAlternateClassResponse, out responseTupleList);
                }
            }

            return sellSucceeded;
        }

        /// <summary>
        /// Sells the air segment(s) that are collected in the terminal.
        /// </summary>
        /// <param name="terminal">TEControl contain the user defined terminal control</param>
        /// <param name="segments">The list of segments to be sold</param>
        /// <param name="numberOfSeats">Number of seats</param>
        /// <param name="segmentsToCancel">segments to cancel</param>
        /// <param name="sellResponse">Response after selling segments</param>
        /// <param name="isAlternateClassResponse"> bool value will be true if alternate availability response is obtained</param>
        /// <param name="responseTupleList">List of tuple containing the alternate availability response </param>
        /// <param name="isSellFromShop"> shop booking.</param>
        /// <param name="airfareSearchCriteria"> for updating the search criteria.</param>
        /// <param name="channelID"> channel Id.</param>
        /// <param name="nsccID">Tenant ID.</param>
        /// <returns>True if the sell was successful. Otherwise, false.</returns>
        public override bool SellInvoke(
            TEControl terminal,
            Collection<AirSegment> segments,
            int numberOfSeats,
            Collection<int> segmentsToCancel,
            out SellResponseViewModel sellResponse,
            out bool isAlternateClassResponse,
            out List<Tuple<string, string, string, string, string>> responseTupleList,
            bool isSellFromShop,
            AirfareSearchCriteria airfareSearchCriteria,
            string channelID,
            string nsccID)
        {
            if (terminal != null && IsAvailabilityScreen(terminal))
            {
                CheckAvailabilityRisks(terminal, segments);
            }
            else if (terminal != null)
            {
                CheckFocalpointShoppingRisks(terminal);
            }

            var sellSucceeded = false;
            isAlternateClassResponse = false;
            responseTupleList = null;
            sellResponse = null;

            if (terminal != null)
            {
                if (IsSBLowcostSegment(segments))
                {
                    sellSucceeded = SellSBLowcostSegments_Traveldata((CommunicationFactory)terminal.Connection.CommunicationFactory, segments, numberOfSeats, out sellResponse);
                    RefreshCurrentPNR();
                }
                else
                {
                    sellSucceeded = base.SellInvoke(terminal, segments, numberOfSeats, segmentsToCancel, out sellResponse, out isAlternateClassResponse, out responseTupleList, isSellFromShop, airfareSearchCriteria, channelID, nsccID);
                }
            }

            return sellSucceeded;
        }

        /// <summary>
        /// Decides whether the segments go through the non-host low-cost path instead of the base
        /// sell. Only segments whose FactoryProviderCode starts with "SBLCC" count, and the prefix
        /// match is case-sensitive. The answer comes from the first such segment that has a carrier
        /// entry or a "*" entry. For example, with entries {XY: disabled, *: enabled}, a first
        /// SBLCC segment on XY returns false even if a later SBLCC segment's carrier is enabled.
        /// With no entries at all, any SBLCC segment returns true. An empty collection returns
        /// false.
        /// </summary>
        private bool IsSBLowcostSegment(Collection<AirSegment> segments)
        {
            bool isSBLowcostSegment = false;

            for (int i = 0; i < segments.Count && !isSBLowcostSegment; i++)
            {
                if (segments[i].FactoryProviderCode != null && segments[i].FactoryProviderCode.StartsWith("SBLCC"))
                {
                    if (!GallaDorConfiguration.Instance.ConfiguredCarriers.Any())
                    {
                        //No carriers are configured to be excluded, so we will let them sell always.
                        isSBLowcostSegment = true;
                        continue;
                    }

                    // Carrier codes match ignoring case. The "*" entry below is matched exactly
                    // and is only consulted when no entry names this carrier.
                    var carrierSettings = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(
                        c => c.IataCode.Equals(segments[i].Carrier.Code, StringComparison.InvariantCultureIgnoreCase));
                    if (carrierSettings != null)
                    {
                        return carrierSettings.Enabled;
                    }

                    //fall back to the "*" entry when the carrier is not configured
                    carrierSettings = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(
                        c => c.IataCode.Equals("*"));
                    if (carrierSettings != null)
                    {
                        return carrierSettings.Enabled;
                    }

                    // With entries present but none for this carrier and no "*", the segment is
                    // not routed here and the loop moves on to the next segment.
                    isSBLowcostSegment = false;
                }
            }

            return isSBLowcostSegment;
        }

        private bool SellSBLowcostSegments_Traveldata(CommunicationFactory factory, Collection<AirSegment> segments, int numberOfSeats, out SellResponseViewModel sellResponse)
        {
            return SellSBLowcostSegments_Traveldata(factory, segments, numberOfSeats, null, new Collection<int>(), out sellResponse);
        }

        /// <summary>
        /// Returns false with a null sellResponse unless a non-host air activation token exists or
        /// the data switch is PNR. In that case nothing is booked and no PNR refresh is requested.
        /// </summary>
        private bool SellSBLowcostSegments_Traveldata(CommunicationFactory factory, Collection<AirSegment> segments, int numberOfSeats, int? insertAfterSegment, Collection<int> segmentsToCancel, out SellResponseViewModel sellResponse)
        {
            bool sellSucceeded = false;
            sellResponse = null;

            if (TenantHelper.Instance.RetrieveNonHostContentAirActivationToken() != null || DataAccessHelper.Instance.CurrentSwitch == DALSwitch.PNR)
            {
                // The request code depends on the current terminal's host rather than on the
                // factory passed in: "GK" for Worldspan and "AK" otherwise. Every segment is
                // marked Confirmed before the first booking attempt.
                var gds = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds;

                foreach (var segment in segments)
                {
                    segment.RequestStatus = AirSegmentRequestStatus.OK;
                    segment.RequestCode = gds == Gds.Worldspan ? "GK" : "AK";
                }

                // A direct cast, so a factory of any other type throws InvalidCastException here
                // instead of returning false.
                var travelDataFactory = (ElsavanFactory)factory;
                var response = travelDataFactory.BookAirSegments(segments, numberOfSeats);

                sellSucceeded = response.AirSegmentSellSucceeded;

                // The open-status retry is only offered after a failed sell, and only when at
                // least one segment's host reply carries the shuttle wording. Any other failure is
                // returned as is.
                if (!sellSucceeded && ShuttleSegmentsExist(segments))
                {
                    // Passed by ref so that a retry replaces both the response and the success
                    // flag. The response view model and the PNR refresh below then reflect the
                    // retry, not the first attempt.
                    OfferOpenStatusForShuttleFlights(ref segments, ref response, ref sellSucceeded, numberOfSeats, travelDataFactory);
                }

                // Built after any retry so it pairs the segments with the final booking response.
                sellResponse = new SellResponseViewModel(segments, response);

                RefreshPNR(response);
            }

            return sellSucceeded;
        }

        private void RefreshCurrentPNR()
        {
            PnrHelper.Instance.RefreshCurrentBookingFile();
        }

        /// <summary>
        /// Failures while refreshing are swallowed so that the sell result already obtained is
        /// still returned to the caller.
        /// </summary>
        private void RefreshPNR(BookingFileResponse bookingFileResponse)
        {
            try
            {
                var parameters = new Dictionary<string, object>();
                parameters.Add("BOOKINGFILE", bookingFileResponse.BookingFile);

                CoreHelper.Instance.InvokePluginCommand("REFRESHPNR", parameters, null);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private bool ShuttleSegmentsExist(Collection<AirSegment> segments)
        {
            var shuttleSegmentsExist = false;
            foreach (var airSeg in segments)
            {
                if (IsShuttleSegment(airSeg))
                {
                    shuttleSegmentsExist = true;
                    break;
                }
            }
            return shuttleSegmentsExist;
        }

        /// <summary>
        /// Asks the agent before rebooking; the default button is No, so dismissing the box leaves
        /// the failed result untouched. On Yes, only shuttle segments switch to Open and the
        /// others keep the status set before the first attempt. The whole collection is then booked
        /// again with the same seat count.
        /// </summary>
        private void OfferOpenStatusForShuttleFlights(
            ref Collection<AirSegment> segments,
            ref BookingFileResponse bookingFileResponse,
            ref bool sellSuccess,
            int numberOfSeats,
            SessionedCommunicationFactory hostFactory)
        {
            string message = Properties.Resources.SHUTTLE_FLIGHT_MESSAGE_1 + System.Environment.NewLine + Properties.Resources.SHUTTLE_FLIGHT_MESSAGE_2;
            if (UIHelper.Instance.ShowMessageBox(message, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.Yes)
            {
                foreach (var airSeg in segments)
                {
                    if (IsShuttleSegment(airSeg))
                    {
                        airSeg.RequestStatus = AirSegmentRequestStatus.Open;
                    }
                }

                bookingFileResponse = hostFactory.BookAirSegments(segments, numberOfSeats);
                sellSuccess = bookingFileResponse.AirSegmentSellSucceeded;
            }
        }

        /// <summary>
        /// A segment counts as a shuttle only when a single line of its sell reply contains both
        /// phrases; IndexOf with a string argument is case-sensitive. Returns false when no reply
        /// has been recorded yet.
        /// </summary>
        private bool IsShuttleSegment(AirSegment airSeg)
        {
            bool isShuttle = false;
            if (airSeg.SellResponse == null) { return false; }

            foreach (var responseLine in airSeg.SellResponse)
            {
                if (responseLine.IndexOf("SHUTTLE FLIGHT") > -1 && responseLine.IndexOf("RESERVATION NOT PERMITTED") > -1)
                {
                    isShuttle = true;
                    break;
                }
            }

            return isShuttle;
        }

        /// <summary>
        /// Looks only for an availability screen view among the terminal document's runs and
        /// paragraphs; any other content counts as the shopping case.
        /// </summary>
        private bool IsAvailabilityScreen(TEControl terminal)
        {
            var terminalDocument = terminal.TerminalRTB.Document;
            var availabilityScreenViewFound =
               UIHelper.Instance
                  .GetRunsAndParagraphs(terminalDocument)
                  .OfType<AvailabilityScreenView>().FirstOrDefault();

            return availabilityScreenViewFound != null;
        }

        private void CheckAvailabilityRisks(TEControl terminal, IEnumerable<AirSegment> segments)
        {
            PolicyMessageModel[] riskMessages = null;
            var relatedLines = GetRelatedAvailabilityLines(terminal, segments);

            if (relatedLines.Any())
            {
                riskMessages = this.HandleAvailabilityRiskMessage(relatedLines);
            }

            this.SendRiskMessages(riskMessages);
        }

        /// <summary>
        /// Returns an empty list when no availability screen is shown or it has no custom lines.
        /// Lines are matched to segments by comparing their string forms, so two segments with
        /// equal text both match the same line. Every line is cast to SpanAirSegmentViewModel, so a
        /// line of another type throws InvalidCastException.
        /// </summary>
        private List<AvailabilityLineViewModel> GetRelatedAvailabilityLines(TEControl terminal, IEnumerable<AirSegment> segments)
        {
            var relatedLine = new List<AvailabilityLineViewModel>();

            var terminalDocument = terminal.TerminalRTB.Document;
            var availabilityScreenView =
               UIHelper.Instance
                  .GetRunsAndParagraphs(terminalDocument)
                  .OfType<AvailabilityScreenView>().FirstOrDefault();

            if (availabilityScreenView == null)
            {
                return relatedLine;
            }

            var customAvailabilityLines = ((AvailabilityScreenViewModel)availabilityScreenView.DataContext)
                .AvailLines.OfType<AvailabilityLineViewModel>().ToList();
            if (!customAvailabilityLines.Any())
            {
                return relatedLine;
            }

            var selectedSegments = segments.Select(s => s.ToString());
            relatedLine = customAvailabilityLines.Where(a => selectedSegments.Contains(((SpanAirSegmentViewModel)a).Segment.ToString())).ToList();

            return relatedLine;
        }

        /// <summary>
        /// Collects the risks of all matched lines into one list of agent alerts. Returns null
        /// rather than an empty array when none are flagged, and duplicates are removed with
        /// PolicyMessageComparer. Each alert carries the agency name as its category and an empty
        /// full message.
        /// </summary>
        private PolicyMessageModel[] HandleAvailabilityRiskMessage(List<AvailabilityLineViewModel> relatedLines)
        {
            List<HighlightingWarningRuleModel> currentRisksRelated = new List<HighlightingWarningRuleModel>();
            relatedLines.ForEach(r =>
            {
                currentRisksRelated.AddRange(r.CurrentRisksRelated);
            });

            if (!currentRisksRelated.Any())
            {
                return null;
            }

            PolicyMessageModel[] policyMessageModels =
                currentRisksRelated.Select(r => new PolicyMessageModel()
                {
                    MessageType = MessageTypeEnum.AgentAlert,
                    ContentType = MessageContentTypeEnum.Text,
                    FullMessage = string.Empty,
                    SummaryMessage = r.Message,
                    Category = Settings.Default.AgencyName
                }).Distinct(new PolicyMessageComparer()).ToArray();

            return policyMessageModels;
        }

        private void CheckFocalpointShoppingRisks(TEControl terminal)
        {
            PolicyMessageModel[] riskMessages = null;
            var relatedOption = GetRelatedFocalpointShoppingOption(terminal);

            if (relatedOption is not null)
            {
                riskMessages = this.HandleFocalpointShoppingRiskMessage(relatedOption);
            }

            this.SendRiskMessages(riskMessages);
        }

        /// <summary>
        /// Returns null when no shopping screen is shown, when it has no options or when no option
        /// is marked selected. The first selected option wins.
        /// </summary>
        private IShoppingOptionViewModel GetRelatedFocalpointShoppingOption(TEControl terminal)
        {
            IShoppingOptionViewModel relatedOption = null;

            var terminalDocument = terminal.TerminalRTB.Document;
            var shoppingScreenView =
               UIHelper.Instance
                  .GetRunsAndParagraphs(terminalDocument)
                  .OfType<ShoppingScreenView>().FirstOrDefault();

            if (shoppingScreenView is not null)
            {
                var shoppingScreenViewModel = (ShoppingScreenViewModel)shoppingScreenView.DataContext;
                if (shoppingScreenViewModel.GetShoppingOption.Any())
                {
                    relatedOption = shoppingScreenViewModel.GetShoppingOption.OfType<IShoppingOptionViewModel>().FirstOrDefault(s => s.ShoppingOption.IsShoppingOptionSelected == true);
                }
            }

            return relatedOption;
        }
        /// <summary>
        /// The selected option is always deselected here, even when it carries no risks, so a later
        /// check finds no selected option. The risk lists under every key are flattened into one
        /// set of deduplicated alerts, and the method returns null when the option has no risks.
        /// </summary>
        private PolicyMessageModel[] HandleFocalpointShoppingRiskMessage(IShoppingOptionViewModel relatedOption)
        {
            PolicyMessageModel[] policyMessageModels = null;

            //To disable the sell option after the risks are detected
            relatedOption.ShoppingOption.IsShoppingOptionSelected = false;

            if (relatedOption.ShoppingOption.Risks.Any())
            {
                policyMessageModels = relatedOption.ShoppingOption.Risks.Keys.SelectMany(k => relatedOption.ShoppingOption.Risks[k], (k, r) =>
                        new PolicyMessageModel()
                        {
                            MessageType = MessageTypeEnum.AgentAlert,
                            ContentType = MessageContentTypeEnum.Text,
                            FullMessage = string.Empty,
                            SummaryMessage = r.Message,
                            Category = Settings.Default.AgencyName
                        }).Distinct(new PolicyMessageComparer()).ToArray();
            }

            return policyMessageModels;
        }

        /// <summary>
        /// Tolerates null or empty input, and sends nothing while the SendRiskMessages setting is
        /// off.
        /// </summary>
        private void SendRiskMessages(PolicyMessageModel[] riskMessages)
        {
            if (Settings.Default.SendRiskMessages && riskMessages != null && riskMessages.Any())
            {
                MessagesHelper.SendPolicyMessages(new List<PolicyMessageModel>(riskMessages), false);
            }
        }
    }
}
