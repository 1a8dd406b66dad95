/*
 * Shows or hides each section of the current PNR display to match the Viewer's Show flags, and
 * fills the sections that are visible. UpdateSection goes through the sections in a fixed order.
 * Each section is a paragraph and a span held as fields of the screen. Every section is first
 * detached from Blocks, and a visible one is then appended again and its loader is called. Because
 * of this, the on-screen order comes from the order of the checks and not from which flags
 * changed. The Viewer flags, the paragraph and span fields, and BookingFileProperty are the state
 * shared with the rest of the screen.
 */
using System.Linq;
using System.Windows;
using System.Collections.Generic;


namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for CurrentPNR.xaml
    /// </summary>
    public partial class CurrentPNRScreen
    {
        /// <summary>
        /// Rebuilds the document to match the current Viewer display flags. Each section pairs a
        /// paragraph with its span. A hidden section has its span taken out of the paragraph and
        /// the paragraph taken out of Blocks. A shown section has both put back and, for most
        /// sections, its content reloaded. Call again after the flags change.
        /// </summary>
        internal void UpdateSection()
        {
            // Refreshes the buttons before any section is touched, so the buttons reflect the
            // flags even if a later loader fails.
            UpdateButtons();

            // The phone check comes first, so phones is the first section appended on each pass.
            // Blocks.Add puts it after any blocks in Blocks that this method does not manage.
            if (!Viewer.ShowPhone)
            {
                // Removing an element that is not in the collection returns false rather than
                // throwing. Hiding a section that is already hidden therefore does nothing.
                PhoneLinesParagraph.Inlines.Remove(spnPhoneLines);
                // Both the span and its paragraph are detached, so a hidden section leaves none of
                // its own elements in Blocks or in the paragraph.
                Blocks.Remove(PhoneLinesParagraph);
            }
            else
            {
                // A visible section is removed before it is added back. This way an already shown
                // section moves to the end instead of being added a second time. Example: phone
                // and address are shown, then the form of payments flag is set and this runs
                // again. All three are removed and appended in check order, which gives phone,
                // form of payments, address.
                PhoneLinesParagraph.Inlines.Remove(spnPhoneLines);
                Blocks.Remove(PhoneLinesParagraph);
                // The span goes back into its paragraph before the paragraph returns to Blocks.
                // Add appends it after any other inlines the paragraph holds.
                PhoneLinesParagraph.Inlines.Add(spnPhoneLines);
                // Blocks.Add appends at the end of the document. Sections put back in one pass
                // therefore appear in the order of the checks below. Moving a block here changes
                // where it shows on screen.
                Blocks.Add(PhoneLinesParagraph);

                // Loading runs only after the paragraph is back in Blocks, so the content is
                // filled into a span that is already displayed. A hidden section is never loaded.
                LoadPhones();
            }

            // Form of payments is checked second, so when it is visible it always follows phones.
            // A section's position depends only on where its block sits in this method.
            if (!Viewer.ShowFormOfPayments)
            {
                FormOfPaymentsParagraph.Inlines.Remove(spnFormOfPayments);
                Blocks.Remove(FormOfPaymentsParagraph);
            }
            else
            {
                FormOfPaymentsParagraph.Inlines.Remove(spnFormOfPayments);
                Blocks.Remove(FormOfPaymentsParagraph);
                FormOfPaymentsParagraph.Inlines.Add(spnFormOfPayments);
                Blocks.Add(FormOfPaymentsParagraph);

                // Like the other loaders here, this runs on every call while its flag is set, not
                // only when the section changes from hidden to shown. It therefore runs again on
                // each call, even when the booking data has not changed.
                LoadFormOfPayments();
            }

            // Address data follows form of payments in the appended order.
            if (!Viewer.ShowAddressData)
            {
                AddressDataParagraph.Inlines.Remove(spnAddressData);
                Blocks.Remove(AddressDataParagraph);
            }
            else
            {
                AddressDataParagraph.Inlines.Remove(spnAddressData);
                Blocks.Remove(AddressDataParagraph);
                AddressDataParagraph.Inlines.Add(spnAddressData);
                Blocks.Add(AddressDataParagraph);

                LoadAddressData();
            }

            // The ShowTicket flag controls the ticket time limit paragraph and its span, and
            // LoadTicketing fills it.
            if (!Viewer.ShowTicket)
            {
                TicketTimeLimitParagraph.Inlines.Remove(spnTicketTimeLimit);
                Blocks.Remove(TicketTimeLimitParagraph);
            }
            else
            {
                TicketTimeLimitParagraph.Inlines.Remove(spnTicketTimeLimit);
                Blocks.Remove(TicketTimeLimitParagraph);
                TicketTimeLimitParagraph.Inlines.Add(spnTicketTimeLimit);
                Blocks.Add(TicketTimeLimitParagraph);

                LoadTicketing();
            }

            // The client file reference section uses ClientFileParagraph together with
            // spnClientFileReference. Keep this pairing when editing, because the paragraph name
            // and the span name differ.
            if (!Viewer.ShowClientFileReference)
            {
                ClientFileParagraph.Inlines.Remove(spnClientFileReference);
                Blocks.Remove(ClientFileParagraph);
            }
            else
            {
                ClientFileParagraph.Inlines.Remove(spnClientFileReference);
                Blocks.Remove(ClientFileParagraph);
                ClientFileParagraph.Inlines.Add(spnClientFileReference);                
                Blocks.Add(ClientFileParagraph);

                LoadClientFiles();
            }

            if (!Viewer.ShowFiledFare)
            {
                FiledFaresParagraph.Inlines.Remove(spnFiledFares);
                Blocks.Remove(FiledFaresParagraph);
            }
            else
            {
                FiledFaresParagraph.Inlines.Remove(spnFiledFares);
                Blocks.Remove(FiledFaresParagraph);
                FiledFaresParagraph.Inlines.Add(spnFiledFares);
                Blocks.Add(FiledFaresParagraph);

                LoadFiledFares();
            }

            // The ShowReviewBookingItem flag controls ReviewParagraph, and its loader is
            // LoadReminders. The flag, the paragraph and the loader have different names, so
            // change all three together.
            if (!Viewer.ShowReviewBookingItem)
            {
                ReviewParagraph.Inlines.Remove(spnReviewBookingItem);
                Blocks.Remove(ReviewParagraph);
            }
            else
            {
                ReviewParagraph.Inlines.Remove(spnReviewBookingItem);
                Blocks.Remove(ReviewParagraph);
                ReviewParagraph.Inlines.Add(spnReviewBookingItem);
                Blocks.Add(ReviewParagraph);

                LoadReminders();
            }

            // Notepad remarks is the only section in this method whose loader receives an
            // argument. It gets the remarks taken from BookingFileProperty.
            if (!Viewer.ShowNotepadRemarks)
            {
                NotepadsParagraph.Inlines.Remove(spnNotepadRemarks);
                Blocks.Remove(NotepadsParagraph);
            }
            else
            {
                NotepadsParagraph.Inlines.Remove(spnNotepadRemarks);
                Blocks.Remove(NotepadsParagraph);
                NotepadsParagraph.Inlines.Add(spnNotepadRemarks);
                Blocks.Add(NotepadsParagraph);

                // Hands over a list copy of the remarks, so the loader works on a snapshot and not
                // on the live Remarks sequence.
                LoadNotePadRemark(BookingFileProperty.Remarks.ToList());
            }

            // Invoice remarks come right after notepad remarks when both are visible.
            if (!Viewer.ShowInvoiceRemarks)
            {
                InvoiceParagraph.Inlines.Remove(spnInvoiceRemarks);
                Blocks.Remove(InvoiceParagraph);
            }
            else
            {
                InvoiceParagraph.Inlines.Remove(spnInvoiceRemarks);
                Blocks.Remove(InvoiceParagraph);
                InvoiceParagraph.Inlines.Add(spnInvoiceRemarks);
                Blocks.Add(InvoiceParagraph);

                LoadInvoiceRemark();
            }

            if (!Viewer.ShowItineraryRemarks)
            {
                ItineraryParagraph.Inlines.Remove(spnItineraryRemarks);
                Blocks.Remove(ItineraryParagraph);
            }
            else
            {
                ItineraryParagraph.Inlines.Remove(spnItineraryRemarks);
                Blocks.Remove(ItineraryParagraph);
                ItineraryParagraph.Inlines.Add(spnItineraryRemarks);     
                Blocks.Add(ItineraryParagraph);

                LoadItineraryRemark();
            }

            // Vendor locators and vendor remarks are separate sections, each with its own flag, so
            // either one can be shown without the other.
            if (!Viewer.ShowVendorLocator)
            {
                VendorLocatorsParagraph.Inlines.Remove(spnVendorLocators);
                Blocks.Remove(VendorLocatorsParagraph);
            }
            else
            {
                VendorLocatorsParagraph.Inlines.Remove(spnVendorLocators);
                Blocks.Remove(VendorLocatorsParagraph);
                VendorLocatorsParagraph.Inlines.Add(spnVendorLocators);
                Blocks.Add(VendorLocatorsParagraph);

                LoadVendorLocators();
            }

            if (!Viewer.ShowVendorRemarks)
            {
                VendorRemarksParagraph.Inlines.Remove(spnVendorRemarks);
                Blocks.Remove(VendorRemarksParagraph);
            }
            else
            {
                VendorRemarksParagraph.Inlines.Remove(spnVendorRemarks);
                Blocks.Remove(VendorRemarksParagraph);
                VendorRemarksParagraph.Inlines.Add(spnVendorRemarks);
                Blocks.Add(VendorRemarksParagraph);

                LoadVendorRemarks();
            }

            // ShowServiceSistemInfo controls ServiceSystemParagraph, and its loader is
            // LoadServiceSpecialRequirements.
            if (!Viewer.ShowServiceSistemInfo)
            {
                ServiceSystemParagraph.Inlines.Remove(spnServiceSystemInfo);
                Blocks.Remove(ServiceSystemParagraph);
            }
            else
            {
                ServiceSystemParagraph.Inlines.Remove(spnServiceSystemInfo);
                Blocks.Remove(ServiceSystemParagraph);
                ServiceSystemParagraph.Inlines.Add(spnServiceSystemInfo);
                Blocks.Add(ServiceSystemParagraph);

                LoadServiceSpecialRequirements();
            }

            // Membership, email addresses and seat data follow in that order, and each one is
            // loaded while its flag is set.
            if (!Viewer.ShowMemberShip)
            {
                MemberShipParagraph.Inlines.Remove(spnMemberShip);
                Blocks.Remove(MemberShipParagraph);
            }
            else
            {
                MemberShipParagraph.Inlines.Remove(spnMemberShip);
                Blocks.Remove(MemberShipParagraph);
                MemberShipParagraph.Inlines.Add(spnMemberShip);
                Blocks.Add(MemberShipParagraph);

                LoadMembership();
            }

            if (!Viewer.ShowEmailAddress)
            {
                EmailAddressesParagraph.Inlines.Remove(spnEmailAddresses);
                Blocks.Remove(EmailAddressesParagraph);
            }
            else
            {
                EmailAddressesParagraph.Inlines.Remove(spnEmailAddresses);
                Blocks.Remove(EmailAddressesParagraph);
                EmailAddressesParagraph.Inlines.Add(spnEmailAddresses);
                Blocks.Add(EmailAddressesParagraph);

                LoadEmailAddress();
            }

            if (!Viewer.ShowSeatData)
            {
                SeatParagraph.Inlines.Remove(spnSeatData);
                Blocks.Remove(SeatParagraph);
            }
            else
            {
                SeatParagraph.Inlines.Remove(spnSeatData);
                Blocks.Remove(SeatParagraph);
                SeatParagraph.Inlines.Add(spnSeatData);
                Blocks.Add(SeatParagraph);

                LoadSeatData();
            }

            // The divided booking section is filled by LoadDividedBF.
            if (!Viewer.ShowDividedBooking)
            {
                DividedParagraph.Inlines.Remove(spnDividedBooking);
                Blocks.Remove(DividedParagraph);
            }
            else
            {
                DividedParagraph.Inlines.Remove(spnDividedBooking);
                Blocks.Remove(DividedParagraph);
                DividedParagraph.Inlines.Add(spnDividedBooking);
                Blocks.Add(DividedParagraph);

                LoadDividedBF();
            }

            if (!Viewer.ShowAdditionalItinerary)
            {
                AdditionalItineraryParagraph.Inlines.Remove(spnAdditionalItinerary);
                Blocks.Remove(AdditionalItineraryParagraph);
            }
            else
            {
                AdditionalItineraryParagraph.Inlines.Remove(spnAdditionalItinerary);
                Blocks.Remove(AdditionalItineraryParagraph);
                // This section and the TIN, electronic data, miscellaneous, received field and
                // passenger info sections have no load call here. Showing one only restores
                // whatever its span already holds.
                AdditionalItineraryParagraph.Inlines.Add(spnAdditionalItinerary);
                Blocks.Add(AdditionalItineraryParagraph);
            }

            // TIN remarks are restored without a load call.
            if (!Viewer.ShowTinRemarks)
            {
                TinParagraph.Inlines.Remove(spnTinRemarks);
                Blocks.Remove(TinParagraph);
            }
            else
            {
                TinParagraph.Inlines.Remove(spnTinRemarks);
                Blocks.Remove(TinParagraph);
                TinParagraph.Inlines.Add(spnTinRemarks);
                // Removing the span from its paragraph does not remove the span's own inlines.
                // Showing the section again therefore brings back whatever the span held when it
                // was hidden.
                Blocks.Add(TinParagraph);
            }

            // Electronic data is only reattached here, in the same way as the TIN section.
            if (!Viewer.ShowElectronicData)
            {
                ElectronicParagraph.Inlines.Remove(spnElectronicData);
                Blocks.Remove(ElectronicParagraph);
            }
            else
            {
                ElectronicParagraph.Inlines.Remove(spnElectronicData);
                Blocks.Remove(ElectronicParagraph);
                ElectronicParagraph.Inlines.Add(spnElectronicData);
                Blocks.Add(ElectronicParagraph);
            }

            // Miscellaneous is only reattached here and never filled.
            if (!Viewer.ShowMiscellaneous)
            {
                MiscellaneousParagraph.Inlines.Remove(spnMiscellaneous);
                Blocks.Remove(MiscellaneousParagraph);
            }
            else
            {
                MiscellaneousParagraph.Inlines.Remove(spnMiscellaneous);
                Blocks.Remove(MiscellaneousParagraph);
                MiscellaneousParagraph.Inlines.Add(spnMiscellaneous);
                Blocks.Add(MiscellaneousParagraph);
            }

            // The received field is only reattached here, with no loader.
            if (!Viewer.ShowReceivedField)
            {
                ReceivedFieldParagraph.Inlines.Remove(spnReceivedField);
                Blocks.Remove(ReceivedFieldParagraph);
            }
            else
            {
                ReceivedFieldParagraph.Inlines.Remove(spnReceivedField);
                Blocks.Remove(ReceivedFieldParagraph);
                ReceivedFieldParagraph.Inlines.Add(spnReceivedField);
                Blocks.Add(ReceivedFieldParagraph);
            }

            // Passenger info is only reattached. It is the last of the sections that show without
            // being reloaded.
            if (!Viewer.ShowPassengerInfo)
            {
                PassengerInfoParagraph.Inlines.Remove(spnPassengerInfo);
                Blocks.Remove(PassengerInfoParagraph);
            }
            else
            {
                PassengerInfoParagraph.Inlines.Remove(spnPassengerInfo);
                Blocks.Remove(PassengerInfoParagraph);
                PassengerInfoParagraph.Inlines.Add(spnPassengerInfo);
                Blocks.Add(PassengerInfoParagraph);
            }

            if (!Viewer.ShowGlobalInformation)
            {
                GlobalInformationParagraph.Inlines.Remove(spnGlobalInformation);
                Blocks.Remove(GlobalInformationParagraph);
            }
            else
            {
                GlobalInformationParagraph.Inlines.Remove(spnGlobalInformation);
                Blocks.Remove(GlobalInformationParagraph);
                GlobalInformationParagraph.Inlines.Add(spnGlobalInformation);
                Blocks.Add(GlobalInformationParagraph);

                // Unlike the six sections above, global information is reloaded each time it is
                // shown.
                LoadGlobalInformation();
            }

            // Custom check rules and corporate identification are checked last, so when they are
            // visible they are the final sections this method appends to Blocks.
            if (!Viewer.ShowCustomCheckRules)
            {
                CustomCheckRulesParagraph.Inlines.Remove(spnCustomCheckRules);
                Blocks.Remove(CustomCheckRulesParagraph);
            }
            else
            {
                CustomCheckRulesParagraph.Inlines.Remove(spnCustomCheckRules);
                Blocks.Remove(CustomCheckRulesParagraph);
                CustomCheckRulesParagraph.Inlines.Add(spnCustomCheckRules);
                Blocks.Add(CustomCheckRulesParagraph);

                LoadCustomCheckRules();
            }

            // Corporate identification is the last check. When it is visible it ends up after
            // every other visible section managed here.
            if (!Viewer.ShowCorporateIdentification)
            {
                CorporateIdentificationParagraph.Inlines.Remove(spnCorporateIdentification);
                Blocks.Remove(CorporateIdentificationParagraph);
            }
            else
            {
                CorporateIdentificationParagraph.Inlines.Remove(spnCorporateIdentification);
                Blocks.Remove(CorporateIdentificationParagraph);
                CorporateIdentificationParagraph.Inlines.Add(spnCorporateIdentification);
                Blocks.Add(CorporateIdentificationParagraph);

                // Nothing runs after this loader, so the buttons that were refreshed at the start
                // are not updated again after any of the sections are loaded.
                LoadCorporateIdentification();
            }
        }
    }
}
