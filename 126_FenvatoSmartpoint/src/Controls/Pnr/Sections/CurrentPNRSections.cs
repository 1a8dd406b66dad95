/*
 * Renders the sections of the current PNR screen into WPF Span elements from a BookingFile:
 * contact data, payment, remarks, memberships, passenger names, segments, special service requests
 * and ticketing. Each public Load method takes the booking file and a target Span and returns
 * without change when either is null. Otherwise it adds plain text, LineBreak elements, hyperlinks
 * and line controls whose DataContext is a view model built around the shared CurrentPnrScreenVM.
 * Layout branches on UIHelper.Instance.CurrentTEControl.Gds, which is read again on every call;
 * Gds.Worldspan and Gds.Garrino usually share one format and the other systems another. Private
 * helpers return text (payment, ticketing) or sub-spans (names, itinerary remarks, addresses) that
 * the public methods insert. Some Load methods clear their span first while others only append, so
 * calling an appending one twice on the same span duplicates its content.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Controls.Pnr.Helper;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Controls.Pnr.Sections
{
    /// <summary>
    /// Holds one screen view model and one section helper for its whole lifetime; every line view
    /// model it creates and every hyperlink callback it wires point back to that same currentPnr.
    /// </summary>
    public class CurrentPNRSections
    {
        #region private fields
        /// <summary>
        /// Screen view model handed to each line view model. It is also used for the hyperlink
        /// callbacks, for the current connection's Gds and connection type, and for the list of
        /// section buttons searched by RefreshElectronicData. The constructor does not check it for
        /// null, so it is only dereferenced when one of those uses runs.
        /// </summary>
        private CurrentPnrScreenVM currentPnr;
        /// <summary>
        /// Instance helper used for the next-segment lookup, address text and card expiry
        /// formatting; CreateLink and GetFormattedCommandResponse are static and are called on the
        /// type instead.
        /// </summary>
        private CurrentPNRSectionHelper helper;
        #endregion

        #region constructor
        public CurrentPNRSections(CurrentPnrScreenVM currentPnr)
        {
            this.currentPnr = currentPnr;
            helper = new CurrentPNRSectionHelper();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Adds the Address to the PNR Address line
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanAddressData">The savan for address data.</param>
        public void LoadAddressData(BookingFile bookingFileProperty, Span spanAddressData)
        {
            // Nothing is cleared here, so calling this twice on the same span lists the addresses
            // twice.
            if ((bookingFileProperty == null) || (spanAddressData == null)) return;
            
            // Each address block ends with a LineBreak only when a later block follows. With a
            // customer and a delivery address but no billing one, the customer block gets a break
            // because delivery is set. The billing call is then skipped because its address is
            // null, and the delivery block ends the span without a break.
            AddAddressToDataSpan(bookingFileProperty.CustomerAddress, spanAddressData, NonLocalizableResources.HYPERLINK_ADDRESS, bookingFileProperty.BillingAddress != null || bookingFileProperty.DeliveryAddress != null);
            // The billing block breaks only if a delivery block follows; whether a customer
            // address exists does not matter here.
            AddAddressToDataSpan(bookingFileProperty.BillingAddress, spanAddressData, NonLocalizableResources.HYPERLINK_BILLINGADDRESS, bookingFileProperty.DeliveryAddress != null);
            // Last block, so the default leaves no trailing break.
            AddAddressToDataSpan(bookingFileProperty.DeliveryAddress, spanAddressData, NonLocalizableResources.HYPERLINK_DELIVERYADDRESS);
        }

        /// <summary>
        /// Adds the email address to the PNR Email Address line
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanEmailAddress">The span for email address data</param>
        public void LoadEmailAddress(BookingFile bookingFileProperty, Span spanEmailAddress)
        {
            // Clears the span before rebuilding, so repeated calls replace the email lines instead
            // of stacking them.
            LoadEmailAddress(bookingFileProperty, spanEmailAddress, true);
        }

        /// <summary>
        /// Passing false for clearInlines appends the email section after whatever the span already
        /// holds. EmailAddresses is read without a null check, and an empty list adds nothing, not
        /// even the header.
        /// </summary>
        public void LoadEmailAddress(BookingFile bookingFileProperty, Span spanEmailAddress, bool clearInlines)
        {
            if (spanEmailAddress == null || bookingFileProperty == null) return;
            if (clearInlines)
            {
                spanEmailAddress.Inlines.Clear();
            }

            if (bookingFileProperty.EmailAddresses.Count > 0)
            {
                spanEmailAddress.Inlines.Add(NonLocalizableResources.FIRSTLINE_EMAILADDRESS);
                spanEmailAddress.Inlines.Add(new LineBreak());
                // True when at least one address is a From address; the same flag goes to every
                // line built in this call, comment lines included.
                var emailsFrom = bookingFileProperty.EmailAddresses.Where(p => p.IsFromAddress).Count();
                var microPublishedEmailAddresses = emailsFrom > 0;
                foreach (var item in bookingFileProperty.EmailAddresses)
                {
                    var eMailAddress = item;
                    // The third argument false builds the address line itself; the comment line
                    // further down reuses the same address with true.
                    var bookingFileEmailAddress = new PnrEmailAddressLineVM(currentPnr, eMailAddress, false, microPublishedEmailAddresses, eMailAddress.AddressType);
                    var emailAddress = new PnrEmailAddressLine
                    {
                        DataContext = bookingFileEmailAddress
                    };

                    spanEmailAddress.Inlines.Add(emailAddress);

                    // For a From address the numberLink and srDot inlines are taken out of the
                    // newly built line control, so that line shows without them; the Remove
                    // results are not used.
                    if (eMailAddress.IsFromAddress)
                    {                      
                        var removeLink = emailAddress.Inlines.Remove(emailAddress.numberLink);
                        var removeSrDot = emailAddress.Inlines.Remove(emailAddress.srDot);
                    }

                    // A comment gets its own line control, placed directly after its address line.
                    if (!string.IsNullOrEmpty(eMailAddress.Comment))
                    {
                        var bookingFileEmailAddressVM = new PnrEmailAddressLineVM(currentPnr, eMailAddress, true, microPublishedEmailAddresses, eMailAddress.AddressType);
                        var emailAddressComment = new PnrEmailAddressLine
                        {
                            DataContext = bookingFileEmailAddressVM
                        };

                        spanEmailAddress.Inlines.Add(emailAddressComment);
                    }
                }

                // Trims the trailing LineBreak from the last email line so the section does not
                // end on a blank row. The check compares the exact runtime type, so only a
                // PnrEmailAddressLine itself qualifies, and only a break that is the last inline
                // of that line is removed.
                if (spanEmailAddress.Inlines != null && spanEmailAddress.Inlines.Count > 0)
                {
                    if (spanEmailAddress.Inlines.Last().GetType().Equals(typeof(PnrEmailAddressLine)))
                    {
                        var line = spanEmailAddress.Inlines.Last() as PnrEmailAddressLine;
                        if ((line != null) && (line.Inlines != null) && line.Inlines.Count > 0 && line.Inlines.Last().GetType().Equals(typeof(LineBreak)))
                        {
                            var removeLINK = line.Inlines.Remove(line.Inlines.Last());
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Adds the form of payment to the PNR From of Payment line
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanFormOfPayments">Span for Form Of Payments</param>
        public void LoadFormOfPayments(BookingFile bookingFileProperty, Span spanFormOfPayments)
        {
            // Appends without clearing, so the caller supplies a fresh span.
            if ((bookingFileProperty == null) || (spanFormOfPayments == null)) return;            

            // The link goes in before anything else and stays even when FormOfPayment is null, in
            // which case the section shows only the link.
            var item = CurrentPNRSectionHelper.CreateLink(NonLocalizableResources.HYPERLINK_FORMOFPAYMENT, () => currentPnr.FormLinkLeftButtonDown());
            spanFormOfPayments.Inlines.Add(item);
            if (bookingFileProperty.FormOfPayment != null)
            {
                string data = string.Empty;
                // Any Gds other than the four listed leaves data empty, so nothing follows the
                // link.
                switch (UIHelper.Instance.CurrentTEControl.Gds)
                {
                    case Gds.Garrino:
                    case Gds.Worldspan:
                        data = LoadFormOfPaymentsGarrinoWorldspan(bookingFileProperty.FormOfPayment);

                        if (bookingFileProperty.FormOfPayment.ExtraInformation != null)
                        {
                            int extra = 2;
                            foreach (var s in bookingFileProperty.FormOfPayment.ExtraInformation)
                            {
                                data +=
                                    System.Environment.NewLine +
                                    extra++ + Resources.FORMAT_WITH_DOT + s;
                            }
                        }
                        break;

                    case Gds.Elsavan:
                    case Gds.Apollo:
                       data = LoadFormOfPaymentsElsavanApollo(bookingFileProperty.FormOfPayment);
                        break;
                }

                // All payment text, extra lines included, is added as a single text inline after
                // the link.
                if (!string.IsNullOrEmpty(data))
                {
                    spanFormOfPayments.Inlines.Add(data);
                }
            }
        }
     
        /// <summary>
        /// Adds the remarks to the PNR Remarks line
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanInvoiceRemarks"> The span that represents the Invoice remarks</param>
        public void LoadInvoiceRemark(BookingFile bookingFileProperty, Span spanInvoiceRemarks)
        {
            // Appends without clearing. A LineBreak separates remarks and none follows the last
            // one. The test compares each remark with the last by Equals, so an earlier remark
            // equal to the last one also gets no break after it.
            if ((spanInvoiceRemarks == null) || (bookingFileProperty == null)) return;
            
            foreach (var item in bookingFileProperty.InvoiceRemarks)
            {
                var remarkInstance = new PnrInvoiceRemarkLineVM(currentPnr, item);
                var bfRemark = new PnrInvoiceRemarkLine
                {
                    DataContext = remarkInstance
                };

                spanInvoiceRemarks.Inlines.Add(bfRemark);
                if (!item.Equals(bookingFileProperty.InvoiceRemarks.Last()))
                {
                    spanInvoiceRemarks.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Adds the Itinerary Remarks to the given Span
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanItineraryRemark">The Itinerary Remarks span.</param>
        public void LoadItineraryRemark(BookingFile bookingFileProperty, Span spanItineraryRemark)
        {
            if ((spanItineraryRemark == null) || (bookingFileProperty == null)) return;
            // Cleared even when there are no remarks, so an empty list leaves the section empty
            // rather than showing earlier content.
            spanItineraryRemark.Inlines.Clear();

            //Get others remarks
            if (bookingFileProperty.ItineraryRemarks.Count != 0)
            {
                // Two nested spans keep the associated block, which carries the headers, ahead of
                // the unassociated block.
                var spanAssociatedItinerary = new Span();
                var spanUnAssociatedItinerary = new Span();

                // A remark counts as associated only when its SegmentNumber is set and non-zero;
                // null and 0 both mean unassociated. Both queries are deferred, so they run again
                // each time the helpers or Count enumerate them.
                List<BookingFileRemark> bookingFileRemarksSeq = bookingFileProperty.ItineraryRemarks.ToList();
                
                var itineraryAssociated = bookingFileRemarksSeq.Where(p => p.SegmentNumber != null && p.SegmentNumber != 0);
                var itineraryUnAssociated = bookingFileRemarksSeq.Where(p => p.SegmentNumber == null || p.SegmentNumber == 0);

                // Both header lines go into the associated span, which is inserted first, so they
                // head the whole section even when there are no associated remarks.
                spanAssociatedItinerary.Inlines.Add(NonLocalizableResources.FIRSTLINE_ITINERARYREMARKS);
                spanAssociatedItinerary.Inlines.Add(new LineBreak());
                spanAssociatedItinerary.Inlines.Add(NonLocalizableResources.SECONDLINE_ITINERARYREMARKS);

                SetAssociatedItinerary(bookingFileProperty, itineraryAssociated, spanAssociatedItinerary);

                // The associated count seeds the numbering of the unassociated remarks: with three
                // associated and two unassociated remarks, the two get Number 4 and 5.
                SetUnAssociatedItinerary(itineraryUnAssociated, spanUnAssociatedItinerary, itineraryAssociated.Count());

                // Associated block first, then unassociated; each is a nested Span inside the
                // section span.
                spanItineraryRemark.Inlines.Add(spanAssociatedItinerary);
                spanItineraryRemark.Inlines.Add(spanUnAssociatedItinerary);
            }
        }

        /// <summary>
        /// Adds the Membership lines to the given Span
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanMemberLine">The Memeber information span.</param>
        public void LoadMembership(BookingFile bookingFileProperty, Span spanMemberLine)
        {
            // Appends without clearing.
            if ((spanMemberLine == null) || (bookingFileProperty == null)) return;

            // The header is added even when no passenger has a card, unlike the email section.
            spanMemberLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_MEMBERSHIP);
            spanMemberLine.Inlines.Add(new LineBreak());
            // Passengers without cards are dropped; FrequentFlyerCards is read without a null
            // check for each passenger.
            var passengers = bookingFileProperty.Passengers.Where(p => p.FrequentFlyerCards.Count > 0).ToList();

            // colorIndex counts cards across all passengers and starts at 1: a passenger with two
            // cards followed by one with one card gives 1, 2 and 3.
            int colorIndex = 0;
            foreach (var person in passengers)
            {
                foreach (var ffCard in person.FrequentFlyerCards)
                {
                    colorIndex++;
                    // The fourth argument is false for a passenger's first card, matched by
                    // Equals, and true for the rest, which lets the line view model tell a
                    // person's first card from the others.
                    var viewModel = new PnrMembershipLineVM(currentPnr, person, ffCard, !ffCard.Equals(person.FrequentFlyerCards.First()), colorIndex);
                    Span spanMember = BuildPnrMembershipLine(viewModel, UIHelper.Instance.CurrentTEControl.Gds);
                    spanMemberLine.Inlines.Add(spanMember);
                }
            }
        }

        /// <summary>
        /// Adds the notepad remarks (general remarks) to the PNR NotepadRemark line
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spannotePadRemarks">The notePad remarks to fill it</param>
        public void LoadnotePadRemark(BookingFile bookingFileProperty, Span spannotePadRemarks)
        {
            // Forwards the Remarks collection to the overload below, which clears the span and
            // does the work.
            if ((spannotePadRemarks == null) || (bookingFileProperty == null)) return;
            LoadnotePadRemark(bookingFileProperty.Remarks, spannotePadRemarks);
        }

        /// <summary>
        /// Used by Buildunfile's Panel Sections
        /// </summary>
        /// <param name="remarks"></param>
        /// <param name="spannotePadRemarks"></param>
        public void LoadnotePadRemark(System.Collections.ObjectModel.ReadOnlyCollection<BookingFileRemark> remarks, Span spannotePadRemarks)
        {
            // Takes the remark collection directly, so it works without a BookingFile. Clears the
            // span first, then separates remarks with LineBreaks, with none after the last one
            // (matched by Equals).
            if ((spannotePadRemarks == null) || (remarks == null)) return;
            spannotePadRemarks.Inlines.Clear();

            foreach (var item in remarks)
            {
                var remarkInstance = new PnrNotepadLineVM(currentPnr, item);
                var bfRemark = new PnrNotepadLine
                {
                    DataContext = remarkInstance
                };

                spannotePadRemarks.Inlines.Add(bfRemark);
                if (!item.Equals(remarks.Last()))
                {
                    spannotePadRemarks.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Load the Passengers apropiatelly if the booking file has group one it needs to use it form
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanPassengersLines">This span is a temporal span created by the UIHelper to build the data</param>
        public void LoadPassengers(BookingFile bookingFileProperty, Span spanPassengersLines)
        {
            // Tracks the LastNameNumber of the group being rendered; it starts at 1 and is reset
            // to each group's number before the group is collected.
            int firstLastNameNumber = 1;
            if ((bookingFileProperty == null) || (spanPassengersLines == null)) return;
            
            // line holds the text of the current display row and is used only to decide where
            // LineBreaks go.
            List<Person> passengers = bookingFileProperty.Passengers.ToList();
            string line = string.Empty;

            
            //The way passengers are handled by Elsavan and Apollo change to Worldspan and Garrino.
            //This handled when we need to add additional passengers, extra x passengers save in the
            //NumberOfPassengers property
            if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Worldspan) || UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino))
            {
                // Only the first passenger flagged IsGroup is considered. The added count is that
                // group's NumberOfPassengers minus the named passengers that are not group
                // entries: a group of 10 with three named passengers gives 7 followed by
                // FORMAT_ADDITIONAL_PASSENGERS. A count of 0 is still shown, a negative one is
                // not, and a NumberOfPassengers of 0 skips the line entirely.
                var groupPassenger = passengers.FirstOrDefault(p => p.IsGroup);

                if (groupPassenger != null && groupPassenger.NumberOfPassengers != 0)
                {
                    var worldspanAddPassengersAmount = groupPassenger.NumberOfPassengers - passengers.Count(p => !p.IsGroup);

                    if (worldspanAddPassengersAmount >= 0)
                    {
                        // The count line sits in its own span ending in a LineBreak, ahead of
                        // every name.
                        Span worldspanAdditionalPassengersSpan = new Span();
                        worldspanAdditionalPassengersSpan.Inlines.Add(worldspanAddPassengersAmount + Resources.FORMAT_ADDITIONAL_PASSENGERS);
                        worldspanAdditionalPassengersSpan.Inlines.Add(new LineBreak());
                        spanPassengersLines.Inlines.Add(worldspanAdditionalPassengersSpan);
                    }
                }
            }


            // Works group by group: all passengers sharing the current passenger's LastNameNumber
            // are formatted together, then index jumps past the group. With LastNameNumbers 1, 1,
            // 2 the first pass handles passengers 0 and 1, index is set to 1 and the loop step
            // takes it to 2. The jump expects each group's members to sit next to each other,
            // because the group is gathered from the whole list but skipped by its size.
            for (int index = 0; index < passengers.Count; index++)
            {
                if (firstLastNameNumber != passengers[index].LastNameNumber)
                {
                    firstLastNameNumber = passengers[index].LastNameNumber;
                }

                // The group is gathered from the whole list, not only from index onward.
                List<Person> passengersQueue = passengers.
                    Where(p => (p.LastNameNumber == firstLastNameNumber)).ToList();
                string passengerLine = string.Empty;
                Span spanline = new Span();
                // FormatPassengerName fills passengerLine with the group's text through the ref
                // parameter; only its length is used here.
                spanline = FormatPassengerName(passengersQueue, ref passengerLine);

                // Wraps at the Len64 limit: the group stays on the current row only when its text
                // is strictly shorter than the room left. With a current row of 50 characters and
                // a 20-character group, it stays only if 20 is less than Len64 minus 50. Otherwise
                // a LineBreak goes in first and the row restarts with this group. A group at or
                // over the limit gets a break even when the row is empty.
                if (passengerLine.Length < Fenvato.Smartpoint.CommonLibrary.Constants.Constants.Number.Len64 - line.Length)
                {
                    line += passengerLine;
                }
                else
                {
                    // The break goes before the group that did not fit, and the row text restarts
                    // with that group's text.
                    spanPassengersLines.Inlines.Add(new LineBreak());
                    line = passengerLine;
                }

                spanPassengersLines.Inlines.Add(spanline);
                // Subtracting one lets the loop increment land on the first passenger after the
                // group.
                index = index + passengersQueue.Count - 1;
            }
        }


        /// <summary>
        /// Adds the Phones lines to the PNR Phones line
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanPhoneLines">the span where to put the Phone Lines</param>
        public void LoadPhones(BookingFile bookingFileProperty, Span spanPhoneLines)
        {
            // Appends without clearing. Each phone view model also receives the current Gds. A
            // LineBreak goes between entries and none after the last one, matched by Equals.
            if ((bookingFileProperty == null) || (spanPhoneLines == null)) return;
            
            foreach (var item in bookingFileProperty.PhoneNumbers)
            {
                PnrPhoneLineVM phoneViewmodel = new PnrPhoneLineVM(currentPnr, item, UIHelper.Instance.CurrentTEControl.Gds);
                PnrPhoneLine phone = new PnrPhoneLine
                {
                    DataContext = phoneViewmodel
                };

                spanPhoneLines.Inlines.Add(phone);
                if (!item.Equals(bookingFileProperty.PhoneNumbers.Last()))
                {
                    spanPhoneLines.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Adds the Bookingfile review items
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanReviewBookingItem">The span that represents data for Bookingfilereminders</param>
        public void LoadReminders(BookingFile bookingFileProperty, Span spanReviewBookingItem)
        {
            // Appends without clearing; an empty Reminders list adds nothing.
            if ((spanReviewBookingItem == null) || (bookingFileProperty == null)) return;

            if (bookingFileProperty.Reminders.Count > 0)
            {
                foreach (var item in bookingFileProperty.Reminders)
                {
                    PnrReviewLineVM reviewViewmodel = new PnrReviewLineVM(currentPnr, item);
                    PnrReviewLine reviewLine = new PnrReviewLine
                    {
                        DataContext = reviewViewmodel
                    };

                    spanReviewBookingItem.Inlines.Add(reviewLine);
                    // Same separator rule as the other list sections: no break after the last item
                    // or after any earlier item equal to it.
                    if (!item.Equals(bookingFileProperty.Reminders.Last()))
                    {
                        spanReviewBookingItem.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        /// <summary>
        /// Adds the segments to the PNR Segments line
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanSegmentsLines">The span that represents the segments</param>
        public void LoadSegments(BookingFile bookingFileProperty, Span spanSegmentsLines)
        {
            List<Segment> allSegments;
            if ((bookingFileProperty == null) || (spanSegmentsLines == null)) return;

            // Appends without clearing. Segments keep the booking file's order, and each one
            // becomes at most one SpanPNRSegment.
            if (bookingFileProperty.Segments.Count > 0)
            {
                allSegments = bookingFileProperty.Segments.ToList();

                // The first part decides whether a segment is hidden. Flown air and open air
                // segments always are. Dated hotel, car, other, train and due-or-paid segments are
                // hidden once they ended more than 24 hours before the booking file was retrieved.
                // Other segment types skip this filter.
                foreach (var item in allSegments)
                {
                    //Remove flown Air Segment from display
                    if (item is AirSegment)
                    {
                        AirSegment segment = (AirSegment)item;
                        if (segment.FlightHaveBeenFlown)
                        {
                            continue;
                        }
                    }
                    else if (item is OpenAirSegment)
                    {
                        OpenAirSegment segment = (OpenAirSegment)item;
                        if (segment.FlightHaveBeenFlown)
                        {
                            continue;
                        }
                    }
                    else if (item is HotelSegment || item is CarRentalSegment || item is OtherSegment || item is TrainSegment || item is DueOrPaidSegment)
                    {
                        // compareDate is the moment used for the age check, normally the segment's
                        // EndDateTime.
                        DateTime compareDate = item.EndDateTime;

                        // Any end time within hour 0 counts as a date-only checkout. For example,
                        // a checkout on day D at 00:00 becomes D+1 at 00:00. A file retrieved at
                        // D+2 01:00 is then 25 hours past it and hides the hotel, while one
                        // retrieved at D+1 23:00 still shows it.
                        if (item is HotelSegment && compareDate.Hour == 0)
                        {
                            //For a hotel segment, EndDate is checked out, 
                            //check out time is ignored and the section is moved 
                            //only after end data. so 24 hours are added to their 
                            //checkout day prior to the time check.
                            compareDate = compareDate.AddHours(24);
                        }
                        else if (item is OtherSegment)
                        {
                            // Start plus two days is used only when the end is missing and the
                            // start is set; with neither date, compareDate stays MinValue and the
                            // segment is kept.
                            if (item.EndDateTime == DateTime.MinValue && item.StartDateTime != DateTime.MinValue)
                            {
                                //other segments may not have an end date, assume it will complete in two days after start time
                                compareDate = item.StartDateTime.AddDays(2);
                            }
                        }
                        else if (item is DueOrPaidSegment)
                        {
                            if (item.EndDateTime == DateTime.MinValue && item.StartDateTime != DateTime.MinValue)
                            {
                                //DuePaid segments may not have an end date, assume it will complete in two days after start time
                                compareDate = item.StartDateTime.AddDays(2);
                            }
                        }

                        // Hidden only when more than 24 hours have passed. Exactly 24 hours still
                        // shows the segment, and a MinValue compareDate never hides anything. A
                        // retrieval time earlier than compareDate gives a negative span and keeps
                        // the segment.
                        if (compareDate != DateTime.MinValue && bookingFileProperty.BookingFileRetrievedDateTime.Subtract(compareDate).TotalHours > 24) continue;
                    }

                    // A new ContentAggregator is created for every segment that passes the filter.
                    ContentAggregator CA = new ContentAggregator();
                    Fenvato.Smartpoint.Controls.Pnr.Views.SpanPNRSegment sp = null;

                    // The type checks run in order and the first match wins; air and open air
                    // lines also receive the next segment from the helper and the booking file.
                    if (item is AirSegment)
                    {
                        sp = CA.GetSpanLine((AirSegment)item, helper.GetNextSegment(item, bookingFileProperty), currentPnr, bookingFileProperty);
                    }
                    else if (item is OpenAirSegment)                      
                    {
                        sp = CA.GetSpanLine((OpenAirSegment)item, helper.GetNextSegment(item, bookingFileProperty), currentPnr, bookingFileProperty);
                    }
                    else if (item is ArrivalUnknownSegment)
                    {
                        // Arrival-unknown, car, train, due-or-paid, other and cruise lines are
                        // built from the segment alone.
                        sp = CA.GetSpanLine(item as ArrivalUnknownSegment);
                    }
                    else if (item is HotelSegment)
                    {
                        // Hotel lines take the Gds from the screen's current connection, not from
                        // UIHelper like the rest of this class.
                        sp = CA.GetSpanLine(item as HotelSegment, currentPnr, currentPnr.CurrentConnection.ConnectionType.Gds);
                    }
                    else if (item is CarRentalSegment)
                    {
                        CarRentalSegment car = item as CarRentalSegment;
                        sp = CA.GetSpanLine(car);
                    }
                    else if (item is TrainSegment)
                    {
                        sp = CA.GetSpanLine(item as TrainSegment);
                    }
                    else if (item is DueOrPaidSegment)
                    {
                        sp = CA.GetSpanLine(item as DueOrPaidSegment);
                    }
                    else if (item is OtherSegment)
                    {
                        sp = CA.GetSpanLine(item as OtherSegment);
                    } else if (item is CruiseSegment) 
                    {
                        sp = CA.GetSpanLine(item as CruiseSegment);
                    }

                    // Types with no branch leave sp null and add nothing.
                    if (sp != null)
                    {
                        spanSegmentsLines.Inlines.Add(sp);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the SSR data to the PNR SSR line
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanLine">Span that represents the SSR line</param>
        public void LoadServiceSpecialRequirements(BookingFile bookingFileProperty, Span spanLine)
        {
            if ((spanLine == null) || (bookingFileProperty == null)) return;
            // Clears first, then builds up to three blocks in order: programmatic SSRs, manual
            // SSRs and OSI remarks, followed by a trim of the trailing break.
            spanLine.Inlines.Clear();

            if (bookingFileProperty.ProgrammaticSsrs.Count > 0)
            {
                AirSegment firstSegment = null;
                
                // Two header lines, each followed by a break; the manual block writes them itself
                // when this block is absent.
                spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE);
                spanLine.Inlines.Add(new LineBreak());
                spanLine.Inlines.Add(NonLocalizableResources.SECONDLINE_SSRLINE);
                spanLine.Inlines.Add(new LineBreak());
                // A copy is taken first so the unsorted order survives if sorting throws.
                List<BookingFileProgrammaticSsr> listSsr = bookingFileProperty.ProgrammaticSsrs.ToList();
                
                try
                {
                    // Sorted by segment number so that the SSRs of one segment are adjacent; SSRs
                    // with no segment count as 0 and come first. Any failure is logged and the
                    // unsorted order is kept.
                    if (listSsr.Any())
                    {
                        // Sorting reads ProgrammaticSsrs again rather than the copy; OrderBy is
                        // stable, so the SSRs of one segment keep their relative order.
                        listSsr = bookingFileProperty.ProgrammaticSsrs.OrderBy(p => p.Segment != null ? p.Segment.SegmentNumber : 0).ToList();
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged through Tracing, and rendering continues with the
                    // unsorted copy.
                    Tracing.LogError(ex, ex.ToString());
                }
              

                // First() has an element here, since this block runs only when ProgrammaticSsrs is
                // non-empty.
                firstSegment = listSsr.First().Segment;
                // Each pass renders one segment group: a line for the current SSR built with
                // false, then one line built with true for every SSR of that segment, after which
                // index jumps past the group. With sorted SSRs a and b on segment 1 and c on
                // segment 2, the output is a(false), a(true), b(true), then c(false), c(true).
                for (int index = 0; index < listSsr.Count; index++)
                {
                    // A new group starts whenever the segment differs from the current one; SSRs
                    // with no segment form a group of their own.
                    if (firstSegment != listSsr[index].Segment)
                    {
                        firstSegment = listSsr[index].Segment;
                    }

                    // The query is deferred and captures firstSegment, so it reads the value set
                    // in this pass. Its enumeration and its Count both happen before firstSegment
                    // can change again. Segments are matched with the same == test used just
                    // above.
                    IEnumerable<BookingFileProgrammaticSsr> passengersQueue = listSsr.
                        Where(p => (p.Segment == firstSegment));
                
                    PnrSsrLineVM viewModel = new PnrSsrLineVM(currentPnr, listSsr[index], false);
                    PnrSsrLine line = new PnrSsrLine
                    {
                        DataContext = viewModel
                    };

                    spanLine.Inlines.Add(line);

                    //Build Passengers
                    foreach (var item in passengersQueue)
                    {
                        PnrSsrLineVM itemViewModel = new PnrSsrLineVM(currentPnr, item, true);
                        PnrSsrLine itemLine = new PnrSsrLine
                        {
                            DataContext = itemViewModel
                        };

                        spanLine.Inlines.Add(itemLine);
                    }

                    // The jump relies on the sort having placed each segment's SSRs next to each
                    // other.
                    index = index + passengersQueue.Count() - 1;
                }
            }

            //START display the manual ssrs on the SSR line of the current PNR
            if (bookingFileProperty.ManualSsrs.Count > 0)
            {
                // Without programmatic SSRs the shared two-line header has not been written yet,
                // so it is added here.
                if (bookingFileProperty.ProgrammaticSsrs.Count == 0)
                {
                    spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE);
                    spanLine.Inlines.Add(new LineBreak());
                    spanLine.Inlines.Add(NonLocalizableResources.SECONDLINE_SSRLINE);
                    spanLine.Inlines.Add(new LineBreak());
                }

                // The manual header is written whenever manual SSRs exist, after any programmatic
                // block; manual lines get no LineBreak between them on the section span.
                spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE_MANUAL);
                spanLine.Inlines.Add(new LineBreak());

                // Manual lines are numbered only for connections whose TypeString equals
                // TypeStringConstants.USERNAME, and the numbering continues after the OSI remarks
                // even though the OSIs are shown later. With two OSIs and three manual SSRs the
                // numbers are 3, 4 and 5. Other connections use the constructor without a number.
                int extraLineNumber = bookingFileProperty.OtherSupplementaryInformationRemarks.Count;
                foreach (var item in bookingFileProperty.ManualSsrs)
                {
                    PnrManualDataLineVM viewModel = string.Equals(currentPnr.CurrentConnection.ConnectionType.TypeString, TypeStringConstants.USERNAME) ? new PnrManualDataLineVM(currentPnr, item, ++extraLineNumber) : new PnrManualDataLineVM(currentPnr, item);
                    PnrManualDataLine line = new PnrManualDataLine
                                    {
                                        DataContext = viewModel
                                    };

                    spanLine.Inlines.Add(line);
                }
            }
            //END display the manual ssrs on the SSR line of the current PNR

            //START display the OSIs they are parte of R-ManSS, R-Sup, R-OsiLines
            if (bookingFileProperty.OtherSupplementaryInformationRemarks.Count > 0)
            {
                // The OSI block has its own two-line header, written independently of the SSR
                // headers.
                spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE_SUPLEMENTARY);
                spanLine.Inlines.Add(new LineBreak());
                spanLine.Inlines.Add(NonLocalizableResources.SECONDLINE_SSRLINE_SUPLEMENTARY);
                spanLine.Inlines.Add(new LineBreak());

                // Each OSI line is followed by a LineBreak on the section span itself, so the
                // block ends with a break.
                foreach (var item in bookingFileProperty.OtherSupplementaryInformationRemarks)
                {
                    var viewModel = new PnrOsiLineVM(currentPnr, item);
                    var line = new PnrOsiLine
                    {
                        DataContext = viewModel
                    };

                    spanLine.Inlines.Add(line);
                    spanLine.Inlines.Add(new LineBreak());
                }
            }
            else if (bookingFileProperty.OtherSupplementaryInformationRemarks.Count == 0)
            {
                // With no OSIs a text line saying so is added instead, so the section ends with
                // either OSI lines or this message, even when there are no SSRs at all.
                spanLine.Inlines.Add(Resources.NO_OTHER_SUPPLEMENTARY_INFO_EXISTS);
            }
            //END display the OSIs they are parte of R-ManSS, R-Sup, R-OsiLine

            if (spanLine.Inlines != null && spanLine.Inlines.Count > 0)
            {
                var finalline = spanLine.Inlines.Last();
                if (finalline != null)
                {
                    var ssrItem = finalline as PnrSsrLine;
                    var manItem = finalline as PnrManualDataLine;
                    var osiItem = finalline as PnrOsiLine;
                    if ((ssrItem != null) && (ssrItem.Inlines != null) && (ssrItem.Inlines.Count > 0))
                    {
                        if (ssrItem.Inlines.Last() is LineBreak)
                        {
                            var removeLINK = ssrItem.Inlines.Remove(ssrItem.Inlines.Last());
                        }
                    }
                    else if ((manItem != null) && (manItem.Inlines != null) && manItem.Inlines.Count > 0)
                    {
                        if (manItem.Inlines.Last() is LineBreak)
                        {
                            var removeLINK = manItem.Inlines.Remove(manItem.Inlines.Last());
                        }
                    }
                    else if ((osiItem != null) && (osiItem.Inlines != null) && (osiItem.Inlines.Count > 0))
                    {
                        if (osiItem.Inlines.Last() is LineBreak)
                        {
                            var removeLINK = osiItem.Inlines.Remove(osiItem.Inlines.Last());
                        }
                    }
                    else if (spanLine.Inlines.Last() is LineBreak)
                    {
                        var removeLINK = spanLine.Inlines.Remove(spanLine.Inlines.Last());
                    }
                }
            }



        }

        /// <summary>
        /// Adds the Ticketing Information line to the PNR
        /// </summary>
        /// <param name="bookingFileProperty">The booking file object from the file.</param>
        /// <param name="spanLoadTicketing">Span that represents the Ticket Information</param>
        public void LoadTicketing(BookingFile bookingFileProperty, Span spanLoadTicketing)
        {
            if ((spanLoadTicketing == null) || (bookingFileProperty == null)) return;
            
            // Clears first, so each call replaces the whole ticketing line.
            spanLoadTicketing.Inlines.Clear();

            // The link is created up front but is only inserted on the paths below.
            var itemTicketing = CurrentPNRSectionHelper.CreateLink(NonLocalizableResources.HYPERLINK_TICKETING, () => currentPnr.TicketLinkLeftButtonDown());
            string data = string.Empty;
            // Worldspan and Garrino always show the ticketing link; other systems show it only when
            // an issuance type is set.
            switch (UIHelper.Instance.CurrentTEControl.Gds)
            {
                case Gds.Garrino:
                case Gds.Worldspan:
                    // BuildGarrinoWorldspanTicketing reads TicketIssue.Text directly, so this path
                    // expects TicketIssue to be set.
                    spanLoadTicketing.Inlines.Add(itemTicketing);
                    data = data + BuildGarrinoWorldspanTicketing(bookingFileProperty);
                    break;

                default:

                    // Other systems show the link only for a known issuance type. They still add
                    // ticketing text whenever TicketIssue exists, even with Unknown, which yields
                    // empty text.
                    if (bookingFileProperty.TicketIssue != null &&
                        bookingFileProperty.TicketIssue.IssuanceType != TicketIssuance.Unknown)
                    {
                        spanLoadTicketing.Inlines.Add(itemTicketing);
                    }

                    if (bookingFileProperty.TicketIssue != null)
                    {
                        data = data + BuildElsavanApolloTicketing(bookingFileProperty);
                    }
                    break;
            }

            // The text is added even when it is empty, after the link if there is one.
            spanLoadTicketing.Inlines.Add(data);

            // Context is important for Apollo
            if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Apollo)
            {
                // Gds.Apollo also gets a helper-built span for SIMBOL_ASTERISK followed by T*;
                // nothing is added when the helper returns null.
                Span span = CurrentPNRSectionHelper.GetFormattedCommandResponse(NonLocalizableResources.SIMBOL_ASTERISK + @"T*", false);
                if (span != null)
                {
                    // The break puts the command response on its own row below the ticketing text.
                    spanLoadTicketing.Inlines.Add(new LineBreak());
                    spanLoadTicketing.Inlines.Add(span);
                }
            }
        }

        /// <summary>
        /// Refresh Electronic Data Section
        /// </summary>
        /// <param name="spanElectronicDataLine"></param>
        public void RefreshElectronicData(Span spanElectronicDataLine)
        {
            // Retrieve the section that process this data
            PnrSectionModel pnrSection = currentPnr.ListButtonsControls.Where(x => x.CommandButtonId.Equals(PNRCommandsButtonSectionConstants.PEL)).FirstOrDefault();
            // Targets the span of the section whose CommandButtonId is PEL; when no such section
            // exists, nothing happens. The span is cleared even when the new line is null, which
            // leaves the section empty.
            if (pnrSection != null)
            {
                pnrSection.PnrSpanControl.Inlines.Clear();
                if (spanElectronicDataLine != null)
                {
                    // The DataContext is copied only when the incoming span has one; otherwise the
                    // section keeps its previous context.
                    if (spanElectronicDataLine.DataContext != null)
                    {
                        pnrSection.PnrSpanControl.DataContext = spanElectronicDataLine.DataContext;
                    }
                    // The incoming span itself becomes a child of the section span.
                    pnrSection.PnrSpanControl.Inlines.Add(spanElectronicDataLine);
                }               

            }
           
        }

        #endregion

        #region private methods
        /// <summary>
        /// Format the passenger name with their additional info name, suffix and member information.
        /// </summary>
        /// <param name="passengers"></param>
        /// <returns>The span for the passenger name.</returns>
        private Span FormatPassengerName(List<Person> passengers, ref string line)
        {
            // Builds one PassengerLine per passenger in a same-surname group and appends the
            // group's text to line through the ref parameter. For Gds.Apollo, take two non-group
            // adults with LastNameNumber 1, surname X and first names A and B. The first item is
            // then FORMAT_NAMELINE_WITHCARACTER, 1, FORMAT_WITH_DOT, 2, X, FORMAT_WITH_BLANK_SPACE
            // and A. The second is FORMAT_WITH_BLANK_SPACE, B and a closing
            // FORMAT_NAMELINE_WITHCARACTER.
            Span spanline = new Span();
            
            string item = string.Empty;
            string paxType = string.Empty;

            foreach (var passenger in passengers)
            {
                // Every passenger starts as a space plus first name; the first of the group later
                // gets the surname prefix and the last gets the closing mark.
                item = Resources.FORMAT_WITH_BLANK_SPACE + passenger.FirstName;

                // Infants are marked with FORMAT_WITH_SLASH and everyone else with
                // FORMAT_WITH_DOT; the marker appears only in the first passenger's prefix.
                paxType = passenger.PassengerType.Equals(PassengerType.Infant) ? Resources.FORMAT_WITH_SLASH : Resources.FORMAT_WITH_DOT;

                // Gds.Worldspan and Gds.Garrino add middle name and prefix after FORMAT_WITH_DOT,
                // then customer information and comment data after FORMAT_SLASHDOT. They close
                // with one more FORMAT_SLASHDOT when either of those last two is present.
                if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Worldspan)
                    || UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino))
                {
                    item = Resources.FORMAT_WITH_BLANK_SPACE + passenger.FirstName;
                    if (string.IsNullOrEmpty(passenger.MiddleName) == false)
                    {
                        item = item + Resources.FORMAT_WITH_DOT + passenger.MiddleName;
                    }
                    if (string.IsNullOrEmpty(passenger.Prefix) == false)
                    {
                        item = item + Resources.FORMAT_WITH_DOT + passenger.Prefix;
                    }
                    if (string.IsNullOrEmpty(passenger.CustomerInformation) == false)
                    {
                        item = item + Resources.FORMAT_SLASHDOT + passenger.CustomerInformation;
                    }
                    if (string.IsNullOrEmpty(passenger.CommentData) == false)
                    {
                        item = item + Resources.FORMAT_SLASHDOT + passenger.CommentData;
                    }

                    if (!string.IsNullOrEmpty(passenger.CustomerInformation) || !string.IsNullOrEmpty(passenger.CommentData))
                    {
                        item = item + Resources.FORMAT_SLASHDOT;
                    }
                }


                // Apollo attaches the name remark only to the last passenger of the group;
                // Worldspan and Garrino join every member's remark onto the last passenger as well.
                if ((passenger.NameRemark != null) && (!UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Apollo) || passenger == passengers.Last()))
                {
                    if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Worldspan)
                        || UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino))
                    {
                        // Only the last passenger triggers the joined remark, so when that
                        // passenger has no NameRemark the others' remarks are not shown; null
                        // remarks of other members join as empty strings.
                        if (passenger.Equals(passengers.Last()))
                        {
                            item = item + Resources.FORMAT_SLASH + string.Join(Resources.FORMAT_WITH_BLANK_SPACE, passengers.Select(p => p.NameRemark));
                        }
                    }
                    else
                    {
                        item = item + Resources.FORMAT_SLASH + passenger.NameRemark;
                    }
                }

                // For a group entry the whole item is replaced, dropping the text built so far.
                // The new text is the number, marker, quantity format, NumberOfPassengers and
                // surname. Gds.Worldspan and Gds.Garrino use FORMAT_GROUPQUANTITY, and the others
                // use FORMAT_FOR.
                if (passenger==passengers.First())
                {
                    if (passenger.IsGroup)
                    {
                        switch (UIHelper.Instance.CurrentTEControl.Gds)
                        {
                            case Gds.Garrino:
                            case Gds.Worldspan:
                                item = Resources.FORMAT_WITH_BLANK_SPACE + passenger.LastNameNumber + paxType + Resources.FORMAT_GROUPQUANTITY + passenger.NumberOfPassengers + passengers.First().LastName;
                                break;
                            default:
                                item = Resources.FORMAT_WITH_BLANK_SPACE + passenger.LastNameNumber + paxType + Resources.FORMAT_FOR + passenger.NumberOfPassengers + passengers.First().LastName;
                                break;
                        }
                    }
                    else
                    {
                        // For a Gds not listed, passengerNumber stays 0. Only Gds.Worldspan and
                        // Gds.Garrino attach the first passenger's Suffix to the surname.
                        int passengerNumber = 0;
                        string lastName = passengers.First().LastName;

                        switch (UIHelper.Instance.CurrentTEControl.Gds)
                        {
                            case Gds.Elsavan:
                                passengerNumber = passenger.PassengerNumber;
                                break;
                            case Gds.Apollo:
                                passengerNumber = passenger.LastNameNumber;
                                break;
                            case Gds.Worldspan:
                            case Gds.Garrino:
                                passengerNumber = passenger.LastNameNumber;

                                if (!string.IsNullOrEmpty(passengers.First().Suffix))
                                {
                                    lastName = lastName + Resources.FORMAT_WITH_DOT + passengers.First().Suffix;
                                }

                                break;
                        }

                        // Elsavan numbers by PassengerNumber, Apollo and Worldspan by
                        // LastNameNumber, followed by the number of names sharing this surname.
                        item = Resources.FORMAT_NAMELINE_WITHCARACTER + passengerNumber + paxType + passengers.Count + lastName + item;
                    }
                }
                // A one-passenger group is both first and last, so it gets both the prefix and the
                // closing mark.
                if (passenger==passengers.Last())
                {
                    item = item+Resources.FORMAT_NAMELINE_WITHCARACTER;
                }
                
                line = line + item;
                // The view model gets this passenger's final item text, not the whole group's
                // line, together with PassengerNumber whichever number was printed.
                PassengerLineVM passengerViewModel = new PassengerLineVM(currentPnr, item, passenger.PassengerNumber);
                PassengerLine passengerLine = new PassengerLine
                {
                    DataContext = passengerViewModel
                };              

                spanline.Inlines.Add(passengerLine);
            }

            return spanline;
        }

        /// <summary>
        /// Sets the passengers itineraries that are associated to segments.
        /// </summary>
        /// <param name="bookingFileProperty">The bookingFileProperty object.</param>
        /// <param name="itineraryAssociated">The itinerary associated.</param>
        /// <param name="spnAssociatedItinerary">The SPN associated itinerary.</param>
        private void SetAssociatedItinerary( BookingFile bookingFileProperty, IEnumerable<BookingFileRemark> itineraryAssociated, Span spnAssociatedItinerary)
        {
            // Starts with a LineBreak that ends the second header line written by
            // LoadItineraryRemark.
            spnAssociatedItinerary.Inlines.Add(new LineBreak());

            // With no associated remarks, only a placeholder line and a break are added.
            if (!itineraryAssociated.Any())
            {
                spnAssociatedItinerary.Inlines.Add(NonLocalizableResources.LINE_NONITINERARYREMARKS_ASSOCIATED);
                spnAssociatedItinerary.Inlines.Add(new LineBreak());
                return;
            }

            // Sorted by SegmentNumber so each segment's remarks sit together; the loop handles one
            // segment per pass and jumps past its remarks. With segment numbers 1, 1, 3 the first
            // pass shows segment 1 and two remarks, and index moves to 1 and then 2. The second
            // pass shows segment 3.
            List<BookingFileRemark> bookingFileRemarksSeq = itineraryAssociated.OrderBy(p => p.SegmentNumber).ToList();
            int? firstSegmentNumber = bookingFileRemarksSeq[0].SegmentNumber;

            for (int index = 0; index < bookingFileRemarksSeq.Count(); index++)
            {
                // The query is deferred: it is built before firstSegmentNumber is updated below
                // but enumerated after, so it filters on the current remark's segment. Within a
                // segment, remarks are ordered by Number.
                var sequenceNumbers = bookingFileRemarksSeq.Where(p => p.SegmentNumber == firstSegmentNumber).OrderBy(p=>p.Number);

                if (firstSegmentNumber != bookingFileRemarksSeq[index].SegmentNumber)
                {
                    firstSegmentNumber = bookingFileRemarksSeq[index].SegmentNumber;
                }

                // SingleOrDefault throws if two segments share this number; with no match the
                // remarks are still listed, just without a segment header line.
                var segment = bookingFileProperty.Segments.Where(p=>p.SegmentNumber==firstSegmentNumber).SingleOrDefault();

                if (segment != null)
                {
                    PnrSegmentRemarkLine segmentLine = new PnrSegmentRemarkLine();
                    PnrSegmentRemarkLineVM segmendLineViewModel = new PnrSegmentRemarkLineVM(segment);
                    // FormatValues runs before the view model is bound to the line.
                    segmendLineViewModel.FormatValues();
                    segmentLine.DataContext = segmendLineViewModel;
                    spnAssociatedItinerary.Inlines.Add(segmentLine);
                }

                // Each remark is followed by a LineBreak, so the block ends with one.
                foreach (var item in sequenceNumbers)
                {
                    PnrItineraryRemarkLineVM remarkInstance = new PnrItineraryRemarkLineVM(currentPnr, item);
                    PnrItineraryRemarkLine bfRemark = new PnrItineraryRemarkLine
                   {
                       DataContext = remarkInstance
                   };

                    spnAssociatedItinerary.Inlines.Add(bfRemark);
                    spnAssociatedItinerary.Inlines.Add(new LineBreak());
                }
                int indexadd = sequenceNumbers.Count() - 1;
                index = index + indexadd;
            }
        }

        /// <summary>
        /// Sets the passengers itineraries that are not associated to segments.
        /// </summary>
        /// <param name="itineraryUnAssociated">The itinerary not associated.</param>
        /// <param name="spnUnAssociatedItinerary">The SPN not associated itinerary.</param>
        /// <param name="remarkSequence">The remark sequence.</param>
        private void SetUnAssociatedItinerary(IEnumerable<BookingFileRemark> itineraryUnAssociated, Span spnUnAssociatedItinerary, int remarkSequence)
        {
            // When empty, adds a break, the placeholder and a break; otherwise adds a break and
            // the header. Both cases then add one more break.
            if (itineraryUnAssociated.ToList().Count == 0)
            {
                spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
                spnUnAssociatedItinerary.Inlines.Add(NonLocalizableResources.LINE_NONITINERARYREMARKS_UNASSOCIATED);
                spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
            }

            if (itineraryUnAssociated.Count() > 0)
            {
                spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
                spnUnAssociatedItinerary.Inlines.Add(NonLocalizableResources.LINE_ITINERARYREMARKS_UNASSOCIATED);
            }
            
            spnUnAssociatedItinerary.Inlines.Add(new LineBreak());

            // Numbers each unassociated remark from remarkSequence + 1 in list order. Setting a
            // member through the foreach variable compiles only for a reference type, so this
            // writes Number on the booking file's own remark objects, and a later call numbers
            // them again from the associated count.
            foreach (var item in itineraryUnAssociated)
            {
                //---FIX 1 Digit Sequence NUMBER---
                item.Number = ++remarkSequence;
                PnrItineraryRemarkLineVM remarkInstance = new PnrItineraryRemarkLineVM(currentPnr, item);
                PnrItineraryRemarkLine bfRemark = new PnrItineraryRemarkLine
                {
                    DataContext = remarkInstance
                };

                spnUnAssociatedItinerary.Inlines.Add(bfRemark);
                spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Builds the Worldspan/Garrino ticketing.
        /// </summary>
        /// <param name="bookingFileProperty">The bookingFile property.</param>
        /// <returns>Returns the ticketing data.</returns>
        private string BuildGarrinoWorldspanTicketing( BookingFile bookingFileProperty)
        {
            // Returns the ticket issue text unchanged, or empty when it is null or empty;
            // TicketIssue itself must be non-null.
            string result = string.Empty;

            if (!string.IsNullOrEmpty(bookingFileProperty.TicketIssue.Text))
            {
                result = result + bookingFileProperty.TicketIssue.Text;
            }

            return result;
        }

        /// <summary>
        /// Builds the elsavan apollo ticketing.
        /// </summary>
        /// <param name="bookingFileProperty">The bookingFile property.</param>
        /// <returns>Returns the ticketing data.</returns>
        private string BuildElsavanApolloTicketing(BookingFile bookingFileProperty )
        {
            string result = string.Empty;

            // Issuance types without a case, Unknown included, give an empty string.
            switch (bookingFileProperty.TicketIssue.IssuanceType)
            {
                // Time limit: the BUTTON_CONTEN_TICKETING prefix followed directly by the text.
                case TicketIssuance.TimeLimit:
                    result = result + NonLocalizableResources.BUTTON_CONTEN_TICKETING;
                    if (!string.IsNullOrEmpty(bookingFileProperty.TicketIssue.Text))
                    {
                        result = result + bookingFileProperty.TicketIssue.Text;
                    }

                    break;

                // Each part is added only when present. The branch PCC comes after a slash, the
                // action date after a slash as ToDDDFormatString plus Common.FormatedDate, and the
                // text after SIMBOL_ASTERISK.
                case TicketIssuance.Automatic:
                case TicketIssuance.TicketAndUpdateWarningsAndErrors:
                    result += NonLocalizableResources.BUTTON_CONTEN_TICKETING_TAU;

                    if (bookingFileProperty.TicketIssue.BranchPcc != null)
                    {
                        // Only null is tested, so an empty branch PCC still adds a slash with
                        // nothing after it.
                        result = result + NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.BranchPcc;
                    }
                    
                    if (bookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                    {
                        result = result + NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.ActionDateTime.ToDDDFormatString() + Common.FormatedDate(bookingFileProperty.TicketIssue.ActionDateTime);
                    }
                                        
                    if (!string.IsNullOrEmpty(bookingFileProperty.TicketIssue.Text))
                    {
                        result = result + NonLocalizableResources.SIMBOL_ASTERISK + bookingFileProperty.TicketIssue.Text;
                    }

                    break;

                // Like the automatic case, plus the internal account number. The text is added
                // only together with the time, when ToHHMMFormatString of the action time differs
                // from FormatDoubleZero; when the time equals FormatDoubleZero, the text is left
                // out.
                case TicketIssuance.Manual:
                case TicketIssuance.TicketAndRetrieveWarningsAndErrors:
                    result = result + NonLocalizableResources.BUTTON_CONTEN_TICKETING_TAW;

                    if (bookingFileProperty.TicketIssue.BranchPcc != null)
                    {
                        result = result + NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.BranchPcc;
                    }

                    if (bookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                    {
                        result = result + NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.ActionDateTime.ToDDDFormatString() + Common.FormatedDate(bookingFileProperty.TicketIssue.ActionDateTime);
                    }

                    if (bookingFileProperty.TicketIssue.InternalAccountNumber != null)
                    {
                        result = result + NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.InternalAccountNumber;
                    }

                    if (bookingFileProperty.TicketIssue.ActionDateTime.ToHHMMFormatString() != Fenvato.Smartpoint.CommonLibrary.Constants.Constants.DateTimeFormat.FormatDoubleZero)
                    {
                        result = result + NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.ActionDateTime.ToHHMMFormatString() + NonLocalizableResources.SIMBOL_ASTERISK + bookingFileProperty.TicketIssue.Text;
                    }

                    break;

                // Airport and carrier codes follow the prefix with no separator. The time is added
                // only when it differs from FormatDoubleZero.
                case TicketIssuance.TicketingAtAirport:
                case TicketIssuance.TicketAtLocation:
                    result = result + NonLocalizableResources.BUTTON_CONTEN_TICKETING_TL;

                    if (bookingFileProperty.TicketIssue.TicketAtAirport != null && !string.IsNullOrEmpty(bookingFileProperty.TicketIssue.TicketAtAirport.Code))
                    {
                        result = result + bookingFileProperty.TicketIssue.TicketAtAirport.Code;
                    }

                    if (bookingFileProperty.TicketIssue.TicketByCarrier != null && !string.IsNullOrEmpty(bookingFileProperty.TicketIssue.TicketByCarrier.Code))
                    {
                        result = result + bookingFileProperty.TicketIssue.TicketByCarrier.Code;
                    }

                    if (bookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                    {
                        if (bookingFileProperty.TicketIssue.ActionDateTime.ToHHMMFormatString() != Fenvato.Smartpoint.CommonLibrary.Constants.Constants.DateTimeFormat.FormatDoubleZero)
                        {
                            result = result + bookingFileProperty.TicketIssue.ActionDateTime.ToHHMMFormatString();
                        }

                        // The date is added whenever ActionDateTime is set, even when the time
                        // part was left out.
                        result = result + NonLocalizableResources.SIMBOL_SLASH + Common.FormatedDate(bookingFileProperty.TicketIssue.ActionDateTime);
                    }


                    if (!string.IsNullOrEmpty(bookingFileProperty.TicketIssue.Text))
                    {
                        result = result + NonLocalizableResources.SIMBOL_ASTERISK + bookingFileProperty.TicketIssue.Text;
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Adds the addresses to data span.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="spanAddressData">The span address data.</param>
        /// <param name="linkText">The link text.</param>
        /// <param name="addLineBreak">If set to <c>true</c> [add line break].</param>
        private void AddAddressToDataSpan(Address address, Span spanAddressData, string linkText, bool addLineBreak=false)
        {
            // A null address adds nothing, including its break. Gds.Garrino and Gds.Worldspan list
            // numbered address lines; every other Gds gets the helper's address text.
            if (address != null)
            {
                switch (UIHelper.Instance.CurrentTEControl.Gds)
                {
                    case Gds.Garrino:
                    case Gds.Worldspan:
                        AddGarrinoWorldspanAddressToDataSpan(address, spanAddressData, linkText, addLineBreak);
                        break;

                    default:
                        AddElsavanApolloAddressToDataSpan(address, spanAddressData, linkText, addLineBreak);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds the elsavan apollo addresses to data span.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="spanAddressData">The span address data.</param>
        /// <param name="linkText">The link text.</param>
        /// <param name="addLineBreak">If set to <c>true</c> [add line break].</param>
        private void AddElsavanApolloAddressToDataSpan(Address address, Span spanAddressData, string linkText, bool addLineBreak=false)
        {
            // Builds one span holding the address link, the helper's text and the optional break,
            // then appends it.
            Span spanBilling = new Span();
            spanBilling.Inlines.Add(CurrentPNRSectionHelper.CreateLink(linkText, () => currentPnr.AdderssLinkLeftButtonDown()));
            spanBilling.Inlines.Add(helper.GetAddressDataFromBookingFile(address));

            if (addLineBreak)
            {
                spanBilling.Inlines.Add(new LineBreak());
            }
            spanAddressData.Inlines.Add(spanBilling);
        }

        /// <summary>
        /// Adds the garrino worldspan addresses to data span.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="spanAddressData">The span address data.</param>
        /// <param name="linkText">The link text.</param>
        /// <param name="addLineBreak">If set to <c>true</c> [add line break].</param>
        private void AddGarrinoWorldspanAddressToDataSpan(Address address, Span spanAddressData, string linkText, bool addLineBreak=false)
        {
            bool firstLine = true;
            Span spanBilling = new Span();
            spanBilling.Inlines.Add(CurrentPNRSectionHelper.CreateLink(linkText, () => currentPnr.AdderssLinkLeftButtonDown()));

            int index = 1;

            foreach (var line in address.AddressLines)
            {//If it is the first line use the dash symbol, otherwise add spaces 
                spanBilling.Inlines.Add((firstLine ? NonLocalizableResources.SIMBOL_DASH : NonLocalizableResources.FORMAT_WITH_BLANK_SPACE + string.Empty.PadRight(linkText.Length + 1)) + (index++) + Resources.FORMAT_WITH_DOT + line);

                firstLine = false;
            }

            if (addLineBreak)
            {
                spanBilling.Inlines.Add(new LineBreak());
            }
            spanAddressData.Inlines.Add(spanBilling);
        }

        /// <summary>
        /// Builds the PNR membership line.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="currentGds">The current TE.</param>
        /// <returns>Returns the view contentDetail.</returns>
        private Span BuildPnrMembershipLine(PnrMembershipLineVM viewModel, Gds currentGds)
        {
            // Gds.Worldspan and Gds.Garrino get the view from the Views.Garrino namespace; every
            // other Gds falls through to the default view, and both are bound to the same view
            // model.
            switch (currentGds)
            {
                case Gds.Worldspan:
                case Gds.Garrino:
                    return new Views.Garrino.PnrMembershipLine
                    {
                        DataContext = viewModel
                    };
            }
            return new PnrMembershipLine
                {
                    DataContext = viewModel
                };            
        }

        /// <summary>
        /// Loads the garrino worldspan form of payments.
        /// </summary>
        /// <param name="formOfPayment">The form of payment.</param>
        /// <returns>Returns the form of payments.</returns>
        private string LoadFormOfPaymentsGarrinoWorldspan(FormOfPayment formOfPayment)
        {
            // Worldspan and Garrino lines start with a space so the text sits after the link; types
            // such as None, AccountCode and Invoice leave only that space.
            string data = Resources.FORMAT_WITH_BLANK_SPACE;

            switch (formOfPayment.TypeOfPayment)
            {
                case TypeOfPayment.Cash:
                    data = data + NonLocalizableResources.TYPEOFPAYMENT_GARRINO_CASH;
                    break;

                // Tour code types are shown as a credit card: TYPEOFPAYMENT_CREDITCARD followed by
                // the card fields.
                case TypeOfPayment.Tourcode:
                case TypeOfPayment.Tours:
                    data = data + NonLocalizableResources.TYPEOFPAYMENT_CREDITCARD;
                    data = data + BuildCommonFormOfPaymentCreditCard(formOfPayment);
                    break;

                case TypeOfPayment.Cheque:
                    data = data + NonLocalizableResources.TYPEOFPAYMENT_CHEQUE;
                    break;

                case TypeOfPayment.NonRef:
                case TypeOfPayment.Miscellaneous:
                case TypeOfPayment.FreeTextFormOfPayment:
                case TypeOfPayment.ElectronicMiscellaneousDocument:
                    // NonRef and Miscellaneous get a label. Free text types and electronic
                    // miscellaneous documents show only the free text, and only when it is
                    // present.
                    if (formOfPayment.TypeOfPayment.Equals(TypeOfPayment.NonRef))
                    {
                        data = data + NonLocalizableResources.TYPEOFPAYMENT_NONREF;
                    }

                    if (formOfPayment.TypeOfPayment.Equals(TypeOfPayment.Miscellaneous))
                    {
                        data = data + NonLocalizableResources.TYPEOFPAYMENT_MISCELLANEOUS;
                    }

                    // The free text is appended with no separator after the label.
                    if (!string.IsNullOrEmpty(formOfPayment.FreeTextRemark)) data += formOfPayment.FreeTextRemark;

                    break;
                case TypeOfPayment.Freeform:
                    // Freeform appends the remark without a check; string concatenation treats
                    // null as empty, so a null remark leaves just the leading space.
                    data = data + formOfPayment.FreeTextRemark;
                    break;
                case TypeOfPayment.Unknown:
                    break;
                case TypeOfPayment.AccountCode:
                    break;
                case TypeOfPayment.Invoice:
                    break;
            }

            return data;
        }

        /// <summary>
        /// Loads the elsavan apollo form of payments.
        /// </summary>
        /// <param name="formOfPayment">The form of payment.</param>
        /// <returns>Returns the form of payments.</returns>
        private string LoadFormOfPaymentsElsavanApollo(FormOfPayment formOfPayment)
        {
            // Types without a case, such as Freeform, FreeTextFormOfPayment, Unknown and
            // AccountCode, return an empty string, and the caller then adds nothing after the
            // link.
            string data = string.Empty;

            switch (formOfPayment.TypeOfPayment)
            {
                case TypeOfPayment.Cash:
                    data = NonLocalizableResources.TYPEOFPAYMENT_CASH;
                    break;

                case TypeOfPayment.Tourcode:
                case TypeOfPayment.Tours:
                    // The FORMAT_WITH_ASTERISK prefix is left out only when both
                    // CreditCardAcceptance and ValidationByPassReq compare equal to false; if
                    // either is set, the prefix is added.
                    data = (formOfPayment.CreditCardAcceptance == false) && (formOfPayment.ValidationByPassReq == false) ? string.Empty : Resources.FORMAT_WITH_ASTERISK;
                    data = data + BuildCommonFormOfPaymentCreditCard(formOfPayment);
                    break;

                case TypeOfPayment.Cheque:
                    data = NonLocalizableResources.TYPEOFPAYMENT_CHEQUE;
                    break;

                case TypeOfPayment.NonRef:
                case TypeOfPayment.Miscellaneous:
                case TypeOfPayment.Invoice:
                case TypeOfPayment.ElectronicMiscellaneousDocument:
                    // Each label assignment replaces data instead of appending to it; electronic
                    // miscellaneous documents have no label and show only the free text.
                    if (formOfPayment.TypeOfPayment.Equals(TypeOfPayment.NonRef))
                    {
                        data = NonLocalizableResources.TYPEOFPAYMENT_NONREF;
                    }

                    if (formOfPayment.TypeOfPayment.Equals(TypeOfPayment.Miscellaneous))
                    {
                        data = NonLocalizableResources.TYPEOFPAYMENT_MISCELLANEOUS;
                    }

                    if (formOfPayment.TypeOfPayment.Equals(TypeOfPayment.Invoice))
                    {
                        // The invoice label is followed directly by InvoiceNumber.
                        data = NonLocalizableResources.TYPEOFPAYMENT_INVOICE + formOfPayment.InvoiceNumber;
                    }

                    if (!string.IsNullOrEmpty(formOfPayment.FreeTextRemark))
                    {
                        // Elsavan appends the free text directly, Apollo adds a separator first;
                        // other systems drop it.
                        if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Elsavan)
                        {
                            data = data + formOfPayment.FreeTextRemark;
                        }
                        else if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Apollo)
                        {
                            data = data + Resources.FORMAT_SLASHDOTBLANKSPACE + formOfPayment.FreeTextRemark;
                        }
                    }

                    break;
            }

            return data;
        }

        /// <summary>
        /// Builds the common form of payment for credit card gds structure.
        /// </summary>
        /// <param name="formOfPayment">The form of payment.</param>
        /// <returns>Returns common form of payment credit card.</returns>
        private string BuildCommonFormOfPaymentCreditCard(FormOfPayment formOfPayment)
        {
            // OtherIssuer uses the raw IssuerCode and any other issuer its ToCode value, followed
            // by the trimmed card number.
            string data = formOfPayment.Issuer == CreditCardIssuer.OtherIssuer ? formOfPayment.IssuerCode : formOfPayment.Issuer.ToCode();

            if ((formOfPayment.CreditCardNumber != null))
            {
                data = data + formOfPayment.CreditCardNumber.Trim();
            }

            // A set expiry date takes precedence over the string form; with neither, no expiry is
            // shown.
            if (formOfPayment.CreditCardExpirationDate != DateTime.MinValue)
            {
                data += helper.FormatedExpiration(formOfPayment.CreditCardExpirationDate);
            }
            else if (!string.IsNullOrEmpty(formOfPayment.CreditCardExpirationString))
            {
                data += helper.FormatedExpiration(formOfPayment.CreditCardExpirationString);
            }

            // Optional parts come in a fixed order: cardholder after SIMBOL_DASH, extended payment
            // after SIMBOL_SLASH, then the approval code and the signature-on-file marker, each
            // after TYPEOFPAYMENT_SLASHDOT.
            if (!string.IsNullOrEmpty(formOfPayment.CreditCardCardholder))
            {
                data = data + NonLocalizableResources.SIMBOL_DASH + formOfPayment.CreditCardCardholder;
            }

            if (!string.IsNullOrEmpty(formOfPayment.CreditCardExtendedPayment))
            {
                data = data + NonLocalizableResources.SIMBOL_SLASH + formOfPayment.CreditCardExtendedPayment;
            }

            if (!string.IsNullOrEmpty(formOfPayment.CreditCardApprovalCode))
            {
                data = data + NonLocalizableResources.TYPEOFPAYMENT_SLASHDOT + formOfPayment.CreditCardApprovalCode;
            }

            if (formOfPayment.SignatureOnFile)
            {
                data = data + NonLocalizableResources.TYPEOFPAYMENT_SLASHDOT + NonLocalizableResources.TYPEOFPAYMENT_SIGNATURE_ON_FILE;
            }

            // When every part is empty the result falls back to TYPEOFPAYMENT_CREDITCARD alone.
            if (string.IsNullOrEmpty(data))
            {
                data = NonLocalizableResources.TYPEOFPAYMENT_CREDITCARD;
            }

            return data;
        }
        #endregion
    }
}
