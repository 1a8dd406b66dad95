/*
 * Checks that ElsavanWebServicesFactory turns XML Select answers into the program's booking,
 * profile, token, queue, availability and ticket objects, and that its requests carry the expected
 * content. Each test first tells the XmlSelectServiceStandIn what to answer. It does so with Hold
 * (by request name and an optional key such as a locator or vendor code), HoldScreen (by typed
 * entry) or HoldAnswers (a folder). The test then builds a factory pointed at the service's Url
 * and calls one method. The service records every request body in Requests, so a test can assert
 * both the parsed result and what was sent. xUnit builds a new class instance per test, so each
 * test gets its own service, and Dispose releases it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Fenvato.Tests.Smartpoint;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.SharedServices;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.TravelData
{
    /// <summary>
    /// The Elsavan web services factory (the factory the program uses for a host web services
    /// connection) against the loopback stand-in of the XML Select service.
    /// </summary>
    public class ElsavanWebServicesFactoryTests : IDisposable
    {
        /// <summary>
        /// Minimal booking answer shared by several tests: one general info block, one surname with
        /// two first names, two air segments and one phone field. Tests that need more splice
        /// elements in by replacing the closing PNRBFRetrieve tag, so that tag must appear exactly
        /// once in this text, or Replace would insert the extra text twice.
        /// </summary>
        private const string BookingAnswer =
            "<PNRBFManagement_59><PNRBFRetrieve>" +
            "<GenPNRInfo><FileAddr>7F2A</FileAddr><RecLoc>ABC123</RecLoc><OwningAgncyPCC>1AB2</OwningAgncyPCC><CurrentAgncyPCC>1AB2</CurrentAgncyPCC><PriceDataExistInd>N</PriceDataExistInd></GenPNRInfo>" +
            "<LNameInfo><LNameNum>1</LNameNum><NumPsgrs>2</NumPsgrs><NameType></NameType><LName>SMITH</LName></LNameInfo>" +
            "<FNameInfo><PsgrNum>1</PsgrNum><AbsNameNum>1</AbsNameNum><FName>JOHN MR</FName></FNameInfo>" +
            "<FNameInfo><PsgrNum>2</PsgrNum><AbsNameNum>2</AbsNameNum><FName>JANE MRS</FName></FNameInfo>" +
            "<AirSeg><SegNum>1</SegNum><Status>HK</Status><Dt>20300612</Dt><DayChg>00</DayChg><AirV>ZZ</AirV><NumPsgrs>2</NumPsgrs><StartAirp>LHR</StartAirp><EndAirp>JFK</EndAirp><StartTm>0900</StartTm><EndTm>1130</EndTm><BIC>Y</BIC><FltNum>100</FltNum></AirSeg>" +
            "<AirSeg><SegNum>2</SegNum><Status>HK</Status><Dt>20300620</Dt><DayChg>01</DayChg><AirV>ZZ</AirV><NumPsgrs>2</NumPsgrs><StartAirp>JFK</StartAirp><EndAirp>LHR</EndAirp><StartTm>1900</StartTm><EndTm>0700</EndTm><BIC>Y</BIC><FltNum>101</FltNum></AirSeg>" +
            "<PhoneInfo><PhoneFldNum>1</PhoneFldNum><Pt>LON</Pt><Type>A</Type><Phone>020 7946 0000</Phone></PhoneInfo>" +
            "</PNRBFRetrieve></PNRBFManagement_59>";

        /// <summary>
        /// One per test instance, so held answers and recorded requests never carry over from one
        /// test to the next.
        /// </summary>
        private readonly XmlSelectServiceStandIn service = new XmlSelectServiceStandIn();

        public void Dispose()
        {
            service.Dispose();
        }

        /// <summary>
        /// Shortest constructor: a profile name and the service address. Tests that need
        /// credentials or session options use the longer constructor instead.
        /// </summary>
        private ElsavanWebServicesFactory CreateFactory()
        {
            return new ElsavanWebServicesFactory("PROFILE1", new Uri(service.Url));
        }

        [Fact]
        public void A_booking_answer_becomes_a_booking_file_with_its_passengers_and_segments()
        {
            // Held under the request name and the locator; the not-found test shows a retrieve for
            // another locator gets no booking from such a hold.
            service.Hold("PNRBFManagement_59", "ABC123", BookingAnswer);

            BookingFile bookingFile = CreateFactory().RetrieveBookingFile("ABC123");

            // Single requires that exactly one request went out for the retrieve, and that request
            // must carry the locator.
            Assert.Contains("<RecLoc>ABC123</RecLoc>", service.Requests.Single());
            Assert.False(bookingFile.BookingFileContainsNoData);
            Assert.Equal("ABC123", bookingFile.RecordLocator);
            Assert.Equal("1AB2", bookingFile.OwningAgencyPcc);

            Assert.Equal(2, bookingFile.Passengers.Count);
            // One surname block serves both passengers, and each FName yields a first name and,
            // from its trailing word, the prefix, which is why the next line expects MR and MRS.
            Assert.Equal(new[] { "SMITH/JOHN", "SMITH/JANE" }, bookingFile.Passengers.Select(p => p.LastName + "/" + p.FirstName));
            Assert.Equal(new[] { "MR", "MRS" }, bookingFile.Passengers.Select(p => p.Prefix));
            // Passenger numbers come from PsgrNum, in the order the name fields appear.
            Assert.Equal(new[] { 1, 2 }, bookingFile.Passengers.Select(p => p.PassengerNumber));

            Assert.Equal(2, bookingFile.AirSegments.Count);
            AirSegment outbound = bookingFile.AirSegments[0];
            Assert.Equal("ZZ", outbound.Carrier.Code);
            Assert.Equal(100, outbound.FlightNumber);
            Assert.Equal("LHR", outbound.Origin.Code);
            Assert.Equal("JFK", outbound.Destination.Code);
            // Start combines the segment's Dt with StartTm 0900.
            Assert.Equal(new DateTime(2030, 6, 12, 9, 0, 0), outbound.StartDateTime);
            AirSegment inbound = bookingFile.AirSegments[1];
            Assert.Equal(2, inbound.SegmentNumber);
            // The inbound DayChg of 01 moves the end one day past the segment's Dt, so EndTm 0700
            // falls on the next day; without that shift the end would come before the 1900 start.
            Assert.Equal(new DateTime(2030, 6, 21, 7, 0, 0), inbound.EndDateTime);
            // The phone number is kept as the raw text of the field, spaces included.
            Assert.Equal("020 7946 0000", bookingFile.PhoneNumbers.Single().PhoneNumber);
        }

        [Fact]
        public void A_booking_is_retrieved_on_a_shared_context_session_that_sends_every_request_in_a_session()
        {
            // A plug-in sets SendAllRequestsInASession on the terminal's factory; in context-sharing
            // mode the request goes to the host once instead of between the two send paths.
            service.Hold("PNRBFManagement_59", "ABC123", BookingAnswer);
            // The longer constructor adds user, password, two flags and a token; the object
            // initializer then turns SendAllRequestsInASession on before the retrieve runs.
            var factory = new ElsavanWebServicesFactory("PROFILE1", "USER1", "PASS1", new Uri(service.Url), false, true, "TOKEN1") { SendAllRequestsInASession = true };

            // Only the returned locator is checked here, not the number of requests.
            Assert.Equal("ABC123", factory.RetrieveBookingFile("ABC123").RecordLocator);
        }

        [Fact]
        public void A_booking_answer_gives_its_payment_filed_fare_service_segment_and_ticket_ssr()
        {
            // What the EMD generator (099) reads: the form of payment, the filed fares with their
            // payments and passengers, the SVC segment and the passenger's ticket number SSR.
            string answer = BookingAnswer.Replace("</PNRBFRetrieve>",
                "<NonAirSeg><SegNum>3</SegNum><Status>HK</Status><Type>SVC</Type><Vnd>ZZ</Vnd><Dt>20300620</Dt><StartPt>JFK</StartPt><NumPersons>1</NumPersons><Text>ZZ HK1 JFK 20JUN-/D/992/NM-1SMITH/JOHN MR/TICKET AMENDMENT FEE</Text></NonAirSeg>" +
                "<ProgramaticSSR><GFAXNum>1</GFAXNum><SSRCode>TKNE</SSRCode><Status>HK</Status><AirV>ZZ</AirV><SegNum>1</SegNum><AbsNameNum>1</AbsNameNum><Text>1251234567890C1</Text></ProgramaticSSR>" +
                "<CreditCardFOP><ID>6</ID><Vnd>VI</Vnd><Acct>4111111111111111</Acct><ExpDt>1230</ExpDt></CreditCardFOP></PNRBFRetrieve>" +
                "<DocProdDisplayStoredQuote><FareNumInfo><FareNumAry><FareNum>1</FareNum></FareNumAry></FareNumInfo>" +
                "<GenQuoteDetails><BaseFareAmt>50000</BaseFareAmt><BaseDecPos>2</BaseDecPos><BaseFareCurrency>GBP</BaseFareCurrency><TotAmt>62000</TotAmt><TotDecPos>2</TotDecPos><TotCurrency>GBP</TotCurrency></GenQuoteDetails>" +
                "<AssocSegs><SegNumAry><SegNum>1</SegNum></SegNumAry></AssocSegs>" +
                "<AgntEnteredPsgrDescInfo><AgntEnteredPsgrDesc>ADT</AgntEnteredPsgrDesc><ApplesToAry><AppliesTo><AbsNameNum>1</AbsNameNum></AppliesTo></ApplesToAry></AgntEnteredPsgrDescInfo>" +
                "<OtherFOP><ID>1</ID></OtherFOP></DocProdDisplayStoredQuote>");
            // The replacement text closes PNRBFRetrieve itself, so the non-air segment, the SSR
            // and the card payment land inside it and the stored quote block follows after it.
            service.Hold("PNRBFManagement_59", "ABC123", answer);

            BookingFile bookingFile = CreateFactory().RetrieveBookingFile("ABC123");

            // The booking's own payment comes from CreditCardFOP, while the filed fare's comes
            // from its OtherFOP ID 1, which is expected as cash; the two are read separately.
            Assert.Equal(TypeOfPayment.CreditCard, bookingFile.FormOfPayment.TypeOfPayment);
            Assert.Equal(TypeOfPayment.Cash, bookingFile.FiledFares.Single().FormOfPayments.Single().TypeOfPayment);
            // The filed fare display (016) looks each quote passenger up by number and shows the
            // booking's names and segments.
            AirFiledFarePassenger farePassenger = bookingFile.FiledFares.Single().AdditionalPassengerInformation.Single();
            // The quote names its passenger only by AbsNameNum 1, so the factory must resolve that
            // number to the booking's first passenger for the name to appear.
            Assert.Equal("1 SMITH/JOHN", farePassenger.Passenger.PassengerNumber + " " + farePassenger.Passenger.LastName + "/" + farePassenger.Passenger.FirstName);
            // Same rather than Equal: the filed fare's segment, given by AssocSegs segment number
            // 1, must be the very object held in AirSegments.
            Assert.Same(bookingFile.AirSegments[0], bookingFile.FiledFares.Single().Segments.Single());
            // Segment number 3 is the non-air segment; IsType fails if it was read as any other
            // segment class.
            OtherSegment svc = Assert.IsType<OtherSegment>(bookingFile.Segments.Single(s => s.SegmentNumber == 3));
            Assert.Equal(SegmentType.SpecialService, svc.SegmentType);
            Assert.Contains("/NM-1SMITH/JOHN MR/", svc.Description);
            // The SSR refers to segment 1 and name number 1 only by number; the Same checks below
            // require both to resolve to the booking's existing objects.
            BookingFileProgrammaticSsr ticket = bookingFile.ProgrammaticSsrs.Single();
            Assert.Same(bookingFile.AirSegments[0], ticket.Segment);
            Assert.Same(bookingFile.Passengers[0], ticket.Passengers.Single());
            Assert.Equal("1251234567890C1", ticket.Text);
        }

        [Fact]
        public void The_hmct_profile_screen_gives_the_assumed_cities_private_fares_offices_and_time_setting()
        {
            // What a fare display (021, through the program's host user settings) reads before
            // its request: the profile's second line holds the assumed cities, the private fares
            // line (here the seventh) the offices, the line after it the third.
            service.HoldScreen("HMCT", "HMCT PROFILE 7XK1\n AVAIL-LON  FARE/RULE-MAN  DIST-MI\n TIME:     TIME-12\n" +
                "CURRENCY-GBP\nLANGUAGE-EN\nCORPORATE-N\nPRIVATE FARES PSEUDO CITIES:  (7XK1)  1G*9AB2\nFD:  1G*3CD4\n");

            // The profile text arrives as newline-separated lines; the AVAIL- and FARE/RULE-
            // values on its second line give the two assumed cities.
            HomeCityInformation homeCity = CreateFactory().GetHomeCityInformation();

            Assert.Equal("LON", homeCity.AvailabilityAssumedCity.Code);
            Assert.Equal("MAN", homeCity.FareOriginAssumedCity.Code);
            // First office: the parenthesised value on the private fares line. Second: the value
            // after the 1G* prefix on that line. Third: the value after 1G* on the following FD
            // line.
            Assert.Equal(new[] { "7XK1", "9AB2", "3CD4" }, new[] { homeCity.PrivateFaresPcc, homeCity.PrivateFaresPcc2, homeCity.PrivateFaresPcc3 });
            // The TIME-12 entry on the third line is what the twelve-hour flag is expected to
            // follow.
            Assert.True(homeCity.IsTwelveHoursTimeSetting);
        }

        [Fact]
        public void The_local_time_screen_gives_the_local_city()
        {
            // The sign-on window's OK reads it.
            service.HoldScreen("@LT", "LOCAL TIME IN NCE  1015 14DEC\n");

            // Only the city code after LOCAL TIME IN is read; the time and date after it are not
            // checked.
            Assert.Equal("NCE", CreateFactory().GetLocalCity().Code);
        }

        [Fact]
        public void A_token_refresh_that_keeps_the_security_token_takes_the_new_session_token()
        {
            // The shop's token refresh (ZTOKENCREATETAS) when the host renews only the session.
            service.HoldScreen("ZTOKENCREATETAS", "SCT1/S2\n><");
            // TokenInfo.Instance is shared across tests, so it is cleared before the call to start
            // empty and again after it so nothing leaks into later tests.
            TokenInfo.Instance.Clear();

            // The passed token holds SCT1 and S1 and the screen answers SCT1/S2, so the security
            // token is kept and only the session token becomes S2.
            TokenInfo token = TokenInfo.Instance.CreateSessionToken(CreateFactory(), new TokenInfo("SCT1", "S1"));
            TokenInfo.Instance.Clear();

            Assert.Equal(new[] { "SCT1", "S2" }, new[] { token.SecurityContextToken, token.SessionToken });
        }

        [Fact]
        public void A_queue_list_answered_with_a_bare_finish_or_ignore_message_is_refused()
        {
            // The list of a queue comes back as the host's "finish or ignore" message alone when
            // the session is still signed on to a queue; the factory raises it instead of reading
            // it as an empty queue.
            service.Hold("QueueProcessing_15", null, "<QueueProcessing_15><Text>FIN OR IGN</Text></QueueProcessing_15>");
            bool more;

            // The out argument is required by the signature; its value is never read because the
            // call throws.
            var error = Assert.Throws<InvalidOperationException>(() => CreateFactory().ListBookingFilesOnQueue("1AB2", 5, string.Empty, 0, out more));

            Assert.Equal("Check that you are not already signed on to a queue.", error.Message);
            // Exactly one request was sent, the list request, so the refusal comes from reading
            // its answer and not from any later call.
            Assert.Contains("QueueSignInCountListMods", service.Requests.Single());
        }

        [Fact]
        public void The_sample_booking_gives_its_ticketing_origin_car_hotel_and_supplementary_sections()
        {
            // The README's try: *JQ7P2M with the stand-in's sample folder.
            service.HoldAnswers(Path.Combine(SmartpointProgram.OutputFolder(string.Empty), "..", "..", "..", "stubs", "XmlSelectService", "sample"));

            // HoldAnswers loads the answers from the sample folder three levels above the output
            // folder, so this test depends on that folder layout.
            BookingFile bookingFile = CreateFactory().RetrieveBookingFile("JQ7P2M");

            Assert.Equal(new[] { "8VN3", "5C1E" }, new[] { bookingFile.OwningAgencyPcc, bookingFile.FileAddress });
            // Only the first three letters are checked, so whatever follows the city may vary.
            Assert.Equal("LON", bookingFile.OriginalBookingLocation.Substring(0, 3));
            Assert.Equal(TicketIssuance.Automatic, bookingFile.TicketIssue.IssuanceType);
            Assert.Equal(new[] { "8VN3", "TICKET BY 01JUN" }, new[] { bookingFile.TicketIssue.BranchPcc, bookingFile.TicketIssue.Text });
            Assert.Equal(new DateTime(2027, 6, 1), bookingFile.TicketIssue.ActionDateTime);
            Assert.False(bookingFile.TicketIssue.TicketHaveBeenIssued);
            // Air, car and hotel segments all appear in one Segments list, numbered one to four in
            // that order.
            Assert.Equal(new[] { 1, 2, 3, 4 }, bookingFile.Segments.Select(s => s.SegmentNumber));

            CarRentalSegment car = bookingFile.CarRentalSegments.Single();
            // A car segment's text form is its vendor code and car type joined by a dash.
            Assert.Equal("ZE - ICAR", car.ToString());
            Assert.Equal(new[] { "JFK", "K4471203" }, new[] { car.Location.Code, car.ConfirmationNumber });
            Assert.Equal(new DateTime(2027, 6, 19, 15, 0, 0), car.EndDateTime);
            Assert.Equal(1, car.SegmentNumberOfCars);

            HotelSegment hotel = bookingFile.HotelSegments.Single();
            Assert.Equal(new[] { "HI", "12345", "NYC", "H77120945" }, new[] { hotel.Vendor.Code, hotel.PropertyNumber, hotel.PropertyLocation.Code, hotel.ConfirmationNumber });
            Assert.Equal(new[] { 7, 1, 2 }, new[] { hotel.NumberOfNights, hotel.NumberOfRooms, hotel.NumberOfPersons });
            // The invariant culture keeps the decimal point fixed whatever the machine's locale.
            Assert.Equal("USD189.00", hotel.RateAmountCurrency + hotel.RateAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("SI HIGH FLOOR", hotel.OptionalData.Single().Code + " " + hotel.OptionalData.Single().Description);

            BookingFileOtherSupplementaryInformation osi = bookingFile.OtherSupplementaryInformationRemarks.Single();
            Assert.Equal("1 BA VIP PASSENGER WALKER/PETER MR", osi.Number + " " + osi.Carrier.Code + " " + osi.Message);
            BookingFileManualSsr ssr = bookingFile.ManualSsrs.Single();
            Assert.Equal("2 OTHS BA HK WHEELCHAIR AT GATE", string.Join(" ", ssr.Number, ssr.Code, ssr.VendorCode, ssr.StatusCode, ssr.Text));
            BookingFileRemark remark = bookingFile.ItineraryRemarks.Single();
            Assert.Equal(1, remark.SegmentNumber);
            Assert.Equal("CHECK IN THREE HOURS BEFORE DEPARTURE", remark.Text);
            SeatAllocation seat = bookingFile.SeatAllocations.Single();
            // Seat data refers to its segment and passenger by number; the Same checks require the
            // existing objects, not new ones.
            Assert.Same(bookingFile.AirSegments[0], seat.Segment);
            Assert.Same(bookingFile.Passengers[0], seat.Passenger);
            Assert.Equal("23A HK", seat.RowNumber + seat.SeatCode + " " + seat.StatusCode);
            Assert.True(seat.NonSmoking);
            BookingFileVendorRemark vendorRemark = bookingFile.VendorRemarks.Single();
            Assert.Equal(VendorType.Air, vendorRemark.VendorType);
            Assert.Equal("BA PLS ADV TKT NBR BY 01JUN", vendorRemark.VendorCode + " " + vendorRemark.Remark);
            BookingFileReminder reminder = bookingFile.Reminders.Single();
            Assert.Equal(new DateTime(2027, 6, 1, 9, 0, 0), reminder.ActionDateTime);
            // The reminder carries its number, office code, queue number, queue category and
            // remark as separate fields, joined here only for one comparison.
            Assert.Equal("1 8VN3 10*1 CONFIRM HOTEL RATE", reminder.Number + " " + reminder.Pcc + " " + reminder.QueueNumber + "*" + reminder.QueueCategory + " " + reminder.Remark);
        }

        [Fact]
        public void A_booking_without_a_ticketing_field_and_an_answer_without_a_booking_give_an_unknown_ticketing()
        {
            // The viewer and the panel read TicketIssue.IssuanceType of every booking they show.
            service.Hold("PNRBFManagement_59", "ABC123", "<PNRBFManagement_59><PNRBFRetrieve><GenPNRInfo><RecLoc>ABC123</RecLoc></GenPNRInfo></PNRBFRetrieve></PNRBFManagement_59>");

            // A general-info block with no ticketing data still yields a TicketIssue object whose
            // type is Unknown, never null, since callers read IssuanceType on every booking.
            Assert.Equal(TicketIssuance.Unknown, CreateFactory().RetrieveBookingFile("ABC123").TicketIssue.IssuanceType);
            // No answer is held for this locator, so the factory returns an empty BookingFile
            // flagged as holding no data instead of throwing.
            BookingFile notFound = CreateFactory().RetrieveBookingFile("XYZ999");
            Assert.True(notFound.BookingFileContainsNoData);
            Assert.Equal(TicketIssuance.Unknown, notFound.TicketIssue.IssuanceType);
        }

        [Fact]
        public void A_request_for_the_current_booking_after_a_retrieve_by_locator_gets_that_booking()
        {
            // The panel's refresh and a typed *R ask for the current booking file, by no locator.
            service.Hold("PNRBFManagement_59", "ABC123", "<PNRBFManagement_59><PNRBFRetrieve><GenPNRInfo><RecLoc>ABC123</RecLoc></GenPNRInfo></PNRBFRetrieve></PNRBFManagement_59>");
            ElsavanWebServicesFactory factory = CreateFactory();
            // Before any retrieve this factory has no current booking, and the request gives an
            // empty file rather than a failure.
            Assert.True(factory.RetrieveCurrentBookingFile().BookingFileContainsNoData);

            // Retrieving by locator is what makes ABC123 the current booking of this factory
            // instance.
            factory.RetrieveBookingFile("ABC123");

            Assert.Equal("ABC123", factory.RetrieveCurrentBookingFile().RecordLocator);
        }

        [Fact]
        public void A_car_sell_finds_the_sold_car_in_the_booking_it_reads_again()
        {
            // 039 looks the sold car up in the re-read booking by its pick-up and return date and
            // time, car type and vendor, then shows that segment's cars, place, confirmation and
            // optional fields. The host books what the sell sends and gives it back.
            service.Hold("PNRBFManagement_59", "ZE", "<PNRBFManagement_59><CarSegSell><Status>HK</Status><ConfNum>K4471203</ConfNum></CarSegSell></PNRBFManagement_59>");
            // Two holds under one request name: the sell answer is keyed by the vendor code ZE,
            // and the sample booking is held with no key for the re-read that follows the sell.
            service.Hold("PNRBFManagement_59", null, File.ReadAllText(Path.Combine(SmartpointProgram.OutputFolder(string.Empty), "..", "..", "..", "stubs", "XmlSelectService", "sample", "PNRBFManagement_59_JQ7P2M.xml")));
            ElsavanWebServicesFactory factory = CreateFactory();
            // The sell request is built from these fields, and the re-read booking must contain a
            // car matching them.
            var sold = new CarRentalSegment(factory)
            {
                Vendor = new CarRentalVendor("ZE"),
                Location = new IataLocation("JFK"),
                CarType = new CarType("ICAR"),
                StartDateTime = new DateTime(2027, 6, 12, 12, 0, 0),
                EndDateTime = new DateTime(2027, 6, 19, 15, 0, 0)
            };

            // The corporate discount number in the parameters is sent as an optional field with
            // the ID CD.
            BookingFileResponse response = factory.BookCarSegment(sold, new CarBookingParameters { CorporateDiscountNumber = "A12345" });

            // First() is the sell request. Dates go out as yyyyMMdd and times as HHmm, so the noon
            // start becomes 1200 and the 15:00 return becomes 1500.
            Assert.Contains("<StartDt>20270612</StartDt><StartTm>1200</StartTm><EndDt>20270619</EndDt><EndTm>1500</EndTm><Type>ICAR</Type>", service.Requests.First());
            Assert.Contains("<OptFldID><ID>CD</ID><Contents>A12345</Contents></OptFldID>", service.Requests.First());
            Assert.True(response.CarSegmentSellSucceeded);
            // The ConfNum of the sell answer is reported as a single information message prefixed
            // CONF.
            Assert.Equal("CONF K4471203", response.InformationMessages.Single());
            // The car is picked from the re-read booking by the same dates, car type and vendor as
            // the sold one; Single fails on no match or several.
            CarRentalSegment lastSegment = response.BookingFile.CarRentalSegments.Single(c => c.StartDateTime == sold.StartDateTime
                && c.EndDateTime == sold.EndDateTime && c.CarType.PseudoTypeCode == sold.CarType.PseudoTypeCode && c.Vendor.Code == sold.Vendor.Code);
            Assert.Equal(new[] { "1", "JFK", "K4471203" }, new[] { lastSegment.SegmentNumberOfCars.ToString(), lastSegment.Location.Code, lastSegment.ConfirmationNumber });
            Assert.Equal("CD A12345", lastSegment.OptionalData.Single().Code + " " + lastSegment.OptionalData.Single().Description);
        }

        [Fact]
        public void A_car_sell_the_host_refuses_gives_its_message()
        {
            // The host answers a refused request with its own ErrText and no sell; 039 shows the
            // errors and, for an unsuccessful sell, refreshes no booking.
            service.Hold("PNRBFManagement_59", "ZE", "<PNRBFManagement_59><ErrText><Text>INVALID CAR TYPE</Text></ErrText></PNRBFManagement_59>");
            ElsavanWebServicesFactory factory = CreateFactory();
            var car = new CarRentalSegment(factory) { Vendor = new CarRentalVendor("ZE"), Location = new IataLocation("JFK"), CarType = new CarType("XXXX") };

            BookingFileResponse response = factory.BookCarSegment(car, new CarBookingParameters());

            // The ErrText is passed through unchanged as the only error message.
            Assert.Equal("INVALID CAR TYPE", response.ErrorMessages.Single());
            // Both flags must be false: a refused sell counts neither as a successful sell nor as
            // a successful response.
            Assert.False(response.CarSegmentSellSucceeded || response.Successful);
        }

        [Fact]
        public void A_remark_tied_to_a_passive_hotel_without_a_property_number_is_sent()
        {
            service.Hold("PNRBFManagement_59", "ABC123", BookingAnswer.Replace("</PNRBFRetrieve>",
                "<NonAirSeg><SegNum>3</SegNum><Status>HK</Status><Type>HTL</Type><Vnd>HI</Vnd><Dt>20300612</Dt><StartPt>JFK</StartPt><NumPersons>2</NumPersons><Text>HI HK2 JFK 12JUN-OUT20JUN/HOLIDAY INN</Text></NonAirSeg></PNRBFRetrieve>"));
            ElsavanWebServicesFactory factory = CreateFactory();
            // Segment 3 is a passive hotel whose text holds the vendor, date and city but no
            // property number.
            Segment hotel = factory.RetrieveBookingFile("ABC123").Segments.Single(s => s.SegmentNumber == 3);

            factory.AssociatedRemarkAdd(new BookingFileRemark("LATE ARRIVAL"), hotel);

            // Last() is the remark request, sent after the retrieve. With no property number, the
            // hotel qualifier is built from the segment's date, vendor and city.
            Assert.Contains("<HtlQual><StartDt>20300612</StartDt><Vnd>HI</Vnd><Airp>JFK</Airp></HtlQual>", service.Requests.Last());
        }

        [Fact]
        public void The_last_flight_of_an_availability_answer_keeps_its_booking_classes()
        {
            service.Hold("AirAvailability_20", null, "<AirAvailability_20><AirAvail>" +
                "<AvailFlt><AirV>ZZ</AirV><FltNum>100</FltNum><StartAirp>LHR</StartAirp><EndAirp>JFK</EndAirp><StartDt>20300612</StartDt><StartTm>900</StartTm><EndDt>20300612</EndDt><EndTm>1130</EndTm></AvailFlt>" +
                "<BICAvail><BICStatusAry><BICStatus><BIC>Y</BIC><Status>9</Status></BICStatus><BICStatus><BIC>B</BIC><Status>C</Status></BICStatus></BICStatusAry></BICAvail>" +
                "</AirAvail></AirAvailability_20>");

            // The one AvailFlt is followed by its BICAvail block and nothing after it, so its
            // classes must still attach to it though no further flight closes the group.
            AirSegment flight = CreateFactory().GetAdditionalAvailability("MORE").Segments.Single();

            // Each BICStatus becomes one entry holding the class letter and the raw status text,
            // here 9 and C.
            Assert.Equal(new[] { "Y 9", "B C" }, flight.BookingClassAvailability.Select(b => b.BookingClass + " " + b.NativeAvailabilityResponseCode));
        }

        [Fact]
        public void An_electronic_ticket_answer_gives_its_facility_charges_and_last_ticketing_date()
        {
            service.Hold("ETicketRetrieval_17", null, "<ETicketRetrieval_17><EticketRetrieval>" +
                "<GenQuoteDetails><QuoteNum>1</QuoteNum><LastTkDt>20300601</LastTkDt><QuoteDt>20300515</QuoteDt><BaseDecPos>2</BaseDecPos><LowestOrNUCFare>50000</LowestOrNUCFare></GenQuoteDetails>" +
                "<PFCAry><PFC><Airp>JFK</Airp><Amt>0450</Amt><Currency>USD</Currency></PFC></PFCAry>" +
                "</EticketRetrieval></ETicketRetrieval_17>");

            // The request is sent with no fields set; the answer is held by request name alone, so
            // it still comes back.
            var ticket = CreateFactory().GetETicketRetrievalMods(new Fenvato.TravelData.Air.Request.ETicketRetrievalRequest());

            // LastTkDt becomes the last ticketing date with no time part.
            Assert.Equal(new DateTime(2030, 6, 1), ticket.GeneralQuoteDetails.LastTicketDate);
            PassengerFacilityCharge charge = ticket.PassengerFacilityCharges.Single();
            // The PFC amount 0450 is read as the number 450: the leading zero is dropped and no
            // decimal places are applied.
            Assert.Equal("JFK 450 USD", charge.AirportCode + " " + charge.Amount + " " + charge.Currency);
        }
    }
}
