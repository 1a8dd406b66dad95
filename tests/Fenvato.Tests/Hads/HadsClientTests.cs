/*
 * Tests the HADS hotel rate client against a HadsServer that records each request it receives.
 * Each client test builds the whole client chain over the server's endpoint, calls it, and then
 * checks two things: the SOAP request the server recorded, and the rates mapped back from the
 * answer. Session tokens come from the SessionTokens class, whose queue order and reset count let
 * tests follow token renewal. Prices come back as strings that start with the currency code, which
 * Amount strips before comparing. One test drives the content mapper alone on a hand-built answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Fenvato.BackendService.Models;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Hads;
using Fenvato.Hads.Helpers;
using Fenvato.Hads.Services;
using Fenvato.HotelRetail.Logging;
using Fenvato.Tests.HotelRetailClients;
using HadsService;
using Xunit;

namespace Fenvato.Tests.Hads
{
    public class HadsClientTests
    {
        /// <summary>
        /// Namespace of the HS3 request and answer elements; XName lookups need it because element
        /// names only match when their namespace matches too.
        /// </summary>
        private static readonly XNamespace Hs3 = "http://www.fenvato.com/HS3";

        /// <summary>Hands out the session tokens in turn; a reset drops the current one.</summary>
        private sealed class SessionTokens : IZTokenService
        {
            /// <summary>
            /// Tokens still to hand out, in the order given; a GetToken after the queue is emptied
            /// throws InvalidOperationException from Dequeue.
            /// </summary>
            private readonly Queue<string> tokens;
            /// <summary>
            /// Token handed out until the next reset; null means the next GetToken dequeues a fresh
            /// one.
            /// </summary>
            private ZToken current;

            public SessionTokens(params string[] tokens) => this.tokens = new Queue<string>(tokens);

            public int Resets { get; private set; }

            /// <summary>
            /// Gives the same token on every call until ResetToken runs; with ("T1", "T2") the
            /// calls give T1, T1, and then T2 after a reset.
            /// </summary>
            public ZToken GetToken() => current ?? (current = new ZToken(tokens.Dequeue(), "AUTH"));

            public void ResetToken()
            {
                current = null;
                // Counted so a test can check how many times the client renewed its token.
                Resets++;
            }

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Builds the client chain over one LoggingService and one settings object pointed at the
        /// server's endpoint. The ApiPath "hads/avail" shows up at the server as the request path
        /// "/hads/avail". tokens may be null, and the authentication test relies on that.
        /// </summary>
        private static HadsClient CreateClient(HadsServer server, IZTokenService tokens)
        {
            var logging = new LoggingService();
            var settings = ClientSettings.Load(new HotelRetailSettings
            {
                HadsClientSettings = new HadsClientSettings { Endpoint = server.Endpoint, ApiPath = "hads/avail" }
            });
            var requestService = new HadsRequestService(new HadsCommunicator(logging, settings), new HadsRequestBuilder(logging), logging);
            return new HadsClient(requestService, new HadsContentMapper(logging), tokens, logging, settings);
        }

        /// <summary>
        /// A two-night stay from 1 to 3 May; the expected totals below multiply nightly amounts by
        /// these two nights.
        /// </summary>
        private static SearchParameters Search() => new SearchParameters
        {
            CheckinDate = new DateTime(2030, 5, 1),
            CheckoutDate = new DateTime(2030, 5, 3),
            PccCode = "1AB2",
            Currency = "USD"
        };

        /// <summary>
        /// Drops the first three characters, which are the currency code, and parses the rest with
        /// the invariant culture; "USD297" gives 297.
        /// </summary>
        private static decimal Amount(string price) => decimal.Parse(price.Substring(3), System.Globalization.CultureInfo.InvariantCulture);

        [Fact]
        public void Rates_for_the_asked_codes_are_requested_and_read_in_the_asked_currency()
        {
            var hotel = new HadsHotel
            {
                ChainCode = "XY", HotelCode = "123", Currency = "EUR",
                Rates =
                {
                    new HadsRate { BookingCode = "A1KRAC", NightlyAmount = 100m, TaxRate = 0.1m, Description = "RACK RATE" },
                    new HadsRate { BookingCode = "B1KNEG", RatePlanCode = "ABC", NightlyAmount = 90m, TaxRate = 0.1m, Description = "CORPORATE" }
                }
            };
            using (var server = new HadsServer(new[] { hotel }))
            {
                // Rate the server uses from the hotel's EUR to the asked USD, keyed as
                // source>target.
                server.CurrencyRates["EUR>USD"] = 1.5m;
                var search = Search();
                // Asking for rate plan ABC is what narrows the answer down to the B1KNEG rate
                // alone.
                search.NegotiatedCodes = new List<IRateAccessCode> { new RateAccessCode("ABC", RateAccessCodeSource.Command, false) };
                var known = new HotelIdentifier("XY", "123");
                var unknown = new HotelIdentifier("XY", "999");

                var rates = CreateClient(server, new SessionTokens("T1")).GetHotelRatesAsync(new[] { known, unknown }, search, CancellationToken.None).Result;

                // One call sends a single request that covers both hotels.
                var request = server.Requests.Single();
                Assert.Equal("/hads/avail", request.Path);
                var envelope = XDocument.Parse(request.Body);
                Assert.Equal("T1", envelope.Descendants().Single(e => e.Name.LocalName == "Identifier").Value);
                var criteria = envelope.Descendants(Hs3 + "HotelSearchCriteria").Single();
                Assert.Equal(new[] { "123", "999" }, criteria.Elements(Hs3 + "HotelRef").Select(h => (string)h.Attribute("HotelCode")));
                Assert.Equal("2030-05-01", (string)criteria.Element(Hs3 + "StayDateRange").Attribute("Start"));
                Assert.Equal("ABC", (string)criteria.Descendants(Hs3 + "RatePlanCandidate").Single().Attribute("RatePlanCode"));
                Assert.Equal("USD", (string)envelope.Descendants(Hs3 + "Source").Single().Attribute("ISOCurrency"));

                // Only the rate of the asked code comes back; the hotel the service does not know
                // answered with an error and is left out.
                var rate = rates[known].Single();
                Assert.False(rates.ContainsKey(unknown));
                Assert.Equal("B1KNEG", rate.RatePlanType);
                Assert.Equal("ABC", rate.RateAccessCode);
                Assert.Equal("CORPORATE", rate.RateName);
                Assert.StartsWith("EUR", rate.RatePrices["EUR"].Total);
                // 90 a night × 2 nights × 1.1 for the 10% tax = 198 EUR.
                Assert.Equal(198m, Amount(rate.RatePrices["EUR"].Total));
                Assert.StartsWith("USD", rate.Total);
                // 198 EUR × 1.5 = 297 USD.
                Assert.Equal(297m, Amount(rate.Total));
                // The daily rate is the nightly amount before tax, converted: 90 × 1.5 = 135.
                Assert.Equal(135m, Amount(rate.DailyRate));
            }
        }

        [Fact]
        public void A_rate_without_nightly_amounts_is_read_in_the_asked_currency()
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            // Carries a Total only (200 before tax, 220 after) and no nightly amounts, plus a
            // conversion from EUR to USD at 1.5.
            var answer = new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(Hs3 + "HS3_HotelAvailRS",
                new XElement(Hs3 + "HotelStays",
                    new XElement(Hs3 + "HotelStay",
                        new XElement(Hs3 + "HotelInfo", new XAttribute("ChainCode", "XY"), new XAttribute("HotelCode", "123")),
                        new XElement(Hs3 + "RoomStays", new XAttribute("NumOfRates", "1"), new XElement(Hs3 + "RoomStay",
                            new XElement(Hs3 + "RatePlans", new XAttribute("BookingCode", "A1KRAC"), new XElement(Hs3 + "Rate", new XAttribute("ISOCurrency", "EUR"),
                                new XElement(Hs3 + "Total", new XAttribute("AmountBeforeTax", "200"), new XAttribute("AmountAfterTax", "220"))))))),
                    new XElement(Hs3 + "SearchCriteria", new XElement(Hs3 + "StayDateRange", new XAttribute("Start", "2030-05-01"), new XAttribute("End", "2030-05-03")))),
                new XElement(Hs3 + "CurrencyConversions", new XElement(Hs3 + "CurrencyConversion", new XAttribute("SourceCurrencyCode", "EUR"),
                    new XAttribute("RequestedCurrencyCode", "USD"), new XAttribute("RateConversion", "1.5"), new XAttribute("DecimalPlaces", "2"))))));
            var id = new HotelIdentifier("XY", "123");

            // Calls the mapper on its own, passing the raw answer as a RestResponse's Content.
            var rates = new HadsContentMapper(new LoggingService()).GetHotelRates(new RestSharp.RestResponse { Content = answer.ToString() }, new List<IHotelIdentifier> { id },
                new RateAccessCodesBlock(Search()), new Dictionary<string, Dictionary<string, string>>(), new Dictionary<string, List<string>>(), new List<string>());

            var rate = rates[id].Single();
            Assert.Equal("A1KRAC", rate.RatePlanType);
            // The after-tax total is converted, 220 × 1.5 = 330, and is kept under the asked
            // currency's key.
            Assert.Equal(330m, Amount(rate.RatePrices["USD"].Total));
        }

        [Fact]
        public void A_refused_session_token_is_renewed_and_the_request_sent_again()
        {
            var hotel = new HadsHotel { ChainCode = "XY", HotelCode = "123", Currency = "USD", Rates = { new HadsRate { BookingCode = "A1KRAC", NightlyAmount = 80m } } };
            using (var server = new HadsServer(new[] { hotel }))
            {
                // With T2 added here, the test expects the server to refuse T1 and accept T2.
                server.ValidSessionTokens.Add("T2");
                var tokens = new SessionTokens("T1", "T2");

                var rates = CreateClient(server, tokens).GetHotelRatesAsync(new[] { new HotelIdentifier("XY", "123") }, Search(), CancellationToken.None).Result;

                // One request with T1 is refused, the token is reset once, and a second request
                // goes out with T2.
                Assert.Equal(2, server.Requests.Count);
                Assert.Equal(1, tokens.Resets);
                Assert.Equal("A1KRAC", rates.Values.Single().Single().RatePlanType);
            }
        }

        [Fact]
        public void Without_a_session_token_the_rates_fail_as_an_authentication_error_and_nothing_is_sent()
        {
            using (var server = new HadsServer(new HadsHotel[0]))
            {
                // Result wraps the task's failure in an AggregateException; with no token service,
                // the client fails before any request goes out.
                var error = Assert.Throws<AggregateException>(() => CreateClient(server, null).GetHotelRatesAsync(new[] { new HotelIdentifier("XY", "123") }, Search(), CancellationToken.None).Result);

                var failure = Assert.IsType<HadsClientException>(error.InnerException);
                Assert.Equal("Authentication credentials are invalid.", failure.Message);
                Assert.Empty(server.Requests);
            }
        }

        [Fact]
        public void More_rates_are_loaded_with_the_token_of_the_first_page()
        {
            var hotel = new HadsHotel
            {
                ChainCode = "XY", HotelCode = "123", Currency = "USD",
                Rates = { new HadsRate { BookingCode = "A1KRAC", NightlyAmount = 80m }, new HadsRate { BookingCode = "A2KRAC", NightlyAmount = 95m } }
            };
            // A page size of 1 splits the hotel's two rates over two answers, and the first answer
            // carries a token for the rest.
            using (var server = new HadsServer(new[] { hotel }) { PageSize = 1 })
            {
                var client = CreateClient(server, new SessionTokens("T1"));
                var id = new HotelIdentifier("XY", "123");
                var search = Search();

                var first = client.GetHotelRatesAsync(new[] { id }, search, CancellationToken.None).Result[id];
                Assert.Equal("A1KRAC", first.Single().RatePlanType);
                var token = first.MoreRatesTokens.Single();

                // The follow-up asks for the same hotel and passes the first page's token.
                var more = client.GetMoreHotelRatesAsync(id, new List<RateReference> { token }, search, CancellationToken.None).Result;

                Assert.Equal("A2KRAC", more.Single().RatePlanType);
                // The last page carries no further token, so MoreRatesTokens is null rather than
                // empty.
                Assert.Null(more.MoreRatesTokens);
                // The token's NextResultReference travels in the MoreRateToken attribute on the
                // HotelRef of the second request.
                Assert.Equal(token.NextResultReference, (string)XDocument.Parse(server.Requests.Last().Body).Descendants(Hs3 + "HotelRef").Single().Attribute("MoreRateToken"));
            }
        }
    }
}
