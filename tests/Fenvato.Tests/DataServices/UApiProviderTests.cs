using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Fenvato.BackendService.Models;
using Fenvato.Core;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.DataServices.Helper;
using Fenvato.DataServices.Hub.Providers;
using Fenvato.HotelRetail.Logging;
using Fenvato.Tests.HotelRetailClients;
using Fenvato.Tests.TravelData;
using Fenvato.Uapi;
using Fenvato.Uapi.Helpers;
using Xunit;

namespace Fenvato.Tests.DataServices
{
    /// <summary>
    /// The Universal API hotel provider of the search-and-book hub, joined as the add-on's
    /// container joins it, against a loopback stand-in of the hotel service.
    /// </summary>
    public class UApiProviderTests
    {
        private static readonly XNamespace Hotel = "http://www.fenvato.com/schema/hotel_v37_0";
        private static readonly XNamespace Common = "http://www.fenvato.com/schema/common_v37_0";

        /// <summary>
        /// The host code passed to Launch picks which configured target branch goes into requests:
        /// with the default 1G the search request carries P100, as the first test checks.
        /// </summary>
        private static UApiProvider CreateProvider(UniversalApiStandIn server, string gds = "1G")
        {
            var logging = new LoggingService();
            var launch = new Launch(gds);
            var settings = ClientSettings.Load(new HotelRetailSettings
            {
                UapiClientSettings = new UapiClientSettings
                {
                    Endpoint = server.Uri.ToString(),
                    Login = "agent",
                    Password = "secret",
                    ElsavanTargetBranch = "P100",
                    ApolloTargetBranch = "P200",
                    WorldSpanTargetBranch = "P300"
                }
            });
            // The same response builder is shared by the details mapper and the client.
            var responseBuilder = new UniversalApiResponseBuilder(launch, new StubReferencesProvider());
            var client = new UniversalApiClient(
                logging,
                launch,
                new HotelDetailsMapper(responseBuilder),
                new RequestService(new ClientHelper(settings)),
                new UapiRequestFactory(settings, launch),
                responseBuilder);
            return new UApiProvider(client, new StatisticTrackingService(), launch);
        }

        /// <summary>
        /// The search is a two-night stay for two adults; Currency is "Default", which is not sent
        /// as a preferred currency and is the key the rate results are filed under.
        /// </summary>
        private static SearchParameters Search(string city) => new SearchParameters
        {
            CheckinDate = new DateTime(2030, 5, 1),
            CheckoutDate = new DateTime(2030, 5, 3),
            NumberOfAdults = 2,
            Currency = "Default",
            HotelAddressParameters = new AddressParameters { CityCode = city },
            DistanceParameters = new DistanceParameters(),
            TransportationParameters = new TransportationParameters()
        };

        /// <summary>
        /// Two hotels in the city the request asks for, each carrying the stay dates it was asked
        /// for in its address line, and a reference to the next page.
        /// </summary>
        private static XElement HotelsIn(XElement request)
        {
            // The city and stay dates are read from the request, so they only show up in the
            // results if the provider actually sent them.
            var city = request.Descendants(Hotel + "HotelLocation").Single().Attribute("Location").Value;
            var stay = request.Descendants(Hotel + "HotelStay").Single();
            // The dates are joined with " TO " into the first hotel's address line, so the checked
            // address proves which dates were requested; the TraceId is echoed back from the
            // request.
            var dates = stay.Element(Hotel + "CheckinDate").Value + " TO " + stay.Element(Hotel + "CheckoutDate").Value;
            // The answer is named in the namespace the request came in.
            return new XElement(request.Name.Namespace + "HotelSearchAvailabilityRsp",
                new XAttribute("TraceId", request.Attribute("TraceId").Value),
                new XElement(Common + "NextResultReference", new XAttribute("ProviderCode", "1G"), "PAGE2"),
                new XElement(Hotel + "HotelSearchResult",
                    new XElement(Hotel + "HotelProperty",
                        new XAttribute("HotelChain", "HI"), new XAttribute("HotelCode", "12345"),
                        new XAttribute("HotelLocation", city), new XAttribute("Name", "HOLIDAY INN " + city),
                        new XElement(Hotel + "PropertyAddress", new XElement(Hotel + "Address", dates)),
                        new XElement(Common + "Distance", new XAttribute("Units", "MI"), new XAttribute("Value", "3"), new XAttribute("Direction", "N")))),
                new XElement(Hotel + "HotelSearchResult",
                    new XElement(Hotel + "HotelProperty",
                        new XAttribute("HotelChain", "MC"), new XAttribute("HotelCode", "777"),
                        new XAttribute("HotelLocation", city), new XAttribute("Name", "MARRIOTT CENTRAL"),
                        new XElement(Common + "Distance", new XAttribute("Units", "KM"), new XAttribute("Value", "1")))));
        }

        [Fact]
        public void A_search_is_sent_to_the_hotel_service_and_its_answer_read_into_hotels()
        {
            using (var server = new UniversalApiStandIn(HotelsIn))
            {
                var provider = CreateProvider(server);

                var result = provider.SearchHotels(Search("LON"), null, CancellationToken.None);

                var request = server.Requests.Single();
                Assert.Equal("HotelSearchAvailabilityReq", request.Name.LocalName);
                Assert.Equal("P100", request.Attribute("TargetBranch").Value);
                Assert.Equal("2", request.Descendants(Hotel + "HotelSearchModifiers").Single().Attribute("NumberOfAdults").Value);
                // A search currency of "Default" leaves out the PreferredCurrency attribute.
                Assert.Null(request.Descendants(Hotel + "HotelSearchModifiers").Single().Attribute("PreferredCurrency"));
                Assert.Equal("1G", request.Descendants(Common + "Provider").Single().Attribute("Code").Value);
                // The service is called with HTTP Basic authorization built from the configured
                // login and password.
                Assert.Equal("Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("agent:secret")), server.AuthorizationHeaders.Single());

                Assert.Equal(new[] { "HI", "MC" }, result.Hotels.Select(h => h.HotelChainCode));
                var first = result.Hotels[0];
                // Hotels are numbered from 1 in the order the answer lists them.
                Assert.Equal(1, first.LineNumber);
                // Names and addresses come back in title case: HOLIDAY INN LON becomes Holiday Inn
                // Lon, and " TO " in the address becomes " To ".
                Assert.Equal("Holiday Inn Lon", first.ShortName);
                Assert.Equal("12345", first.HotelId);
                Assert.Equal("2030-05-01 To 2030-05-03", first.Contact.Address);
                // The distance value 3 with units MI is read as 3 miles, while the second hotel's
                // KM units give kilometres.
                Assert.Equal(3m, first.Location.Distance);
                Assert.Equal(DistanceUnits.Miles, first.Location.DistanceUnit);
                Assert.Equal(DistanceUnits.Kilometers, result.Hotels[1].Location.DistanceUnit);
                Assert.Equal(ProviderType.UniversalApi, first.SearchContext.SearchProvider);
                // Each hotel's search context keeps the provider and the checkout date of the
                // search that found it.
                Assert.Equal(new DateTime(2030, 5, 3), first.SearchContext.CheckoutDate);
                // The NextResultReference element of the answer is kept so the next page can be
                // asked for.
                Assert.Equal("PAGE2", result.NextResultReferenceInfo.Value);
            }
        }
        /// <summary>
        /// Rates for the hotel and stay the details request asks for: a rack rate priced per
        /// night of the stay, guaranteed, with breakfast and a king bed.
        /// </summary>
        private static XElement RatesFor(XElement request)
        {
            var property = request.Descendants(Hotel + "HotelProperty").Single();
            var stay = request.Descendants(Hotel + "HotelStay").Single();
            // The night count is taken from the requested dates, so the stay in the search gives 2
            // nights and the answer totals prove those dates were sent.
            var nights = (DateTime.Parse(stay.Element(Hotel + "CheckoutDate").Value) - DateTime.Parse(stay.Element(Hotel + "CheckinDate").Value)).Days;
            // With 2 nights, Base becomes USD200.00 and Total becomes USD220.00, while the single
            // by-date entry keeps the one-night price of USD100.00.
            return new XElement(request.Name.Namespace + "HotelDetailsRsp",
                new XAttribute("TraceId", request.Attribute("TraceId").Value),
                new XElement(Hotel + "RequestedHotelDetails",
                    new XElement(Hotel + "HotelProperty",
                        new XAttribute("HotelChain", property.Attribute("HotelChain").Value),
                        new XAttribute("HotelCode", property.Attribute("HotelCode").Value),
                        new XAttribute("Name", "GRAND HOTEL")),
                    new XElement(Hotel + "HotelRateDetail",
                        new XAttribute("RatePlanType", "A1KRAC"),
                        new XAttribute("Base", "USD" + (100 * nights) + ".00"),
                        new XAttribute("Total", "USD" + (110 * nights) + ".00"),
                        new XAttribute("RateChangeIndicator", "false"),
                        new XElement(Hotel + "RoomRateDescription", new XAttribute("Name", "Description"),
                            new XElement(Hotel + "Text", "RACK RATE"), new XElement(Hotel + "Text", "KING BED")),
                        new XElement(Hotel + "HotelRateByDate", new XAttribute("EffectiveDate", stay.Element(Hotel + "CheckinDate").Value), new XAttribute("Base", "USD100.00")),
                        new XElement(Hotel + "Commission", new XAttribute("Indicator", "true"), new XAttribute("Percent", "10")),
                        new XElement(Hotel + "GuaranteeInfo", new XAttribute("GuaranteeType", "Guarantee")),
                        new XElement(Hotel + "Inclusions", new XAttribute("SmokingRoomIndicator", "false"),
                            new XElement(Hotel + "BedTypes", new XAttribute("Code", "58"), new XAttribute("Quantity", "1")),
                            new XElement(Hotel + "MealPlans", new XAttribute("Breakfast", "true"))))));
        }

        [Fact]
        public void Rates_of_a_hotel_are_asked_for_its_stay_and_read_into_rate_lines()
        {
            using (var server = new UniversalApiStandIn(RatesFor))
            {
                var provider = CreateProvider(server);
                var hotel = new HotelIdentifier("HI", "12345");

                // The provider returns a task; Result blocks the test until the rates are read.
                var rates = provider.GetHotelRates(new[] { hotel }, Search("LON"), CancellationToken.None).Result;

                var request = server.Requests.Single();
                Assert.Equal("HotelDetailsReq", request.Name.LocalName);
                // Rate details are asked for with the rate rule detail set to Rate.
                Assert.Equal("Rate", request.Descendants(Hotel + "HotelDetailsModifiers").Single().Attribute("RateRuleDetail").Value);

                // Rates are filed per hotel identifier and then under the currency key of the
                // search, here "Default".
                var rate = rates[hotel].RatesByCurrency["Default"].Single();
                Assert.Equal("A1KRAC", rate.RatePlanType);
                // The two description texts are joined with a comma and put into title case.
                Assert.Equal("Rack Rate, King Bed", rate.RateName);
                Assert.Equal("USD200.00", rate.Base);
                Assert.Equal("USD220.00", rate.Total);
                // The daily rate comes from the by-date entry, not from Base divided by the
                // nights.
                Assert.Equal("USD100.00", rate.DailyRate);
                Assert.Equal(GuaranteeType.Guarantee, rate.GuaranteeType);
                Assert.True(rate.Commission.IsCommissionable);
                Assert.Equal(10m, rate.Commission.Percent);
                Assert.True(rate.BreakfastIncluded);
                Assert.Equal(1, rate.BedType[BedType.King]);
                Assert.True(rates[hotel].IsAvailable);
            }
        }

        [Fact]
        public void More_rates_of_a_hotel_over_two_references_report_the_load_complete()
        {
            using (var server = new UniversalApiStandIn(RatesFor))
            {
                var provider = CreateProvider(server);
                var progress = new List<int>();
                // Every progress report is recorded, so the assertion below sees all of them in
                // order.
                provider.RateLoadProgressChanged += (sender, args) => progress.Add(args.Percentage);
                var references = new List<RateReference>
                {
                    new RateReference { NextResultReference = "PAGE2", RateAccessCodeList = new List<string>() },
                    new RateReference { NextResultReference = "PAGE3", RateAccessCodeList = new List<string>() }
                };

                var search = Search("LON");
                // The search's other codes are set to an empty list here.
                search.OtherCodes = new List<IRateAccessCode>();

                provider.GetMoreHotelRates(new HotelIdentifier("HI", "12345"), search, references, CancellationToken.None).Wait();

                // Loading both references gives a single report of 100 percent and no earlier
                // percentages.
                Assert.Equal(new[] { 100 }, progress);
            }
        }

        [Fact]
        public void Rate_rules_are_read_with_the_cancellation_rule_first()
        {
            // Builds a rules answer that echoes the rate plan the lookup asked for, with two room
            // rate descriptions and one property rule item.
            XElement Rules(XElement request)
            {
                var lookup = request.Descendants(Hotel + "HotelRulesLookup").Single();
                return new XElement(request.Name.Namespace + "HotelRulesRsp",
                    new XElement(Hotel + "HotelRateDetail", new XAttribute("RatePlanType", lookup.Attribute("RatePlanType").Value),
                        new XElement(Hotel + "RoomRateDescription", new XAttribute("Name", "Room"), new XElement(Hotel + "Text", "king room")),
                        new XElement(Hotel + "RoomRateDescription", new XAttribute("Name", "Cancellation"), new XElement(Hotel + "Text", "cancel by 6pm"))),
                    new XElement(Hotel + "HotelRuleItem", new XAttribute("Name", "PropertyText"),
                        new XElement(Hotel + "Text", "no  pets"), new XElement(Hotel + "Text", "pool")));
            }

            using (var server = new UniversalApiStandIn(Rules))
            {
                var provider = CreateProvider(server);
                var rate = new RateInfo { RatePlanType = "A1KRAC", Base = "USD200.00" };

                // The rules are written into the passed rate object, which is why the assertions
                // below read from that same object.
                provider.LoadRateRules(new HotelIdentifier("HI", "12345"), rate, Search("LON"), CancellationToken.None).Wait();

                // The lookup sends the Base of the rate being looked up.
                Assert.Equal("USD200.00", server.Requests.Single().Descendants(Hotel + "HotelRulesLookup").Single().Attribute("Base").Value);
                Assert.True(rate.RateRulesLoaded);
                // The cancellation rule is moved first even though the answer lists the room
                // description first; names are put in upper case and PropertyText is split into
                // PROPERTY TEXT.
                Assert.Equal(new[] { "CANCELLATION", "ROOM", "PROPERTY TEXT" }, rate.RateRules.Select(r => r.Name));
                Assert.Equal("CANCEL BY 6PM", rate.RateRules[0].Rules);
                // The texts of one rule are joined with a single space and upper-cased, and the
                // double space inside "no  pets" is cut to one: NO PETS POOL.
                Assert.Equal("NO PETS POOL", rate.RateRules[2].Rules);
            }
        }

        [Fact]
        public void A_place_the_hotel_service_does_not_know_gives_its_similar_names()
        {
            // The warning text ends with the similar names after " - ", separated by a comma; a
            // request for PARI gives PARIA,PARISH.
            XElement SimilarNames(XElement request) =>
                new XElement(request.Name.Namespace + "HotelSearchAvailabilityRsp",
                    new XElement(Common + "ResponseMessage", new XAttribute("Code", "6125"), new XAttribute("Type", "Warning"),
                        "Location not found. The similar names returned in response - " +
                        request.Descendants(Hotel + "HotelLocation").Single().Attribute("Location").Value + "A,PARISH"));

            using (var server = new UniversalApiStandIn(SimilarNames))
            {
                var result = CreateProvider(server).SearchHotels(Search("PARI"), null, CancellationToken.None);

                // When only similar names come back, Hotels stays null rather than becoming an
                // empty list.
                Assert.Null(result.Hotels);
                Assert.Equal(new[] { "PARIA", "PARISH" }, result.SimilarNamedPlaces.Select(p => p.Name));
            }
        }

        [Fact]
        public void A_fault_of_the_hotel_service_on_a_search_is_raised_to_the_caller()
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            // The answer is a SOAP Fault; the s prefix is declared on the faultcode element so
            // that the value s:Server refers to the SOAP namespace.
            using (var server = new UniversalApiStandIn(request => new XElement(soap + "Fault",
                       new XElement("faultcode", new XAttribute(XNamespace.Xmlns + "s", soap), "s:Server"), new XElement("faultstring", "Branch not authorized"))))
            {
                var provider = CreateProvider(server);

                // The fault reaches the caller as a UapiException whose message carries the
                // faultstring.
                var error = Assert.Throws<UapiException>(() => provider.SearchHotels(Search("LON"), null, CancellationToken.None));
                Assert.Contains("Branch not authorized", error.Message);
            }
        }
    }
}
