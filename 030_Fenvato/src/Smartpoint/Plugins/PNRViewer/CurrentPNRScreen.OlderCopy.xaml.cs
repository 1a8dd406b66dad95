/*
 * Builds a read-only view of one booking as a flow document whose sections can be shown or hidden,
 * and fills those sections from a Booking. The click handler toggles each section paragraph
 * between Collapsed and Visible. The mouse handlers colour the button paired with the paragraph
 * under the pointer. Each public Show method reads one part of the Booking and either appends line
 * objects to a named span, calling each line's reset method after adding it, or writes text into a
 * SmartText field or a text run. When nothing matches, it adds one line built with the
 * parameterless constructor. Every named element comes from the XAML, so InitializeComponent in
 * the constructor must run before any handler or Show method touches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Fenvato.CrypticDecom;
using Fenvato.TravelData;
using Fenvato.CrypticConverter;
using Res = Fenvato.Smartpoint.Plugins.PNRViewer.Properties.Resources;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
	/// <summary>
	/// Interaction logic for CurrentPNRScreen.xaml
	/// </summary>
	public partial class CurrentPNRScreen : FlowDocument
	{  
		/// <summary>
		/// Initializes a new instance of the <see cref="CurrentPNRScreen"/> class.
		/// </summary>
		public CurrentPNRScreen()
		{ 
			// Required to initialize variables
			this.InitializeComponent();
		}


		// handle the button click event
		private void CommonClickHandler(object sender, RoutedEventArgs e)
		{
			// Show All only makes sections visible and never hides them. Every other button
			// toggles just its own section between Collapsed and Visible.
			if (sender == btnAll)
			{
				// This branch lists every section paragraph that has a toggle branch below. A new
				// section needs a line here as well as its own branch and its entries in both
				// mouse handlers, or Show All will leave it collapsed.
				PhoneLinesParagraph.Visibility = Visibility.Visible;
				FormOfPaymentsParagraph.Visibility = Visibility.Visible;
				AddressDataParagraph.Visibility = Visibility.Visible;
                TicketTimeLimitParagraph.Visibility = Visibility.Visible;
                ClientFileParagraph.Visibility = Visibility.Visible;
                FiledFaresParagraph.Visibility = Visibility.Visible;
                NotepadsParagraph.Visibility = Visibility.Visible;
                InvoiceParagraph.Visibility = Visibility.Visible;
                ReviewParagraph.Visibility = Visibility.Visible;
                ItineraryParagraph.Visibility = Visibility.Visible;
                VendorLocatorsParagraph.Visibility = Visibility.Visible;
                VendorRemarksParagraph.Visibility = Visibility.Visible;
                ServiceSystemParagraph.Visibility = Visibility.Visible;
                MemberShipParagraph.Visibility = Visibility.Visible;
                EmailAddressesParagraph.Visibility = Visibility.Visible;
                SeatParagraph.Visibility = Visibility.Visible;
                DividedParagraph.Visibility = Visibility.Visible;
                AdditionalItineraryParagraph.Visibility = Visibility.Visible;
                TinParagraph.Visibility = Visibility.Visible;
                MiscellaneousParagraph.Visibility = Visibility.Visible;
                ElectronicParagraph.Visibility = Visibility.Visible;
                ReceivedFieldParagraph.Visibility = Visibility.Visible;
                PassengerInfoParagraph.Visibility = Visibility.Visible;
                GlobalInformationParagraph.Visibility = Visibility.Visible;
                CustomCheckRulesParagraph.Visibility = Visibility.Visible;
                CorporateIdentificationParagraph.Visibility = Visibility.Visible;
			}
			else if (sender == btnPhone)
			{
				// A section in any state other than Collapsed, Hidden included, is collapsed by
				// this toggle.
				if (PhoneLinesParagraph.Visibility == Visibility.Collapsed)
				{
					// Collapsed takes the paragraph out of layout, so the sections after it move
					// up. Setting Visible puts it back in the same place in the document.
					PhoneLinesParagraph.Visibility = Visibility.Visible;
				}
				else
				{
					PhoneLinesParagraph.Visibility = Visibility.Collapsed;
				}
			}
			else if (sender == btnFormOfPayments)
			{
				// Each branch below repeats the phone toggle for its own pair of button and
				// paragraph. Only the exact Collapsed value leads to Visible.
				if (FormOfPaymentsParagraph.Visibility == Visibility.Collapsed)
				{
					FormOfPaymentsParagraph.Visibility = Visibility.Visible;
				}
				else
				{
					FormOfPaymentsParagraph.Visibility = Visibility.Collapsed;
				}
			}
			else if (sender == btnAddressData)
			{
				if (AddressDataParagraph.Visibility == Visibility.Collapsed)
				{
					AddressDataParagraph.Visibility = Visibility.Visible;
				}
				else
				{
					AddressDataParagraph.Visibility = Visibility.Collapsed;
				}
			}
            else if (sender == btnTicketingArrangement)
            {
                // The ticketing arrangement button is paired with TicketTimeLimitParagraph. The
                // mouse handlers use the same pairing in reverse, from paragraph to button.
                if (TicketTimeLimitParagraph.Visibility == Visibility.Collapsed)
                {
                    TicketTimeLimitParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    TicketTimeLimitParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnClientFileReference)
            {
                if (ClientFileParagraph.Visibility == Visibility.Collapsed)
                {
                    ClientFileParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    ClientFileParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnFiledFare)
            {
                if (FiledFaresParagraph.Visibility == Visibility.Collapsed)
                {
                    FiledFaresParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    FiledFaresParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnVendorLocator)
            {
                if (VendorLocatorsParagraph.Visibility == Visibility.Collapsed)
                {
                    VendorLocatorsParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    VendorLocatorsParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnVendorRemarks)
            {
                if (VendorRemarksParagraph.Visibility == Visibility.Collapsed)
                {
                    VendorRemarksParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    VendorRemarksParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnServiceSistemInfo)
            {
                // btnServiceSistemInfo is paired with ServiceSystemParagraph. That paragraph is
                // filled by ShowServiceSystemInfo.
                if (ServiceSystemParagraph.Visibility == Visibility.Collapsed)
                {
                    ServiceSystemParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    ServiceSystemParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnAdditionalItinerary)
            {
                if (AdditionalItineraryParagraph.Visibility == Visibility.Collapsed)
                {
                    AdditionalItineraryParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    AdditionalItineraryParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnMemberShip)
            {
                if (MemberShipParagraph.Visibility == Visibility.Collapsed)
                {
                    MemberShipParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    MemberShipParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnEmailAddress)
            {
                if (EmailAddressesParagraph.Visibility == Visibility.Collapsed)
                {
                    EmailAddressesParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    EmailAddressesParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnItineraryRemarks)
            {
                // The itinerary remarks button is paired with ItineraryParagraph, and the review
                // button further down with ReviewParagraph. These pairings are matched by
                // reference, not by name.
                if (ItineraryParagraph.Visibility == Visibility.Collapsed)
                {
                    ItineraryParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    ItineraryParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnTinRemarks)
            {
                if (TinParagraph.Visibility == Visibility.Collapsed)
                {
                    TinParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    TinParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnMiscellaneous)
            {
                if (MiscellaneousParagraph.Visibility == Visibility.Collapsed)
                {
                    MiscellaneousParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    MiscellaneousParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnSeatData)
            {
                if (SeatParagraph.Visibility == Visibility.Collapsed)
                {
                    SeatParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    SeatParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnElectronicData)
            {
                if (ElectronicParagraph.Visibility == Visibility.Collapsed)
                {
                    ElectronicParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    ElectronicParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnDividedBooking)
            {
                // btnDividedBooking is paired with DividedParagraph. The text in that section is
                // written by ShowDividedBookingData.
                if (DividedParagraph.Visibility == Visibility.Collapsed)
                {
                    DividedParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    DividedParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnReviewBookingItem)
            {
                if (ReviewParagraph.Visibility == Visibility.Collapsed)
                {
                    ReviewParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    ReviewParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnNotepadRemarks)
            {
                if (NotepadsParagraph.Visibility == Visibility.Collapsed)
                {
                    NotepadsParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    NotepadsParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnInvoiceRemarks)
            {
                if (InvoiceParagraph.Visibility == Visibility.Collapsed)
                {
                    InvoiceParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    InvoiceParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnReceivedField)
            {
                if (ReceivedFieldParagraph.Visibility == Visibility.Collapsed)
                {
                    ReceivedFieldParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    ReceivedFieldParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnPassengerInformation)
            {
                // btnPassengerInformation is paired with PassengerInfoParagraph, which is not the
                // span that ShowPassengerNames fills.
                if (PassengerInfoParagraph.Visibility == Visibility.Collapsed)
                {
                    PassengerInfoParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    PassengerInfoParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnGlobalInformation)
            {
                if (GlobalInformationParagraph.Visibility == Visibility.Collapsed)
                {
                    GlobalInformationParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    GlobalInformationParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender == btnCustomCheckRules)
            {
                if (CustomCheckRulesParagraph.Visibility == Visibility.Collapsed)
                {
                    CustomCheckRulesParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    CustomCheckRulesParagraph.Visibility = Visibility.Collapsed;
                }
            }
            else 
            {
                // This last branch has no test, so a click from any sender not matched above
                // toggles the corporate identification section, not only a click on its own
                // button.
                if (CorporateIdentificationParagraph.Visibility == Visibility.Collapsed)
                {
                    CorporateIdentificationParagraph.Visibility = Visibility.Visible;
                }
                else
                {
                    CorporateIdentificationParagraph.Visibility = Visibility.Collapsed;
                }
            }
		}

        #region Defining Events for mouse enter Handling start
		/// <summary>
		/// Each section paragraph is paired with the button that controls it. While the pointer is
		/// inside the paragraph, that button's text turns white.
		/// </summary>
		private void Paragraph_MouseEnter(object sender, MouseEventArgs e)
		{
			// The paragraphs are matched by reference in the same order as the click handler. The
			// two handlers are kept in step by hand, so a new section must be added to both. Each
			// match builds a new white brush.
			if (sender == PhoneLinesParagraph)
			{
				btnPhone.Foreground = new SolidColorBrush(Colors.White);
			}
			else if (sender == FormOfPaymentsParagraph)
			{
				btnFormOfPayments.Foreground = new SolidColorBrush(Colors.White);
			}
			else if (sender == AddressDataParagraph)
			{
				btnAddressData.Foreground = new SolidColorBrush(Colors.White);
			}
            else if (sender == TicketTimeLimitParagraph)
            {
                // TicketTimeLimitParagraph lights up btnTicketingArrangement, which mirrors the
                // pairing in CommonClickHandler.
                btnTicketingArrangement.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == ClientFileParagraph)
            {
                btnClientFileReference.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == FiledFaresParagraph)
            {
                btnFiledFare.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == VendorLocatorsParagraph)
            {
                btnVendorLocator.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == VendorRemarksParagraph)
            {
                btnVendorRemarks.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == ServiceSystemParagraph)
            {
                btnServiceSistemInfo.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == AdditionalItineraryParagraph)
            {
                btnAdditionalItinerary.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == MemberShipParagraph)
            {
                btnMemberShip.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == EmailAddressesParagraph)
            {
                btnEmailAddress.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == ItineraryParagraph)
            {
                btnItineraryRemarks.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == TinParagraph)
            {
                btnTinRemarks.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == MiscellaneousParagraph)
            {
                btnMiscellaneous.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == SeatParagraph)
            {
                btnSeatData.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == ElectronicParagraph)
            {
                btnElectronicData.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == DividedParagraph)
            {
                btnDividedBooking.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == ReviewParagraph)
            {
                btnReviewBookingItem.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == NotepadsParagraph)
            {
                btnNotepadRemarks.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == InvoiceParagraph)
            {
                btnInvoiceRemarks.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == ReceivedFieldParagraph)
            {
                btnReceivedField.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == PassengerInfoParagraph)
            {
                btnPassengerInformation.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == GlobalInformationParagraph)
            {
                btnGlobalInformation.Foreground = new SolidColorBrush(Colors.White);
            }
            else if (sender == CustomCheckRulesParagraph)
            {
                btnCustomCheckRules.Foreground = new SolidColorBrush(Colors.White);
            }
            else
            {
                // This branch has no test, so any sender not listed above turns
                // btnCorporateIdentification white.
                btnCorporateIdentification.Foreground = new SolidColorBrush(Colors.White);
            }
		}
		#endregion Named HandlerParagraph_MouseEnter For Mouse Events Handling End

        #region Defining Events for mouse leave Handling start
		/// <summary>
		/// Leaving a paragraph sets its button back to RoyalBlue. The XAML colour is not restored.
		/// </summary>
		private void Paragraph_MouseLeave(object sender, MouseEventArgs e)
		{
			// This mirrors Paragraph_MouseEnter branch for branch, so a button goes back to
			// RoyalBlue only when the pointer leaves its own paragraph.
			if (sender == PhoneLinesParagraph)
			{
				btnPhone.Foreground = new SolidColorBrush(Colors.RoyalBlue);
			}
			else if (sender == FormOfPaymentsParagraph)
			{
				btnFormOfPayments.Foreground = new SolidColorBrush(Colors.RoyalBlue);
			}
			else if (sender == AddressDataParagraph)
			{
				btnAddressData.Foreground = new SolidColorBrush(Colors.RoyalBlue);
			}
            else if (sender == TicketTimeLimitParagraph)
            {
                btnTicketingArrangement.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == ClientFileParagraph)
            {
                btnClientFileReference.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == FiledFaresParagraph)
            {
                btnFiledFare.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == VendorLocatorsParagraph)
            {
                btnVendorLocator.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == VendorRemarksParagraph)
            {
                btnVendorRemarks.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == ServiceSystemParagraph)
            {
                btnServiceSistemInfo.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == AdditionalItineraryParagraph)
            {
                btnAdditionalItinerary.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == MemberShipParagraph)
            {
                btnMemberShip.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == EmailAddressesParagraph)
            {
                btnEmailAddress.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == ItineraryParagraph)
            {
                btnItineraryRemarks.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == TinParagraph)
            {
                btnTinRemarks.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == MiscellaneousParagraph)
            {
                btnMiscellaneous.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == SeatParagraph)
            {
                btnSeatData.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == ElectronicParagraph)
            {
                btnElectronicData.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == DividedParagraph)
            {
                btnDividedBooking.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == ReviewParagraph)
            {
                btnReviewBookingItem.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == NotepadsParagraph)
            {
                btnNotepadRemarks.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == InvoiceParagraph)
            {
                btnInvoiceRemarks.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == ReceivedFieldParagraph)
            {
                btnReceivedField.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == PassengerInfoParagraph)
            {
                btnPassengerInformation.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == GlobalInformationParagraph)
            {
                btnGlobalInformation.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else if (sender == CustomCheckRulesParagraph)
            {
                btnCustomCheckRules.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
            else
            {
                // Like the enter handler, this untested branch sends every unmatched sender to
                // btnCorporateIdentification.
                btnCorporateIdentification.Foreground = new SolidColorBrush(Colors.RoyalBlue);
            }
		}
		#endregion Named HandlerParagraph_MouseLeave For Mouse Events Handling End

        #region To Show/Handle PNR data into the PNRViewer

        //To Show/Handle PNR Header Information
        public void ShowPNRInformationHeader(Booking pnr)
        {
            // UserStates is searched with Contains, and each flag is tested on its own. Both
            // indicators can therefore be visible at the same time, or neither.
            if (pnr.UserStates.Contains(UserState.CreatedBySecure))
            {
                spnInUseIndicator.Visibility = Visibility.Visible;
            }
            else
            {
                spnInUseIndicator.Visibility = Visibility.Collapsed;
            }

            // Both branches set the indicator explicitly, so showing a second booking in the same
            // document hides an indicator that the first one turned on.
            if (pnr.UserStates.Contains(UserState.IsQueued))
            {
                spnQueueIndicator.Visibility = Visibility.Visible;
            }
            else
            {
                spnQueueIndicator.Visibility = Visibility.Collapsed;
            }

            // HostID is always converted with ToString, so a null HostID throws here.
            srGlobalHost.SmartText = pnr.HostID.ToString();
            // The agency code and agency name are resolved independently. A null Originator blanks
            // both, while a null Office still lets a non-null Name through.
            if (pnr.Originator != null)
            {
                if (pnr.Originator.Office != null)
                {
                    // Both nested branches write both fields, falling back to an empty string on
                    // null, so no path leaves the previous booking's agency text in place.
                    srAgencyPcc.SmartText = pnr.Originator.Office;

                    if (pnr.Originator.Name != null)
                    {
                        srAgencyName.SmartText = pnr.Originator.Name;
                    }
                    else
                    {
                        srAgencyName.SmartText = "";
                    }
                }
                else
                {
                    // A missing office code is shown as empty, but the agency name is still taken
                    // from Originator.Name when present.
                    srAgencyPcc.SmartText = "";
                    if (pnr.Originator.Name != null)
                    {
                        srAgencyName.SmartText = pnr.Originator.Name;
                    }
                    else
                    {
                        srAgencyName.SmartText = "";
                    }
                }
            }
            else
            {
                srAgencyPcc.SmartText = "";
                srAgencyName.SmartText = "";
            }

            // Unlike the agency fields, these seven values are copied as they are, with no null
            // fallback.
            srOriginalLocation.SmartText = pnr.OriginalBookingLocation;
            srRecordLocation.SmartText = pnr.RecordLocator;
            // The created-by label takes UpdateUId, while the creator sign-on label two lines down
            // takes CreatorUID. These are two different properties of the booking.
            srAgentCreatedBy.SmartText = pnr.UpdateUId;
            srBookingLocation.SmartText = pnr.BookingLocation;
            srCreatorSignon.SmartText = pnr.CreatorUID;
            srDutyCode.SmartText = pnr.DutyCode;
            srIataNumber.SmartText = pnr.IATANumber;
            // The date and the time are built separately and joined with one space.
            srCreationDate.SmartText = Common.formatedDate(pnr.CreationDateTime) + " " + pnr.CreationDateTime.ToShortTimeString();
            // Showing the header also fills passengers, which in turn fills segments. Calling
            // those methods again afterwards would add the lines twice.
            ShowPassengerNames(pnr);
        }

        //To Handle Names of Passenger
        public void ShowPassengerNames(Booking pnr)
        {
            // Passenger entries are appended to spnPassengersLines without clearing it first, one
            // per person in list order.
            if (pnr.Persons.Count > 0)
            {
                foreach (Person p in pnr.Persons)
                {
                    PassengerNames passenger = new PassengerNames();
                    // The cast to object calls the ToString override directly.
                    passenger.Name = ((object)p).ToString();
                    // PassengerNames entries are added straight as inlines, with no reset call
                    // afterwards, unlike the section line types further down.
                    spnPassengersLines.Inlines.Add(passenger);
                }
            }
            else
            {
                // A single-space name keeps the passenger area from being empty when the booking
                // has no persons.
                PassengerNames passenger = new PassengerNames();
                passenger.Name = " ";
                spnPassengersLines.Inlines.Add(passenger);
            }
            // The segment section is filled from here, not from ShowPNRInformationHeader directly,
            // so calling ShowPassengerNames on its own also fills segments.
            ShowSegments(pnr);
        }

        //To Handle Segments
        public void ShowSegments(Booking pnr)
        {
            // An empty segment list still yields one line from the parameterless constructor, so
            // the segment section always holds at least one inline after this call.
            if (pnr.Segments.Count > 0)
            {
                foreach (Segment segment in pnr.Segments)
                {
                    // Each line is added to the span before ResetBindingProperty is called. The
                    // other sections follow the same add-then-reset order.
                    PNRSegments lines = new PNRSegments(segment);
                    spnSegmentsLines.Inlines.Add(lines);
                    lines.ResetBindingProperty();
                }
            }
            else
            {
                PNRSegments lines = new PNRSegments();
                spnSegmentsLines.Inlines.Add(lines);
                lines.ResetBindingProperty();
            }
        }

        //To Show/Handle Phone Contact Lines
        public void ShowPhoneInformation(Booking pnr)
        {
            // With no general remarks at all, the loop is skipped and one default-constructed line
            // is added directly in the else branch.
            if (pnr.GeneralRemarks.Count > 0)
            {
                foreach (GeneralRemark remark in pnr.GeneralRemarks)
                {
                    // Category and type must both match. A Contact remark of type Email is shown
                    // by ShowEmailAddressesInformation instead, and other contact types are not
                    // shown by either method.
                    if (remark.Category == GeneralRemarkCategory.Contact &&
                        remark.Type == ContactType.Phone)
                    {
                        PNRPhoneLines lines = new PNRPhoneLines(remark);
                        spnPhoneLines.Inlines.Add(lines);
                        // Some line types here expose ResetBindingProperties and others
                        // ResetBindingProperty. Each call uses the name that its own type has.
                        lines.ResetBindingProperties();
                    }
                    else
                    {
                        continue;
                    }
                }
                // The placeholder test counts what the span already holds, so it relies on the
                // span being empty before this call. Content from an earlier call would suppress
                // the placeholder.
                if (spnPhoneLines.Inlines.Count < 1)
                {
                    PNRPhoneLines lines = new PNRPhoneLines();
                    spnPhoneLines.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                // This is the same default line as the one added after the loop. The two branches
                // differ only in whether the remark list was empty or simply had no phone entries.
                PNRPhoneLines lines = new PNRPhoneLines();
                spnPhoneLines.Inlines.Add(lines);
                lines.ResetBindingProperties();
            }
        }

        //To Show/Handle Form of payment lines
        public void ShowFormOfPaymentsData(Booking pnr)
        {
            // Only the title text changes here. The lines themselves go into spnFormOfPayments in
            // both branches.
            if (pnr.FormsOfPayment.Count > 0)
            {
                // The section title switches between two resources depending on whether any form
                // of payment exists.
                srFormPayments.SmartText = Res.PnrViewerFOPViewerFOP;

                // Every form of payment is shown, in list order, with no filter on its kind.
                foreach (FormOfPayment fop in pnr.FormsOfPayment)
                {
                    PNRFormOfPaymentsLines lines = new PNRFormOfPaymentsLines(fop);
                    spnFormOfPayments.Inlines.Add(lines);
                    lines.ResetBindingProperty();
                }
            }
            else
            {
                srFormPayments.SmartText = Res.PnrViewerFOP;
                PNRFormOfPaymentsLines lines = new PNRFormOfPaymentsLines();
                spnFormOfPayments.Inlines.Add(lines);
                lines.ResetBindingProperty();
            }
        }

        //To Show/Handle Address Data Lines
        public void ShowAdressDataRemarks(Booking pnr)
        {
            // When remarks exist but none match, the two lines are not cleared and keep whatever
            // text they already had.
            if (pnr.Remarks.Count > 0)
            {
                // Only General remarks are looked at. Remarks of other categories end the loop
                // body without any action, which has the same effect as the continue statements
                // inside.
                foreach (Remark remark in pnr.Remarks)
                {
                    if (remark.Category == RemarkCategory.General)
                    {
                        // A null RemarkData is skipped before Contains is called on it.
                        if (remark.RemarkData != null)
                        {
                            // The ADRS check runs first, so a remark containing both markers fills
                            // only the ADRS line. Later matches overwrite earlier ones.
                            if (remark.RemarkData.Contains("ADRS-"))
                            {
                                // Example: the remarks "ADRS-A" and then "ADRS-B" leave this line
                                // showing "ADRS-B", because each match overwrites the one before.
                                srADRSTicketTimeLimitLine.SmartText = remark.RemarkData;
                            }
                            else if (remark.RemarkData.Contains("DLVRY-"))
                            {
                                srDLVRTicketTimeLimitLine.SmartText = remark.RemarkData;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            else
            {
                // The two lines are blanked only when the booking has no remarks at all.
                srADRSTicketTimeLimitLine.SmartText = "";
                srDLVRTicketTimeLimitLine.SmartText = "";
            }
        }

        //To Show/Handle Ticket Limit Lines
        public void ShowTicketTimeLimits(Booking pnr)
        {
            // As with the address lines, this line is cleared only when the remark list is empty.
            // Remarks present with no ticket time limit among them leave the previous text in
            // place.
            if (pnr.Remarks.Count > 0)
            {
                foreach (Remark remark in pnr.Remarks)
                {
                    // RemarkData is copied without a null check here, unlike in
                    // ShowAdressDataRemarks.
                    if (remark.Category == RemarkCategory.TicketTimeLimit)
                    {
                        // Only the last ticket time limit remark is shown, because each match
                        // overwrites the line.
                        srTicketTimeLimitLine.SmartText = remark.RemarkData;
                    }
                }
            }
            else
            {
                srTicketTimeLimitLine.SmartText = "";
            }
        }

        //To Show/Handle ClientFile Reference Lines
        public void ShowClientFileReferences(Booking pnr)
        {
            // Every client file reference gets its own line, in list order, with no filtering.
            if (pnr.ClientFileReferences.Count > 0)
            {
                foreach (ClientFileReference reference in pnr.ClientFileReferences)
                {
                    PNRClientFileReferenceLines lines = new PNRClientFileReferenceLines(reference);
                    spnClientFileReference.Inlines.Add(lines);
                    lines.ResetBindingProperty();
                }
            }
            else
            {
                PNRClientFileReferenceLines lines = new PNRClientFileReferenceLines();
                spnClientFileReference.Inlines.Add(lines);
                lines.ResetBindingProperty();
            }
        }

        //To Show/Handle Filed Fares Lines
        public void ShowFiledFares(Booking pnr)
        {
            // Each stored fare becomes one line. An empty list gives the single
            // default-constructed line.
            if (pnr.StoredFares.Count > 0)
            {
                foreach (StoredFare fare in pnr.StoredFares)
                {
                    PNRFiledFareLines lines = new PNRFiledFareLines(fare);
                    spnFiledFares.Inlines.Add(lines);
                    lines.ResetBindingProperty();
                }
            }
            else
            {
                PNRFiledFareLines lines = new PNRFiledFareLines();
                spnFiledFares.Inlines.Add(lines);
                lines.ResetBindingProperty();
            }
        }

        /// <summary>
        /// Notepad remarks are collected from GeneralRemarks and added without a RemarkData null
        /// check, unlike the review and vendor remarks.
        /// </summary>
        public void ShowNotepadsInformation(Booking pnr)
        {
            if (pnr.GeneralRemarks.Count > 0)
            {
                foreach (GeneralRemark remark in pnr.GeneralRemarks)
                {
                    if (remark.Category == GeneralRemarkCategory.Notepad)
                    {
                            PNRNotepadsLines notepad = new PNRNotepadsLines(remark);
                            spnNotepadRemarks.Inlines.Add(notepad);
                            notepad.ResetBindingProperty();
                    }
                    else
                    {
                        continue;
                    }
                }
                // This count tells no match apart from no remarks only by which branch adds the
                // default line. Both cases end with exactly one default line.
                if (spnNotepadRemarks.Inlines.Count < 1)
                {
                    PNRNotepadsLines notepad = new PNRNotepadsLines();
                    spnNotepadRemarks.Inlines.Add(notepad);
                    notepad.ResetBindingProperty();
                }
            }
            else
            {
                PNRNotepadsLines notepad = new PNRNotepadsLines();
                spnNotepadRemarks.Inlines.Add(notepad);
                notepad.ResetBindingProperty();
            }
        }

        /// <summary>
        /// Invoice remarks come from Remarks, not GeneralRemarks. One with null RemarkData is
        /// skipped, so a booking whose only invoice remark has null data still gets the default
        /// line.
        /// </summary>
        public void ShowInvoiceRemarks(Booking pnr)
        {
            if (pnr.Remarks.Count > 0)
            {
                foreach (Remark remark in pnr.Remarks)
                {
                    if (remark.Category == RemarkCategory.Invoice)
                    {
                        if (remark.RemarkData != null)
                        {
                            PNRInvoiceLines invoice = new PNRInvoiceLines(remark);
                            spnInvoiceRemarks.Inlines.Add(invoice);
                            invoice.ResetBindingProperty();
                        }
                    }
                }
                if (spnInvoiceRemarks.Inlines.Count < 1)
                {
                    PNRInvoiceLines invoice = new PNRInvoiceLines();
                    spnInvoiceRemarks.Inlines.Add(invoice);
                    invoice.ResetBindingProperty();
                }
            }
            else
            {
                PNRInvoiceLines invoice = new PNRInvoiceLines();
                spnInvoiceRemarks.Inlines.Add(invoice);
                invoice.ResetBindingProperty();
            }
        }

        /// <summary>
        /// Received remarks follow the invoice pattern: category filter, null-data skip, then a
        /// default line if the span is still empty.
        /// </summary>
        public void ShowReceivedField(Booking pnr)
        {
            if (pnr.Remarks.Count > 0)
            {
                foreach (Remark remark in pnr.Remarks)
                {
                    if (remark.Category == RemarkCategory.Received)
                    {
                        if (remark.RemarkData != null)
                        {
                            PNRReceivedLines received = new PNRReceivedLines(remark);
                            spnReceivedField.Inlines.Add(received);
                            received.ResetBindingProperty();
                        }
                    }
                }
                if (spnReceivedField.Inlines.Count < 1)
                {
                    PNRReceivedLines received = new PNRReceivedLines();
                    spnReceivedField.Inlines.Add(received);
                    received.ResetBindingProperty();
                }
            }
            else
            {
                PNRReceivedLines received = new PNRReceivedLines();
                spnReceivedField.Inlines.Add(received);
                received.ResetBindingProperty();
            }
        }

        /// <summary>
        /// Review remarks are taken from GeneralRemarks. Ones with null data are dropped before a
        /// line is built.
        /// </summary>
        public void ShowReviewData(Booking pnr)
        {
            if (pnr.GeneralRemarks.Count > 0)
            {
                foreach (GeneralRemark remark in pnr.GeneralRemarks)
                {
                    if (remark.Category == GeneralRemarkCategory.Review)
                    {
                        if (remark.RemarkData != null)
                        {
                            PNRReviewLines review = new PNRReviewLines(remark);
                            spnReviewBookingItem.Inlines.Add(review);
                            review.ResetBindingProperty();
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                if (spnReviewBookingItem.Inlines.Count < 1)
                {
                    PNRReviewLines review = new PNRReviewLines();
                    spnReviewBookingItem.Inlines.Add(review);
                    review.ResetBindingProperty();
                }
            }
            else
            {
                PNRReviewLines review = new PNRReviewLines();
                spnReviewBookingItem.Inlines.Add(review);
                review.ResetBindingProperty();
            }
        }

        /// <summary>
        /// Remarks of category Information fill the global information span. The null-data rule and
        /// the default line match the invoice section.
        /// </summary>
        public void ShowGlobalInformation(Booking pnr)
        {
            if (pnr.Remarks.Count > 0)
            {
                foreach (Remark remark in pnr.Remarks)
                {
                    if (remark.Category == RemarkCategory.Information)
                    {
                        if (remark.RemarkData != null)
                        {
                            PNRGlobalInfoLines globalInfo = new PNRGlobalInfoLines(remark);
                            spnGlobalInfoLines.Inlines.Add(globalInfo);
                            globalInfo.ResetBindingProperty();
                        }
                    }
                }
                if (spnGlobalInfoLines.Inlines.Count < 1)
                {
                    PNRGlobalInfoLines globalInfo = new PNRGlobalInfoLines();
                    spnGlobalInfoLines.Inlines.Add(globalInfo);
                    globalInfo.ResetBindingProperty();
                }
            }
            else
            {
                PNRGlobalInfoLines globalInfo = new PNRGlobalInfoLines();
                spnGlobalInfoLines.Inlines.Add(globalInfo);
                globalInfo.ResetBindingProperty();
            }
        }

        public void ShowCustomCheckRules(Booking pnr)
        {
            if (pnr.Remarks.Count > 0)
            {
                // Remarks of other categories change nothing. When remarks exist but none is
                // DoNotStripHistory, the span keeps whatever it held before this call.
                foreach (Remark remark in pnr.Remarks)
                {
                    if (remark.Category == RemarkCategory.DoNotStripHistory)
                    {
                        if (remark.RemarkData != null)
                        {
                            // SetSpanText clears the span each time, so when several
                            // DoNotStripHistory remarks exist only the last one stays on screen. A
                            // remark with null data blanks the span.
                            SetSpanText(spnCustomCheckRules, Res.PnrViewerDeRemarkData);
                            // The prefix is written by SetSpanText and the remark text is appended
                            // as a second run. Example: remarks with data "A" and then "B" give
                            // the span prefix+A first, then, after the clear, prefix+B.
                            spnCustomCheckRules.Inlines.Add(new Run(remark.RemarkData));
                        }
                        else
                        {
                            SetSpanText(spnCustomCheckRules, " ");
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            else
            {
                // With an empty remark list, the span is replaced by a single space rather than
                // left as it was.
                SetSpanText(spnCustomCheckRules, " ");
            }
        }

        public void ShowCorporateIdentification(Booking pnr)
        {
            if (pnr.NomenclatureData != null)
            {
                // Only a non-null Number produces text. Both null cases go through SetSpanText, so
                // earlier content is always replaced.
                if (pnr.NomenclatureData.Number != null)
                {
                    // The corporate number is appended straight after the resource prefix with no
                    // separator. A null block or a null number shows a single space.
                    SetSpanText(spnCorporateIdentification, Res.PnrViewerCorpId + pnr.NomenclatureData.Number);
                }
                else
                {
                    SetSpanText(spnCorporateIdentification, " ");
                }
            }
            else
            {
                SetSpanText(spnCorporateIdentification, " ");
            }
        }

        // Replaces the content of a span with a single run of text
        private static void SetSpanText(Span span, string text)
        {
            // Clearing first makes this a replace, not an append. Spans written only through this
            // method can be filled again without doubling their text, unlike the spans that the
            // line-based sections add to.
            span.Inlines.Clear();
            span.Inlines.Add(new Run(text));
        }

        /// <summary>
        /// Every vendor locator gets a line, in list order, with no filter and no null check.
        /// </summary>
        public void ShowVendorLocators(Booking pnr)
        {
            if (pnr.VendorLocators.Count > 0)
            {
                foreach(VendorLocator locator in pnr.VendorLocators)
                {
                    PNRVendorLocatorsLines lines = new PNRVendorLocatorsLines(locator);
                    spnVendorLocator.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                PNRVendorLocatorsLines lines = new PNRVendorLocatorsLines();
                spnVendorLocator.Inlines.Add(lines);
                lines.ResetBindingProperties();
            }
        }

        /// <summary>
        /// Vendor remarks are taken from GeneralRemarks by category. Null data is skipped, and an
        /// empty result gets the default line.
        /// </summary>
        public void ShowVendorRemarks(Booking pnr)
        {
            if (pnr.GeneralRemarks.Count > 0)
            {
                foreach (GeneralRemark remark in pnr.GeneralRemarks)
                {
                    if (remark.Category == GeneralRemarkCategory.Vendor)
                    {
                        if (remark.RemarkData != null)
                        {
                            PNRVendorRemarkLines lines = new PNRVendorRemarkLines(remark);
                            spnVendorRemark.Inlines.Add(lines);
                            lines.ResetBindingProperties();
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                if (spnVendorRemark.Inlines.Count < 1)
                {
                    PNRVendorRemarkLines lines = new PNRVendorRemarkLines();
                    spnVendorRemark.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                PNRVendorRemarkLines lines = new PNRVendorRemarkLines();
                spnVendorRemark.Inlines.Add(lines);
                lines.ResetBindingProperties();
            }
        }

        public void ShowServiceSystemInfo(Booking pnr)
        {
            // These lists start null and are only filled for an SSR remark that reaches the
            // parsing step below; a new remark gets new lists, so no values carry over between
            // remarks.
            List<string> shareForPassengers = default(System.Collections.Generic.List<System.String>);
            List<string> testType = default(System.Collections.Generic.List<System.String>);
            List<string> parameters = default(System.Collections.Generic.List<System.String>);
            List<string> remark0 = default(System.Collections.Generic.List<System.String>);
            List<string> remark1 = default(System.Collections.Generic.List<System.String>);
            List<string> remark2 = default(System.Collections.Generic.List<System.String>);
            // Only SSR remarks take part. Every other remark is ignored in both the outer and the
            // inner loop.
            if (pnr.Remarks.Count > 0)
            {
                // This is reset for each SSR remark and set when that remark's passenger reference
                // matches another SSR with different text. Such a remark then skips the parsing
                // branch.
                bool sameSSR = false;
                // Each SSR remark is paired with every SSR remark in the same list, so the work
                // grows with the square of the SSR count.
                foreach (Remark remark in pnr.Remarks)
                {
                    if (remark.Category == RemarkCategory.SSR)
                    {
                        sameSSR = false;
                        // Each SSR remark is checked against every SSR remark, itself included.
                        // The self pair has the same data and is skipped.
                        foreach (Remark aRemark in pnr.Remarks)
                        {
                            // When the outer remark's RemarkData is null, every pair is skipped.
                            // The remark then reaches the sameSSR test with the flag false and is
                            // dropped by the null check there.
                            if (aRemark.Category == RemarkCategory.SSR)
                            {
                                if (remark.RemarkData != null)
                                {
                                    // The check compares text with string equality. Two SSRs with
                                    // the same text are treated as the same item, and their
                                    // passenger references are not compared.
                                    if (this.HasSameRemarkData(remark, aRemark))
                                    {
                                        continue;
                                    }

                                    // A new two-element list is built for each pair. Index 0 is
                                    // the outer remark's reference and index 1 the inner one's.
                                    shareForPassengers = new System.Collections.Generic.List<System.String>();
                                    shareForPassengers.Add(remark.NameReference);
                                    shareForPassengers.Add(aRemark.NameReference);

                                    // This normalises both name references. Dashes and dots are
                                    // removed, then the first two characters are dropped. A
                                    // reference shorter than two characters after this throws, and
                                    // a null reference throws at the Replace call.
                                    for (int count = 0; count <= shareForPassengers.Count - 1; count++)
                                    {
                                        // Example: "AB-1.2" loses its dash to become "AB1.2", then
                                        // its dot to become "AB12", and Remove(0, 2) leaves "12".
                                        string aReference = shareForPassengers[count].ToString().Replace("-", "");
                                        shareForPassengers[count] = aReference.Replace(".","");
                                        shareForPassengers[count] = shareForPassengers[count].Remove(0, 2);
                                    }
                                    // After sorting, both entries are equal only when the two
                                    // normalised references are identical.
                                    shareForPassengers.Sort();
                                    // With two entries, equality does not depend on their order,
                                    // so the sort only fixes which entry sits at index 0.
                                    if (shareForPassengers[0] == shareForPassengers[1])
                                    {
                                        // The flag is read before it is set, so this call receives
                                        // false.
                                        ShowServiceSystemInformation(remark, sameSSR);
                                        // Setting the flag keeps this remark out of the parsing
                                        // branch below, so it is not also added as a
                                        // PNRServicesLines here. The break stops at the first
                                        // matching pair.
                                        sameSSR = true;
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                        // The parsing below needs at least three space-separated words, each
                        // containing a '/'. Remarks that do not have them are skipped.
                        if (sameSSR == false)
                        {
                            // A remark with null RemarkData never reaches the split, so it adds no
                            // line.
                            if (remark.RemarkData != null)
                            {
                                // All of these except testType are replaced by the Split results
                                // just below. testType keeps this empty list and is filled by the
                                // copy loop.
                                testType = new System.Collections.Generic.List<System.String>();
                                parameters = new System.Collections.Generic.List<System.String>();
                                remark0 = new System.Collections.Generic.List<System.String>();
                                remark1 = new System.Collections.Generic.List<System.String>();
                                remark2 = new System.Collections.Generic.List<System.String>();

                                // Splitting on a single space keeps empty entries. Two spaces in a
                                // row therefore make an empty word with no '/', and the remark is
                                // skipped if that word falls among the first three.
                                parameters = remark.RemarkData.Split(' ').ToList();
                                // Because each of the first three words holds a '/', splitting it
                                // on '/' gives at least two parts. Index 1 of remark0, remark1 and
                                // remark2 therefore always exists.
                                if (parameters.Count < 3 || parameters.Take(3).Any(p => !p.Contains("/")))
                                {
                                    continue;
                                }
                                // Only index 1 of these lists is read, so any further '/' parts
                                // are ignored.
                                remark0 = parameters[0].Split('/').ToList();
                                remark1 = parameters[1].Split('/').ToList();
                                remark2 = parameters[2].Split('/').ToList();

                                // The parts after '/' are appended in the order third, second,
                                // first. The loop below copies only indexes 0 to 3, so remark1[1]
                                // and remark0[1] are never read.
                                parameters.Add(remark2[1]);
                                parameters.Add(remark1[1]);
                                parameters.Add(remark0[1]);

                                // testType holds parameters[0] to [3]. When the remark has three
                                // words, index 3 is remark2[1]. Only the first two entries are
                                // used.
                                for (int count = 0; count <= 3; count++)
                                {
                                    // Example: the words "X/1 Y/2 Z/3" make parameters X/1, Y/2,
                                    // Z/3, 3, 2, 1. testType becomes X/1, Y/2, Z/3, 3.
                                    testType.Add(parameters[count]);
                                }

                                string content;
                                // "FQT" is joined with a dash and every other type with a space,
                                // so content can be compared against the resource strings as one
                                // key.
                                if(testType[1]=="FQT")
                                {
                                    content = testType[0] + "-" + testType[1];
                                }
                                else
                                {
                                    // Continuing the example, testType[1] is "Y/2", so the key is
                                    // "X/1 Y/2". The second word is compared with the slash and
                                    // everything after it included.
                                    content = testType[0] + " " + testType[1];
                                }

                                // Remarks whose key matches either resource string are left out of
                                // the section.
                                if (content != Res.PnrViewerAPI && content != Res.PnrViewerAPIS)
                                {
                                    // The line is built from the whole remark, not from the parsed
                                    // parts. The parsing only decides whether the remark is shown.
                                    PNRServicesLines lines = new PNRServicesLines(remark);
                                    spnServiceSystemInfo.Inlines.Add(lines);
                                    lines.ResetBindingProperties();
                                }
                            }
                        }
                    }
                }
                // The placeholder is added only when no SSR line was added, whether because
                // nothing matched, everything was filtered out, or parsing was skipped.
                if (spnServiceSystemInfo.Inlines.Count < 1)
                {
                    PNRServicesLines lines = new PNRServicesLines();
                    spnServiceSystemInfo.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                // With no remarks at all, this default line is added without running either loop.
                PNRServicesLines lines = new PNRServicesLines();
                spnServiceSystemInfo.Inlines.Add(lines);
                lines.ResetBindingProperties();
            }
        }

        /// <summary>
        /// The remark texts are compared with string equality, so two null texts count as the same.
        /// </summary>
        private bool HasSameRemarkData(Remark remark, Remark aRemark)
        {
            // Only the text is compared. Category, name reference and every other field are
            // ignored, so any two SSR remarks with identical text count as a match.
            if ((remark.RemarkData==aRemark.RemarkData))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void ShowMemberShipData(Booking pnr)
        {
            if (pnr.NameRemarks.Count > 0)
            {
                // i is 1 while a Tier heading is open with lines under it. A blank membership line
                // and two newlines close that group before the next group starts.
                int i = 0;
                // tiles starts at 1 and is cleared after the first OneWorld heading, so that
                // heading appears at most once.
                int tiles = 1;
                // Headings and newlines go into spnMemberShip, and the lines go into
                // spnMemberLine. The two spans grow side by side as the entries are processed in
                // list order.
                foreach (NameRemark remark in pnr.NameRemarks)
                {
                    // Only these three combinations of category and type are shown. For example, a
                    // NonTransferable OneWorld remark falls to the final else and is skipped.
                    if (remark.Category == NameRemarkCategory.NonTransferable && remark.Type==NameRemarkType.Tier)
                    {
                        if (remark.RemarkData != null)
                        {
                            // The Tier heading is written only when no Tier group is open.
                            // Consecutive non-transferable tiers share one heading.
                            if(i==0)
                            {
                            // Adding a string to an inline collection wraps it in a Run, so the
                            // heading is plain text followed by two line breaks.
                            spnMemberShip.Inlines.Add(Res.PnrViewerTier );
                            spnMemberShip.Inlines.Add(new Run("\n"));
                            spnMemberShip.Inlines.Add(new Run("\n"));
                            i = 1;
                            }
                            PNRMemberShipLines lines = new PNRMemberShipLines(remark);
                            spnMemberLine.Inlines.Add(lines);
                            lines.ResetBindingProperties();
                        }
                    }
                    else if (remark.Category == NameRemarkCategory.Transferable && remark.Type == NameRemarkType.Tier)
                    {
                        // Example: NonTransferable Tier, NonTransferable Tier, Transferable Tier
                        // gives a heading and two lines, then a blank line with two newlines, then
                        // a second heading and one line.
                        if (remark.RemarkData != null)
                        {
                            // A transferable tier always closes the open group and starts a new
                            // heading. Because i is set to 0 here, the next check is always true.
                            if (i == 1)
                            {
                                // The blank membership line from the parameterless constructor is
                                // what closes the open group in spnMemberLine, matching the
                                // newlines added to spnMemberShip.
                                PNRMemberShipLines line = new PNRMemberShipLines();
                                spnMemberLine.Inlines.Add(line);
                                line.ResetBindingProperties();
                                spnMemberShip.Inlines.Add(new Run("\n"));
                                spnMemberShip.Inlines.Add(new Run("\n"));
                                i = 0;
                            }
                            if (i == 0)
                            {
                                spnMemberShip.Inlines.Add(Res.PnrViewerTier);
                                spnMemberShip.Inlines.Add(new Run("\n"));
                                spnMemberShip.Inlines.Add(new Run("\n"));
                                i = 1;
                            }
                            PNRMemberShipLines lines = new PNRMemberShipLines(remark);
                            spnMemberLine.Inlines.Add(lines);
                            lines.ResetBindingProperties();
                        }
                    }
                    else if (remark.Category == NameRemarkCategory.Transferable && remark.Type == NameRemarkType.OneWorld)
                    {
                        if (remark.RemarkData != null)
                        {
                            // A OneWorld entry closes any open Tier group first. After this, i
                            // stays 0, so a later Tier entry opens a new Tier heading.
                            if (i == 1)
                            {
                                PNRMemberShipLines line = new PNRMemberShipLines();
                                spnMemberLine.Inlines.Add(line);
                                line.ResetBindingProperties();
                                spnMemberShip.Inlines.Add(new Run("\n"));
                                spnMemberShip.Inlines.Add(new Run("\n"));
                                i = 0;
                            }
                            // Example: two OneWorld entries in a row give one OneWorld heading
                            // followed by two lines.
                            if (tiles == 1)
                            {
                                spnMemberShip.Inlines.Add(Res.PnrViewerOneWorld);
                                spnMemberShip.Inlines.Add(new Run("\n"));
                                spnMemberShip.Inlines.Add(new Run("\n"));
                                tiles = 0;
                            }
                            PNRMemberShipLines lines = new PNRMemberShipLines(remark);
                            spnMemberLine.Inlines.Add(lines);
                            lines.ResetBindingProperties();
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                // spnMemberLine stays empty when no entry had a matching category and type with
                // non-null data. In that case the heading text is replaced by the no-data message.
                if (spnMemberLine.Inlines.Count < 1)
                {
                    SetSpanText(spnMemberShip, Res.PnrViewerTierData);
                    PNRMemberShipLines lines = new PNRMemberShipLines();
                    spnMemberLine.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                // With no name remarks at all, the heading span is replaced by the no-data text
                // and one default line is added, the same as when nothing matched.
                SetSpanText(spnMemberShip, Res.PnrViewerTierData);
                PNRMemberShipLines lines = new PNRMemberShipLines();
                spnMemberLine.Inlines.Add(lines);
                lines.ResetBindingProperties();
            }
        }

        public void ShowEmailAddressesInformation(Booking pnr)
        {
            if (pnr.GeneralRemarks.Count > 0)
            {
                foreach (GeneralRemark remark in pnr.GeneralRemarks)
                {
                    // Only Contact remarks of type Email are used. The phone entries from the same
                    // list go to ShowPhoneInformation.
                    if (remark.Category == GeneralRemarkCategory.Contact &&
                        remark.Type == ContactType.Email)
                    {
                        PNREmailLines lines = new PNREmailLines(remark);
                        spnEmailAddress.Inlines.Add(lines);
                        lines.ResetBindingProperties();
                    }
                    else
                    {
                        continue;
                    }
                }
                // Like the other line sections, this relies on spnEmailAddress being empty on
                // entry. Lines from an earlier call would keep the default line from being added.
                if (spnEmailAddress.Inlines.Count < 1)
                {
                    PNREmailLines lines = new PNREmailLines();
                    spnEmailAddress.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                PNREmailLines lines = new PNREmailLines();
                spnEmailAddress.Inlines.Add(lines);
                lines.ResetBindingProperties();
            }
        }

        /// <summary>
        /// Itinerary remarks come from Remarks by category. Null data is skipped, and an empty
        /// result gets the default line.
        /// </summary>
        public void ShowItineraryRemarksInformation(Booking pnr)
        {
            if (pnr.Remarks.Count > 0)
            {
                foreach (Remark remark in pnr.Remarks)
                {
                    if (remark.Category == RemarkCategory.Itinerary)
                    {
                        if (remark.RemarkData != null)
                        {
                            PNRItineraryLines lines = new PNRItineraryLines(remark);
                            spnItineraryRemarks.Inlines.Add(lines);
                            lines.ResetBindingProperties();
                        }
                    }
                }
                if (spnItineraryRemarks.Inlines.Count < 1)
                {
                    PNRItineraryLines lines = new PNRItineraryLines();
                    spnItineraryRemarks.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                PNRItineraryLines lines = new PNRItineraryLines();
                spnItineraryRemarks.Inlines.Add(lines);
                lines.ResetBindingProperties();
            }
        }

        public void ShowSeatDataInformation(Booking pnr)
        {
            if (pnr.Segments.Count > 0)
            {
                bool hasSeat = false;

                foreach (Segment segment in pnr.Segments)
                {
                        // The as-cast yields null for any segment that is not an AirSegment, and
                        // such segments are skipped.
                        AirSegment a = segment as AirSegment;
                        if (a != null)
                        {
                            // An air segment with no seat allocations adds nothing and leaves
                            // hasSeat unchanged.
                            if (a.SeatAllocations.Count > 0)
                            {
                                // first is the segment number of the first allocation. Only the
                                // first allocation on that number gets the passenger layout. Later
                                // ones on the same number are skipped, and those on other numbers
                                // get the segment layout.
                                int first = a.SeatAllocations[0].Segment.SegmentNumber;
                                // Example: allocations on segment numbers 2, 2 and 3 give a line
                                // with true for the first, nothing for the second, and a line with
                                // false for the third.
                                bool isBeginning = true;
                                foreach (SeatAllocation seat in a.SeatAllocations)
                                {
                                    int lastSegment = seat.Segment.SegmentNumber;
                                    if (first == lastSegment && isBeginning == true)
                                    {
                                        isBeginning = false;
                                        PNRSeatLine line = new PNRSeatLine(seat, true);
                                        // Seat lines are added with no reset call, unlike most of
                                        // the other line types in this file.
                                        spnSeatLine.Inlines.Add(line);
                                    }
                                    else if (first != lastSegment)
                                    {
                                        PNRSeatLine lines = new PNRSeatLine(seat, false);
                                        spnSeatLine.Inlines.Add(lines);
                                    }
                                }
                                // This is set for any air segment that has allocations, even if
                                // only one line was added.
                                hasSeat = true;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    
                }
                // hasSeat is false only when no air segment had any allocation, and then one
                // default seat line is added.
                if (hasSeat == false)
                {
                    PNRSeatLine line = new PNRSeatLine();
                    spnSeatLine.Inlines.Add(line);
                }
            }
            else
            {
                PNRSeatLine line = new PNRSeatLine();
                spnSeatLine.Inlines.Add(line);
            }
        }

        public void ShowDividedBookingData(Booking pnr)
        {
            // The reference part and the nonrefundable part are handled in sequence. A null
            // DivideInformation goes only to the NoNr case, which leaves the associated text and
            // the title as they were.
            if (pnr.DivideInformation != null)
            {
                if (pnr.DivideInformation.BackOfficeInfo != null)
                {
                    if (pnr.DivideInformation.BackOfficeInfo.Reference != null)
                    {
                        // Example: a Reference of R sets the title to the divided-booking text and
                        // the associated field to the general-reference prefix followed directly
                        // by R.
                        srTitleItinerary.SmartText = Res.PnrViewerDivBooking;
                        srAssociatedItinerary.SmartText = Res.PnrViewerGenRef + pnr.DivideInformation.BackOfficeInfo.Reference;
                    }
                    else
                    {
                        // A missing reference at any level clears the associated text and puts a
                        // single space in the title.
                        ShowPnrReferences("NoGenRef");
                    }
                }
                else
                {
                    ShowPnrReferences("NoGenRef");
                }

                if (pnr.DivideInformation.Nonrefundables != null)
                {
                    if (pnr.DivideInformation.Nonrefundables.Count > 0)
                    {
                        // Only the first nonrefundable entry is used. Its FirstPass is matched
                        // against each person's NameNumber, and the last match wins.
                        int iFirstPass = pnr.DivideInformation.Nonrefundables[0].FirstPass;
                        // This starts empty, so the fallback below applies when no person matches
                        // or the matching person has no name part set.
                        string aPassengerData = "";
                        // All persons are scanned with no break. When several share the NameNumber
                        // and have a name, the last one wins.
                        foreach (Person p in pnr.Persons)
                        {
                            // A matching person with a null IndividualName is skipped, and so is
                            // one whose first and last names are both null. aPassengerData then
                            // stays as it was.
                            if (p.NameNumber == iFirstPass && p.IndividualName != null)
                            {
                                if (p.IndividualName.FirstName != null && p.IndividualName.LastName != null)
                                {
                                    // The last name is upper-cased and the first name is left as
                                    // is. When no usable name is found, the passenger number is
                                    // shown after the alternate resource prefix.
                                    aPassengerData = p.IndividualName.FirstName + " " + p.IndividualName.LastName.ToUpper();
                                }
                                else if (p.IndividualName.LastName != null)
                                {
                                    aPassengerData = p.IndividualName.LastName.ToUpper();
                                }
                                else if (p.IndividualName.FirstName != null)
                                {
                                    aPassengerData = p.IndividualName.FirstName;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(aPassengerData) == false)
                        {
                            srUnAssociatedItinerary.SmartText = Res.PnrViewerNRIndiv + aPassengerData;
                        }
                        else
                        {
                            // Example: FirstPass 3 with no named match gives the alternate prefix
                            // followed by "3". The int is turned into text by string
                            // concatenation.
                            srUnAssociatedItinerary.SmartText = Res.PnrViewerNRPAx00 + iFirstPass;
                        }
                    }
                    else
                    {
                        ShowPnrReferences("NoNr");
                    }
                }
                else
                {
                    ShowPnrReferences("NoNr");
                }
            }
            else
            {
                ShowPnrReferences("NoNr");
            }
        }

        /// <summary>
        /// Only the literal "NoGenRef" clears the associated-reference fields. Any other value
        /// clears the unassociated one.
        /// </summary>
        private void ShowPnrReferences(string reference)
        {
            // Callers in this file pass only "NoGenRef" or "NoNr". The comparison is exact and
            // case-sensitive.
            if (reference == "NoGenRef")
            {
                srAssociatedItinerary.SmartText = "";
                srTitleItinerary.SmartText = " ";
            }
            else
            {
                srUnAssociatedItinerary.SmartText = "";
            }
        }

        public void ShowAdditionalItineraryInformation(Booking pnr)
        {
            // A null BackOfficeStoredInfo, a null BankedPNR and an empty BankedPNR all end with
            // one default-constructed line.
            if (pnr.BackOfficeStoredInfo != null)
            {
                if (pnr.BackOfficeStoredInfo.BankedPNR != null)
                {
                    if (pnr.BackOfficeStoredInfo.BankedPNR.Count > 0)
                    {
                        // Entries are read by index in list order, and each one builds its own
                        // line.
                        for (int index = 0; index < pnr.BackOfficeStoredInfo.BankedPNR.Count; index++)
                        {
                            PNRAdditionalItineraryLines lines = new PNRAdditionalItineraryLines(pnr.BackOfficeStoredInfo.BankedPNR[index]);
                            spnAdditionalItineraryLine.Inlines.Add(lines);
                            lines.ResetBindingProperties();
                        }
                    }
                    else
                    {
                        PNRAdditionalItineraryLines line = new PNRAdditionalItineraryLines();
                        spnAdditionalItineraryLine.Inlines.Add(line);
                        line.ResetBindingProperties();
                    }
                }
                else
                {
                    PNRAdditionalItineraryLines lines = new PNRAdditionalItineraryLines();
                    spnAdditionalItineraryLine.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                PNRAdditionalItineraryLines line = new PNRAdditionalItineraryLines();
                spnAdditionalItineraryLine.Inlines.Add(line);
                line.ResetBindingProperties();
            }
        }

        public void ShowTinRemarksData(Booking pnr)
        {
            // The guard tests GeneralRemarks only. With remarks but no persons, the loops add
            // nothing and the default line is added below.
            if (pnr.GeneralRemarks.Count > 0)
            {
                // Output follows passenger order, not remark order. An OTH remark whose FirstPsgr
                // matches no person is never shown, and one that matches several persons is shown
                // once per match.
                foreach (Person aPerson in pnr.Persons)
                {
                    foreach (GeneralRemark remark in pnr.GeneralRemarks)
                    {
                        // Category and FirstPsgr must both match the current person. Remarks of
                        // other categories are never shown here, whatever their passenger number.
                        if (remark.Category == GeneralRemarkCategory.OTH && remark.FirstPsgr == aPerson.NameNumber)
                        {
                            PNRTinRemarksLines lines = new PNRTinRemarksLines(remark);
                            spnTinRemarksLine.Inlines.Add(lines);
                            lines.ResetBindingProperties();
                        }
                    }
                }
                if (spnTinRemarksLine.Inlines.Count < 1)
                {
                    PNRTinRemarksLines lines = new PNRTinRemarksLines();
                    spnTinRemarksLine.Inlines.Add(lines);
                    lines.ResetBindingProperties();
                }
            }
            else
            {
                PNRTinRemarksLines lines = new PNRTinRemarksLines();
                spnTinRemarksLine.Inlines.Add(lines);
                lines.ResetBindingProperties();
            }
        }

        public void ShowMisscellaneousInformation(Booking pnr)
        {
            if (pnr.GeneralRemarks.Count > 0)
            {
                // This filters on category and then on type. Type is compared against a
                // MiscellaneousType value.
                foreach (GeneralRemark remark in pnr.GeneralRemarks.Where(p => p.Category == GeneralRemarkCategory.Miscellaneous).Where(p => p.Type == MiscellaneousType.Freetext))
                {
                    // Each matching remark is shown in GeneralRemarks order. Null data is not
                    // checked here.
                    PNRMiscellaneousLines misc = new PNRMiscellaneousLines(remark);
                    spnMiscellaneousLine.Inlines.Add(misc);
                    misc.ResetBindingProperties();
                }
                // The filter can leave nothing even when GeneralRemarks is not empty, and in that
                // case this adds the single default line.
                if (spnMiscellaneousLine.Inlines.Count < 1)
                {
                    PNRMiscellaneousLines misc = new PNRMiscellaneousLines();
                    spnMiscellaneousLine.Inlines.Add(misc);
                    misc.ResetBindingProperties();
                }
            }
            else
            {
                PNRMiscellaneousLines misc = new PNRMiscellaneousLines();
                spnMiscellaneousLine.Inlines.Add(misc);
                misc.ResetBindingProperties();
            }
        }

        public void ShowElectronicDataInformation(Booking pnr)
        {
            // Each null level, from BackOfficeStoredInfo down to GetorCreate, and an empty
            // GetorCreate list, all lead to one default-constructed line.
            if (pnr.BackOfficeStoredInfo != null)
            {
                if (pnr.BackOfficeStoredInfo.RAR != null)
                {
                    if (pnr.BackOfficeStoredInfo.RAR.GetorCreate != null)
                    {
                        if (pnr.BackOfficeStoredInfo.RAR.GetorCreate.Count > 0)
                        {
                            // Entries of GetorCreate are read by index in list order, one line
                            // each, with ResetBindingProperty called after the add.
                            for (int index = 0; index < pnr.BackOfficeStoredInfo.RAR.GetorCreate.Count; index++)
                            {
                                PNRElectronicDataLines electronicInfo = new PNRElectronicDataLines(pnr.BackOfficeStoredInfo.RAR.GetorCreate[index]);
                                spnElectronicDataLine.Inlines.Add(electronicInfo);
                                electronicInfo.ResetBindingProperty();
                            }
                        }
                        else
                        {
                            PNRElectronicDataLines electronicInfo = new PNRElectronicDataLines();
                            spnElectronicDataLine.Inlines.Add(electronicInfo);
                            electronicInfo.ResetBindingProperty();
                        }
                    }
                    else
                    {
                        PNRElectronicDataLines electronicInfo = new PNRElectronicDataLines();
                        spnElectronicDataLine.Inlines.Add(electronicInfo);
                        electronicInfo.ResetBindingProperty();
                    }
                }
                else
                {
                    PNRElectronicDataLines electronicInfo = new PNRElectronicDataLines();
                    spnElectronicDataLine.Inlines.Add(electronicInfo);
                    electronicInfo.ResetBindingProperty();
                }
            }
            else
            {
                PNRElectronicDataLines electronicInfo = new PNRElectronicDataLines();
                spnElectronicDataLine.Inlines.Add(electronicInfo);
                electronicInfo.ResetBindingProperty();
            }
        }

        #endregion
    }
}
