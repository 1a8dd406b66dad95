/*
 * Decides which section toggles appear on the booking-file screen and which sections the viewer
 * turns on, based on what the loaded booking file holds, and moves the toggle strip between the
 * top and the bottom of the document. ShowButtons and ChangeShowValues read the same
 * BookingFileProperty data and both call IsThereAdditionalItinerary, which looks for priced car
 * rentals or hotels carrying certain optional data codes. Refresh hands control back to the owning
 * PNRViewer plugin to render again. UpdateButtons rearranges TopParagraph, MiddleParagraph and the
 * shared Buttons inline, and GetNextSegment finds the segment that follows an air or open-air
 * segment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
// ReSharper disable PossibleNullReferenceException

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    ///<summary>
    /// Interaction logic for CurrentPNRScreen.xaml
    ///</summary>
    public partial class CurrentPNRScreen : FlowDocument
    {
        /// <summary>
        /// Makes a toggle visible whenever its booking-file section has content. It only ever sets
        /// Visibility.Visible and never collapses a button, so any button that should start hidden
        /// must already be hidden before this runs.
        /// </summary>
        private void ShowButtons()
        {
            if (BookingFileProperty.PhoneNumbers.Count > 0)
            {
                btnPhone.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.FormOfPayment != null)
            {
                btnFormOfPayments.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.CustomerAddress != null || BookingFileProperty.DeliveryAddress != null)
            {
                btnAddressData.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.Remarks.Count > 0)
            {
                btnNotepadRemarks.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.TicketIssue.IssuanceType != TicketIssuance.Unknown)
            {
                btnTicketingArrangement.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.ClientFileAssociations.Count > 0)
            {
                btnClientFileReference.Visibility = Visibility.Visible;
            }
            // The filed-fare button needs at least one filed fare, and the first filed fare must
            // also hold at least one fare. A filed fare with an empty Fares list leaves the button
            // as it is.
            if (BookingFileProperty.FiledFares.Count > 0 && BookingFileProperty.FiledFares[0].Fares.Count > 0)
            {
                btnFiledFare.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.VendorLocators.Count > 0)
            {
                btnVendorLocator.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.VendorRemarks.Count > 0)
            {
                btnVendorRemarks.Visibility = Visibility.Visible;
            }
            // Programmatic SSRs, OSI remarks and manual SSRs all share one button, so any one of
            // the three being non-empty is enough to show it.
            if (BookingFileProperty.ProgrammaticSsrs.Count > 0 || BookingFileProperty.OtherSupplementaryInformationRemarks.Count > 0 || BookingFileProperty.ManualSsrs.Count > 0)
            {
                btnServiceSistemInfo.Visibility = Visibility.Visible;
            }
            // Shows the membership button when at least one passenger has a frequent flyer card.
            // Passengers without cards are ignored.
            if (BookingFileProperty.Passengers.Where(p => p.FrequentFlyerCards.Count > 0).Count() > 0)
            {
                btnMemberShip.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.EmailAddresses.Count > 0)
            {
                btnEmailAddress.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.ItineraryRemarks.Count > 0)
            {
                btnItineraryRemarks.Visibility = Visibility.Visible;
            }
            // Seat data is shown either for explicit seat allocations or for any air segment whose
            // carrier code is exactly "9F", even when there are no allocations.
            if (BookingFileProperty.SeatAllocations.Count > 0 ||
                BookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "9F").ToList().Count() > 0)
            {
                btnSeatData.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.InvoiceRemarks.Count > 0)
            {
                btnInvoiceRemarks.Visibility = Visibility.Visible;
            }
            // One flag drives two buttons, so ticket-number remarks and electronic data always
            // appear together.
            if (BookingFileProperty.TicketNumbersExists)
            {
                btnTinRemarks.Visibility = Visibility.Visible;
                btnElectronicData.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.Reminders.Count > 0)
            {
                btnReviewBookingItem.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.BookingFileLinks.Count > 0)
            {
                btnDividedBooking.Visibility = Visibility.Visible;
            }
            // Unlike the other checks, this one scans the car and hotel segments rather than a
            // single collection count.
            if (IsThereAdditionalItinerary())
            {
                btnAdditionalItinerary.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.McoDataExists)
            {
                btnMiscellaneous.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.GlobalAccessUntranslatableItems.Count > 0)
            {
                btnGlobalInformation.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.CustomCheckRules.Count > 0)
            {
                btnCustomCheckRules.Visibility = Visibility.Visible;
            }
            if (BookingFileProperty.CorporateIdentificationLines.Count > 0)
            {
                btnCorporateIdentification.Visibility = Visibility.Visible;
            }

            // The received field and passenger information buttons exist only on a "1G"
            // (Elsavan) connection; passenger information is shown there
            // even for an empty booking.
            if (App.UIHelper.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Elsavan)
            {
                if (BookingFileProperty.BookingFileHaveBeenChanged)
                {
                    btnReceivedField.Visibility = Visibility.Visible;
                }
                btnPassengerInformation.Visibility = Visibility.Visible;
            }

            // The "all" toggle appears when any of the listed section conditions holds. This
            // condition is written out separately from the per-button checks above, so it has to
            // be kept in step with them when a section is added or changed.
            if (BookingFileProperty.PhoneNumbers.Count > 0 || BookingFileProperty.FormOfPayment != null ||
                BookingFileProperty.CustomerAddress != null || BookingFileProperty.DeliveryAddress != null ||
                BookingFileProperty.Remarks.Count > 0 || BookingFileProperty.TicketIssue.IssuanceType != TicketIssuance.Unknown ||
                BookingFileProperty.ClientFileAssociations.Count > 0 || BookingFileProperty.FiledFares.Count > 0 ||
                BookingFileProperty.VendorLocators.Count > 0 || BookingFileProperty.VendorRemarks.Count > 0 ||
                BookingFileProperty.ProgrammaticSsrs.Count > 0 || BookingFileProperty.OtherSupplementaryInformationRemarks.Count > 0 ||
                BookingFileProperty.ManualSsrs.Count > 0 || BookingFileProperty.Passengers.Where(p => p.FrequentFlyerCards.Count > 0).Count() > 0 ||
                BookingFileProperty.EmailAddresses.Count > 0 || BookingFileProperty.ItineraryRemarks.Count > 0 ||
                BookingFileProperty.SeatAllocations.Count > 0 || BookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "9F").ToList().Count() > 0 ||
                BookingFileProperty.InvoiceRemarks.Count > 0 || BookingFileProperty.TicketNumbersExists ||
                BookingFileProperty.Reminders.Count > 0 || BookingFileProperty.BookingFileLinks.Count > 0 ||
                IsThereAdditionalItinerary() || BookingFileProperty.BookingFileHaveBeenChanged || 
                BookingFileProperty.McoDataExists ||  BookingFileProperty.CustomCheckRules.Count > 0 ||
                BookingFileProperty.CorporateIdentificationLines.Count > 0)
            {
                btnAll.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Sets the viewer's Show flags from the same booking-file tests that ShowButtons uses, so
        /// that sections with content start out displayed. Like ShowButtons, it only sets flags to
        /// true and never clears one.
        /// </summary>
        private void ChangeShowValues()
        {
            if (BookingFileProperty.PhoneNumbers.Count > 0)
            {
                Viewer.ShowPhone = true;
            }
            if (BookingFileProperty.CustomerAddress != null || BookingFileProperty.DeliveryAddress != null)
            {
                Viewer.ShowAddressData = true;
            }
            if (BookingFileProperty.FormOfPayment != null)
            {
                Viewer.ShowFormOfPayments = true;
            }
            if (BookingFileProperty.InvoiceRemarks.Count > 0)
            {
                Viewer.ShowInvoiceRemarks = true;
            }
            if (BookingFileProperty.Remarks.Count > 0)
            {
                Viewer.ShowNotepadRemarks = true;
            }
            if (BookingFileProperty.Reminders.Count > 0)
            {
                Viewer.ShowReviewBookingItem = true;
            }
            if (BookingFileProperty.TicketIssue.IssuanceType != TicketIssuance.Unknown)
            {
                Viewer.ShowTicket = true;
            }
            if (IsThereAdditionalItinerary())
            {
                Viewer.ShowAdditionalItinerary = true;
            }
            if (BookingFileProperty.TicketNumbersExists)
            {
                Viewer.ShowElectronicData = true;
                Viewer.ShowTinRemarks = true;
            }
            if (BookingFileProperty.BookingFileLinks.Count > 0)
            {
                Viewer.ShowDividedBooking = true;
            }
            if (BookingFileProperty.SeatAllocations.Count > 0 ||
                BookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "9F").ToList().Count() > 0)
            {
                Viewer.ShowSeatData = true;
            }
            if (BookingFileProperty.ItineraryRemarks.Count > 0)
            {
                Viewer.ShowItineraryRemarks = true;
            }
            if (BookingFileProperty.EmailAddresses.Count > 0)
            {
                Viewer.ShowEmailAddress = true;
            }
            if (BookingFileProperty.Passengers.Where(p => p.FrequentFlyerCards.Count > 0).Count() > 0)
            {
                Viewer.ShowMemberShip = true;
            }
            if (BookingFileProperty.ProgrammaticSsrs.Count > 0 || BookingFileProperty.OtherSupplementaryInformationRemarks.Count > 0 || BookingFileProperty.ManualSsrs.Count > 0)
            {
                Viewer.ShowServiceSistemInfo = true;
            }
            if (BookingFileProperty.VendorRemarks.Count > 0)
            {
                Viewer.ShowVendorRemarks = true;
            }
            if (BookingFileProperty.VendorLocators.Count > 0)
            {
                Viewer.ShowVendorLocator = true;
            }
            // Only the count of filed fares is checked here. The button in ShowButtons also
            // requires the first filed fare to contain fares.
            if (BookingFileProperty.FiledFares.Count > 0)
            {
                Viewer.ShowFiledFare = true;
            }
            if (BookingFileProperty.ClientFileAssociations.Count > 0)
            {
                Viewer.ShowClientFileReference = true;
            }
            if (BookingFileProperty.McoDataExists)
            {
                Viewer.ShowMiscellaneous = true;
            }

            // Follows the same connection rule as in ShowButtons: the received field flag depends
            // on the booking file having been changed, while passenger info is set on every
            // Elsavan connection.
            if (App.UIHelper.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Elsavan)
            {
                if (BookingFileProperty.BookingFileHaveBeenChanged)
                {
                    Viewer.ShowReceivedField = true;
                }
                Viewer.ShowPassengerInfo = true;
            }

            if (BookingFileProperty.GlobalAccessUntranslatableItems.Count > 0)
            {
                Viewer.ShowGlobalInformation = true;
            }

            if (BookingFileProperty.CustomCheckRules.Count > 0)
            {
                Viewer.ShowCustomCheckRules = true;
            }

            if (BookingFileProperty.CorporateIdentificationLines.Count > 0)
            {
                Viewer.ShowCorporateIdentification = true;
            }
        }

        /// <summary>
        /// Returns the segment after the given one, or null. The type checks use GetType().Equals,
        /// so they match only the exact AirSegment and OpenAirSegment types and not derived types.
        /// Every other type returns null.
        /// </summary>
        private Segment GetNextSegment(Segment currentSegment)
        {
            try
            {
                if (currentSegment.GetType().Equals(typeof(AirSegment)))
                {
                    try
                    {
                        // Takes the first air segment in collection order whose SegmentNumber is
                        // greater than the current one. First() throws when no such segment
                        // exists, and the catch below handles that case.
                        var nextSegment = BookingFileProperty.Segments.Where(p => p.SegmentType == SegmentType.Air && p.SegmentNumber > currentSegment.SegmentNumber).First();
                        return nextSegment;
                    }
                    catch
                    {
                        // With no later air segment, this falls back to the first itinerary-remark
                        // segment in the booking, whatever its number. If there is no itinerary
                        // remark either, First() throws again and the outer catch returns null.
                        var nextSegment = BookingFileProperty.Segments.Where(p => p.SegmentType == SegmentType.ItineraryRemark).First();
                        return nextSegment;
                    }
                }
                // For an open-air segment only a later itinerary remark counts. For example, from
                // segment 3 it picks the first remark numbered 4 or above.
                if (currentSegment.GetType().Equals(typeof(OpenAirSegment)))
                {
                    var nextSegment = BookingFileProperty.Segments.Where(p => p.SegmentType == SegmentType.ItineraryRemark && p.SegmentNumber > currentSegment.SegmentNumber).First();
                    return nextSegment;
                }
                return null;
            }
            catch
            {
                // Any exception, including a null currentSegment or an empty match, ends up here
                // as null, so callers must handle a missing next segment.
                return null;
            }
        }

        /// <summary>
        /// Returns true when any car segment has a positive ApproximateTotalAmount, or when any
        /// hotel segment carries optional data with code PT, TR, DR or GI.
        /// </summary>
        private bool IsThereAdditionalItinerary()
        {
            bool check = false;

            List<Segment> cars = BookingFileProperty.Segments.Where(t => t.SegmentType == SegmentType.Car).ToList();
            if (cars.Count > 0)
            {
                // Each car-type segment is treated as a CarRentalSegment. A car with amount 0 does
                // not count, while one with amount 120 makes the check true.
                Segment car = cars.Where(p => (p as CarRentalSegment).ApproximateTotalAmount > 0).FirstOrDefault();
                if (car != null)
                {
                    check = true;
                }
            }
            // The hotels are scanned only when no priced car rental was found.
            if (check)
            {
                return check;
            }
            List<Segment> hotels = BookingFileProperty.Segments.Where(t => t.SegmentType == SegmentType.Hotel).ToList();
            if (hotels.Count > 0)
            {
                // The foreach casts each hotel-type segment to HotelSegment.
                foreach (HotelSegment hotelSegment in hotels)
                {
                    foreach (Keyword item in hotelSegment.OptionalData)
                    {
                        // Codes are compared ordinal and case-insensitive, so "tr" matches as well
                        // as "TR".
                        if (item.Code.Equals("PT", System.StringComparison.OrdinalIgnoreCase) || item.Code.Equals("TR", System.StringComparison.OrdinalIgnoreCase) || item.Code.Equals("DR", System.StringComparison.OrdinalIgnoreCase) || item.Code.Equals("GI", System.StringComparison.OrdinalIgnoreCase))
                        {
                            check = true;
                            // This break leaves only the keyword loop. The outer loop still visits
                            // the remaining hotels, but check stays true, so the result does not
                            // change.
                            break;
                        }
                    }
                }
            }

            return check;
        }

        /// <summary>
        /// Asks the owning PNRViewer to render again with the current ShowAll setting. ParentPlugin
        /// must be a PNRViewer, or the cast throws InvalidCastException.
        /// </summary>
        private void Refresh()
        {
            PNRViewer parentPlugin = (PNRViewer)ParentPlugin;
            parentPlugin.RenderResults(null, ShowAll, true, false);
        }

        /// <summary>
        /// Moves the single Buttons inline into TopParagraph or MiddleParagraph and removes the
        /// paragraph that is not in use from the document blocks.
        /// </summary>
        private void UpdateButtons()
        {
            // buttons on top; 
            if (ShowButtonsTop)
            {
                // Puts TopParagraph back as the first block if an earlier bottom layout removed
                // it.
                if (!this.Blocks.FirstBlock.Equals(this.TopParagraph))
                {
                    this.Blocks.InsertBefore(this.Blocks.FirstBlock, this.TopParagraph);
                }
                // A WPF inline can have only one parent, so Buttons is removed from both
                // paragraphs before it is added again. Removing it from a paragraph that does not
                // hold it has no effect.
                this.MiddleParagraph.Inlines.Remove(this.Buttons);
                this.TopParagraph.Inlines.Remove(this.Buttons);
                this.TopParagraph.Inlines.Add(this.Buttons);
                this.Blocks.Remove(this.MiddleParagraph);
            }
            else // buttons at bottom
            { 
                // Removing and then re-adding MiddleParagraph makes it the last block, wherever it
                // was before.
                this.Blocks.Remove(this.MiddleParagraph);
                this.Blocks.Add(this.MiddleParagraph);
                this.TopParagraph.Inlines.Remove(this.Buttons);
                this.MiddleParagraph.Inlines.Remove(this.Buttons);
                this.MiddleParagraph.Inlines.Add(this.Buttons);
                // Drops TopParagraph from the blocks so that only the bottom strip remains. The
                // top branch re-inserts it when the layout switches back.
                this.Blocks.Remove(this.TopParagraph);
            }
        }
    }
}
