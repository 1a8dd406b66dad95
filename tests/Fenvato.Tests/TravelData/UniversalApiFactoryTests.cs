/*
 * Tests UniversalApiFactory against UniversalApiStandIn, which builds every answer from the XML
 * request it receives through the function passed to its constructor. AnswerLowFareSearch is that
 * function for low fare searches, and LondonToNewYork is the search most tests send. The booking
 * test chains a search and a reservation on one service, choosing the answer by the request's
 * element name. The service records request bodies, paths and Authorization headers in call order,
 * so tests check both the shape of what was sent and the objects the factory builds from the
 * answer.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using Xunit;

namespace Fenvato.Tests.TravelData
{
    /// <summary>
    /// The Universal API factory against a loopback stand-in that answers from the request it gets.
    /// </summary>
    public class UniversalApiFactoryTests
    {
        /// <summary>
        /// Answers are built in these namespaces and requests are read with them; Element and
        /// Elements find nothing in any other namespace, so these must match the ones the factory
        /// writes.
        /// </summary>
        private static readonly XNamespace Air = "http://www.fenvato.com/schema/air_v11_0";
        private static readonly XNamespace Common = "http://www.fenvato.com/schema/common_v8_0";
        private static readonly XNamespace Universal = "http://www.fenvato.com/schema/universal_v9_0";

        /// <summary>
        /// Answers a low fare search: one flight per search leg on the requested day, priced in one
        /// solution with one fare per passenger type (adults 100, others 75, plus 30 tax).
        /// </summary>
        private static XElement AnswerLowFareSearch(XElement request)
        {
            // Every SearchAirLeg becomes one segment. Each leg needs a Code on the first child of
            // its origin and destination and a PreferredTime on SearchDepTime: a missing child
            // makes First throw, and a missing attribute casts to null.
            var legs = request.Elements(Air + "SearchAirLeg").ToList();
            // Duplicates are kept here. Fares and pricing below are made per distinct code, but
            // each pricing block lists a PassengerType for every repeat of its code.
            var passengerCodes = request.Elements(Common + "SearchPassenger").Select(p => (string)p.Attribute("Code")).ToList();

            // Keys run S0, S1 and on, and flight numbers are 100 plus the leg index. Times use the
            // leg's day with fixed clock times in two UTC offsets, 09:00 at +01:00 out and 11:30
            // at -04:00 in, with a FlightTime of 450 minutes.
            var segments = legs.Select((leg, i) => new XElement(Air + "AirSegment",
                new XAttribute("Key", "S" + i),
                new XAttribute("Group", i),
                new XAttribute("Carrier", "ZZ"),
                new XAttribute("FlightNumber", 100 + i),
                new XAttribute("Origin", (string)leg.Element(Air + "SearchOrigin").Elements().First().Attribute("Code")),
                new XAttribute("Destination", (string)leg.Element(Air + "SearchDestination").Elements().First().Attribute("Code")),
                new XAttribute("DepartureTime", (string)leg.Element(Air + "SearchDepTime").Attribute("PreferredTime") + "T09:00:00.000+01:00"),
                new XAttribute("ArrivalTime", (string)leg.Element(Air + "SearchDepTime").Attribute("PreferredTime") + "T11:30:00.000-04:00"),
                new XAttribute("FlightTime", "450"),
                new XAttribute("ClassOfService", "Y"))).ToList();

            // One FareInfo per distinct code and segment, keyed F plus code plus segment key, so
            // the adult fare on S0 is FADTS0. FareBasis is Y plus the code, which the search test
            // expects as YADT and YCNN.
            var fareInfos = passengerCodes.Distinct().SelectMany(code => segments.Select(segment => new XElement(Air + "FareInfo",
                new XElement(Air + "FareRuleKey", "RULE" + code),
                new XAttribute("Key", "F" + code + segment.Attribute("Key").Value),
                new XAttribute("PassengerTypeCode", code),
                new XAttribute("Origin", segment.Attribute("Origin").Value),
                new XAttribute("Destination", segment.Attribute("Destination").Value),
                new XAttribute("FareBasis", "Y" + code)))).ToList();

            // Each pricing block points at its fares by those same keys and books class Y on every
            // segment. ADT gets base 100 and total 130, and every other code gets base 75 and
            // total 105, each with one GB tax of 30.
            var pricingInfos = passengerCodes.Distinct().Select(code => new XElement(Air + "AirPricingInfo",
                segments.Select(segment => new XElement(Air + "FareInfoRef", new XAttribute("Key", "F" + code + segment.Attribute("Key").Value))),
                segments.Select(segment => new XElement(Air + "BookingInfo",
                    new XAttribute("BookingCode", "Y"),
                    new XAttribute("FareInfoRef", "F" + code + segment.Attribute("Key").Value),
                    new XAttribute("SegmentRef", segment.Attribute("Key").Value))),
                new XElement(Air + "TaxInfo", new XAttribute("Category", "GB"), new XAttribute("Amount", "GBP30.00")),
                new XElement(Air + "FareCalc", "LON ZZ NYC"),
                passengerCodes.Where(c => c == code).Select(c => new XElement(Air + "PassengerType", new XAttribute("Code", c))),
                new XAttribute("Key", "I" + code),
                new XAttribute("TotalPrice", code == "ADT" ? "GBP130.00" : "GBP105.00"),
                new XAttribute("BasePrice", code == "ADT" ? "GBP100.00" : "GBP75.00"))).ToList();

            // The route holds one Leg per search leg, and the single solution P1 refers to every
            // segment and holds every pricing block.
            return new XElement(Air + "LowFareSearchRsp",
                new XElement(Air + "AirSegmentList", segments),
                new XElement(Air + "FareInfoList", fareInfos),
                new XElement(Air + "RouteList", new XElement(Air + "Route", legs.Select(leg => new XElement(Air + "Leg")))),
                new XElement(Air + "AirPricingSolution",
                    segments.Select(segment => new XElement(Air + "AirSegmentRef", new XAttribute("Key", segment.Attribute("Key").Value))),
                    pricingInfos,
                    new XAttribute("Key", "P1")));
        }

        /// <summary>
        /// An adult and a child aged eight on one LHR to JFK leg. The age set after construction is
        /// what the request's Age attribute must carry.
        /// </summary>
        private static LowCostFareSearch LondonToNewYork()
        {
            var search = new LowCostFareSearch();
            search.Routing.Add(new AirAvailabilitySearch("LHR", "JFK", new DateTime(2030, 5, 1)));
            search.Passengers.Add(new Person(PassengerType.Adult));
            var child = new Person(PassengerType.Child);
            child.Age = 8;
            search.Passengers.Add(child);
            return search;
        }

        [Fact]
        public void Low_fare_search_is_sent_to_the_service_and_its_answer_becomes_fare_quotes()
        {
            using (var service = new UniversalApiStandIn(AnswerLowFareSearch))
            {
                // All three trailing flags are on. With them all on the request carries no
                // PreferredProviders list; the provider test turns off the middle one.
                var factory = new UniversalApiFactory("agent", "secret", service.Uri, "BR1", true, true, true);

                LowCostFareResponse response = factory.GetLowCostFares(LondonToNewYork());

                // Single confirms the search took exactly one HTTP request.
                XElement request = Assert.Single(service.Requests);
                Assert.EndsWith("/AirLowFareSearchService", service.Paths[0]);
                // Basic authentication: base64 of the ASCII bytes of user and password joined by a
                // colon.
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("agent:secret")), service.AuthorizationHeaders[0]);
                Assert.Equal("BR1", (string)request.Attribute("TargetBranch"));
                // Passenger codes go out in the search's order, and the child goes out as CNN.
                Assert.Equal(new[] { "ADT", "CNN" }, request.Elements(Common + "SearchPassenger").Select(p => (string)p.Attribute("Code")));
                Assert.Equal("8", (string)request.Elements(Common + "SearchPassenger").Last().Attribute("Age"));
                Assert.Null(request.Element(Air + "AirSearchModifiers").Element(Air + "PreferredProviders"));

                Assert.Equal("Universal API", response.FactoryName);
                AirSegment flight = Assert.Single(response.AllAirSegments);
                Assert.Equal("ZZ", flight.Carrier.Code);
                Assert.Equal(100, flight.FlightNumber);
                Assert.Equal("LHR", flight.Origin.Code);
                Assert.Equal("JFK", flight.Destination.Code);
                // The departure keeps its local clock time of 09:00 instead of being shifted by
                // the +01:00 offset.
                Assert.Equal(new DateTime(2030, 5, 1, 9, 0, 0), flight.StartDateTime);
                // Duration comes from the 450 FlightTime minutes, not from the difference between
                // departure and arrival.
                Assert.Equal(TimeSpan.FromMinutes(450), flight.Duration);

                AirfareQuote quote = Assert.Single(response.FareQuotes);
                // The nested Single calls require exactly one origin-destination, one solution and
                // one segment in the quote.
                AirSegment quoted = Assert.Single(Assert.Single(Assert.Single(quote.OriginDestinations).Solutions).Segments);
                Assert.Equal("JFK", quoted.Destination.Code);
                Assert.Equal(2, quote.Fares.Count);
                // Fares follow the order of the pricing blocks, which follow the request's
                // passenger order, adult first.
                Assert.Equal(PassengerType.Adult, quote.Fares[0].PassengerType);
                Assert.Equal(PassengerType.Child, quote.Fares[1].PassengerType);
                // The adult total of 130 is the base of 100 plus the 30 tax.
                Assert.Equal(130, quote.Fares[0].TotalAmount);
                Assert.Equal("GBP", quote.Fares[0].TotalAmountCurrency);
                Assert.Equal(75, quote.Fares[1].BaseAmount);
                Assert.Equal("GB", Assert.Single(quote.Fares[1].Taxes).Code);
                // Each fare link on the quoted segment carries the FareBasis of its FareInfo.
                Assert.Equal(new[] { "YADT", "YCNN" }, quoted.FareLinks.Select(link => link.FareBasis));
            }
        }

        [Fact]
        public void Booking_a_quoted_flight_sends_its_pricing_and_remarks_and_returns_the_record_locator()
        {
            // The reservation is answered with a locator made of the first booked flight.
            Func<XElement, XElement> answer = request =>
            {
                // The search arrives first; every other request is answered as the reservation.
                if (request.Name.LocalName == "LowFareSearchReq")
                {
                    return AnswerLowFareSearch(request);
                }

                // The locator is the first sent flight's carrier plus its flight number, so ZZ and
                // 100 give ZZ100.
                XElement flight = request.Element(Air + "AirPricingSolution").Element(Air + "AirSegment");
                return new XElement(Universal + "AirCreateReservationRsp",
                    new XElement(Universal + "UniversalRecord", new XAttribute("LocatorCode", (string)flight.Attribute("Carrier") + (string)flight.Attribute("FlightNumber"))));
            };

            using (var service = new UniversalApiStandIn(answer))
            {
                var factory = new UniversalApiFactory("agent", "secret", service.Uri, "BR1", true, true, true);
                // The search runs first, so index 0 of Requests and Paths is the search and index
                // 1 is the booking.
                AirfareQuote quote = Assert.Single(factory.GetLowCostFares(LondonToNewYork()).FareQuotes);

                var booking = new NewBookingFile();
                // The booked segment is the quote's own segment object, which ties it to the
                // quote's pricing.
                booking.AirSegments.Add(quote.OriginDestinations[0].Solutions[0].Segments[0]);
                booking.AirfareQuote = quote;
                booking.Passengers.Add(new Person(PassengerType.Adult));
                booking.PhoneNumbers.Add(new BookingFilePhone(new IataLocation("LON", LocationType.City), "A", "0201234567"));
                booking.TicketIssuanceCode = "T*";
                booking.OsiRemarks.Add(new BookingFileOtherSupplementaryInformation(new AirVendor("ZZ"), "VIP PASSENGER"));
                booking.NotepadRemarks.Add(new BookingFileRemark("A", "CALL BACK"));

                BookingFileResponse response = factory.CreateBookingFile(booking, "AGENT", false);

                Assert.Equal("ZZ100", response.RecordLocator);
                Assert.EndsWith("/AirBookingService", service.Paths[1]);
                XElement request = service.Requests[1];
                Assert.Equal("BR1", (string)request.Attribute("TargetBranch"));
                XElement solution = request.Element(Air + "AirPricingSolution");
                XElement flight = Assert.Single(solution.Elements(Air + "AirSegment"));
                Assert.Equal("LHR", (string)flight.Attribute("Origin"));
                Assert.Equal("ZZ", (string)flight.Element(Air + "CodeshareInfo").Attribute("OperatingCarrier"));
                // Every sent BookingInfo must point at the key of the one sent segment, so pricing
                // and segment stay linked.
                Assert.All(solution.Elements(Air + "AirPricingInfo").Elements(Air + "BookingInfo"), info => Assert.Equal((string)flight.Attribute("Key"), (string)info.Attribute("SegmentRef")));
                // With the T* ticketing code set on the booking, ActionStatus goes out as type NA.
                Assert.Equal("NA", (string)request.Element(Common + "ActionStatus").Attribute("Type"));
                Assert.Equal("VIP PASSENGER", (string)request.Element(Common + "OSI").Attribute("Text"));
                Assert.Equal("CALL BACK", request.Element(Common + "GeneralRemark").Value);
            }
        }

        [Fact]
        public void Switching_off_content_sources_asks_only_for_the_remaining_providers()
        {
            using (var service = new UniversalApiStandIn(AnswerLowFareSearch))
            {
                // Middle flag off: the search then lists only 1G and RCH as preferred providers.
                var factory = new UniversalApiFactory("agent", "secret", service.Uri, "BR1", true, false, true);

                factory.GetLowCostFares(LondonToNewYork());

                XElement providers = service.Requests[0].Element(Air + "AirSearchModifiers").Element(Air + "PreferredProviders");
                Assert.Equal(new[] { "1G", "RCH" }, providers.Elements(Common + "Provider").Select(p => (string)p.Attribute("Code")));
            }
        }

        [Fact]
        public void Availability_answer_becomes_segments_joined_where_the_service_marks_a_connection()
        {
            // Two flights via AMS for the requested city pair, the first connecting to the second.
            Func<XElement, XElement> answer = request =>
            {
                // The answer reads the single leg to reuse its day and city pair, putting AMS
                // between them.
                XElement leg = request.Element(Air + "SearchAirLeg");
                string day = (string)leg.Element(Air + "SearchDepTime").Attribute("PreferredTime");
                string origin = (string)leg.Element(Air + "SearchOrigin").Elements().First().Attribute("Code");
                string destination = (string)leg.Element(Air + "SearchDestination").Elements().First().Attribute("Code");
                return new XElement(Air + "AvailabilitySearchRsp",
                    new XElement(Air + "AirSegmentList",
                        new XElement(Air + "AirSegment", new XAttribute("Key", "A"), new XAttribute("Group", 0), new XAttribute("Carrier", "ZZ"), new XAttribute("FlightNumber", "1"),
                            new XAttribute("Origin", origin), new XAttribute("Destination", "AMS"), new XAttribute("DepartureTime", day + "T07:00:00"), new XAttribute("ArrivalTime", day + "T09:00:00"),
                            new XElement(Air + "CodeshareInfo", new XAttribute("OperatingCarrier", "YY"))),
                        new XElement(Air + "AirSegment", new XAttribute("Key", "B"), new XAttribute("Group", 0), new XAttribute("Carrier", "ZZ"), new XAttribute("FlightNumber", "2"),
                            new XAttribute("Origin", "AMS"), new XAttribute("Destination", destination), new XAttribute("DepartureTime", day + "T10:00:00"), new XAttribute("ArrivalTime", day + "T12:00:00"))),
                    new XElement(Air + "AirItinerarySolution",
                        new XElement(Air + "AirSegmentRef", new XAttribute("Key", "A")),
                        new XElement(Air + "AirSegmentRef", new XAttribute("Key", "B")),
                        new XElement(Air + "Connection", new XAttribute("SegmentIndex", 0))));
            };

            using (var service = new UniversalApiStandIn(answer))
            {
                // The short constructor, credentials and address only, is enough for availability.
                var factory = new UniversalApiFactory("agent", "secret", service.Uri);

                AirAvailabilityResponse response = factory.GetAvailability(new AirAvailabilitySearch("LHR", "JFK", new DateTime(2030, 5, 1)));

                Assert.EndsWith("/AirAvailabilitySearchService", service.Paths[0]);
                Assert.Equal(2, response.Segments.Count);
                Assert.Equal("LHR", response.Segments[0].Origin.Code);
                Assert.Equal("JFK", response.Segments[1].Destination.Code);
                // Connection SegmentIndex 0 marks the first segment as connecting, and
                // ConnectingToSegment must be the very next segment object in the response.
                Assert.True(response.Segments[0].Connection);
                Assert.Same(response.Segments[1], response.Segments[0].ConnectingToSegment);
                Assert.False(response.Segments[1].Connection);
                // OperatedBy comes from CodeshareInfo only, so the second segment, which has none,
                // keeps null.
                Assert.Equal("YY", response.Segments[0].OperatedBy.Code);
                Assert.Null(response.Segments[1].OperatedBy);
            }
        }
    }
}
