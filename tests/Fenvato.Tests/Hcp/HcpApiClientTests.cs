/*
 * Tests the HCP content API client against an HcpServer that checks the agent/secret login and
 * answers on a details path and a geo-search path. CreateClient shares one Launch, built from the
 * GDS code, between the request builder, the client and the content mapper. The code given
 * therefore shapes both the GDS field of each request and how property numbers are read back.
 * Tests check the JSON body the server recorded and the content mapped from its answer. They also
 * check the error entry for an unknown hotel, the failure status for a refused login, and the
 * binding of a payment model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fenvato.BackendService.Models;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Hcp.ApiClientEnhanced;
using Fenvato.Hcp.ApiClientEnhanced.Models;
using Fenvato.Hcp.ApiClientEnhanced.Services;
using Fenvato.HotelRetail.Logging;
using Fenvato.Tests.HotelRetailClients;
using HcpService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fenvato.Tests.Hcp
{
    public class HcpApiClientTests
    {
        /// <summary>
        /// Hotel content in the service's JSON shape, written with single quotes, which Json.NET
        /// accepts. It has padded names, an empty address line, lowercase state and country codes
        /// and N/W-suffixed coordinates, so the details test can check how the mapper cleans each
        /// of these up.
        /// </summary>
        private const string Content = @"{
            'chainName': 'Example Hotels', 'brandCode': 'EX', 'brandName': 'Example Inn', 'currencyCode': 'USD',
            'hotelInfo': {
                'HotelName': { 'HotelShortName': ' EXAMPLE INN DOWNTOWN ' },
                'Descriptions': { 'DescriptiveText': ' A quiet hotel. ' },
                'Position': { 'latitude': '30.2672N', 'Longitude': '97.7431W' },
                'CategoryCodes': { 'GuestRoomInfo': [ { 'Code': '12', 'Quantity': '240' }, { 'Code': '5', 'Quantity': '9' } ] }
            },
            'contactInfos': { 'contactInfo': [ {
                'addresses': { 'Address': [ { 'UseType': '7', 'AddressLine': [ '12 MAIN ST', '', 'SUITE 4' ], 'CityName': 'AUSTIN',
                    'StateProv': { 'value': 'TEXAS', 'StateCode': 'tx' }, 'PostalCode': '78701', 'CountryName': { 'value': 'UNITED STATES', 'Code': 'us' } } ] },
                'phones': { 'phone': [
                    { 'phoneTechType': '1', 'phoneLocationType': '1', 'countryAccessCode': '1', 'areaCityCode': '512', 'phoneNumber': '5550100' },
                    { 'phoneTechType': '3', 'countryAccessCode': '1', 'areaCityCode': '512', 'phoneNumber': '5550101' } ] }
            } ] },
            'affiliationInfo': { 'Awards': { 'Award': [ { 'Provider': 'NTM', 'Rating': '4' } ] } }
        }";

        /// <summary>
        /// Latitude and longitude place the hotel for the geo search; content is the JSON the
        /// server returns as its details.
        /// </summary>
        private static HcpHotel Hotel(string number, string name, double latitude, double longitude, string content = null) => new HcpHotel
        {
            ChainCode = "EX", PropertyNumber = number, Name = name, Latitude = latitude, Longitude = longitude, DescriptiveContent = content
        };

        /// <summary>
        /// password defaults to the server's expected "secret", so only a test passing another
        /// value is refused.
        /// </summary>
        private static HcpApiClient CreateClient(HcpServer server, string gds, string password = "secret")
        {
            var logging = new LoggingService();
            var launch = new Launch(gds);
            var settings = ClientSettings.Load(new HotelRetailSettings
            {
                HcpClientSettings = new HcpClientSettings
                {
                    Endpoint = server.Endpoint, SearchApiPath = server.DetailsPath, GeoSearchApiPath = server.GeoSearchPath,
                    DefaultImageSizeCode = "M", Login = "agent", Password = password
                }
            });
            var requestService = new HcpApiRequestService(logging, new HcpApiCommunicator(logging, settings), new HcpApiRequestBuilder(logging, settings, launch));
            return new HcpApiClient(launch, logging, requestService, new HcpApiContentMapper(launch, null, logging));
        }

        /// <summary>
        /// The server accepts the login "agent" with the password "secret" and answers on the same
        /// two paths the client settings are given.
        /// </summary>
        private static HcpServer Server(params HcpHotel[] hotels) => new HcpServer(hotels, "agent", "secret", "content/details", "content/geosearch");

        [Fact]
        public void Hotel_details_are_asked_for_the_hotels_and_mapped()
        {
            using (var server = Server(Hotel("123", "EXAMPLE INN", 30.2672, -97.7431, Content)))
            {
                var hotels = CreateClient(server, "1G").GetHotelDetails(
                    new List<IHotelIdentifier> { new HotelIdentifier("EX", "123"), new HotelIdentifier("EX", "999") }, CancellationToken.None).Result;

                var request = JObject.Parse(server.Requests.Single().Body);
                Assert.Equal("1G", (string)request["GDS"]);
                Assert.Equal("M", (string)request["imagesSizeCode"]);
                Assert.Equal("HotelRetail", (string)request["contentProfile"]);
                // Both property numbers go into one request, including the unknown 999.
                Assert.Equal(new[] { "123", "999" }, request["propertyIds"].Select(id => (string)id["propertyNumber"]));

                var hotel = hotels[0];
                Assert.Equal("123", hotel.HotelId);
                Assert.Equal("EXAMPLE INN DOWNTOWN", hotel.ShortName);
                Assert.Equal("A quiet hotel.", hotel.Description);
                // The empty second address line is dropped. The uppercase street, city, state and
                // country names come back title-cased, while the state code is upper-cased from tx
                // to TX.
                Assert.Equal("12 Main St, Suite 4, Austin, Texas, TX 78701, United States", hotel.Contact.Address);
                // Country access code, area code and number join as "+1 512-5550100".
                Assert.Equal(new[] { "+1 512-5550100", "+1 512-5550101" }, hotel.Contact.PhoneNumbers.Select(p => p.PhoneNumber));
                Assert.Equal(new[] { "Phone", "Reservations Fax" }, hotel.Contact.PhoneNumbers.Select(p => p.PhoneType));
                // GuestRoomInfo code 12 gives the room count (240) and code 5 gives the floor
                // count (9).
                Assert.Equal(240, hotel.RoomsCount);
                Assert.Equal(9, hotel.FloorsCount);
                Assert.Equal(4, hotel.Rating.NtmRating);
                // "30.2672N" stays positive and "97.7431W" becomes negative.
                Assert.Equal(30.2672, hotel.Location.Latitude);
                Assert.Equal(-97.7431, hotel.Location.Longitude);
                Assert.Equal("Example Inn", hotel.HotelBrandInfo.BrandName);

                // The hotel the service does not know comes back as an error entry.
                Assert.Equal("999", hotels[1].HotelId);
                Assert.Equal("NOT_FOUND", hotels[1].Errors.Single().Code);
            }
        }

        [Fact]
        public void A_hotel_without_contact_details_is_mapped_with_the_others()
        {
            const string noContact = @"{ 'chainName': 'Example Hotels', 'currencyCode': 'USD', 'hotelInfo': { 'HotelName': { 'HotelShortName': 'OTHER INN' } } }";
            using (var server = Server(Hotel("456", "OTHER INN", 30.2672, -97.7431, noContact), Hotel("123", "EXAMPLE INN", 30.2672, -97.7431, Content)))
            {
                var hotels = CreateClient(server, "1G").GetHotelDetails(
                    new List<IHotelIdentifier> { new HotelIdentifier("EX", "456"), new HotelIdentifier("EX", "123") }, CancellationToken.None).Result;

                Assert.Equal("OTHER INN", hotels[0].ShortName);
                // A hotel with no contactInfos gets a null Contact without stopping the mapping of
                // the next hotel, and the results keep the asked order.
                Assert.Null(hotels[0].Contact);
                Assert.Equal("12 Main St, Suite 4, Austin, Texas, TX 78701, United States", hotels[1].Contact.Address);
            }
        }

        [Fact]
        public void Hotels_around_a_position_are_found_within_the_radius()
        {
            using (var server = Server(Hotel("1", "NEAR HOTEL", 30.27, -97.74), Hotel("2", "FAR HOTEL", 30.50, -97.74)))
            {
                var search = new SearchParameters
                {
                    GeoCoordinatesForSearch = new GeoCoordinates(30.2672, -97.7431),
                    DistanceParameters = new DistanceParameters { MaxDistance = 5, UseKilometers = true }
                };

                var hotels = CreateClient(server, "1P").SearchByCoordinate(search, CancellationToken.None).Result;

                var request = JObject.Parse(server.Requests.Single().Body);
                // UseKilometers turns into the "km" radius unit of the request.
                Assert.Equal("km", (string)request["radius"]["unit"]);
                var hotel = hotels.Single();
                // For "1P" the chain code is taken off the property number the service gives.
                Assert.Equal("1", hotel.HotelId);
                // The server's uppercase name comes back title-cased.
                Assert.Equal("Near Hotel", hotel.ShortName);
                Assert.Equal(DistanceUnits.Kilometers, hotel.Location.DistanceUnit);
                // The near hotel lies about 0.31 km north and 0.30 km west of the search point,
                // roughly 0.43 km in all. The far hotel is about 25 km north, outside the 5 km
                // radius.
                Assert.InRange(hotel.Location.Distance.Value, 0.1m, 0.6m);
            }
        }

        [Fact]
        public void Refused_credentials_fail_the_details_call_with_the_status()
        {
            using (var server = Server(Hotel("123", "EXAMPLE INN", 30.2672, -97.7431, Content)))
            {
                // "wrong" differs from the server's password, so the server answers 401. The
                // client's exception carries that status and arrives inside the AggregateException
                // thrown by Result.
                var failure = Assert.Throws<AggregateException>(() => CreateClient(server, "1G", password: "wrong")
                    .GetHotelDetails(new List<IHotelIdentifier> { new HotelIdentifier("EX", "123") }, CancellationToken.None).Result);

                var exception = Assert.IsType<HcpApiClientException>(failure.InnerException);
                Assert.Equal(401, exception.StatusCode);
            }
        }

        [Fact]
        public void An_accepted_payment_tells_whether_cash_is_taken()
        {
            // The lowercase cashIndicator key in the single-quoted JSON reaches the CashIndicator
            // property.
            var payment = JsonConvert.DeserializeObject<HcpApiAcceptedPayment>("{ 'Cash': { 'cashIndicator': true } }");

            Assert.True(payment.Cash.CashIndicator);
        }
    }
}
