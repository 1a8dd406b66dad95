/*
 * Fills WPF Span elements of a PNR display with the output of terminal command entries, one public
 * Load method per section. Most Load methods return early on a null span or booking file, build an
 * entry with FormatsHelper.TranslateFormat and pass it to ExecuteCommandEntry, which clears the
 * span and appends what GetSpn returns. GetSpn sends the entry through the communication factory
 * of UIHelper.Instance.CurrentTEControl and turns each output line into text followed by a
 * LineBreak. Some sections then put an edit link or ellipsis at the top of the output, parse
 * charge lines into view models, or build seat lines per segment. The class keeps no fields, so
 * every call depends only on its arguments and the current terminal control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Controls.Pnr.Helper;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using System.Windows;

namespace Fenvato.Smartpoint.Controls.Pnr.Sections
{
    /// <summary>
    /// Stateless builder of PNR section content; the parent view passes in the span to fill for
    /// each section.
    /// </summary>
    public class CommandSections
    {
        #region Public Methods

        public CommandSections()
        {
        }

        public void LoadAdditionalServicesData(BookingFile bookingFileProperty, Span spanAdditionalServiceInfoLine)
        {
            if (spanAdditionalServiceInfoLine == null || bookingFileProperty == null)
            {
                return;
            }

            // Each entry is passed to TranslateFormat together with Gds.Apollo and the current
            // terminal control, and the result is what gets sent.
            string additionalServicesCommandEntry =
                FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryAdditonalServices,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            // The span is cleared here because the pay-now branch adds to it directly instead of
            // going through ExecuteCommandEntry, which would clear it itself.
            spanAdditionalServiceInfoLine.Inlines.Clear();

            var dasResponse = CurrentPNRSectionHelper.GetDasResponse();

            //Code Fix to check whether the response has any Pending status. If Pending status exists, then only add hyperlinks.
            if (CurrentPNRSectionHelper.IsPendingStatusExists(dasResponse))
            {
                CurrentPNRSectionHelper.AddPayNowLinesToDasResponse(spanAdditionalServiceInfoLine, dasResponse);
            }
            else
            {
                ExecuteCommandEntry(spanAdditionalServiceInfoLine, additionalServicesCommandEntry);
            }
        }

        public void LoadAdditionalItinerary(BookingFile bookingFileProperty, Span spanAdditionalItineraryLine)
        {
            if (spanAdditionalItineraryLine == null || bookingFileProperty == null)
            {
                return;
            }

            string additionalItineraryCommandEntry =
                FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryAdditionalItinerary,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            ExecuteCommandEntry(spanAdditionalItineraryLine, additionalItineraryCommandEntry);
        }

        public void LoadCIRemarks(Span spanCustomerIdLine)
        {
            if (spanCustomerIdLine == null)
            {
                return;
            }

            string customerIdCommandEntry =
                FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryCustomerId,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            ExecuteCommandEntry(spanCustomerIdLine, customerIdCommandEntry);
        }

        public void LoadEmdList(BookingFile bookingFileProperty, Span spanListLine)
        {
            // The booking file is only null-checked; the EMD list itself comes from the plugin or
            // the terminal.
            if (spanListLine == null || bookingFileProperty == null) { return; }

            #region Get the EMD List button details through plugin

            spanListLine.Inlines.Clear();
            var parameters = new Dictionary<string, object>();
            var additionalServicesDetails = new Dictionary<string, object>();

            // A non-null result from the plugin command means the plugin supplies the EMD list
            // content, and the terminal entry below is then skipped entirely.
            additionalServicesDetails = CoreHelper.Instance.InvokePluginCommand(CompileTimeSettings.EmdListLink, parameters,
                                                                              null);

            if (additionalServicesDetails != null)
            {
                var hyperLinkInline = (Span)additionalServicesDetails[CompileTimeSettings.UiElementString];

                if (hyperLinkInline != null)
                {
                    // The count is read once before the loop, and each pass adds whatever is the
                    // first inline of the plugin span at that moment.
                    var inlines = hyperLinkInline.Inlines.Count;
                    for (var inline = 0; inline < inlines; inline++)
                    {
                        spanListLine.Inlines.Add(hyperLinkInline.Inlines.FirstInline);
                    }
                }
                // Returns even when the plugin result holds no span, leaving the cleared span
                // empty.
                return;
            }

            #endregion Get the EMD List button details through plugin

            var emdListCommandEntry =
                FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryEmdList,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            ExecuteCommandEntry(spanListLine, emdListCommandEntry);
        }

        public void LoadLeisureShopperParagraph(BookingFile bookingFileProperty, Span spanLeisureShopper)
        {
            if (spanLeisureShopper == null || bookingFileProperty == null)
            {
                return;
            }

            // Nothing clears the span first, so the heading and output are appended to whatever it
            // already holds.
            spanLeisureShopper.Inlines.Add(NonLocalizableResources.FIRSTLINE_LEISURESHOPPER);
            spanLeisureShopper.Inlines.Add(new LineBreak());

            // Only the first cruise segment is used; with no cruise segment the span shows just
            // the heading line.
            var cruise = bookingFileProperty.CruiseSegments.FirstOrDefault();
            if (cruise != null)
            {
                var comms = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                // The entry is the raw setting with the segment number appended, without going
                // through TranslateFormat; for segment 2 the text sent ends in "2".
                var outputLines =
                    comms.SendTerminalCommand(CompileTimeSettings.CommandEntryLeisureShopper + cruise.SegmentNumber);
                foreach (var outputLine in outputLines)
                {
                    spanLeisureShopper.Inlines.Add(outputLine);
                    spanLeisureShopper.Inlines.Add(new LineBreak());
                }
            }
        }

        public void LoadMiscellaneousCharges(BookingFile bookingFileProperty, Span spanMiscellaneousLine)
        {
            if (spanMiscellaneousLine == null || bookingFileProperty == null)
            {
                return;
            }
            var factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            // On the Elsavan web services factory all requests are set to go in one session before
            // the command is sent.
            if (factory is ElsavanWebServicesFactory)
            {
                ((ElsavanWebServicesFactory)factory).SendAllRequestsInASession = true;
            }

            string miscCommand = FormatsHelper.TranslateFormat(CompileTimeSettings.CommandEntryMiscellaneousCharges,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            var uiElements = factory.SendTerminalCommand(miscCommand);
            int i = 0;
            string keyText = String.Empty, valueText = String.Empty;
            // Walks the output by index instead of foreach because a line-wrap marker replaces the
            // whole list with the next page and restarts at index 0.
            while (uiElements.Count > i)
            {
                // A charge line contains "ATM" followed by at least four middle-dot separators,
                // matched without regard to case.
                if (Regex.IsMatch(uiElements[i], @"ATM[^·]*·[^·]*·[^·]*·[^·]*·[^·]*", RegexOptions.IgnoreCase))
                {
                    // The key keeps the text up to and including the first middle dot and the
                    // value is the rest; for "ATM1·A·B·C·D" the key is "ATM1·" and the value is
                    // "A·B·C·D".
                    keyText = uiElements[i].Substring(0, uiElements[i].IndexOf('·') + 1);
                    valueText = uiElements[i].Substring(uiElements[i].IndexOf('·') + 1);
                    PnrMiscellaneousVM miscVM = new PnrMiscellaneousVM(keyText, valueText);
                    // Each charge line becomes its own PnrMiscellaneous control bound to the view
                    // model, followed by a line break.
                    PnrMiscellaneous missLine = new PnrMiscellaneous { DataContext = miscVM };
                    spanMiscellaneousLine.Inlines.Add(missLine);
                    spanMiscellaneousLine.Inlines.Add(new LineBreak());
                    i++;

                }
                else if (uiElements[i] == CompileTimeSettings.LineWrap)
                {
                    // The MDR entry fetches the next page of output, which is then read from its
                    // first line; the line-wrap marker itself is never shown.
                    uiElements = factory.SendTerminalCommand(Smartpoint.Properties.CompileTimeSettings.CommandEntryMDR);
                    i = 0;
                }
                else if (uiElements[i] == CompileTimeSettings.SOM)
                {
                    //do nothing
                    i++;
                }
                else
                {
                    // Any other line is shown as plain text.
                    spanMiscellaneousLine.Inlines.Add(uiElements[i]);
                    spanMiscellaneousLine.Inlines.Add(new LineBreak());
                    i++;
                }
            }           
        }

        public void LoadPassengerInformation(BookingFile bookingFileProperty, Span spanPassengerInfoLine)
        {
            if (spanPassengerInfoLine == null || bookingFileProperty == null)
            {
                return;
            }
            // Cleared before the empty-command check, so an empty entry leaves the span empty.
            spanPassengerInfoLine.Inlines.Clear();
            // The passenger button's content string is what gets translated and sent as the
            // command entry.
            var command = FormatsHelper.TranslateFormat(NonLocalizableResources.BUTTON_CONTENT_PASSENGERINFO,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);
            if (string.IsNullOrEmpty(command)) return;

            var passengerInfoSpan = CurrentPNRSectionHelper.GetFormattedCommandResponse(command, false);

            if (passengerInfoSpan != null)
            {
                // When the response's first inline is a Run carrying the no-booking-file text, the
                // section shows the no-passenger text in its place.
                if ((passengerInfoSpan.Inlines.FirstInline is Run) &&
                    (passengerInfoSpan.Inlines.FirstInline as Run).Text.Equals(
                        Smartpoint.Properties.NonLocalizableResources.LINE_NOBOOKINGFILE))
                {
                    spanPassengerInfoLine.Inlines.Add(Smartpoint.Properties.NonLocalizableResources.LINE_NOPASSENGER);
                }
                else
                {
                    spanPassengerInfoLine.Inlines.Add(passengerInfoSpan);
                }
            }
            else
            {
                // A null response leaves the span empty.
                spanPassengerInfoLine.Inlines.Clear();
            }
        }

        public void LoadReceivedField(BookingFile bookingFileProperty, Span spanReceivedFieldLine)
        {
            if (spanReceivedFieldLine == null || bookingFileProperty == null)
            {
                return;
            }

            string receivedFieldCommandEntry =
                FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryReceivedField,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            ExecuteCommandEntry(spanReceivedFieldLine, receivedFieldCommandEntry);
        }

        public void LoadnotePadRemark(BookingFile bookingFileProperty, Span spannotePadRemarks)
        {
            if (spannotePadRemarks == null || bookingFileProperty == null)
            {
                return;
            }

            string notePadRemarkCommandEntry =
                FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryNotePadRemarks,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            // Runs first so the command output is in place before the edit link is put in front of
            // it.
            ExecuteCommandEntry(spannotePadRemarks, notePadRemarkCommandEntry);

            //Create hyperlink and add to spanNotePadRemarks
            var notePadLink = new SmartRunHyperlink();
            notePadLink.Style = (Style)Application.Current.FindResource(Properties.Resources.SMARTICON_NOTEPAD);
            notePadLink.Text = Smartpoint.Properties.NonLocalizableResources.EDIT_LINK;
            notePadLink.PreviewMouseLeftButtonDownCommand = new RelayCommand(NotePadRemarkLink);
            // With output present the link goes before its first inline, otherwise it becomes the
            // only inline; either way the LineBreak after it puts the output on the next line.
            if (spannotePadRemarks.Inlines.FirstInline != null)
                spannotePadRemarks.Inlines.InsertBefore(spannotePadRemarks.Inlines.FirstInline, notePadLink);
            else
                spannotePadRemarks.Inlines.Add(notePadLink);
            spannotePadRemarks.Inlines.InsertAfter(notePadLink, new LineBreak());
        }

        /// <summary>
        /// Opens the booking file remarks window; the sender is not used.
        /// </summary>
        private void NotePadRemarkLink(object sender)
        {
            //Create BNote Pannel
            CreateBookingFileRemarkWindow.BookingFileRemarksWindow(3);
        }

        public  void LoadServiceSpecialRequirements(BookingFile bookingFileProperty, Span spanLine)
        {
            if (spanLine == null || bookingFileProperty == null)
            {
                return;
            }

            string commandEntry = FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryServiceSpecialRequirements,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);
            // Output is loaded first; the edit link is then placed at the top in the same way as
            // for notepad remarks.
            ExecuteCommandEntry(spanLine, commandEntry);
            
            // Create Hyperlink and add to spanLine
            SmartRunHyperlink ssrLink = new SmartRunHyperlink();
            // The style is looked up by a literal key here, while the notepad link looks its key
            // up in the resources.
            ssrLink.Style = (Style)Application.Current.FindResource("SMARTICON_TYPE");
            ssrLink.Text = NonLocalizableResources.EDIT_LINK;
            ssrLink.PreviewMouseLeftButtonDownCommand = new RelayCommand(ServiceSpecialRequirementsLink);

            if (spanLine.Inlines.FirstInline != null)
                spanLine.Inlines.InsertBefore(spanLine.Inlines.FirstInline, ssrLink);
            else
                spanLine.Inlines.Add(ssrLink);
            spanLine.Inlines.InsertAfter(ssrLink, new LineBreak());
        }

        private void ServiceSpecialRequirementsLink(object sender)
        {
            // Opens the special service window; the sender is not used.
            CreateSpecialServiceWindow.SpecialServiceWindow(0);
        }

        public  void LoadSeatData(BookingFile bookingFileProperty, Span spanSeatLine)
        {
            if (spanSeatLine == null || bookingFileProperty == null)
            {
                return;
            }
            // Cleared once here because the seat loaders append; a GDS not listed in the switch
            // leaves the span empty.
            spanSeatLine.Inlines.Clear();
            switch (UIHelper.Instance.CurrentTEControl.Gds)
            {
                case Fenvato.TravelData.Gds.Garrino:
                case Fenvato.TravelData.Gds.Worldspan:
                    LoadGarrinoWorldspanSeatData(bookingFileProperty, spanSeatLine);
                    break;

                case Fenvato.TravelData.Gds.Elsavan:
                case Fenvato.TravelData.Gds.Apollo:
                    LoadElsavanApolloSeatData(bookingFileProperty, spanSeatLine);
                    break;

                default:
                    break;
            }
        }

        public void LoadTinRemarks(BookingFile bookingFileProperty, Span spanTinRemarksLine)
        {
            if (spanTinRemarksLine == null || bookingFileProperty == null)
            {
                return;
            }

            string CommandEntryTINRemarks =
                FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryTINRemarks,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            ExecuteCommandEntry(spanTinRemarksLine, CommandEntryTINRemarks);
        }

        public void LoadDocumentInstructions(BookingFile bookingFileProperty, Span spanDocumentInstructionsLine)
        {
            if (spanDocumentInstructionsLine == null || bookingFileProperty == null)
            {
                return;
            }

            // The document instruction entry is sent as it stands, without TranslateFormat.
            ExecuteCommandEntry(spanDocumentInstructionsLine, CompileTimeSettings.CommandEntryDocumentInstruction);

            //Create Hyperlink and add to spanDocumentInstructionsRemarks
            SmartRun hypEllipses = new SmartRun();
            hypEllipses.Text = NonLocalizableResources.HYPERLINK_ELLIPSES;
            if (spanDocumentInstructionsLine.Inlines.FirstInline != null)
                spanDocumentInstructionsLine.Inlines.InsertBefore(spanDocumentInstructionsLine.Inlines.FirstInline, hypEllipses);
            else
                spanDocumentInstructionsLine.Inlines.Add(hypEllipses);
            spanDocumentInstructionsLine.Inlines.InsertAfter(hypEllipses, new LineBreak());

        }

        public void LoadVendorConfirmationParagraph(BookingFile bookingFileProperty, Span spanVendorConfirmation)
        {
            if (spanVendorConfirmation == null || bookingFileProperty == null)
            {
                return;
            }

            // Like the leisure shopper paragraph, the span is not cleared and only the first
            // cruise segment's output is shown.
            spanVendorConfirmation.Inlines.Add(NonLocalizableResources.FIRSTLINE_VENDORCONFIRMATION);
            spanVendorConfirmation.Inlines.Add(new LineBreak());

            var cruise = bookingFileProperty.CruiseSegments.FirstOrDefault();
            if (cruise != null)
            {
                var comms = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                var outputLines =
                    comms.SendTerminalCommand(CompileTimeSettings.CommandEntryVendorConfirmation+cruise.SegmentNumber);
                foreach (var outputLine in outputLines)
                {
                    spanVendorConfirmation.Inlines.Add(outputLine);
                    spanVendorConfirmation.Inlines.Add(new LineBreak());
                }
            }
        }

        public void LoadStoredFareQuotes(BookingFile bookingFileProperty, Span spanStoredFareQuotes)
        {
            if (spanStoredFareQuotes == null || bookingFileProperty == null)
            {
                return;
            }

            // The stored fare quotes button content is sent as the command entry as it stands,
            // without TranslateFormat.
            ExecuteCommandEntry(spanStoredFareQuotes, NonLocalizableResources.BUTTON_CONTENT_STORED_FARE_QUOTES);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Default path: clear the span first and keep any SOM lines in the output.
        /// </summary>
        private void ExecuteCommandEntry(Span span, string commandEntry)
        {
            ExecuteCommandEntry(span, commandEntry, true, false);
        }

        /// <summary>
        /// The clear happens before the empty check, so an empty or null entry still leaves a
        /// cleared span when clearInlines is true.
        /// </summary>
        private void ExecuteCommandEntry(Span span, string commandEntry, Boolean clearInlines, Boolean removeSOM)
        {
            if (clearInlines)
                span.Inlines.Clear();

            if (string.IsNullOrEmpty(commandEntry))
            {
                return;
            }

            // A null result means the send failed with an exception other than the sign-on one;
            // the span is then left without output.
            Span outputSpan = GetSpn(commandEntry, removeSOM);

            if (outputSpan != null)
            {
                span.Inlines.Add(outputSpan);
            }
        }

        /// <summary>
        /// Returns a new Span with each output line followed by a LineBreak, minus the final break,
        /// or null when the send throws anything but DesktopUserNotSignedOnException.
        /// </summary>
        private Span GetSpn(string command, Boolean removeSOM)
        {
            var spn = new Span();
            try
            {
                ReadOnlyCollection<string> outputLines;

                var factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                if (factory is ElsavanWebServicesFactory)
                {
                    ((ElsavanWebServicesFactory) factory).SendAllRequestsInASession = true;
                }
                // Worldspan passes the MDR entry in the second argument, every other GDS passes
                // GenericTerm; both pass the line-wrap marker in the fourth.
                if (UIHelper.Instance.CurrentTEControl.Gds != TravelData.Gds.Worldspan)
                {
                    outputLines =
                        factory.SendTerminalCommand(
                            command, CompileTimeSettings.GenericTerm,
                            string.Empty, CompileTimeSettings.LineWrap, string.Empty, true);
                }
                else
                {
                    outputLines =
                        factory.SendTerminalCommand(
                            command, CompileTimeSettings.CommandEntryMDR,
                            string.Empty, CompileTimeSettings.LineWrap, string.Empty, true);
                }

                foreach (var outputLine in outputLines)
                {
                    // A line is dropped only when it equals the SOM value and removeSOM is true;
                    // with removeSOM false every line is kept.
                    if (!outputLine.Equals(CoreHelper.Instance.SOM) || !removeSOM)
                    {
                        spn.Inlines.Add(outputLine);
                        spn.Inlines.Add(new LineBreak());
                    }
                }

                // The trailing LineBreak is removed so the caller decides what follows the output;
                // an empty output gives an empty Span, not null.
                if (spn.Inlines.Count > 0 && spn.Inlines.Last() is LineBreak)
                    spn.Inlines.Remove(spn.Inlines.Last());

                return spn;
            }
            catch (DesktopUserNotSignedOnException userNotLoggedIn)
            {
                Smartpoint.Helpers.Tracing.LogVerbose(userNotLoggedIn.Message);
                // A not-signed-on error is logged and rethrown so it reaches the caller instead of
                // becoming a null result.
                throw;
            }
            catch (Exception ex) { }
            return null;
        }


        /// <summary>
        /// Shows a heading, then each command echoed with " - " before its output, all on the same
        /// span; both entries append (clearInlines false) and drop SOM lines.
        /// </summary>
        private void LoadGarrinoWorldspanSeatData(BookingFile bookingFileProperty, Span spanSeatLine)
        {
            spanSeatLine.Inlines.Add(new Run(NonLocalizableResources.FIRSTLINE_SEATLINE));
            spanSeatLine.Inlines.Add(new LineBreak());            

            // The retrieve-PNR entry is translated, but the seat data entry below is sent as it
            // stands.
            var getPnrCommand = FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryRetrievePNR,
                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

            spanSeatLine.Inlines.Add(getPnrCommand + " - "); 

            ExecuteCommandEntry(spanSeatLine, getPnrCommand, false, true);            
            spanSeatLine.Inlines.Add(new LineBreak());

            var commandEntry = Properties.CompileTimeSettings.CommandEntrySeatData;          
            spanSeatLine.Inlines.Add(" - " + commandEntry + " - ");
           
            ExecuteCommandEntry(spanSeatLine, commandEntry, false, true);            
        }

        private void LoadElsavanApolloSeatData(BookingFile bookingFileProperty, Span spanSeatLine)
        {            
            // Any air segment whose carrier code is exactly "AM" takes this branch, which shows
            // the retrieve-PNR output, replacing the span content, instead of building seat lines.
            var isSeatAvailableForAM = bookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "AM");
            if (isSeatAvailableForAM.ToList().Count() > 0)
            {
                var CommandEntryAirAllocationsSeatData =
                                FormatsHelper.TranslateFormat(Properties.CompileTimeSettings.CommandEntryRetrievePNR,
                                                              Fenvato.TravelData.Gds.Apollo, UIHelper.Instance.CurrentTEControl);

                ExecuteCommandEntry(spanSeatLine, CommandEntryAirAllocationsSeatData);
            }
            else if (bookingFileProperty.SeatAllocations.Count > 0)
            {
                spanSeatLine.Inlines.Add(new Run(NonLocalizableResources.FIRSTLINE_SEATLINE));
                spanSeatLine.Inlines.Add(new LineBreak());
                var prevSegment = bookingFileProperty.SeatAllocations.First().Segment;

                // Sorting by segment number makes allocations of the same segment consecutive, so
                // each group is handled once by the index skip below.
                List<SeatAllocation> seatAllocations =
                    bookingFileProperty.SeatAllocations.OrderBy(p => p.Segment.SegmentNumber).ToList();

                for (int i = 0; i < seatAllocations.Count(); i++)
                {
                    // prevSegment tracks the segment of the group being handled; it moves on when
                    // index i reaches the first allocation of a new segment.
                    if (prevSegment != seatAllocations[i].Segment)
                    {
                        prevSegment = seatAllocations[i].Segment;
                    }
                    // Collects every allocation of that segment from the unsorted list, matched by
                    // reference on the Segment object.
                    var seat = bookingFileProperty.SeatAllocations.Where(p => p.Segment == prevSegment);

                    // Add segment information like : ORD-JFK (pax name in segment)
                    var segtData = new PnrSeatLineVM(seatAllocations[i]);
                    var seatData = new PnrSeatLine { DataContext = segtData };
                    spanSeatLine.Inlines.Add(seatData);
                    foreach (SeatAllocation pssg in seat.ToList())
                    {
                        // Add passenger information
                        var passData = new PnrSeatLineVM(pssg,true);
                        var passengerData = new PnrSeatLine { DataContext = passData };
                        spanSeatLine.Inlines.Add(passengerData);
                    }
                    // Skips the rest of the group; with sorted segments [1,1,2], i=0 handles both
                    // segment 1 seats, becomes 1, the loop makes it 2, and segment 2 is handled
                    // next.
                    i += seat.Count() - 1;
                }

                // removing the last line break
                if (spanSeatLine.Inlines != null && spanSeatLine.Inlines.Count > 0)
                {
                    var lastSpan = spanSeatLine.Inlines.Last() as PnrSeatLine;
                    if (lastSpan != null && lastSpan.Inlines != null && lastSpan.Inlines.Count>0)
                    {
                        var lastline = lastSpan.Inlines.Last() as Span;
                        if (lastline != null && lastline.Inlines != null && lastline.Inlines.Count > 0 && lastline.Inlines.Last() is LineBreak)
                        {
                            lastline.Inlines.Remove(lastline.Inlines.Last());
                        }
                    }

                }

            }
            else
            {
                if (bookingFileProperty.AirSegments.ToList().Where(p => p.Carrier.Code == "AM").Count() > 0)
                {
                    spanSeatLine.Inlines.Add(Smartpoint.Properties.NonLocalizableResources.SECONDLINE_SEATDATA);
                }
            }
        }
        #endregion Private Methods
    }
}
