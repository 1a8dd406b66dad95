/*
 * Renders a booking file as WPF flow content: a fixed segments and passengers area plus optional
 * sections, of which at most one is shown at a time. UpdateOneAtTimeSection first detaches every
 * optional span and paragraph through RemoveAllSections, then re-attaches the first section whose
 * Viewer flag is set and calls its loader. LoadPhones keeps a flag so its lines are built once and
 * survive later switches. AddAirSegmentSellResponses attaches sell-response spans to matching
 * flight lines already built by LoadSegments and sends the rest to the terminal. LoadPassengers
 * groups passengers by last-name number and wraps the text that FormatPassengerName builds for
 * each group at 64 characters.
 */
#pragma warning disable 1591

namespace Fenvato.Smartpoint.Plugins.PNRViewer {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using Fenvato.TravelData;
    
    
    /// <summary>
    /// CurrentPNRScreen
    /// </summary>
    public partial class CurrentPNRScreen : System.Windows.Documents.FlowDocument, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// UpdateOneAtTimeSection
        /// </summary>
        internal void UpdateOneAtTimeSection() {


            // Every optional paragraph is detached first, so at most one optional section is in
            // Blocks after this call; WPF collection Remove returns false for an item that is not
            // present, so detaching sections that are not shown is harmless.
            RemoveAllSections();
            UpdateButtons();


            // The flags are tested in this fixed order and each branch returns, so when several
            // are true only the first wins; with ShowPhone and ShowTicket both set, only the phone
            // section appears.
            if (Viewer.ShowPhone) {


                #region Phone
                // The span is re-attached here because RemoveAllSections took it out of its
                // paragraph; the paragraph is then appended at the end of Blocks, after the
                // content that is never removed.
                PhoneLinesParagraph.Inlines.Add(spnPhoneLines);
                Blocks.Add(PhoneLinesParagraph);

                // Phone lines are built only on the first call because of the phonesLoaded flag,
                // so switching back to this section shows the lines already in the span instead of
                // duplicating them.
                LoadPhones();

                return;
                #endregion Phone

            }


            if (Viewer.ShowFormOfPayments) {


                #region FormOfPayments
                FormOfPaymentsParagraph.Inlines.Add(spnFormOfPayments);
                Blocks.Add(FormOfPaymentsParagraph);

                LoadFormOfPayments();

                return;
                #endregion FormOfPayments

            }


            if (Viewer.ShowAddressData) {


                #region AddressData
                AddressDataParagraph.Inlines.Add(spnAddressData);
                Blocks.Add(AddressDataParagraph);

                LoadAddressData();

                return;
                #endregion AddressData

            }


            if (Viewer.ShowTicket) {


                #region Ticketing
                TicketTimeLimitParagraph.Inlines.Add(spnTicketTimeLimit);
                Blocks.Add(TicketTimeLimitParagraph);

                LoadTicketing();

                return;
                #endregion Ticketing

            }


            if (Viewer.ShowClientFileReference) {


                #region ClientFiles
                ClientFileParagraph.Inlines.Add(spnClientFileReference);
                Blocks.Add(ClientFileParagraph);

                LoadClientFiles();

                return;
                #endregion ClientFiles

            }


            if (Viewer.ShowFiledFare) {


                #region FiledFares
                FiledFaresParagraph.Inlines.Add(spnFiledFares);
                Blocks.Add(FiledFaresParagraph);

                LoadFiledFares();

                return;
                #endregion FiledFares

            }


            if (Viewer.ShowReviewBookingItem) {


                #region BookingItem
                ReviewParagraph.Inlines.Add(spnReviewBookingItem);
                Blocks.Add(ReviewParagraph);

                LoadReminders();

                return;
                #endregion BookingItem

            }


            if (Viewer.ShowNotepadRemarks) {


                #region NotepadRemarks
                NotepadsParagraph.Inlines.Add(spnNotepadRemarks);
                Blocks.Add(NotepadsParagraph);

                // The notepad loader receives a new list built from the booking file's remarks,
                // not the collection itself.
                LoadNotePadRemark(BookingFileProperty.Remarks.ToList());

                return;
                #endregion NotepadRemarks

            }


            if (Viewer.ShowInvoiceRemarks) {


                #region InvoiceRemarks
                InvoiceParagraph.Inlines.Add(spnInvoiceRemarks);
                Blocks.Add(InvoiceParagraph);

                LoadInvoiceRemark();

                return;
                #endregion InvoiceRemarks

            }


            if (Viewer.ShowItineraryRemarks) {
                #region ItineraryRemarks
                ItineraryParagraph.Inlines.Add(spnItineraryRemarks);
                Blocks.Add(ItineraryParagraph);
                LoadItineraryRemark();
                return;
                #endregion ItineraryRemarks
            }
            
            if (Viewer.ShowVendorLocator) {
                #region VendorLocators
                VendorLocatorsParagraph.Inlines.Add(spnVendorLocators);
                Blocks.Add(VendorLocatorsParagraph);
                LoadVendorLocators();
                return;
                #endregion VendorLocators
            }
            
            if (Viewer.ShowVendorRemarks) {
                #region VendorRemarks
                VendorRemarksParagraph.Inlines.Add(spnVendorRemarks);
                Blocks.Add(VendorRemarksParagraph);
                LoadVendorRemarks();
                return;
                #endregion VendorRemarks
            }
            
            if (Viewer.ShowServiceSistemInfo) {
                #region ServiceSistemInfo
                ServiceSystemParagraph.Inlines.Add(spnServiceSystemInfo);
                Blocks.Add(ServiceSystemParagraph);
                LoadServiceSpecialRequirements();
                return;
                #endregion ServiceSistemInfo
            }
            
            if (Viewer.ShowMemberShip) {
                #region MemberShip
                MemberShipParagraph.Inlines.Add(spnMemberShip);
                Blocks.Add(MemberShipParagraph);
                LoadMembership();
                return;
                #endregion MemberShip
            }
            
            if (Viewer.ShowEmailAddress) {
                #region EmailAddress
                EmailAddressesParagraph.Inlines.Add(spnEmailAddresses);
                Blocks.Add(EmailAddressesParagraph);
                LoadEmailAddress();
                return;
                #endregion EmailAddress
            }
            
            if (Viewer.ShowSeatData) {
                #region SeatData
                SeatParagraph.Inlines.Add(spnSeatData);
                Blocks.Add(SeatParagraph);
                LoadSeatData();
                return;
                #endregion SeatData
            }
            
            if (Viewer.ShowDividedBooking) {
                #region Divided
                DividedParagraph.Inlines.Add(spnDividedBooking);
                Blocks.Add(DividedParagraph);
                LoadDividedBF();
                return;
                #endregion Divided
            }
            
            if (Viewer.ShowAdditionalItinerary) {
                #region AdditionalItinerary
                // This branch and the four that follow only attach their paragraph and call no
                // loader, so they show whatever their spans already contain.
                AdditionalItineraryParagraph.Inlines.Add(spnAdditionalItinerary);
                Blocks.Add(AdditionalItineraryParagraph);
                return;
                #endregion AdditionalItinerary
            }
            
            if (Viewer.ShowTinRemarks) {
                #region TinRemarks
                TinParagraph.Inlines.Add(spnTinRemarks);
                Blocks.Add(TinParagraph);
                return;
                #endregion TinRemarks
            }
            
            if (Viewer.ShowElectronicData) {
                #region ElectronicData
                ElectronicParagraph.Inlines.Add(spnElectronicData);
                Blocks.Add(ElectronicParagraph);
                return;
                #endregion ElectronicData
            }
            
            if (Viewer.ShowMiscellaneous) {
                #region Miscellaneous
                MiscellaneousParagraph.Inlines.Add(spnMiscellaneous);
                Blocks.Add(MiscellaneousParagraph);
                return;
                #endregion Miscellaneous
            }
            
            if (Viewer.ShowReceivedField) {
                #region ReceivedField
                ReceivedFieldParagraph.Inlines.Add(spnReceivedField);
                Blocks.Add(ReceivedFieldParagraph);
                return;
                #endregion ReceivedField
            }
            
            if (Viewer.ShowPassengerInfo) {
                #region PassengerInfo
                PassengerInfoParagraph.Inlines.Add(spnPassengerInfo);
                Blocks.Add(PassengerInfoParagraph);
                return;
                #endregion PassengerInfo
            }
            
            if (Viewer.ShowGlobalInformation) {
                #region GlobalInformation
                GlobalInformationParagraph.Inlines.Add(spnGlobalInformation);
                Blocks.Add(GlobalInformationParagraph);
                // Global information is the first branch after the loader-less group that calls a
                // loader again.
                LoadGlobalInformation();
                return;
                #endregion GlobalInformation
            }
            
            // The last two branches follow the same attach-then-load pattern; when no flag is set,
            // the method ends with every optional section detached.
            if (Viewer.ShowCustomCheckRules) {
                
                #region CustomCheckRules
                CustomCheckRulesParagraph.Inlines.Add(spnCustomCheckRules);
                Blocks.Add(CustomCheckRulesParagraph);

                LoadCustomCheckRules();
                return;
                #endregion CustomCheckRules
            }
            
            if (Viewer.ShowCorporateIdentification) {
                #region CorporateIdentification
                CorporateIdentificationParagraph.Inlines.Add(spnCorporateIdentification);
                Blocks.Add(CorporateIdentificationParagraph);

                LoadCorporateIdentification();
                return;
                #endregion CorporateIndentification
            }
        }
       
        #region RemoveAllSection
        /// <summary>
        /// Detaches each optional span from its paragraph and each paragraph from Blocks, without
        /// clearing the spans, so content built earlier, such as the phone lines, is kept for the
        /// next time its section is shown. The segments and passengers paragraphs are not touched
        /// here.
        /// </summary>
        internal void RemoveAllSections() {
            
            #region PhonesLines
            PhoneLinesParagraph.Inlines.Remove(spnPhoneLines);
            Blocks.Remove(PhoneLinesParagraph);
            #endregion PhonesLines

            #region FormOfPayments
            FormOfPaymentsParagraph.Inlines.Remove(spnFormOfPayments);
            Blocks.Remove(FormOfPaymentsParagraph);
            #endregion FormOfPayments

            #region AddressData
            AddressDataParagraph.Inlines.Remove(spnAddressData);
            Blocks.Remove(AddressDataParagraph);
            #endregion AddressData

            #region Ticketing
            TicketTimeLimitParagraph.Inlines.Remove(spnTicketTimeLimit);
            Blocks.Remove(TicketTimeLimitParagraph);
            #endregion Ticketing

            #region ClientFiles
            ClientFileParagraph.Inlines.Remove(spnClientFileReference);
            Blocks.Remove(ClientFileParagraph);
            #endregion ClientFiles

            #region FiledFares
            FiledFaresParagraph.Inlines.Remove(spnFiledFares);
            Blocks.Remove(FiledFaresParagraph);
            #endregion FiledFares

            #region BookingItem
            ReviewParagraph.Inlines.Remove(spnReviewBookingItem);
            Blocks.Remove(ReviewParagraph);
            #endregion BookingItem

            #region NotepadRemarks
            NotepadsParagraph.Inlines.Remove(spnNotepadRemarks);
            Blocks.Remove(NotepadsParagraph);
            #endregion NotepadRemarks

            #region InvoiceRemarks
            InvoiceParagraph.Inlines.Remove(spnInvoiceRemarks);
            Blocks.Remove(InvoiceParagraph);
            #endregion InvoiceRemarks

            #region ItineraryParagraph
            ItineraryParagraph.Inlines.Remove(spnItineraryRemarks);
            Blocks.Remove(ItineraryParagraph);
            #endregion ItineraryParagraph

            #region VendorLocators
            VendorLocatorsParagraph.Inlines.Remove(spnVendorLocators);
            Blocks.Remove(VendorLocatorsParagraph);
            #endregion VendorLocators

            #region VendorRemarksParagraph
            VendorRemarksParagraph.Inlines.Remove(spnVendorRemarks);
            Blocks.Remove(VendorRemarksParagraph);
            #endregion VendorRemarksParagraph

            #region SpecialServiceRequest
            ServiceSystemParagraph.Inlines.Remove(spnServiceSystemInfo);
            Blocks.Remove(ServiceSystemParagraph);
            #endregion SpecialServiceRequest

            #region Membership
            MemberShipParagraph.Inlines.Remove(spnMemberShip);
            Blocks.Remove(MemberShipParagraph);
            #endregion Membership

            #region EmailAddress
            EmailAddressesParagraph.Inlines.Remove(spnEmailAddresses);
            Blocks.Remove(EmailAddressesParagraph);
            #endregion EmailAddress

            #region SeatData
            SeatParagraph.Inlines.Remove(spnSeatData);
            Blocks.Remove(SeatParagraph);
            #endregion SeatData

            #region Divided
            DividedParagraph.Inlines.Remove(spnDividedBooking);
            Blocks.Remove(DividedParagraph);
            #endregion Divided

            #region AdditionalItinerary
            AdditionalItineraryParagraph.Inlines.Remove(spnAdditionalItinerary);
            Blocks.Remove(AdditionalItineraryParagraph);
            #endregion AdditionalItinerary

            #region TIN
            TinParagraph.Inlines.Remove(spnTinRemarks);
            Blocks.Remove(TinParagraph);
            #endregion TIN

            #region ElectronicExchangedDocument
            ElectronicParagraph.Inlines.Remove(spnElectronicData);
            Blocks.Remove(ElectronicParagraph);
            #endregion ElectronicExchangedDocument

            #region MiscellaneousSegmentRemarks
            MiscellaneousParagraph.Inlines.Remove(spnMiscellaneous);
            Blocks.Remove(MiscellaneousParagraph);
            #endregion MiscellaneousSegmentRemarks

            #region ReceivedFields
            ReceivedFieldParagraph.Inlines.Remove(spnReceivedField);
            Blocks.Remove(ReceivedFieldParagraph);
            #endregion ReceivedFields

            #region PessengerInfo
            PassengerInfoParagraph.Inlines.Remove(spnPassengerInfo);
            Blocks.Remove(PassengerInfoParagraph);
            #endregion PessengerInfo

            #region GlobalInformations
            GlobalInformationParagraph.Inlines.Remove(spnGlobalInformation);
            Blocks.Remove(GlobalInformationParagraph);
            #endregion GlobalInformations

            #region CustomCheckRules
            CustomCheckRulesParagraph.Inlines.Remove(spnCustomCheckRules);
            Blocks.Remove(CustomCheckRulesParagraph);
            #endregion CustomCheckRules

            #region CorporateIndentification
            CorporateIdentificationParagraph.Inlines.Remove(spnCorporateIdentification);
            Blocks.Remove(CorporateIdentificationParagraph);
            #endregion CorporateIndentification
        }
        #endregion

        /// <summary>
        /// Add Air Segment Sell Responses
        /// </summary>
        /// <param name="sellResponses">sellResponses</param>
        internal void AddAirSegmentSellResponses(System.Collections.Generic.Dictionary<Fenvato.TravelData.AirSegment, Span> sellResponses) {
            #region Update segments information from sell responses
                // Only PNRFlightLine inlines in the segments span are candidates; separators, line
                // breaks and lines for other segment types are skipped.
                for (int spanIndex = 0; spanIndex < spnSegmentsLines.Inlines.Count; spanIndex++) {
                    Inline inline = spnSegmentsLines.Inlines.ElementAt(spanIndex);
                    if (inline is PNRFlightLine) {
                        PNRFlightLine line = inline as PNRFlightLine;
                        AirSegment currentSegment = line.AirSegmentProperty;
                        // Keys.Count() is re-evaluated on each pass, so keys removed by earlier
                        // matches drop out of the scan.
                        for (int sellResponseIndex = 0; sellResponseIndex < sellResponses.Keys.Count(); sellResponseIndex++) {
                            AirSegment currentFlightSegment = sellResponses.Keys.ElementAt(sellResponseIndex);
                            // A match needs equal carrier code, flight number, booking class,
                            // origin and destination codes (all text compared case-insensitively)
                            // and the same calendar day of StartDateTime; the time of day is
                            // ignored, so a key for the same flight and class departing at 07:00
                            // matches a line at 19:00 on that date.
                            if (currentSegment.Carrier.Code.Equals(currentFlightSegment.Carrier.Code, StringComparison.OrdinalIgnoreCase) &&
                                currentSegment.FlightNumber == currentFlightSegment.FlightNumber &&
                                currentSegment.BookingClass.Equals(currentFlightSegment.BookingClass, StringComparison.OrdinalIgnoreCase) &&
                                currentSegment.StartDateTime.Year == currentFlightSegment.StartDateTime.Year &&
                                currentSegment.StartDateTime.Month == currentFlightSegment.StartDateTime.Month &&
                                currentSegment.StartDateTime.Day == currentFlightSegment.StartDateTime.Day &&
                                currentSegment.Origin.Code.Equals(currentFlightSegment.Origin.Code, StringComparison.OrdinalIgnoreCase) &&
                                currentSegment.Destination.Code.Equals(currentFlightSegment.Destination.Code, StringComparison.OrdinalIgnoreCase)) {
                                    // Only the first inline named "Separator" and the first named
                                    // "SegmentSpan" are removed from the response before it is
                                    // handed to the flight line; the remaining inlines go with it.
                                    Span airSegmentSellResponse = sellResponses[currentFlightSegment];
                                    Inline lineSeparator = airSegmentSellResponse.Inlines.FirstOrDefault(i => i.Name == "Separator");
                                    if (lineSeparator != null)
                                        airSegmentSellResponse.Inlines.Remove(lineSeparator);
                                    Inline lineDescription = airSegmentSellResponse.Inlines.FirstOrDefault(i => i.Name == "SegmentSpan");
                                    if (lineDescription != null)
                                        airSegmentSellResponse.Inlines.Remove(lineDescription);
                                    line.ShowSegmentSellResponse(airSegmentSellResponse);
                                    // The caller's dictionary is changed in place: removing the
                                    // matched key stops it from attaching to a second flight line,
                                    // and the break gives each flight line at most one response
                                    // and leaves the dictionary's key set unchanged for the rest
                                    // of this line's scan.
                                    sellResponses.Remove(currentFlightSegment);
                                    break;
                                }
                        }
                    }
                }
                //add the air seg sell responses that do not match the existing segments
                if (sellResponses.Count > 0) {
                    // Whatever is left in the dictionary matched no displayed flight line; those
                    // spans are collected, in the dictionary's value order, into one paragraph and
                    // passed to the current terminal control.
                    SmartParagraph unmatchedSegments = new SmartParagraph();
                    foreach (Span span in sellResponses.Values) {
                        unmatchedSegments.Inlines.Add(span);
                    }
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, unmatchedSegments, true);
                }
            #endregion
        }

        /// <summary>
        /// LoadPassengers
        /// </summary>
        private void LoadPassengers() {
            #region Passengers
            // Passengers sharing a LastNameNumber form one name group that is formatted together;
            // the loop jumps past the rest of the group, which assumes group members sit next to
            // each other in the list.
            int FirstLastNameNumber = 1;
            List<Person> Passengers = BookingFileProperty.Passengers.ToList();

            string line = "";
            for (int i = 0; i < Passengers.Count; i++) {
                // This simply makes FirstLastNameNumber equal to the current passenger's number,
                // so the starting value of 1 only lasts until a different number is met.
                if (FirstLastNameNumber != Passengers[i].LastNameNumber) {
                    FirstLastNameNumber = Passengers[i].LastNameNumber;
                }
                //passenger name line is divided in 64 char lines; new line is added if it is needed
                List<Person> passengersInGroup = Passengers.Where(p => p.LastNameNumber == FirstLastNameNumber).ToList();
                // tempLine receives the group's plain text through the ref parameter; only its
                // length is used here, to decide wrapping, while the returned span holds the
                // displayed inlines.
                string tempLine = "";
                Span paxNameLine = new Span();
                paxNameLine = FormatPassengerName(passengersInGroup, ref tempLine);
                // line holds the text of the current 64-character row: with 50 characters already
                // on the row, a 14-character group fails 14 < 14 and starts a new row after a
                // LineBreak; a group of 64 or more characters always gets a break first, even the
                // first group.
                if (tempLine.Length < 64 - line.Length) {
                    line += tempLine;
                } else {
                    spnPassengersLines.Inlines.Add(new LineBreak());
                    line = tempLine;
                }
                spnPassengersLines.Inlines.Add(paxNameLine);
                // Skips the rest of the group before the loop's own increment; with numbers 1,1,2
                // the first pass handles indexes 0 and 1, i becomes 1, then 2, so the next pass
                // handles the passenger with number 2.
                i += passengersInGroup.Count - 1;
            }
            #endregion
        }

        /// <summary>
        /// FormatPassengerName
        /// </summary>
        /// <param name="passengers">passengers</param>
        /// <param name="line">line</param>
        /// <returns>The Span</returns>
        private Span FormatPassengerName(List<Person> passengers, ref string line) {
            // Builds one PassengerLine per passenger and appends the same text to the ref line;
            // the first passenger carries the group prefix, others only "/FirstName" plus remarks,
            // and the last gets a trailing space.
            Span passengerSpan = new Span();
            string lastName = "";
            string passengerType = "";
            // The current terminal's GDS code changes both where remarks go and which number
            // starts the group text.
            string gds = App.UIHelper.CurrentTEControl.CurrentGds;
            foreach (Person passenger in passengers) {
                passengerType = "";
                lastName = "/" + passenger.FirstName;
                string remarkOfPax = string.Empty;

                if (passenger.PassengerType.Equals(PassengerType.Adult)) {
                    passengerType = ".";
                } else if (passenger.PassengerType.Equals(PassengerType.Infant)) {
                    // Infants use the ".I/" marker and a remark built by Common.formatedBDay from
                    // the date of birth.
                    passengerType = ".I/";
                    remarkOfPax = Common.formatedBDay(passenger.DateOfBirth);
                } else if (passenger.PassengerType.Equals(PassengerType.Child)) {
                    passengerType = ".";
                    // A child with no age set gets no age remark.
                    if (passenger.Age.HasValue)
                        remarkOfPax = "P-C" + passenger.Age.Value.ToString("00");
                } else if (passenger.PassengerType.Equals(PassengerType.PassengerTypeCode)) {
                    passengerType = ".";
                    remarkOfPax = "P-" + passenger.SpecificPassengerTypeCode;
                } else if (passenger.PassengerType.Equals(PassengerType.Unknown)) {
                    passengerType = ".";
                }

                // For 1V only the last passenger in the group carries remarks; for any other code
                // every passenger does. A NameRemark follows the type remark directly, or gets its
                // own "*" when there is no type remark.
                if ((!gds.Equals("1V", StringComparison.OrdinalIgnoreCase)) ||
                    (passenger == passengers.Last())) {
                    if (!string.IsNullOrEmpty(remarkOfPax)) {
                        lastName += "*" + remarkOfPax;
                        if (passenger.NameRemark != null)
                            lastName += passenger.NameRemark;
                    } else if (passenger.NameRemark != null) {
                        lastName += "*" + passenger.NameRemark;
                    }
                }
                // For a group booking the first passenger's text is replaced by number, type
                // marker, "G/", NumberOfPassengers and surname, dropping that passenger's first
                // name and remark.
                if (passenger == passengers.First()) {
                    if (passenger.IsGroup) {
                        lastName = "  " + passenger.LastNameNumber + passengerType + "G/" + passenger.NumberOfPassengers + passengers.First().LastName;
                    } else {
                        // The number shown is PassengerNumber for 1G, LastNameNumber for 1V and 0
                        // for any other code. For 1G with adults JOHN (number 1) and JANE SMITH
                        // this gives "  1.2SMITH/JOHN" then "/JANE ".
                        int passNbr = 0;
                        if (gds.Equals("1G", StringComparison.OrdinalIgnoreCase)) {
                            passNbr = passenger.PassengerNumber;
                        } else if (gds.Equals("1V", StringComparison.OrdinalIgnoreCase)) {
                            passNbr = passenger.LastNameNumber;
                        }
                        lastName = "  " + passNbr + passengerType + passengers.Count + passengers.First().LastName + lastName;
                    }
                }
                // The trailing space separates this group from the next in the running row; a
                // one-passenger group gets both the prefix and the space.
                if (passenger == passengers.Last()) {
                    lastName += " ";
                }
                line += lastName;
                // Each displayed inline keeps a reference to this document and the passenger's
                // PassengerNumber.
                PassengerLine passLine = new PassengerLine(this, lastName, passenger.PassengerNumber);
                passengerSpan.Inlines.Add(passLine);                
            }
            return passengerSpan;
        }



        /// <summary>
        /// LoadSegments
        /// </summary>
        private void LoadSegments() {
            #region Segments
            // An empty segment collection removes the segments paragraph from Blocks entirely.
            // Type tests use GetType().Equals, so only exact types match, never subclasses.
            if (BookingFileProperty.Segments.Count > 0) {
                foreach (Segment segment in BookingFileProperty.Segments) {
                    if (segment.GetType().Equals(typeof(AirSegment))) {
                        #region AirSegment
                        AirSegment airSegment = (AirSegment)segment;
                        if (airSegment.FlightHaveBeenFlown)
                            continue;
                        #endregion AirSegment
                    }
                    // Air and open-air segments already flown are skipped and get no separator or
                    // line.
                    if (segment.GetType().Equals(typeof(OpenAirSegment))) {
                        #region OpenAirSegment
                        OpenAirSegment airSegment = (OpenAirSegment)segment;
                        if (airSegment.FlightHaveBeenFlown)
                            continue;
                        #endregion OpenAirSegment
                    }
                    #region OtherSegment
                    // Hotel, car, other and train segments are hidden once the retrieval time is
                    // more than 12 hours past their end; a hotel ending exactly at midnight counts
                    // from noon, so an end of 00:00 becomes 12:00 and a retrieval at 01:00 the
                    // next day (13 hours later) hides it.
                    if (segment.GetType().Equals(typeof(HotelSegment)) ||
                        segment.GetType().Equals(typeof(CarRentalSegment)) ||
                        segment.GetType().Equals(typeof(OtherSegment)) ||
                        segment.GetType().Equals(typeof(TrainSegment)))  {
                        DateTime endDate = segment.EndDateTime;
                        if (segment.GetType().Equals(typeof(HotelSegment)) && endDate.Hour == 0) {
                            endDate = endDate.AddHours(12);
                        }
                        // The check uses the original EndDateTime, so a segment with no end date
                        // set is never hidden by this rule.
                        if (segment.EndDateTime != DateTime.MinValue) {
                            if ((BookingFileProperty.BookingFileRetrievedDateTime.Subtract(endDate).TotalHours) > 12)
                                continue;
                        }
                    }
                    #endregion OtherSegment

                    // Every kept segment is preceded by a 517-wide separator line.
                    spnSegmentsLines.Inlines.Add(new SeparatorLine() {LineWidth = 517 });

                    if (segment.GetType().Equals(typeof(AirSegment))) {
                        // Air and open-air lines are given the following segment from
                        // GetNextSegment, this document and the booking file; open-air and ARNK
                        // lines are not followed by a LineBreak, unlike every other type here.
                        PNRFlightLine airFlightLine =
                            new PNRFlightLine(segment as AirSegment, GetNextSegment(segment), this, BookingFileProperty);
                        spnSegmentsLines.Inlines.Add(airFlightLine);
                        spnSegmentsLines.Inlines.Add(new LineBreak());
                    } else if (segment.GetType().Equals(typeof(OpenAirSegment))) {
                        PNROpenFlightLine openAirLine =
                            new PNROpenFlightLine(segment as OpenAirSegment, GetNextSegment(segment), this, BookingFileProperty);
                        spnSegmentsLines.Inlines.Add(openAirLine);
                    } else if (segment.GetType().Equals(typeof(ArrivalUnknownSegment))) {
                        PNRARNKLine airFlightLine =
                            new PNRARNKLine(segment as ArrivalUnknownSegment);
                        spnSegmentsLines.Inlines.Add(airFlightLine);
                    } else if (segment.GetType().Equals(typeof(HotelSegment))) {
                        PNRHotelLine hotelLine =
                             new PNRHotelLine(segment as HotelSegment, this);
                        spnSegmentsLines.Inlines.Add(hotelLine);
                        spnSegmentsLines.Inlines.Add(new LineBreak());
                    } else if (segment.GetType().Equals(typeof(CarRentalSegment))) {
                        PNRCarRentalLine carLine =
                            new PNRCarRentalLine(segment as CarRentalSegment);
                        spnSegmentsLines.Inlines.Add(carLine);
                        spnSegmentsLines.Inlines.Add(new LineBreak());
                    } else
                    if (segment.GetType().Equals(typeof(TrainSegment))) {
                        PNRTrainLine trainLine =
                            new PNRTrainLine(segment as TrainSegment);
                        spnSegmentsLines.Inlines.Add(trainLine);
                        spnSegmentsLines.Inlines.Add(new LineBreak());
                    } else if (segment.GetType().Equals(typeof(DueOrPaidSegment))) {
                        PNRDueOrPaidLine DueLine =
                            new PNRDueOrPaidLine(segment as DueOrPaidSegment);
                        spnSegmentsLines.Inlines.Add(DueLine);
                        spnSegmentsLines.Inlines.Add(new LineBreak());
                    } else if (segment.GetType().Equals(typeof(OtherSegment))) {
                        PNRAuxiliaryLine otherLine =
                            new PNRAuxiliaryLine(segment as OtherSegment);
                        spnSegmentsLines.Inlines.Add(otherLine);
                        spnSegmentsLines.Inlines.Add(new LineBreak());
                    } 
                }
            } else {
                Blocks.Remove(SegmentsParagraph);
            }
            #endregion
        }

        /// <summary>
        /// LoadPhones
        /// </summary>
        private void LoadPhones() {
            #region Phone
            // phonesLoaded is set before the loop, so later calls return at once and never rebuild
            // or duplicate the phone lines.
            if (phonesLoaded) {
                return;
            }

            phonesLoaded = true;

            foreach (BookingFilePhone phone in BookingFileProperty.PhoneNumbers) {
                PNRPhoneLine phoneLine = new PNRPhoneLine(this, phone);
                spnPhoneLines.Inlines.Add(phoneLine);
                // Lines are separated by LineBreaks with none after the last entry; since Equals
                // decides what is last, any phone equal to the last entry also gets no break after
                // it.
                if (!phone.Equals(BookingFileProperty.PhoneNumbers.Last())) {
                    spnPhoneLines.Inlines.Add(new LineBreak());
                }
            }
            #endregion
        }
    }
}
