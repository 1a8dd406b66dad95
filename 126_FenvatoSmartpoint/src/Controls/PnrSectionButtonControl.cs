using System;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr.Sections;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.TravelData;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Loads the individual sections of the pnr into the given spans
    /// by handing them to the section loaders.
    /// </summary>
    public class PnrSectionButtonControl : SimpleViewModelBase
    {
        /// <summary>
        /// Sections loaded from terminal command output; several methods here route the same
        /// section to this loader instead of the pnrSection loader.
        /// </summary>
        private CommandSections commandSection;

        /// <summary>
        /// The only loader built with the screen view model, so it is the one that needs that model
        /// while filling spans.
        /// </summary>
        private CurrentPNRSections pnrSection;

        /// <summary>
        /// Loader for booking file sections that need neither the screen view model nor terminal
        /// commands.
        /// </summary>
        private BookingFileSections bookingFileSections;

        /// <summary>
        /// Loader for sections such as electronic data and filed fares.
        /// </summary>
        private InvokePluginsSections invokePluginsSections;

        /// <summary>
        /// Initializes a new instance of the <see cref="PnrSectionButtonControl"/> class.
        /// </summary>
        /// <param name="currentPnrScreenViewModel">The current pnr screen view model.</param>
        public PnrSectionButtonControl(CurrentPnrScreenVM currentPnrScreenViewModel)
        {
            // All four loaders are created once here and reused by every call, so any state they
            // keep lasts as long as this control.
            this.commandSection = new CommandSections();
            this.bookingFileSections = new BookingFileSections();
            this.invokePluginsSections = new InvokePluginsSections();
            // The screen view model is passed only to this loader; the other three are created
            // without it.
            this.pnrSection = new CurrentPNRSections(currentPnrScreenViewModel);
        }

        /// <summary>
        /// Loads the additional itinerary.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanAdditionalItineraryLine">The span additional itinerary line.</param>
        public void LoadAdditionalItinerary(BookingFile bookingFileProperty, Span spanAdditionalItineraryLine)
        {
            // Every Load method below only forwards to one loader and adds nothing to the span
            // itself, so the spans fill as that loader fills them.
            this.commandSection.LoadAdditionalItinerary(bookingFileProperty, spanAdditionalItineraryLine);
        }

        /// <summary>
        /// Loads the additional services data.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanAdditionalServiceInfoLine">The span additional service info line.</param>
        public void LoadAdditionalServicesData(BookingFile bookingFileProperty, Span spanAdditionalServiceInfoLine)
        {
            this.commandSection.LoadAdditionalServicesData(bookingFileProperty, spanAdditionalServiceInfoLine);
        }

        /// <summary>
        /// Loads the address data.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanAddressData">The span address data.</param>
        public void LoadAddressData(BookingFile bookingFileProperty, Span spanAddressData)
        {
            this.pnrSection.LoadAddressData(bookingFileProperty, spanAddressData);
        }

        /// <summary>
        /// Loads the address and email.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanAddressEmail">The span address email.</param>
        public void LoadAddressAndEmail(BookingFile bookingFileProperty, Span spanAddressEmail)
        {
            // The address block and its two blank lines are written only when at least one of the
            // three addresses exists, so an email-only record starts directly with the email.
            if (bookingFileProperty.CustomerAddress != null || bookingFileProperty.BillingAddress != null ||
                bookingFileProperty.DeliveryAddress != null)
            {
                // Addresses and email go into the same span, so the two line breaks after the
                // addresses are what separate them from the email text.
                this.pnrSection.LoadAddressData(bookingFileProperty, spanAddressEmail);
                spanAddressEmail.Inlines.Add(new LineBreak());
                spanAddressEmail.Inlines.Add(new LineBreak());
            }

            // The email is always loaded, even with no address; false here differs from the
            // two-argument call in LoadEmailAddress below.
            this.pnrSection.LoadEmailAddress(bookingFileProperty, spanAddressEmail, false);
        }

        /// <summary>
        /// Loads the CI remarks.
        /// </summary>
        /// <param name="spanCustomerIdLine">The span customer id line.</param>
        public void LoadCIRemarks(Span spanCustomerIdLine)
        {
            this.commandSection.LoadCIRemarks(spanCustomerIdLine);
        }

        /// <summary>
        /// Loads the client files.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanClientFileReference">The span client file reference.</param>
        public void LoadClientFiles(BookingFile bookingFileProperty, Span spanClientFileReference)
        {
            this.bookingFileSections.LoadClientFiles(bookingFileProperty, spanClientFileReference);
        }

        /// <summary>
        /// Loads the corporate identification.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanCorporateIdentification">The span corporate identification.</param>
        public void LoadCorporateIdentification(BookingFile bookingFileProperty, Span spanCorporateIdentification)
        {
            this.bookingFileSections.LoadCorporateIdentification(bookingFileProperty, spanCorporateIdentification);
        }

        /// <summary>
        /// Loads the custom check rules.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanCustomCheckRules">The span custom check rules.</param>
        public void LoadCustomCheckRules(BookingFile bookingFileProperty, Span spanCustomCheckRules)
        {
            this.bookingFileSections.LoadCustomCheckRules(bookingFileProperty, spanCustomCheckRules);
        }

        /// <summary>
        /// Loads the customer id.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanCustomerIdLine">The span customer id line.</param>
        public void LoadCustomerId(BookingFile bookingFileProperty, Span spanCustomerIdLine)
        {
            this.bookingFileSections.LoadCustomerId(bookingFileProperty, spanCustomerIdLine);
        }

        /// <summary>
        /// Loads the divided BF.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanDividedLine">The span divided line.</param>
        public void LoadDividedBF(BookingFile bookingFileProperty, Span spanDividedLine)
        {
            this.bookingFileSections.LoadDividedBF(bookingFileProperty, spanDividedLine);
        }

        /// <summary>
        /// Loads the electronic data.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanElectronicDataLine">The span electronic data line.</param>
        public void LoadElectronicData(BookingFile bookingFileProperty, Span spanElectronicDataLine)
        {
            this.invokePluginsSections.LoadElectronicData(bookingFileProperty, spanElectronicDataLine);
        }

        /// <summary>
        /// Loads the card.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanCard">The span card.</param>
        public void LoadCard(BookingFile bookingFileProperty, Span spanCard)
        {
            this.bookingFileSections.LoadCard(bookingFileProperty, spanCard);
        }

        /// <summary>
        /// Loads the email address.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanEmailAddress">The email address.</param>
        public void LoadEmailAddress(BookingFile bookingFileProperty, Span spanEmailAddress)
        {
            // Unlike LoadAddressAndEmail, this uses the loader's two-argument overload without the
            // false flag.
            this.pnrSection.LoadEmailAddress(bookingFileProperty, spanEmailAddress);
        }

        /// <summary>
        /// Loads the EMD list.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanListLine">The span list line.</param>
        public void LoadEmdList(BookingFile bookingFileProperty, Span spanListLine)
        {
            this.commandSection.LoadEmdList(bookingFileProperty, spanListLine);
        }

        /// <summary>
        /// Loads the filed fares.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanFiledFares">The span filed fares.</param>
        public void LoadFiledFares(BookingFile bookingFileProperty, Span spanFiledFares)
        {
            // False gives the short filed fare view; LoadFullFiledFares passes true to the same
            // loader for the full view.
            this.invokePluginsSections.LoadFiledFares(bookingFileProperty, spanFiledFares, false);
        }

        /// <summary>
        /// Same loader as LoadFiledFares, differing only by the true flag for the full view.
        /// </summary>
        public void LoadFullFiledFares(BookingFile bookingFileProperty, Span spanFiledFares)
        {
            this.invokePluginsSections.LoadFiledFares(bookingFileProperty, spanFiledFares, true);
        }

        /// <summary>
        /// Unlike the Load methods, this goes to a separate Update call on the same loader.
        /// </summary>
        public void UpdateFiledFares(BookingFile bookingFileProperty, Span spanFiledFares)
        {
            this.invokePluginsSections.UpdateFiledFares(bookingFileProperty, spanFiledFares);
        }

        /// <summary>
        /// Loads the form of payments.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanFormOfPayments">The span form of payments.</param>
        public void LoadFormOfPayments(BookingFile bookingFileProperty, Span spanFormOfPayments)
        {
            this.pnrSection.LoadFormOfPayments(bookingFileProperty, spanFormOfPayments);
        }

        /// <summary>
        /// Loads the global information.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanGlobalInfoLines">The span global info lines.</param>
        public void LoadGlobalInformation(BookingFile bookingFileProperty, Span spanGlobalInfoLines)
        {
            this.bookingFileSections.LoadGlobalInformation(bookingFileProperty, spanGlobalInfoLines);
        }

        /// <summary>
        /// Loads the invoice remark.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanInvoiceRemarks">The span invoice remarks.</param>
        public void LoadInvoiceRemark(BookingFile bookingFileProperty, Span spanInvoiceRemarks)
        {
            this.pnrSection.LoadInvoiceRemark(bookingFileProperty, spanInvoiceRemarks);
        }

        /// <summary>
        /// Loads the itinerary remark.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanItineraryRemark">The span itinerary remark.</param>
        public void LoadItineraryRemark(BookingFile bookingFileProperty, Span spanItineraryRemark)
        {
            this.pnrSection.LoadItineraryRemark(bookingFileProperty, spanItineraryRemark);
        }

        /// <summary>
        /// Loads the leisure shopper paragraph.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanLeisureShopper">The span leisure shopper.</param>
        public void LoadLeisureShopperParagraph(BookingFile bookingFileProperty, Span spanLeisureShopper)
        {
            this.commandSection.LoadLeisureShopperParagraph(bookingFileProperty, spanLeisureShopper);
        }

        /// <summary>
        /// Loads the membership.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanMemberLine">The span member line.</param>
        public void LoadMembership(BookingFile bookingFileProperty, Span spanMemberLine)
        {
            this.pnrSection.LoadMembership(bookingFileProperty, spanMemberLine);
        }

        /// <summary>
        /// Loads the miscellaneous charges.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanMiscellaneousLine">The span miscellaneous line.</param>
        public void LoadMiscellaneousCharges(BookingFile bookingFileProperty, Span spanMiscellaneousLine)
        {
            this.commandSection.LoadMiscellaneousCharges(bookingFileProperty, spanMiscellaneousLine);
        }

        /// <summary>
        /// Loads the passenger information.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanPassengerInfoLine">The span passenger info line.</param>
        public void LoadPassengerInformation(BookingFile bookingFileProperty, Span spanPassengerInfoLine)
        {
            this.commandSection.LoadPassengerInformation(bookingFileProperty, spanPassengerInfoLine);
        }

        /// <summary>
        /// Loads the passenger.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanPassengersLines">The span passengers lines.</param>
        public void LoadPassengers(BookingFile bookingFileProperty, Span spanPassengersLines)
        {
            this.pnrSection.LoadPassengers(bookingFileProperty, spanPassengersLines);
        }

        /// <summary>
        /// Loads the phone.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanPhoneLines">The span phone lines.</param>
        public void LoadPhones(BookingFile bookingFileProperty, Span spanPhoneLines)
        {
            this.pnrSection.LoadPhones(bookingFileProperty, spanPhoneLines);
        }

        /// <summary>
        /// Loads the postscript messages.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanPostScript">The span post script.</param>
        public void LoadPostscriptMessages(BookingFile bookingFileProperty, Span spanPostScript)
        {
            this.bookingFileSections.LoadPostscriptMessages(bookingFileProperty, spanPostScript);
        }

        /// <summary>
        /// Loads the received field.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanReceivedFieldLine">The span received field line.</param>
        public void LoadReceivedField(BookingFile bookingFileProperty, Span spanReceivedFieldLine)
        {
            this.commandSection.LoadReceivedField(bookingFileProperty, spanReceivedFieldLine);
        }

        /// <summary>
        /// Loads the reminder.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanReviewBookingItem">The span review booking item.</param>
        public void LoadReminders(BookingFile bookingFileProperty, Span spanReviewBookingItem)
        {
            this.pnrSection.LoadReminders(bookingFileProperty, spanReviewBookingItem);
        }

        /// <summary>
        /// Loads the seat data.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanSeatLine">The span seat line.</param>
        public void LoadSeatData(BookingFile bookingFileProperty, Span spanSeatLine)
        {
            this.commandSection.LoadSeatData(bookingFileProperty, spanSeatLine);
        }

        /// <summary>
        /// Loads the segments.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanSegmentsLines">The span segments lines.</param>
        public void LoadSegments(BookingFile bookingFileProperty, Span spanSegmentsLines)
        {
            this.pnrSection.LoadSegments(bookingFileProperty, spanSegmentsLines);
        }

        /// <summary>
        /// Loads the service special requirements.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanLine">The span line.</param>
        public void LoadServiceSpecialRequirements(BookingFile bookingFileProperty, Span spanLine)
        {
            this.pnrSection.LoadServiceSpecialRequirements(bookingFileProperty, spanLine);
        }

        /// <summary>
        /// Same section as LoadServiceSpecialRequirements, but filled by the command loader instead
        /// of from the booking file record.
        /// </summary>
        public void LoadServiceSpecialRequirementsFromTerminal(BookingFile bookingFileProperty, Span spanLine)
        {
            this.commandSection.LoadServiceSpecialRequirements(bookingFileProperty, spanLine);
        }

        /// <summary>
        /// Loads the ticketing.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanLoadTicketing">The span load ticketing.</param>
        public void LoadTicketing(BookingFile bookingFileProperty, Span spanLoadTicketing)
        {
            this.pnrSection.LoadTicketing(bookingFileProperty, spanLoadTicketing);
        }

        /// <summary>
        /// Loads the tin remarks.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanTinRemarksLine">The span tin remarks line.</param>
        public void LoadTinRemarks(BookingFile bookingFileProperty, Span spanTinRemarksLine)
        {
            this.commandSection.LoadTinRemarks(bookingFileProperty, spanTinRemarksLine);
        }

        /// <summary>
        /// Loads the vendor confirmation paragraph.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanVendorConfirmation">The span vendor confirmation.</param>
        public void LoadVendorConfirmationParagraph(BookingFile bookingFileProperty, Span spanVendorConfirmation)
        {
            this.commandSection.LoadVendorConfirmationParagraph(bookingFileProperty, spanVendorConfirmation);
        }

        /// <summary>
        /// Loads the vendor locators.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanVendorLocator">The span vendor locator.</param>
        public void LoadVendorLocators(BookingFile bookingFileProperty, Span spanVendorLocator)
        {
            this.bookingFileSections.LoadVendorLocators(bookingFileProperty, spanVendorLocator);
        }

        /// <summary>
        /// Loads the vendor remarks.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spanVendorRemark">The span vendor remark.</param>
        public void LoadVendorRemarks(BookingFile bookingFileProperty, Span spanVendorRemark)
        {
            this.bookingFileSections.LoadVendorRemarks(bookingFileProperty, spanVendorRemark);
        }

        /// <summary>
        /// Loads the note pad remark.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param> 
        /// <param name="spannotePadRemarks">The span note pad remarks.</param>
        public void LoadnotePadRemark(BookingFile bookingFileProperty, Span spannotePadRemarks)
        {
            this.pnrSection.LoadnotePadRemark(bookingFileProperty, spannotePadRemarks);
        }

        /// <summary>
        /// Same section as LoadnotePadRemark, but filled by the command loader.
        /// </summary>
        public void LoadnotePadRemarkFromTerminal(BookingFile bookingFileProperty, Span spannotePadRemarks)
        {
            this.commandSection.LoadnotePadRemark(bookingFileProperty, spannotePadRemarks);
        }

        /// <summary>
        /// Overload that takes the remarks directly, so the caller chooses the remark list instead
        /// of passing the whole booking file.
        /// </summary>
        public void LoadnotePadRemark(System.Collections.ObjectModel.ReadOnlyCollection<BookingFileRemark> remarks, Span spannotePadRemarks)
        {
            this.pnrSection.LoadnotePadRemark(remarks, spannotePadRemarks);
        }

        /// <summary>
        /// Needs no booking file; the current PNR loader refreshes the span itself.
        /// </summary>
        public void RefreshElectronicData(Span spanElectronicDataLine)
        {
            this.pnrSection.RefreshElectronicData(spanElectronicDataLine);
        }

        public void LoadDocumentInstructions(BookingFile bookingFileProperty, Span spanDocumentInstructions)
        {
            this.commandSection.LoadDocumentInstructions(bookingFileProperty, spanDocumentInstructions);
        }

        public void LoadStoredFareQuotes(BookingFile bookingFileProperty, Span spanStoredFareQuotes)
        {
            this.commandSection.LoadStoredFareQuotes(bookingFileProperty, spanStoredFareQuotes);
        }
    }
}
