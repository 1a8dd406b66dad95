/*
 * Tests how the factory turns the service's hotel answers into HotelProperty, HotelRoom and
 * response objects. Each test holds the answer for one request type and builds a fresh factory
 * against the service's URL. It then checks either the objects filled from the answer or the
 * request text the service recorded. Several calls fill the HotelProperty passed in rather than
 * returning a new one, so the asserts read that object after the call.
 */
using System;
using System.Linq;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.TravelData
{
    /// <summary>
    /// The hotel answers of the Elsavan web services factory against the loopback stand-in of the
    /// XML Select service, as the hotel availability plug-in (031) reads them.
    /// </summary>
    public class ElsavanHotelTests : IDisposable
    {
        private readonly XmlSelectServiceStandIn service = new XmlSelectServiceStandIn();

        public void Dispose()
        {
            service.Dispose();
        }

        /// <summary>
        /// A new factory per call, each pointing at this test's own service.
        /// </summary>
        private ElsavanWebServicesFactory CreateFactory()
        {
            return new ElsavanWebServicesFactory("PROFILE1", new Uri(service.Url));
        }

        private static HotelSearch CreateSearch()
        {
            return new HotelSearch { Location = new IataLocation("LON"), CheckInDate = new DateTime(2030, 6, 12), CheckOutDate = new DateTime(2030, 6, 14) };
        }

        [Fact]
        public void A_description_answer_gives_the_header_of_a_property_opened_by_its_id()
        {
            // The description screen (031), opened by property id from the PNR viewer's hotel
            // line, shows the address lines, the check-in and check-out times, phone and fax.
            service.Hold("HotelDescription_7", null,
                "<HotelDescription_7><HotelDescription><Airp>LHR</Airp><Addr1>1 HIGH STREET</Addr1><Addr2>HOUNSLOW</Addr2>" +
                "<Phone>44-20-7946-0000</Phone><Fax>44-20-7946-0001</Fax><StartTm>1500</StartTm><EndTm>1100</EndTm>" +
                "<KeywordAry><Keyword><Code>ROOMS</Code><Desc>ROOM TYPES</Desc></Keyword></KeywordAry></HotelDescription></HotelDescription_7>");
            // The hotel is known only by property id here; the description call fills it in place.
            var hotel = new HotelProperty("12345", new DateTime(2030, 6, 12), new DateTime(2030, 6, 14));

            HotelDescriptionResponse description = CreateFactory().GetHotelDescriptionCategories(hotel);

            // The single request carries the property id.
            Assert.Contains("<PropNum>12345</PropNum>", service.Requests.Single());
            // The answer's two address lines fill the first two of three slots; the third stays
            // null.
            Assert.Equal(new[] { "1 HIGH STREET", "HOUNSLOW", null }, hotel.AddressLines);
            // StartTm 1500 is read as hours and minutes, giving a 15:00 check-in, and EndTm 1100
            // gives an 11:00 check-out.
            Assert.Equal(new TimeSpan(15, 0, 0), hotel.CheckInTime);
            Assert.Equal(new TimeSpan(11, 0, 0), hotel.CheckOutTime);
            Assert.Equal("44-20-7946-0000 44-20-7946-0001", hotel.PhoneNumber + " " + hotel.FaxNumber);
            Assert.Equal("LHR", hotel.Location.Code);
            // The answer's keywords are returned in the response rather than stored on the hotel.
            Assert.Equal("ROOMS", description.Keywords.Single().Code);
        }

        [Fact]
        public void An_availability_answer_of_similar_names_gives_the_places()
        {
            service.Hold("HotelAvailability_18", null,
                "<HotelAvailability_18><SimilarNames><SmlrNameAry>" +
                "<SmlrName><PropName>LONDON HEATHROW</PropName><City>LHR</City></SmlrName>" +
                "<SmlrName><PropName>LONDON ONTARIO</PropName><City>YXU</City></SmlrName>" +
                "</SmlrNameAry></SimilarNames></HotelAvailability_18>");

            HotelResponse response = CreateFactory().GetHotelAvailability(CreateSearch());

            // An answer of similar names holds no properties, only places that pair each name with
            // its city code.
            Assert.Empty(response.Properties);
            Assert.Equal(new[] { "LONDON HEATHROW LHR", "LONDON ONTARIO YXU" }, response.Places.Select(p => p.Name + " " + p.Location.Code));
        }

        [Fact]
        public void Room_rates_and_their_rules_give_the_guarantee()
        {
            // 031's rate lines show a room's guarantee (G, D, P), its rules screen a deposit.
            service.Hold("HotelCompleteAvailability_13", null,
                "<HotelCompleteAvailability_13><HotelCompleteAvailability>" +
                "<RoomInfo><RateCode>RAC</RateCode><Currency>GBP</Currency><Amt>18900</Amt><DecPos>2</DecPos><Guar>D</Guar></RoomInfo>" +
                "<RoomInfo><RateCode>SUP</RateCode><Currency>GBP</Currency><Amt>20000</Amt><DecPos>2</DecPos></RoomInfo>" +
                "</HotelCompleteAvailability></HotelCompleteAvailability_13>");
            service.Hold("HotelRules_12", null, "<HotelRules_12><HotelRules><GuarInd>D</GuarInd></HotelRules></HotelRules_12>");
            var hotel = new HotelProperty("12345", new DateTime(2030, 6, 12), new DateTime(2030, 6, 14));
            ElsavanWebServicesFactory factory = CreateFactory();

            // Fills hotel.Rooms from the rate answer, in answer order.
            factory.GetHotelRoomAvailability(CreateSearch(), hotel);

            // Guar D reads as Deposit, and a room with no Guar element is Unspecified.
            Assert.Equal(new[] { HotelRoomGuarantee.Deposit, HotelRoomGuarantee.Unspecified }, hotel.Rooms.Select(r => r.Guarantee).ToArray());
            // The rules answer's GuarInd D also reads as Deposit.
            Assert.Equal(HotelRoomGuarantee.Deposit, factory.GetHotelRoomRules(CreateSearch(), hotel.Rooms[0]).Guarantee);
        }

        [Fact]
        public void A_property_without_rates_is_listed_with_none()
        {
            service.Hold("HotelAvailability_18", null,
                "<HotelAvailability_18><HotelAvailability>" +
                "<PropertyInfo><Vnd>ZZ</Vnd><PropNum>11111</PropNum><Name>CLOSED INN</Name><AvailStatus>C</AvailStatus></PropertyInfo>" +
                "<PropertyInfo><Vnd>ZZ</Vnd><PropNum>22222</PropNum><Name>OPEN INN</Name><AvailStatus>A</AvailStatus>" +
                "<Currency>GBP</Currency><MinRate>12550</MinRate><MaxRate>20000</MaxRate><DecPos>2</DecPos></PropertyInfo>" +
                "</HotelAvailability></HotelAvailability_18>");

            HotelResponse response = CreateFactory().GetHotelAvailability(CreateSearch());

            HotelProperty closed = response.Properties[0];
            // AvailStatus C marks the property as not available, and with no rate elements both
            // rates are 0.
            Assert.Equal(HotelAvailability.PropertyIsNotAvailable, closed.Availability);
            Assert.Equal(0, closed.MinimumRate);
            Assert.Equal(0, closed.MaximumRate);
            // Rates are scaled by DecPos: 12550 with 2 decimals gives 125.5, and 20000 gives 200.
            Assert.Equal(new[] { 125.5, 200 }, new[] { response.Properties[1].MinimumRate, response.Properties[1].MaximumRate });
        }

        [Fact]
        public void A_room_guaranteed_by_a_card_with_a_four_digit_expiry_year_is_sold_with_month_and_two_digit_year()
        {
            // The card's sell text is the guarantee (GT) field of the hotel sell.
            var hotel = new HotelProperty("12345", new DateTime(2030, 6, 12), new DateTime(2030, 6, 14)) { Vendor = new HotelVendor("ZZ") };
            var card = new CreditCard(CreditCardIssuer.VisaCard, "4111111111111111", 3, 2027, "JOHN SMITH");

            CreateFactory().BookHotelSegment(new HotelRoom(hotel), card);

            // The sell is the first request sent. Its contents are the issuer code VI, the card
            // number, EXP and the expiry as MMYY. Month 3 becomes 03 and the four-digit year is
            // cut to its last two digits, giving 0327.
            Assert.Contains("<Contents>VI4111111111111111EXP0327</Contents>", service.Requests.First());
        }
    }
}
