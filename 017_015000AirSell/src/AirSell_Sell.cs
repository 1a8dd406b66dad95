/*
 * Takes air-availability sell entries before they reach the host and books them itself. The
 * pre-send handler checks the entry against a pattern and the availability screen, then strips an
 * optional insert-after or cancel prefix. It splits a "+" entry into an outbound and a connection
 * command for the container's first two terminals. ProcessAirSellEntry parses seats, booking
 * classes and line numbers, then fetches the matching segments from another plugin and checks that
 * they form one connection chain. It sets status and classes and sells through the low-cost plugin
 * or the host factory, where a failed shuttle sell can be retried with open status. DisplayResults
 * then sends the replies either to the PNR viewer or to the terminals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.DesktopHelper;

namespace _0150._00.AirSell
{
    public partial class AirSell : HostPlugin
    {
        #region -Implicit Sell Handler-
        /// <summary>
        /// Occurs before screen entry is sent to Elsavan - this handles the entries for booking air availability
        /// </summary>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Upper-casing first means both patterns and the later "x" and "/" checks see only one
            // case.
            string command = e.TerminalEntry.ToUpper();

            // Group 1 is the optional prefix, group 3 its X or "/" marker, group 4 its digits,
            // dots, dashes or pluses, and group 6 the sell command. Example: "X2+01Y1" backtracks
            // until group 4 is "2", group 5 "+" and group 6 "01Y1"; "/3/01Y1" gives marker "/" and
            // group 4 "3".
            string patternMain = @"^(((x|/)([0-9\.\-\+]{1,}))(\+|/)){0,1}((0|N)[0-9]{1}[a-z]{1}.*)";
            Match matchMain = Regex.Match(command, patternMain, RegexOptions.IgnoreCase);

            //if not air availability entry, exit routine
            if (!matchMain.Success)
                return;

            //if display is not recognised as air availability, exit routine
            if (!IsSmartpointAirAvailabilityScreenActive(e.TEControl))
                return;

            int? insertSegmentsAfter = null;
            Collection<int> cancelSegments = new Collection<int>();
            // With a prefix present its numbers are parsed first, and the rest of the handler then
            // works on group 6 only.
            if (matchMain.Groups[1].Success)
            {
                try
                {
                    GetPrecedingSegmentNumbers(matchMain, out insertSegmentsAfter, out cancelSegments);
                }
                catch (Exception ex)
                {
                    // An unreadable prefix consumes the whole entry: the message is shown, nothing
                    // is sent or sold, and the status text and spinner of the current terminal's
                    // window are reset.
                    ShowTerminalMessage(ex.Message, e.TEControl);
                    e.TerminalEntry = "";
                    e.Handled = true;
                    Fenvato.Smartpoint.App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());
                    Fenvato.Smartpoint.App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();

                    return;
                }

                command = matchMain.Groups[6].ToString();
            }

            TEControl currentTerminal = e.TEControl;
            TEControl outboundTerminal = null;
            TEControl inboundTerminal = null;
            string connectionCommand = string.Empty;

            //if 2 or more actions are requested e.g. 01Y10+RR
            if (command.IndexOf("+") > -1)
            {
                // Only the first two non-empty pieces are used and any further piece is ignored. A
                // single piece, as from "01Y1+", leaves no connection command, so outbound stays
                // the current terminal.
                string[] sellArray = command.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                if (sellArray.Length > 1)
                {
                    command = sellArray[0];
                    connectionCommand = sellArray[1];
                    // With a connection command the two sells run on the container's first and
                    // second child terminals, which need not be the terminal the entry was typed
                    // in.
                    outboundTerminal = currentTerminal.ParentSmartpointContainer.SmartpointChildControls[0];
                    inboundTerminal = currentTerminal.ParentSmartpointContainer.SmartpointChildControls[1];
                }
            }

            if (outboundTerminal == null)
                outboundTerminal = currentTerminal;

            //initialise variables to contain sell response information        
            bool outboundSuccess = false;
            bool connectionSuccess = false;
            SmartParagraph outboundResponse = null;
            SmartParagraph connectionResponse = null;
            int totalSegmentsSold = 0;

            // ProcessAirSellEntry returns false only when the command does not fit its sell
            // pattern, and the typed entry then goes on to the host. Any true result consumes the
            // entry, even one that follows an error message.
            if (ProcessAirSellEntry(command, insertSegmentsAfter, cancelSegments, outboundTerminal, out outboundSuccess, out totalSegmentsSold, out outboundResponse))
            {
                e.TerminalEntry = "";
                e.Handled = true;
            }

            if (!string.IsNullOrEmpty(connectionCommand))
            {
                // Example: insert after segment 2 with three segments fetched for the outbound
                // sell places the connection segments after segment 5.
                if (insertSegmentsAfter != null)
                {
                    insertSegmentsAfter = insertSegmentsAfter + totalSegmentsSold;
                }
                // Once the first booking has gone to the host it has cancelled the listed
                // segments, so the second booking call then gets an empty cancel list.
                if (ProcessAirSellEntry(connectionCommand, insertSegmentsAfter, outboundResponse is SellResponse ? new Collection<int>() : cancelSegments, inboundTerminal, out connectionSuccess, out totalSegmentsSold, out connectionResponse))
                {
                    e.TerminalEntry = "";
                    e.Handled = true;
                }
            }

            // Runs on every path past the checks above, even when neither command was recognised;
            // absent connection values stay false and null.
            DisplayResults(outboundSuccess, outboundResponse, outboundTerminal,
                           connectionSuccess, connectionResponse, inboundTerminal);

            AirScreenShowButtonBar(e.TEControl);
        }

        /// <summary>
        /// Asks another plugin to show the button bar; the result is ignored and any exception is
        /// swallowed so entry handling is not disturbed.
        /// </summary>
        private void AirScreenShowButtonBar(TEControl teControl)
        {
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Terminal", teControl);
                Dictionary<string, object> returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("AirScreenShowButtonBar", parameters, null);
            }
            catch (Exception) { return; }

        }

        /// <summary>
        /// Process air sell request
        /// </summary>
        private bool ProcessAirSellEntry(string command, int? insertAfterSegment, Collection<int> segmentsToCancel, TEControl terminal, out bool sellSuccess,
                                                out int totalSegmentsSold, out SmartParagraph sellResponse)
        {
            // Preset so each early return reports no success, zero segments and no reply.
            sellSuccess = false;
            sellResponse = null;
            totalSegmentsSold = 0;
            Fenvato.Smartpoint.App.UIHelper.EnsureTEControlIsVisible(terminal);
            // Example: "N2Y3M4LL" gives group 2 "2" seats, group 3 "Y", group 4 "3", the pair M
            // and 4 in groups 6 and 7, and group 15 "LL".
            Match match = GetCommandMatch(command);
            if (!match.Success)
            {
                return false;
            }

            // Group 2 is one digit, so the seat count is 0 to 9 and the conversion cannot fail.
            int numberOfSeats = Convert.ToInt32(match.Groups[2].ToString());
            Collection<int> segmentNumbers = GetSegmentNumbersToSell(match);

            bool isAutoConnectingSegmentSell = IsAutoConnectingSegmentSell(match);

            // GetSegmentNumbersToSell always returns at least the first line number, so this
            // rejects a * sell carrying two to four line numbers. It returns true so the entry is
            // consumed.
            if (isAutoConnectingSegmentSell && segmentNumbers.Count != 1)
            {
                ShowTerminalMessage("ONLY FIRST SEGMENT CAN BE SPECIFIED WITH * SELL", terminal);
                return true;
            }

            bool errorDisplayed = false;
            Collection<AirSegment> segments = GetSegmentsToSell(terminal, segmentNumbers, isAutoConnectingSegmentSell, out errorDisplayed);

            // Counted before the error check, so the caller's insert shift uses the fetched count
            // even when nothing is sold.
            totalSegmentsSold = segments.Count;
            if (errorDisplayed)
            {
                return true;
            }

            string requestCode = match.Groups[15].Success ? match.Groups[15].ToString() : String.Empty;
            // Set before the chain check and booking classes; an unknown two-letter code still
            // fits the pattern and sells as normal.
            SetRequestStatus(ref segments, requestCode);

            bool incompleteRequestEntered = CheckForIncompleteRequest(segments);

            if (incompleteRequestEntered)
            {
                ShowTerminalMessage("SELL OF COMPLETE TRAVEL OPTIONS REQUIRED", terminal);
                return true;
            }

            SetBookingClasses(match, segments, isAutoConnectingSegmentSell);

            // A single low-cost carrier sends every segment to the low-cost plugin without the
            // insert position or cancel list. The booking file is then refreshed again after the
            // refresh inside SellLccSegments.
            if (IsLccSegment(segments))
            {
                sellSuccess = SellLccSegments(terminal.Connection.CommunicationFactory, segments, numberOfSeats, out sellResponse);
                RefreshCurrentPNR();
            }
            else
            {
                try
                {
                    // A non-desktop exception is shown in a dialog and the entry still counts as
                    // handled, with sellSuccess false.
                    sellSuccess = SellSegments(terminal.Connection.CommunicationFactory, segments, numberOfSeats, insertAfterSegment, segmentsToCancel, out sellResponse);
                }
                catch (DesktopUserNotSignedOnException)
                {
                    Trace.Write("User not signed-on in [" + ToString() + "] in ProcessAirSellEntry method");
                    throw;
                }
                catch (DesktopGeneralException)
                {
                    Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing ProcessAirSellEntry method");
                    throw;
                }
                catch (DesktopKeyboardLockedException)
                {
                    Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing ProcessAirSellEntry method");
                    throw;
                }
                catch (DesktopInvalidXmlOrVersionException)
                {
                    Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ProcessAirSellEntry method");
                    throw;
                }
                catch (DesktopResponseNullException)
                {
                    Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ProcessAirSellEntry method");
                    throw;
                }                
                catch (Exception ex)
                {
                    Fenvato.Smartpoint.App.UIHelper.ShowMessageDialog(ex.Message);
                }
            }

            // True means the entry was consumed, not that the sell succeeded.
            return true;
        }
        #endregion
        #region -Sell-

        /// <summary>
        /// AK and GK map to PassiveOK and LL to Waitlist. Any other code, or none, leaves every
        /// segment NormalSell, which overwrites any status the segment had before.
        /// </summary>
        private void SetRequestStatus(ref Collection<AirSegment> segments, String requestCode)
        {
            AirSegmentRequestStatus status = AirSegmentRequestStatus.NormalSell;

            if (!String.IsNullOrEmpty(requestCode))
            {
                if (requestCode.Equals("AK", StringComparison.OrdinalIgnoreCase) ||
                   requestCode.Equals("GK", StringComparison.OrdinalIgnoreCase))
                {
                    status = AirSegmentRequestStatus.PassiveOK;
                }
                else if (requestCode.Equals("LL", StringComparison.OrdinalIgnoreCase))
                {
                    status = AirSegmentRequestStatus.Waitlist;
                }
            }

            foreach (AirSegment segment in segments)
            {
                segment.RequestStatus = status;
            }
        }

        /// <summary>
        /// Stops at the first low-cost segment, making two plugin calls per segment until then; an
        /// empty collection returns false.
        /// </summary>
        private bool IsLccSegment(Collection<AirSegment> segments)
        {
            bool isLow = false;
            for (int i = 0; i < segments.Count && !isLow; i++)
            {
                string sellCarrier = segments[i].Carrier.Code;
                isLow = (IsLowCostUapiCarrier(sellCarrier) || IsLowCostInterceptorCarrier(sellCarrier));
            }

            return isLow;


        }

        private bool IsLowCostUapiCarrier(string carrierCode)
        {
            // False unless the plugin returns IsLowCost as true; a missing key, a non-bool value
            // or any exception also gives false.
            bool isLow = false;
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Carrier", carrierCode);

                Dictionary<string, object> returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("IsLowCostUapiCarrier", parameters, null);
                if (returnParameters.ContainsKey("IsLowCost"))
                {
                    if ((bool)returnParameters["IsLowCost"] == true)
                    {
                        isLow = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return isLow;
        }

        private bool IsLowCostInterceptorCarrier(string carrierCode)
        {
            // Same contract as IsLowCostUapiCarrier, but it asks the interceptor lookup.
            bool isLow = false;
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Carrier", carrierCode);

                Dictionary<string, object> returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("IsLowCostInterceptorCarrier", parameters, null);
                if (returnParameters.ContainsKey("IsLowCost"))
                {
                    if ((bool)returnParameters["IsLowCost"] == true)
                    {
                        isLow = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return isLow;
        }

        private Match GetCommandMatch(string command)
        {
            //Check for (0 or N) followed by a number, a booking class and a line number
            //A booking class and a line number can follow up to 3 more times
            //An optional * (auto connecting sell) and an optional 2 character request code may follow
            string stringToMatch = @"^(0|N)([0-9]{1})([a-z]{1})([0-9]{1,3})(([a-z]{1})([0-9]{1,3})){0,1}(([a-z]{1})([0-9]{1,3})){0,1}(([a-z]{1})([0-9]{1,3})){0,1}(\*){0,1}([a-z]{2}){0,1}$";

            // The $ anchor needs the whole command to fit, so a fifth class and line pair makes
            // the match fail and the entry pass through. Later code reads group 2 as seats, 3 and
            // 4 as the first class and line, 6-7, 9-10 and 12-13 as the optional pairs, 14 as the
            // star and 15 as the request code.
            Regex regex = new Regex(stringToMatch, RegexOptions.IgnoreCase);
            Match match = regex.Match(command);

            return match;
        }

        private Collection<int> GetSegmentNumbersToSell(Match match)
        {
            // Line numbers keep entry order and duplicates stay, so "01Y1Y1" yields 1, 1. Each is
            // at most three digits, so the conversions cannot fail.
            Collection<int> segmentNumbers = new Collection<int>();

            // always in availability screen so send outbound line number (first segment to be sold)
            int firstSegmentToSellLineNumber = Convert.ToInt32(match.Groups[4].ToString());

            segmentNumbers.Add(firstSegmentToSellLineNumber);
            if (match.Groups[5].Captures.Count > 0)
            {
                segmentNumbers.Add(Convert.ToInt32(match.Groups[7].ToString()));
            }

            if (match.Groups[8].Captures.Count > 0)
            {
                segmentNumbers.Add(Convert.ToInt32(match.Groups[10].ToString()));
            }

            if (match.Groups[11].Captures.Count > 0)
            {
                segmentNumbers.Add(Convert.ToInt32(match.Groups[13].ToString()));
            }

            return segmentNumbers;
        }

        private bool IsAutoConnectingSegmentSell(Match match)
        {
            return match.Groups[14].Captures.Count > 0;
        }

        private void ShowTerminalMessage(string message, TEControl terminal)
        {
            Fenvato.Smartpoint.App.UIHelper.ClearContent(terminal);
            Fenvato.Smartpoint.App.UIHelper.ShowMessageInTerminal(message, terminal, true);
        }

        private Collection<AirSegment> GetSegmentsToSell(TEControl terminal, Collection<int> segmentNumbers, bool getConnectingSegments, out bool errorDisplayed)
        {
            errorDisplayed = false;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Terminal", terminal);
            // A normal sell passes every line number; a * sell passes only the first and asks for
            // the connected segments.
            if (!getConnectingSegments)
            {
                parameters.Add("SegmentNumbers", segmentNumbers);
            }
            else
            {
                parameters.Add("FirstSegmentNumber", segmentNumbers[0]);
            }

            Dictionary<string, object> returnParameters = new Dictionary<string, object>();
            Collection<AirSegment> segmentsToSell = new Collection<AirSegment>();

            try
            {
                if (!getConnectingSegments)
                {
                    returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("GetAirAvailabilitySegments", parameters, this);
                }
                else
                {
                    returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("GetConnectedAirAvailabilitySegments", parameters, this);
                }

                // Both keys must be present with the expected types; otherwise the catch below
                // shows a dialog and the empty collection created above is returned.
                bool availabilityExists = (bool)returnParameters["AvailabilityExists"];
                segmentsToSell = (Collection<AirSegment>)returnParameters["Segments"];

                // Missing availability is reported first. Only with availability present is an
                // empty list or a null entry reported as an unknown segment number, and in both
                // cases the list is still returned.
                if (!availabilityExists)
                {
                    ShowTerminalMessage("AVAILABILITY DISPLAY NOT PRESENT", terminal);
                    errorDisplayed = true;
                }
                else if ((segmentsToSell.Count == 0) || (segmentsToSell.Contains(null)))
                {
                    ShowTerminalMessage("SEGMENT NUMBER NOT FOUND", terminal);
                    errorDisplayed = true;
                }
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.App.UIHelper.ShowMessageDialog(ex.Message);
                errorDisplayed = true;
            }

            return segmentsToSell;
        }

        private bool CheckForIncompleteRequest(Collection<AirSegment> segments)
        {
            bool incompleteRequest = false;
            AirSegment firstSegment = segments[0];
            if (firstSegment.ConnectingFromSegment != null)
            {
                incompleteRequest = true;
            }
            for (int i = 0; i < segments.Count; i++)
            {
                AirSegment currentSegment = segments[i];
                AirSegment nextSegment = segments.Count > (i + 1) ? segments[i + 1] : null;

                if (currentSegment.ConnectingToSegment != nextSegment)
                {
                    incompleteRequest = true;
                    break;
                }
            }

            return incompleteRequest;
        }

        private void SetBookingClasses(Match match, Collection<AirSegment> segments, bool isAutoConnectionSell)
        {
            // The class right after the seat count.
            string numberOfSegmentsToSellBookingClass = match.Groups[3].ToString();

            // With * every returned segment gets the first class. Otherwise classes go by
            // position, and a segment with no matching pair gets an empty string. Example:
            // "01Y1M2" sets Y on the first segment and M on the second, and a fifth segment or
            // later keeps its class.
            if (isAutoConnectionSell)
            {
                foreach (AirSegment segment in segments)
                {
                    segment.BookingClass = numberOfSegmentsToSellBookingClass;
                }
            }
            else
            {
                string connectingBCSegmentTwo = match.Groups[5].Captures.Count > 0 ? match.Groups[6].ToString() : String.Empty;
                string connectingBCSegmentThree = match.Groups[8].Captures.Count > 0 ? match.Groups[9].ToString() : String.Empty;
                string connectingBCSegmentFour = match.Groups[11].Captures.Count > 0 ? match.Groups[12].ToString() : String.Empty;

                if (segments.Count > 0)
                {
                    segments[0].BookingClass = numberOfSegmentsToSellBookingClass;
                }
                if (segments.Count > 1)
                {
                    segments[1].BookingClass = connectingBCSegmentTwo;
                }
                if (segments.Count > 2)
                {
                    segments[2].BookingClass = connectingBCSegmentThree;
                }
                if (segments.Count > 3)
                {
                    segments[3].BookingClass = connectingBCSegmentFour;
                }
            }
        }

#region Original Sell Code DO NOT DELETE


        private bool SellSegments(CommunicationFactory factory, Collection<AirSegment> segments, int numberOfSeats, int? insertAfterSegment, Collection<int> segmentsToCancel, out SmartParagraph sellResponse)
        {
            bool success = false;

            sellResponse = null;

            // The cast assumes the terminal's connection factory is a ElsavanFactory and throws
            // otherwise.
            ElsavanFactory elsavanFactory = (ElsavanFactory)factory;

            // The insert position and cancel list go with this first attempt only.
            BookingFileResponse bfResponse = elsavanFactory.BookAirSegments(segments, numberOfSeats, insertAfterSegment, segmentsToCancel);

            success = bfResponse.AirSegmentSellSucceeded;

            // On failure with shuttle segments the user may retry, and success and bfResponse then
            // reflect the retry.
            if (!success)
            {
                if (ShuttleSegmentsExist(segments))
                {
                   OfferOpenStatusForShuttleFlights(ref segments, ref bfResponse, ref success, numberOfSeats, insertAfterSegment, elsavanFactory);
                }
            }

            // Built from the final response whether or not the sell succeeded, and the booking
            // file is refreshed in both cases.
            sellResponse = new SellResponse(segments, bfResponse);

            RefreshPNR(bfResponse);

            return success;
        }

        /// <summary>
        /// The Yes/No dialog defaults to No and its caption is the main window's assembly name. On
        /// Yes only shuttle segments switch to Open while the others keep their status, and all are
        /// booked again with an empty cancel list. On No the ref values are left as they were.
        /// </summary>
        private void OfferOpenStatusForShuttleFlights(ref Collection<AirSegment> segments, ref BookingFileResponse bfResponse, ref bool sellSuccess, 
                                                            int numberOfSeats, int? insertAfterSegment, ElsavanFactory hostFactory)
        {
            string message = TranslationManager.Instance.Translate("SHUTTLE_FLIGHT_MESSAGE_1").ToString() + Environment.NewLine +
                             TranslationManager.Instance.Translate("SHUTTLE_FLIGHT_MESSAGE_2").ToString();
            string caption = System.Windows.Application.Current.MainWindow.GetType().Assembly.GetName().Name;
            System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(message, caption, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No);

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                foreach (AirSegment segment in segments)
                {
                    if (IsShuttleSegment(segment))
                    {
                        segment.RequestStatus = AirSegmentRequestStatus.Open;
                    }
                }

                bfResponse = hostFactory.BookAirSegments(segments, numberOfSeats, insertAfterSegment, new Collection<int>());
                sellSuccess = bfResponse.AirSegmentSellSucceeded;
            }
        }

        private bool ShuttleSegmentsExist(Collection<AirSegment> segments)
        {
            bool shuttleFlightExists = false;
            foreach (AirSegment seg in segments)
            {
                if (IsShuttleSegment(seg))
                {
                    shuttleFlightExists = true;
                    break;
                }
            }

            return shuttleFlightExists;
        }

        /// <summary>
        /// A segment counts as a shuttle only when a single line of its SellResponse holds both
        /// phrases, matched case-sensitively; no SellResponse means not a shuttle.
        /// </summary>
        private bool IsShuttleSegment(AirSegment airSeg)
        {
            bool isShuttle = false;
            if (airSeg.SellResponse == null)
            {
                return false;
            }
            foreach (string line in airSeg.SellResponse)
            {
                if (line.IndexOf("SHUTTLE FLIGHT") > -1 && line.IndexOf("RESERVATION NOT PERMITTED") > -1)
                {
                    isShuttle = true;
                    break;
                }
            }

            return isShuttle;
        }

        #endregion

        /// <summary>
        /// Sends the booking file from the host response to the refresh command. Any failure is
        /// swallowed, including a null bfResponse.
        /// </summary>
        private void RefreshPNR(BookingFileResponse bfResponse)
        {
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("BOOKINGFILE", bfResponse.BookingFile);
                Dictionary<string, object> returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("REFRESHPNR", parameters, null);
            }
            catch (Exception) { return; }
        }


        private void RefreshCurrentPNR()
        {
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // Sends an empty parameter set and ignores the result; failures are swallowed.
                Dictionary<string, object> returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", parameters, null);
            }
            catch (Exception) { return; }
        }

        #endregion
        #region -Handle response-

        private void DisplayResults(bool outboundSuccess, SmartParagraph outboundResponse, TEControl outboundTerminal,
                               bool inboundSuccess, SmartParagraph inboundResponse, TEControl inboundTerminal)
        {
            // With the viewer setting on, successful SellResponse replies are gathered per segment
            // for the viewer and any other non-null reply is written to its own terminal. With it
            // off, both replies go straight to the terminals.
            if (Fenvato.Smartpoint.Properties.Settings.Default.ShowAirSellResponsesInPnrViewer)
            {
                Dictionary<AirSegment, Span> segSellResponses = new Dictionary<AirSegment,Span>();

                if (outboundSuccess && outboundResponse is SellResponse)
                {
                    SellResponse outboundSellResponse = outboundResponse as SellResponse;
                    // Segment replies with no remark lines are dropped before the dictionary is
                    // taken.
                    outboundSellResponse.RemoveResponsesWithNoRemarkLines();
                    
                    segSellResponses = outboundSellResponse.SegmentResponses;
                }
                else if (outboundResponse != null)
                {
                    Fenvato.Smartpoint.App.UIHelper.SetTerminalContent(outboundTerminal, outboundResponse, true);
                }

                if (inboundSuccess && inboundResponse is SellResponse)
                {
                    SellResponse inboundSellResponse = inboundResponse as SellResponse;
                    inboundSellResponse.RemoveResponsesWithNoRemarkLines();
                    foreach (KeyValuePair<AirSegment, Span> segResponse in inboundSellResponse.SegmentResponses)
                    {
                        // For a segment present in both replies the outbound entry is kept.
                        if (!segSellResponses.ContainsKey(segResponse.Key))
                        {
                            segSellResponses.Add(segResponse.Key, segResponse.Value);
                        }
                    }
                }
                else if (inboundResponse != null)
                {
                    Fenvato.Smartpoint.App.UIHelper.SetTerminalContent(inboundTerminal, inboundResponse, true);
                }

                //Only add the availability entry to the PNR viewer if we received a sucessful sell response
                if (segSellResponses.Count > 0)
                {
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("SegmentSellResponses", segSellResponses);

                    try
                    {
                        Dictionary<string, object> returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("AddAirSegmentSellResponsesToPnrViewer", parameters, null);
                    }
                    catch (Exception ex)
                    {
                        // A viewer failure is shown as a translated heading, a blank line and the
                        // exception text.
                        string message = TranslationManager.Instance.Translate("SELL_RESPONSE_DISPLAY_ERROR").ToString() + Environment.NewLine + Environment.NewLine + ex.Message;
                        Fenvato.Smartpoint.App.UIHelper.ShowMessageDialog(message);
                    }
                }                   
                
                //Clear any text entered after the active SOM in Smartpoint, as it will be garbled (due to the sell command being removed from Elsavan)
                Fenvato.Smartpoint.App.UIHelper.ClearTextAfterActiveSOM(Fenvato.Smartpoint.App.UIHelper.CurrentTEControl);
            }
            else
            {
                // The outbound reply is always written, even when null; the inbound reply is
                // written only when both its terminal and reply exist.
                Fenvato.Smartpoint.App.UIHelper.SetTerminalContent(outboundTerminal, outboundResponse, true);
                if (inboundTerminal != null && inboundResponse != null)
                {
                    Fenvato.Smartpoint.App.UIHelper.SetTerminalContent(inboundTerminal, inboundResponse, true);
                }
            }
        }


        #endregion
        #region -Action(s) at Server-

        /// <summary>
        /// False on a missing key or any exception, so a failing lookup lets the entry go through
        /// to the host.
        /// </summary>
        private bool IsSmartpointAirAvailabilityScreenActive(TEControl terminal)
        {
            bool airScreenExists = false;
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Terminal", terminal);
                Dictionary<string, object> returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("CheckAirAvailabilityScreenExists", parameters, null);
                if (returnParameters.ContainsKey("ScreenExists"))
                {
                    airScreenExists = (bool)returnParameters["ScreenExists"];
                }
            }
            catch (Exception) { }

            return airScreenExists;
        }

        #endregion 
        #region -Helper method(s)-

        /// <summary>
        /// Reads groups 3 and 4 of the pre-send pattern. "/" needs group 4 to be one integer, so
        /// "/3" inserts after segment 3 while "/1.2" throws. "X" hands group 4 to the selection
        /// helper, and every piece it returns must parse as an integer. The pre-send handler shows
        /// the thrown message and consumes the entry.
        /// </summary>
        private void GetPrecedingSegmentNumbers(Match match, out int? insertAfterSegment, out Collection<int> cancelSegments)
        {
            insertAfterSegment = null;
            cancelSegments = new Collection<int>();

            if (match.Groups[3].ToString().Equals("/", StringComparison.OrdinalIgnoreCase))
            {
                int segNum = 0;
                if (!int.TryParse(match.Groups[4].ToString(), out segNum))
                {
                    throw new Exception("SEGMENT SELECTION IS INVALID");
                }
                insertAfterSegment = segNum;
            }
            else if (match.Groups[3].ToString().Equals("x", StringComparison.OrdinalIgnoreCase))
            {
                Collection<string> cancelSegs = StringHelper.ParseDotsAndDashesSelectionString(match.Groups[4].ToString());
                foreach (string cancelSeg in cancelSegs)
                {
                    int segToCancel = 0;
                    if (!int.TryParse(cancelSeg, out segToCancel))
                    {
                        throw new Exception("SEGMENT SELECTION IS INVALID");
                    }
                    cancelSegments.Add(segToCancel);
                }
            }
        }

        #endregion
    }
}
