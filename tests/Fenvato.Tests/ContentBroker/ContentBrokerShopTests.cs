/*
 * Tests the content broker's low-cost rail shop from end to end, along with several helpers it
 * uses. OffersResponseFor turns a LowCostFareSearch into an OTM OffersSearchQuery and sends it
 * over a WCF channel to a ContentBrokerStandIn. That service answers through the function it was
 * given: AnswerWithOffers or AnswerWithError reads the query back with QueryOf and builds an
 * Offers document. The client then reads the Offers answer into a LowCostFareResponse. Other tests
 * cover the price element built from a response, serialization of a rail company, the body that
 * HttpRelay sends to a loopback listener, the default departure time window, a query read back
 * into a search, and JSON reading of fares and type names.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Request;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.Helpers.Connections.Soap;
using Fenvato.TravelData.ContentBroker.Helpers.Serialization;
using Fenvato.TravelData.ContentBroker.LccShopService;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Search;
using Xunit;
using FareInfo = Fenvato.TravelData.Domain.Air.FareInfo;
using OtmSegment = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Segment;
using Person = Fenvato.TravelData.Person;
using TicketType = Fenvato.TravelData.Domain.Enumerations.TicketType;

namespace Fenvato.Tests.ContentBroker
{
    /// <summary>
    /// The content broker's low-cost shop: a search goes out as an OTM offers query over the shop
    /// service (ILCCShopManager) and the OTM offers that come back are read into fare quotes.
    /// </summary>
    public class ContentBrokerShopTests
    {
        /// <summary>
        /// The namespace of the operation's request, result and parameter elements, as the shop
        /// service contract names them.
        /// </summary>
        private static readonly XNamespace Tempuri = "http://tempuri.org/";

        [Fact]
        public void Shop_request_is_built_from_the_search_and_the_offers_answer_becomes_fare_quotes()
        {
            // Two adults on one leg: AnswerWithOffers prices per passenger count, so base is 35 ×
            // 2 = 70 and total is 42.75 × 2 = 85.5, as asserted below.
            var search = new LowCostFareSearch { PseudoCityCode = "7A1B", TicketType = TicketType.Electronic };
            search.Routing.Add(new AirAvailabilitySearch("LHR", "MAN", new DateTime(2030, 5, 1)));
            search.Passengers.Add(new Person(PassengerType.Adult) { NumberOfPassengers = 2 });

            using (var service = new ContentBrokerStandIn(AnswerWithOffers))
            {
                OffersResponseFor(service, search, out LowCostFareResponse response);

                // Exactly one call reaches the service for one search.
                XElement sent = Assert.Single(service.Requests);
                Assert.Equal(Tempuri + "SearchNonHostContentRailFaresNoWrap", sent.Name);
                // The SOAPAction of the call, built from the contract name and the operation.
                Assert.Equal("http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresNoWrap", service.Actions[0]);
                // QueryOf reads back the OTM query that the client serialized into the request, so
                // the checks compare what was actually sent.
                OffersSearchQuery query = QueryOf(sent);
                SearchCriteriaSegment leg = Assert.Single(query.SearchCriteriaSegment);
                Assert.Equal("LHR", leg.From.Value);
                Assert.Equal("MAN", leg.To.Value);
                PassengerCriteria passengers = Assert.Single(query.PassengerCriteria);
                Assert.Equal("Adult", passengers.Value);
                // The passenger count travels as a string attribute.
                Assert.Equal("2", passengers.number);
                Assert.Equal("7A1B", query.PseudoCityInfo.Value);

                // FactoryName comes from the Identifier value that AnswerWithOffers sets on the
                // Offers.
                Assert.Equal("StandIn", response.FactoryName);
                AirSegment segment = Assert.Single(Assert.Single(response.Routings));
                Assert.Equal("LHR", segment.Origin.Code);
                Assert.Equal("MAN", segment.Destination.Code);
                // 08:00 on the search date, taken from the StartDateTime element that Place puts
                // into the departure's extension point.
                Assert.Equal(new DateTime(2030, 5, 1, 8, 0, 0), segment.StartDateTime);
                // The flight number is read from the segment's Flight number "9101" and parsed to
                // an int.
                Assert.Equal(9101, segment.FlightNumber);

                AirfareQuote quote = Assert.Single(response.FareQuotes);
                Airfare fare = Assert.Single(quote.Fares);
                Assert.Equal(PassengerType.Adult, fare.PassengerType);
                Assert.Equal(2, fare.NumberOfPassengers);
                Assert.Equal(85.5, fare.TotalAmount);
                Assert.Equal("GBP", fare.TotalAmountCurrency);
                Assert.Equal(70, fare.BaseAmount);
                var extraData = Assert.IsType<RailExtraDataContainer>(fare.ExtraDataContainer);
                // SessionData is "SESSION-" plus the first leg's origin, as set in the fare's
                // extension point.
                Assert.Equal("SESSION-LHR", extraData.SessionData);
                // The token name comes from the single LowCostProviderToken of the extension
                // point's TokenAry.
                Assert.Equal("OfferID", Assert.Single(extraData.TokenAry.LowCostTokens).LccTokenName);
            }
        }

        [Fact]
        public void Error_answer_of_the_shop_service_becomes_an_error_message_of_the_response()
        {
            var search = new LowCostFareSearch { TicketType = TicketType.Electronic };
            search.Routing.Add(new AirAvailabilitySearch("LHR", "MAN", new DateTime(2030, 5, 1)));
            search.Passengers.Add(new Person(PassengerType.Adult) { NumberOfPassengers = 1 });

            // AnswerWithError returns Offers with no offers and one ErrorWarning.
            using (var service = new ContentBrokerStandIn(AnswerWithError))
            {
                OffersResponseFor(service, search, out LowCostFareResponse response);

                Assert.Empty(response.FareQuotes);
                ResultMessage message = Assert.Single(response.ResponseMessages);
                Assert.Equal(MessageType.Error, message.Type);
                // The code is the ErrorWarning's StatusCode, the text is its Message, and provider
                // and supplier come from its two NameValuePairs.
                Assert.Equal(4011, message.Code);
                Assert.Equal("NO RAIL SERVICE LHR-MAN", message.Value);
                Assert.Equal("RCH", message.ProviderCode);
                Assert.Equal("2C", message.SupplierCode);
            }
        }

        [Fact]
        public void Price_of_a_chosen_offer_carries_the_tax_of_its_fare_quote()
        {
            var search = new LowCostFareSearch { TicketType = TicketType.Electronic };
            search.Routing.Add(new AirAvailabilitySearch("LHR", "MAN", new DateTime(2030, 5, 1)));
            search.Passengers.Add(new Person(PassengerType.Adult) { NumberOfPassengers = 2 });

            using (var service = new ContentBrokerStandIn(AnswerWithOffers))
            {
                OffersResponseFor(service, search, out LowCostFareResponse response);

                // Two RailParseHelper classes from different namespaces get the same response,
                // offer token value "OFFER-1" and "S1"; both are expected to give the same
                // FareTax.
                XElement price = Fenvato.TravelData.ContentBroker.Helpers.RailParseHelper.Instance.ParseLowCostFareResponseToXElement(response, "OFFER-1", "S1");
                XElement shoppingPrice = Fenvato.TravelData.ShoppingBroker.Helpers.RailParseHelper.Instance.ParseLowCostFareResponseToXElement(response, "OFFER-1", "S1");

                Assert.Equal("31", price.Element("Price").Element("FareTax").Value);
                Assert.Equal("31", shoppingPrice.Element("Price").Element("FareTax").Value);
            }
        }

        [Fact]
        public void Rail_company_given_by_its_code_alone_serializes()
        {
            // Only Id is set; serializing must not fail with the other members left unset.
            XElement company = new DataModel { Id = "VT" }.Serialize();

            Assert.Equal("VT", company.Element("Id").Value);
        }

        [Fact]
        public void Relayed_request_keeps_its_accented_characters()
        {
            // "Zürich" is not ASCII: the listener decodes the body as UTF-8, so equality shows
            // that the relay sends it encoded as UTF-8.
            const string Request = "<Envelope><Body><Shop City=\"Zürich\"/></Body></Envelope>";

            Assert.Equal(Request, BodyRelayedBy(url => new HttpRelay(Request, url)));
        }

        [Fact]
        public void Relayed_soap_document_is_sent_as_its_xml()
        {
            var document = new XmlDocument();
            document.LoadXml("<Envelope><Body><Shop>LHR</Shop></Body></Envelope>");

            // RelayDocument wraps an already loaded XmlDocument; the body sent is expected to
            // equal its OuterXml.
            Assert.Equal(document.OuterXml, BodyRelayedBy(url => new HttpRelay(new RelayDocument(document), url)));
        }

        [Fact]
        public void Search_from_midnight_has_the_default_departure_time_window()
        {
            // A departure time and window start of midnight is expected to count as the default
            // window.
            var search = new AirAvailabilitySearch("LHR", "MAN", new DateTime(2030, 5, 1)) { Time = TimeSpan.Zero, TimeWindowStart = TimeSpan.Zero };

            Assert.True(search.HasDefaultDepartureTimeWindowValue());
        }

        [Fact]
        public void Shop_query_read_back_keeps_the_leg_that_excludes_ground_transport()
        {
            var search = new LowCostFareSearch { TicketType = TicketType.Electronic };
            // The Ground exclusion must survive being converted to a query and back to a search.
            search.Routing.Add(new AirAvailabilitySearch("LHR", "MAN", new DateTime(2030, 5, 1)) { ExcludeTransportationType = ExcludeTransportationType.Ground });
            search.Passengers.Add(new Person(PassengerType.Adult) { NumberOfPassengers = 1 });
            var modifiers = new XmlDocument();
            modifiers.LoadXml("<AdditionalModifiersAry />");

            // Empty modifiers, since this test sends nothing and only checks the conversion both
            // ways.
            OffersSearchQuery query = LowCostFareSearchOTMOffersSearchQueryAdapter.PerformConversion(search, modifiers.DocumentElement);
            LowCostFareSearch read = OTMOffersSearchQueryLowCostFareSearchAdapter.PerformConversion(query);

            Assert.Equal(ExcludeTransportationType.Ground, Assert.Single(read.Routing).ExcludeTransportationType);
        }

        /// <summary>
        /// A fare info of a rail fare answer in the serializer's JSON (the shop's fallback answer)
        /// is read back with its own fare basis code.
        /// </summary>
        [Fact]
        public void Fare_info_of_a_json_fare_answer_keeps_its_fare_basis_code()
        {
            var fareInfo = new FareInfo("FI1", "AOW2", PassengerType.Adult, new IataLocation("LHR"), new IataLocation("MAN"), new DateTime(2030, 5, 1));
            // ToArray returns the whole stream content whatever its position, so the stream needs
            // no rewind before reading.
            var json = new MemoryStream();
            SerializerHelper.Instance.SerializeToStream(json, fareInfo);

            FareInfo read = SerializerHelper.Instance.DeserializeToType<FareInfo>(json.ToArray());

            Assert.Equal("AOW2", read.FareBasisCode);
        }

        /// <summary>
        /// A type name in a JSON fare answer binds to the product's own types only: a fare's rail
        /// extra data reads back as such, and a framework type named there is refused.
        /// </summary>
        [Fact]
        public void Json_fare_answer_creates_only_the_products_own_types()
        {
            // $type names a product type by its assembly-qualified name; the serializer is
            // expected to create that type for ExtraDataContainer.
            string fare = "{\"ExtraDataContainer\":{\"$type\":\"" + typeof(RailExtraDataContainer).AssemblyQualifiedName + "\",\"SessionData\":\"S1\"}}";
            var extraData = Assert.IsType<RailExtraDataContainer>(SerializerHelper.Instance.DeserializeToType<Airfare>(fare).ExtraDataContainer);
            Assert.Equal("S1", extraData.SessionData);

            // A framework type named in $type must be refused with a JsonSerializationException
            // rather than created.
            string otherType = "{\"ExtraDataContainer\":{\"$type\":\"System.Version, mscorlib\"}}";
            Assert.Throws<Newtonsoft.Json.JsonSerializationException>(() => SerializerHelper.Instance.DeserializeToType<Airfare>(otherType));
        }

        /// <summary>
        /// Sends the search to the stand-in as the shop client does and reads the answer back.
        /// </summary>
        private static void OffersResponseFor(ContentBrokerStandIn service, LowCostFareSearch search, out LowCostFareResponse response)
        {
            // The PCC modifier ends up in the query's PseudoCityInfo; the same document is also
            // sent as additionalModifiers.
            var modifiers = new XmlDocument();
            modifiers.LoadXml("<AdditionalModifiersAry><PCC>7A1B</PCC></AdditionalModifiersAry>");
            OffersSearchQuery query = LowCostFareSearchOTMOffersSearchQueryAdapter.PerformConversion(search, modifiers.DocumentElement);

            // BasicHttpBinding sends SOAP 1.1 over plain HTTP to the service's Uri.
            var factory = new ChannelFactory<ILCCShopManager>(new BasicHttpBinding(), new EndpointAddress(service.Uri));
            try
            {
                ILCCShopManager client = factory.CreateChannel();
                SearchNonHostContentRailFaresNoWrapResponse answer = client.SearchNonHostContentRailFaresNoWrap(
                    new SearchNonHostContentRailFaresNoWrapRequest(new SearchNonHostContentRailFaresNoWrap
                    {
                        token = "TOKEN",
                        request = query.Serialize(),
                        additionalModifiers = XElement.Parse(modifiers.OuterXml),
                        flexibilityCriteria = string.Empty
                    }));

                // The result element holds the serialized Offers, which are read back and
                // converted to the fare response.
                Offers offers = answer.SearchNonHostContentRailFaresNoWrapResult.DeSerialize<Offers>();
                response = OTMOffersLowCostFareResponseAdapter.PerformConversion(offers);
            }
            finally
            {
                // Abort closes the factory and its channel at once, whether the call succeeded or
                // threw.
                factory.Abort();
            }
        }

        private static OffersSearchQuery QueryOf(XElement request)
        {
            // The operation's "request" child holds the serialized OTM query as its first element.
            XElement query = request.Element(Tempuri + "request").Elements().First();
            return query.DeSerialize<OffersSearchQuery>();
        }

        /// <summary>
        /// One flight per leg asked for and one fare per passenger criterion, priced from the
        /// number of passengers.
        /// </summary>
        private static XElement AnswerWithOffers(XElement request)
        {
            // The answer is built from the query that was received, so the legs and passengers
            // asked for come back in the offers.
            OffersSearchQuery query = QueryOf(request);
            var offers = new Offers { Identifier = new Identifier { Value = "StandIn" } };

            offers.Items1 = new ReferenceList[]
            {
                new ReferenceList_Segment
                {
                    // One segment per leg, each with a new GUID id and a ref of "from|to|9101",
                    // for example "LHR|MAN|9101".
                    Items = query.SearchCriteriaSegment.Select(leg => (object)new OtmSegment
                    {
                        id = Guid.NewGuid().ToString(),
                        @ref = leg.From.Value + "|" + leg.To.Value + "|9101",
                        duration = "01:10:00",
                        Item = new Transport_Flight { FlightSubGrp = new Flight { number = "9101" } },
                        Departure = Place(leg.From.Value, "Origin", "StartDateTime", leg.departureDate.Date.AddHours(8)),
                        Arrival = Place(leg.To.Value, "Destination", "EndDateTime", leg.departureDate.Date.AddHours(9).AddMinutes(10))
                    }).ToArray()
                }
            };

            // A single offer with one AirPrice_Detail per passenger criterion; amounts scale with
            // the criterion's number.
            offers.Items = new Offer_ID[]
            {
                new Offer
                {
                    Item = new Price_Air
                    {
                        AirPriceSubGrp = query.PassengerCriteria.Select(passengers => (AirPrice)new AirPrice_Detail
                        {
                            ptc = passengers.Value,
                            requestedPTC = passengers.Value,
                            quantity = passengers.number,
                            Amount = new Amount1
                            {
                                Base = new CurrencyAmount { code = "GBP", Value = 35m * int.Parse(passengers.number), minorUnit = "2" },
                                Total = new CurrencyAmount { code = "GBP", Value = 42.75m * int.Parse(passengers.number), minorUnit = "2" }
                            },
                            ExtensionPoint_Summary = Any(new XElement("Any",
                                new XElement("AirFare",
                                    new XElement("ExtraDataContainer",
                                        new XAttribute("IsRail", true),
                                        new XAttribute("SessionData", "SESSION-" + query.SearchCriteriaSegment[0].From.Value),
                                        new XElement("TokenAry",
                                            new XAttribute("ServiceKey", "NONHOSTCONTENTRAIL"),
                                            new XElement("LowCostTokens",
                                                new XElement("LowCostProviderToken",
                                                    new XAttribute("LccTokenName", "OfferID"),
                                                    new XAttribute("LccTokenValue", "OFFER-1")))))),
                                new XElement("SpecificPassengerTypeCode", "ADT")))
                        }).ToArray()
                    }
                }
            };

            return Answer(offers);
        }

        /// <summary>
        /// The service's error answer: no offers, one error naming the legs asked for.
        /// </summary>
        private static XElement AnswerWithError(XElement request)
        {
            OffersSearchQuery query = QueryOf(request);
            // Only the first leg is named in the error text, for example "NO RAIL SERVICE
            // LHR-MAN".
            SearchCriteriaSegment leg = query.SearchCriteriaSegment[0];
            var offers = new Offers
            {
                Identifier = new Identifier { Value = "StandIn" },
                Result = new Result
                {
                    Items = new object[]
                    {
                        new ErrorWarning
                        {
                            // Status 4011 is expected to become the message Code.
                            StatusCode = 4011,
                            Message = "NO RAIL SERVICE " + leg.From.Value + "-" + leg.To.Value,
                            NameValuePair = new[]
                            {
                                new NameValuePair { id = "Error", name = "ProviderCode", Value = "RCH" },
                                new NameValuePair { id = "Error", name = "SupplierCode", Value = "2C" }
                            }
                        }
                    }
                }
            };

            return Answer(offers);
        }

        private static string BodyRelayedBy(Func<string, HttpRelay> relayTo)
        {
            // Loopback.Listen gives a listener under "/Relay/" and the URL it is reached at;
            // disposing the listener stops it.
            using (HttpListener listener = Loopback.Listen("/Relay/", out string url))
            {
                // The task waits on GetContext while SendRequest runs on this thread; body.Result
                // then waits for the received text.
                Task<string> body = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    // Closing the response ends the exchange with an empty answer, so the relay's
                    // send can complete.
                    context.Response.Close();
                    return text;
                });
                relayTo(url).SendRequest();
                return body.Result;
            }
        }

        /// <summary>
        /// Makes a SoapDocument from a loaded XmlDocument, passing that one document for both base
        /// constructor arguments.
        /// </summary>
        private sealed class RelayDocument : SoapDocument
        {
            internal RelayDocument(XmlDocument document)
                : base(document, document)
            {
            }
        }

        /// <summary>
        /// Wraps the serialized Offers in the response and result elements of the operation, in the
        /// tempuri namespace that the WCF client reads.
        /// </summary>
        private static XElement Answer(Offers offers)
        {
            return new XElement(Tempuri + "SearchNonHostContentRailFaresNoWrapResponse",
                new XElement(Tempuri + "SearchNonHostContentRailFaresNoWrapResult", offers.Serialize()));
        }

        /// <summary>
        /// Sets the location code and adds an extension point holding a location element with a
        /// Code attribute and a time element in the sortable "s" format, for example
        /// 2030-05-01T08:00:00.
        /// </summary>
        private static DepartureArrival Place(string code, string locationName, string timeName, DateTime time)
        {
            return new DepartureArrival
            {
                location = code,
                ExtensionPoint = Any(new XElement("Any",
                    new XElement(locationName, new XAttribute("Code", code)),
                    new XElement(timeName, time.ToString("s", CultureInfo.InvariantCulture))))
            };
        }

        /// <summary>
        /// Converts the XElement to an XmlElement with GetXmlElement and sets it as the only Any
        /// member of a new ExtensionPoint.
        /// </summary>
        private static ExtensionPoint Any(XElement any)
        {
            return new ExtensionPoint { Any = new[] { any.GetXmlElement() } };
        }
    }
}
