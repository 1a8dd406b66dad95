/*
 * Tests GwsService loading rate rules through the session's native XML requests, with the real
 * request factory and response parser. Session records each request and answers it with XML built
 * by a function. A test can therefore check both the request GwsService built and how it read the
 * reply. Rules builds its reply from the request's own fields, so values in the result trace back
 * to what was sent; the error test answers with a session error message instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using Fenvato.Core.Domain;
using Fenvato.Core.Exceptions;
using Fenvato.HotelRetail.Logging;
using Fenvato.SmartpointClient.Factories;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.SmartpointClient.Parsers;
using Fenvato.SmartpointClient.Services;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Xunit;

namespace Fenvato.Tests.SmartpointClient
{
    /// <summary>
    /// Rate rules of a terminal rate, asked of the Smartpoint session through its native (GWS)
    /// requests.
    /// </summary>
    public class GwsServiceTests
    {
        /// <summary>
        /// Stand-in for the Smartpoint session: answers each native request with what the answer
        /// function builds from it; the session has nothing else to offer here.
        /// </summary>
        private sealed class Session : IDesktopFactory
        {
            /// <summary>
            /// Builds the reply XML text from the request's root element.
            /// </summary>
            private readonly Func<XmlElement, string> answer;

            public Session(Func<XmlElement, string> answer) => this.answer = answer;

            public List<XmlElement> Requests { get; } = new List<XmlElement>();

            public IXPathNavigable SendNativeXmlRequest(IXPathNavigable request)
            {
                // The request is taken as an XmlDocument; its root element is what gets recorded
                // and passed to the answer function.
                var root = ((XmlDocument)request).DocumentElement;
                Requests.Add(root);
                var reply = new XmlDocument();
                reply.LoadXml(answer(root));
                // The reply's root element is returned to the service.
                return reply.DocumentElement;
            }

            /// <summary>
            /// Members other than native requests throw, so any use of them by the service fails
            /// the test; the event accessors do nothing.
            /// </summary>
            public string PillowCharacter => throw new NotSupportedException();
            public string ConnectionName => throw new NotSupportedException();
            public bool IsTransactionInProgress => throw new NotSupportedException();
            public event Action<string> OnFactoryConnectionChanged { add { } remove { } }
            public IBookingFile RetrieveCurrentBookingFile() => throw new NotSupportedException();
            public BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParams) => throw new NotSupportedException();
            public BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, int segmentPosition, bool isPassive = false, bool? isApolloMode = null) => throw new NotSupportedException();
            public IHotelResponse GetHotelAvailability(HotelSearch hotelSearch) => throw new NotSupportedException();
            public IHotelResponse GetAdditionalHotelAvailability(HotelSearch hotelSearch, IHotelResponse hotelResponse) => throw new NotSupportedException();
            public ReadOnlyCollection<Description> GetHotelDescription(string propertyIdentifier, DateTime checkInDate, string keyword) => throw new NotSupportedException();
            public HotelProperty GetAdditionalHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty) => throw new NotSupportedException();
            public HotelProperty GetHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty) => throw new NotSupportedException();
            public ReadOnlyCollection<Description> GetHotelDescription(HotelProperty hotelProperty, string keyword) => throw new NotSupportedException();
            public ClientFileResponse RetrieveAgencyClientFile(string pcc) => throw new NotSupportedException();
            public ClientFileResponse RetrieveBusinessClientFiles(string pcc, string businessTitle, bool includeAgencyFile) => throw new NotSupportedException();
            public ClientFileResponse RetrievePersonalClientFiles(string pcc, string businessTitle, string personalTitle, bool includeOtherFiles) => throw new NotSupportedException();
            public ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry) => throw new NotSupportedException();
        }

        /// <summary>
        /// Logging, factory and parser are the real ones; only the session is the test's own.
        /// </summary>
        private static GwsService Service(Session session) =>
            new GwsService(session, new LoggingService(), new NativeRateRulesRequestFactory(), new NativeRateRulesResponseParser());

        /// <summary>
        /// A three-night stay for two adults; the request's start date and night count come from
        /// it.
        /// </summary>
        private static SearchParameters Stay() => new SearchParameters
        {
            CheckinDate = new DateTime(2030, 5, 1),
            CheckoutDate = new DateTime(2030, 5, 4),
            NumberOfAdults = 2
        };

        /// <summary>
        /// USD with two decimal places, used when formatting amounts.
        /// </summary>
        private static readonly List<CurrencyInfo> Currencies = new List<CurrencyInfo> { new CurrencyInfo { Code = "USD", DecimalDigits = 2 } };

        /// <summary>
        /// The rules of the asked rate: its stored rate for every night in cents, a cancellation
        /// and a guarantee rule.
        /// </summary>
        private static string Rules(XmlElement request)
        {
            // Reads a RulesRequest field anywhere in the request; a missing field gives null,
            // which int.Parse rejects.
            string Field(string name) => request.SelectSingleNode("//RulesRequest/" + name)?.InnerText;
            // StoredRateAmt and NumNights must be plain integers: a rate of 100 for 3 nights gives
            // 100 * 3 * 100 = 30000 cents.
            var total = int.Parse(Field("StoredRateAmt"), CultureInfo.InvariantCulture) * int.Parse(Field("NumNights"), CultureInfo.InvariantCulture) * 100;
            // Rule types come in the order F0, RE, F3, F2; with StoredDecPos 2 the RE text
            // 00030000 reads as 300.00, and F3 echoes the request's BIC.
            return "<HotelRules_12><HtlRules>" +
                   "<HotelCurrencyInfo><StoredCurrency>" + Field("StoredCurrency") + "</StoredCurrency><StoredDecPos>2</StoredDecPos></HotelCurrencyInfo>" +
                   "<HotelRuleTypeInfo><RuleTypeInd>F0</RuleTypeInd><Text>TOTAL FOR STAY</Text></HotelRuleTypeInfo>" +
                   "<HotelRuleTypeInfo><RuleTypeInd>RE</RuleTypeInd><Text>000" + total + "</Text></HotelRuleTypeInfo>" +
                   "<HotelRuleTypeInfo><RuleTypeInd>F3</RuleTypeInd><Text><![CDATA[CXL 24HRS PRIOR " + Field("BIC") + "]]></Text></HotelRuleTypeInfo>" +
                   "<HotelRuleTypeInfo><RuleTypeInd>F2</RuleTypeInd><Text>CREDIT CARD GUARANTEE</Text></HotelRuleTypeInfo>" +
                   "</HtlRules></HotelRules_12>";
        }

        [Fact]
        public void Rate_rules_are_asked_of_the_session_and_read_in_display_order()
        {
            var session = new Session(Rules);
            var rate = new RateInfo { RatePlanType = "A1KRAC", StoredRate = "USD100.00", DailyRate = "USD100.00" };

            // Wait blocks until the task ends; with a three-night stay the request must ask for 03
            // nights.
            Service(session).LoadRateRules(new HotelIdentifier("HI", "12345"), rate, Stay(), Currencies, CancellationToken.None).Wait();

            var request = session.Requests.Single();
            Assert.Equal("HotelRules_12", request.Name);
            // The check-in date is sent as yyyyMMdd.
            Assert.Equal("20300501", request.SelectSingleNode("//StartDt").InnerText);
            Assert.Equal("03", request.SelectSingleNode("//NumNights").InnerText);
            Assert.Equal("HI", request.SelectSingleNode("//Vnd").InnerText);
            Assert.Equal("N", request.SelectSingleNode("//AltCurrency").InnerText);

            Assert.True(rate.RateRulesLoaded);
            // F0 and RE merge into one RATE COMMENT, the F0 text followed by the RE amount with
            // its stored currency: 30000 with two decimals gives USD300.00.
            Assert.Equal(new[] { "RATE COMMENT", "CANCELLATION", "GUARANTEE" }, rate.RateRules.Select(r => r.Name));
            Assert.Equal("TOTAL FOR STAY USD300.00", rate.RateRules[0].Rules);
            // The cancellation text carries the RatePlanType A1KRAC, so the request's BIC field
            // holds the rate plan type.
            Assert.Equal("CXL 24HRS PRIOR A1KRAC", rate.RateRules[1].Rules);
        }

        [Fact]
        public void Error_messages_of_the_session_fail_the_rules_loading()
        {
            // Every request gets a HotelError with the message INVALID PROPERTY in place of rules.
            var session = new Session(request => "<HotelRules_12><HtlRules><HotelError><ErrMsgAry><ErrMsg><Msg>INVALID PROPERTY</Msg></ErrMsg></ErrMsgAry></HotelError></HtlRules></HotelRules_12>");
            var rate = new RateInfo { RatePlanType = "A1KRAC", StoredRate = "USD100.00", DailyRate = "USD100.00" };

            // Wait wraps the task's failure in an AggregateException whose inner exception is the
            // service's RateRulesLoadingException.
            var error = Assert.Throws<AggregateException>(() => Service(session).LoadRateRules(new HotelIdentifier("HI", "1"), rate, Stay(), Currencies, CancellationToken.None).Wait());

            Assert.IsType<RateRulesLoadingException>(error.InnerException);
            // A failed load leaves RateRulesLoaded false.
            Assert.False(rate.RateRulesLoaded);
        }
    }
}
