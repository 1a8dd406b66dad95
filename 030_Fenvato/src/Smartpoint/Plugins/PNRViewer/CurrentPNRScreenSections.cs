/*
 * Turns off the show flag of every PNR section on Viewer except the one whose button name is
 * given. Each of the 26 flags is checked on its own, so the order of the checks does not matter.
 * Example: SetFalseValues("btnSeatData") sets 25 flags to false and leaves ShowSeatData as it was.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public partial class CurrentPNRScreen
    {
        /// <summary>
        /// Single view mode: clears the show flag of every section except the one whose button is
        /// named <paramref name="buttonName"/>, so at most that section stays shown. "btnAll", an
        /// empty name or any other name clears them all.
        /// </summary>
        internal void SetFalseValues(string buttonName)
        {
            // The != operator compares strings ordinally and is case-sensitive, so "BTNPHONE"
            // counts as a different name and clears this flag too. A null name differs from every
            // literal and clears all flags.
            if (buttonName != "btnPhone")
            {
                // Flags are only ever cleared here, never set to true: the section that matches
                // keeps whatever value it already had.
                this.Viewer.ShowPhone = false;
            }

            if (buttonName != "btnFormOfPayments")
            {
                this.Viewer.ShowFormOfPayments = false;
            }

            if (buttonName != "btnAddressData")
            {
                this.Viewer.ShowAddressData = false;
            }

            // Button and flag names differ here: btnTicketingArrangement guards ShowTicket.
            if (buttonName != "btnTicketingArrangement")
            {
                this.Viewer.ShowTicket = false;
            }

            if (buttonName != "btnClientFileReference")
            {
                this.Viewer.ShowClientFileReference = false;
            }

            if (buttonName != "btnFiledFare")
            {
                this.Viewer.ShowFiledFare = false;
            }

            if (buttonName != "btnVendorLocator")
            {
                this.Viewer.ShowVendorLocator = false;
            }

            if (buttonName != "btnVendorRemarks")
            {
                this.Viewer.ShowVendorRemarks = false;
            }

            // The comparison is literal, so the button must be named with this exact spelling,
            // Sistem.
            if (buttonName != "btnServiceSistemInfo")
            {
                this.Viewer.ShowServiceSistemInfo = false;
            }

            if (buttonName != "btnAdditionalItinerary")
            {
                this.Viewer.ShowAdditionalItinerary = false;
            }

            if (buttonName != "btnMemberShip")
            {
                this.Viewer.ShowMemberShip = false;
            }

            if (buttonName != "btnEmailAddress")
            {
                this.Viewer.ShowEmailAddress = false;
            }

            if (buttonName != "btnItineraryRemarks")
            {
                this.Viewer.ShowItineraryRemarks = false;
            }

            if (buttonName != "btnTinRemarks")
            {
                this.Viewer.ShowTinRemarks = false;
            }

            if (buttonName != "btnMiscellaneous")
            {
                this.Viewer.ShowMiscellaneous = false;
            }

            if (buttonName != "btnSeatData")
            {
                this.Viewer.ShowSeatData = false;
            }

            if (buttonName != "btnElectronicData")
            {
                this.Viewer.ShowElectronicData = false;
            }

            if (buttonName != "btnDividedBooking")
            {
                this.Viewer.ShowDividedBooking = false;
            }

            if (buttonName != "btnReviewBookingItem")
            {
                this.Viewer.ShowReviewBookingItem = false;
            }

            if (buttonName != "btnNotepadRemarks")
            {
                this.Viewer.ShowNotepadRemarks = false;
            }

            if (buttonName != "btnInvoiceRemarks")
            {
                this.Viewer.ShowInvoiceRemarks = false;
            }

            if (buttonName != "btnReceivedField")
            {
                this.Viewer.ShowReceivedField = false;
            }

            // btnPassengerInformation guards ShowPassengerInfo, whose name is shorter.
            if (buttonName != "btnPassengerInformation")
            {
                this.Viewer.ShowPassengerInfo = false;
            }

            if (buttonName != "btnGlobalInformation")
            {
                this.Viewer.ShowGlobalInformation = false;
            }

            if (buttonName != "btnCustomCheckRules")
            {
                this.Viewer.ShowCustomCheckRules = false;
            }

            // Any show flag that has no check in this method keeps its value on every call, so a
            // section added to Viewer stays shown when another single section is picked.
            if (buttonName != "btnCorporateIdentification")
            {
                this.Viewer.ShowCorporateIdentification = false;
            }
        }
    }
}
