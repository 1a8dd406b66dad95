using System;
using System.Linq;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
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

        private readonly XmlSelectServiceStandIn service = new XmlSelectServiceStandIn();

        public void Dispose()
        {
            service.Dispose();
        }

        private ElsavanWebServicesFactory CreateFactory()
        {
            return new ElsavanWebServicesFactory("PROFILE1", new Uri(service.Url));
        }

        [Fact]
        public void A_booking_answer_becomes_a_booking_file_with_its_passengers_and_segments()
        {
            service.Hold("PNRBFManagement_59", "ABC123", BookingAnswer);

            BookingFile bookingFile = CreateFactory().RetrieveBookingFile("ABC123");

            Assert.Contains("<RecLoc>ABC123</RecLoc>", service.Requests.Single());
            Assert.False(bookingFile.BookingFileContainsNoData);
            Assert.Equal("ABC123", bookingFile.RecordLocator);
            Assert.Equal("1AB2", bookingFile.OwningAgencyPcc);

            Assert.Equal(2, bookingFile.Passengers.Count);
            Assert.Equal(new[] { "SMITH/JOHN", "SMITH/JANE" }, bookingFile.Passengers.Select(p => p.LastName + "/" + p.FirstName));
            Assert.Equal(new[] { "MR", "MRS" }, bookingFile.Passengers.Select(p => p.Prefix));
            Assert.Equal(new[] { 1, 2 }, bookingFile.Passengers.Select(p => p.PassengerNumber));

            Assert.Equal(2, bookingFile.AirSegments.Count);
            AirSegment outbound = bookingFile.AirSegments[0];
            Assert.Equal("ZZ", outbound.Carrier.Code);
            Assert.Equal(100, outbound.FlightNumber);
            Assert.Equal("LHR", outbound.Origin.Code);
            Assert.Equal("JFK", outbound.Destination.Code);
            Assert.Equal(new DateTime(2030, 6, 12, 9, 0, 0), outbound.StartDateTime);
            AirSegment inbound = bookingFile.AirSegments[1];
            Assert.Equal(2, inbound.SegmentNumber);
            Assert.Equal(new DateTime(2030, 6, 21, 7, 0, 0), inbound.EndDateTime);
            Assert.Equal("020 7946 0000", bookingFile.PhoneNumbers.Single().PhoneNumber);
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
            service.Hold("PNRBFManagement_59", "ABC123", answer);

            BookingFile bookingFile = CreateFactory().RetrieveBookingFile("ABC123");

            Assert.Equal(TypeOfPayment.CreditCard, bookingFile.FormOfPayment.TypeOfPayment);
            Assert.Equal(TypeOfPayment.Cash, bookingFile.FiledFares.Single().FormOfPayments.Single().TypeOfPayment);
            // The filed fare display (016) looks each quote passenger up by number and shows the
            // booking's names and segments.
            AirFiledFarePassenger farePassenger = bookingFile.FiledFares.Single().AdditionalPassengerInformation.Single();
            Assert.Equal("1 SMITH/JOHN", farePassenger.Passenger.PassengerNumber + " " + farePassenger.Passenger.LastName + "/" + farePassenger.Passenger.FirstName);
            Assert.Same(bookingFile.AirSegments[0], bookingFile.FiledFares.Single().Segments.Single());
            OtherSegment svc = Assert.IsType<OtherSegment>(bookingFile.Segments.Single(s => s.SegmentNumber == 3));
            Assert.Equal(SegmentType.SpecialService, svc.SegmentType);
            Assert.Contains("/NM-1SMITH/JOHN MR/", svc.Description);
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

            HomeCityInformation homeCity = CreateFactory().GetHomeCityInformation();

            Assert.Equal("LON", homeCity.AvailabilityAssumedCity.Code);
            Assert.Equal("MAN", homeCity.FareOriginAssumedCity.Code);
            Assert.Equal(new[] { "7XK1", "9AB2", "3CD4" }, new[] { homeCity.PrivateFaresPcc, homeCity.PrivateFaresPcc2, homeCity.PrivateFaresPcc3 });
            Assert.True(homeCity.IsTwelveHoursTimeSetting);
        }

        [Fact]
        public void The_local_time_screen_gives_the_local_city()
        {
            // The sign-on window's OK reads it.
            service.HoldScreen("@LT", "LOCAL TIME IN NCE  1015 14DEC\n");

            Assert.Equal("NCE", CreateFactory().GetLocalCity().Code);
        }

        [Fact]
        public void A_queue_list_answered_with_a_bare_finish_or_ignore_message_is_refused()
        {
            // The list of a queue comes back as the host's "finish or ignore" message alone when
            // the session is still signed on to a queue; the factory raises it instead of reading
            // it as an empty queue.
            service.Hold("QueueProcessing_15", null, "<QueueProcessing_15><Text>FIN OR IGN</Text></QueueProcessing_15>");
            bool more;

            var error = Assert.Throws<InvalidOperationException>(() => CreateFactory().ListBookingFilesOnQueue("1AB2", 5, string.Empty, 0, out more));

            Assert.Equal("Check that you are not already signed on to a queue.", error.Message);
            Assert.Contains("QueueSignInCountListMods", service.Requests.Single());
        }
    }
}
