/*
 * Checks the cryptic converter. ConversionFactory.CreateFactory picks a converter by host code,
 * and that converter reads terminal entries into search or car objects, or writes a search back as
 * an entry. Each test builds its own factory, so the tests share no state. The fare display and
 * low fare tests run the same input through both the "1G" and "1V" converters to show that they
 * agree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.CrypticConverter;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Xunit;

namespace Fenvato.Tests.CrypticConverter
{
    public class CrypticConverterTests
    {
        [Fact]
        public void A_fare_display_entry_of_either_host_is_read_into_the_same_search()
        {
            // The two entries differ in case and prefix, but the loop asserts the same fields for
            // both, so either host's entry must give identical AirfareSearch values.
            AirfareSearch elsavan = ConversionFactory.CreateFactory("1G").GetFareDisplaySearch("fd15marlonnyc", null, null);
            AirfareSearch apollo = ConversionFactory.CreateFactory("1V").GetFareDisplaySearch("$D15MARLONNYC", null, null);

            foreach (AirfareSearch search in new[] { elsavan, apollo })
            {
                Assert.Equal("LON", search.Origin.Code);
                Assert.Equal("NYC", search.Destination.Code);
                // The entry carries only a day and a month, so the year the converter fills in is
                // not asserted.
                Assert.Equal(15, search.OutboundDate.Day);
                Assert.Equal(3, search.OutboundDate.Month);
            }
        }

        [Fact]
        public void A_low_fare_entry_is_read_into_a_search_and_written_back_as_the_same_entry()
        {
            ConversionFactory factory = ConversionFactory.CreateFactory("1G");
            Collection<AirSegment> selected;

            LowCostFareSearch search = factory.GetLowFareSearch("FSLON15MARNYC", null, out selected);

            Assert.Single(search.Routing);
            Assert.Equal("LON", search.Routing[0].Origin.Code);
            // This is a round trip: the parsed search writes back as the exact entry, and the "1V"
            // factory writes the same text for a search that "1G" parsed.
            Assert.Equal("FSLON15MARNYC", factory.GetLowFareSearchCrypticCommand(search));
            Assert.Equal("FSLON15MARNYC", ConversionFactory.CreateFactory("1V").GetLowFareSearchCrypticCommand(search));
        }

        [Fact]
        public void A_low_fare_search_whose_legs_have_no_time_is_written_as_an_entry()
        {
            var search = new LowCostFareSearch();
            search.Routing.Add(new AirAvailabilitySearch("LON", "NYC", new DateTime(2030, 3, 15)));

            // Only the leading routing text is pinned; anything the converters append after it is
            // left unchecked.
            Assert.StartsWith("FSLON15MARNYC", ConversionFactory.CreateFactory("1G").GetLowFareSearchCrypticCommand(search));
            Assert.StartsWith("FSLON15MARNYC", ConversionFactory.CreateFactory("1V").GetLowFareSearchCrypticCommand(search));
        }

        [Fact]
        public void A_car_pickup_at_twelve_pm_is_read_as_noon()
        {
            CarAvailabilitySearch search = ConversionFactory.CreateFactory("1G").GetCarAvailabilitySearch("CAL10MAR-12MARLHR/ARR-12P");

            // 12P must come out as hour 12; adding twelve for every P time would give 24.
            Assert.Equal(12, search.PickupDateTime.Hour);
        }

        [Fact]
        public void A_car_date_change_giving_only_the_drop_off_keeps_the_pick_up()
        {
            ConversionFactory factory = ConversionFactory.CreateFactory("1G");
            var car = new CarRentalSegment(null) { StartDateTime = new DateTime(2030, 3, 10, 9, 0, 0), EndDateTime = new DateTime(2030, 3, 12, 17, 0, 0) };

            // D/-20MAR gives only a drop-off after the dash, so the pick-up (the 10th at 09:00)
            // stays as it was. The drop-off moves from the 12th to the 20th and keeps its 17:00
            // time.
            factory.PopulateCarObjectsForModify(factory.ParseCarModificationTypes("D/-20MAR"), new CarBookingParameters(), car);

            Assert.Equal(new DateTime(2030, 3, 10, 9, 0, 0), car.StartDateTime);
            Assert.Equal(20, car.EndDateTime.Day);
            Assert.Equal(17, car.EndDateTime.Hour);
        }

        [Fact]
        public void A_car_date_change_with_a_broken_drop_off_is_refused()
        {
            ConversionFactory factory = ConversionFactory.CreateFactory("1G");
            var car = new CarRentalSegment(null) { StartDateTime = new DateTime(2030, 3, 10, 9, 0, 0), EndDateTime = new DateTime(2030, 3, 12, 17, 0, 0) };

            // The drop-off "2" is not a day and month, so the whole modify throws instead of
            // changing part of the car.
            var error = Assert.Throws<InvalidCrypticEntryException>(() =>
                factory.PopulateCarObjectsForModify(factory.ParseCarModificationTypes("D/15MAR-2"), new CarBookingParameters(), car));

            Assert.Equal("INVALID DATE FORMAT", error.Message);
        }

        [Fact]
        public void A_car_sold_from_line_one_is_the_first_car_of_the_list()
        {
            var first = new CarRentalSegment(null);
            var cars = new List<CarRentalSegment> { first, new CarRentalSegment(null) };

            // "01A1" must pick index 0, and Assert.Same demands that very instance, not an equal
            // copy.
            Assert.Same(first, ConversionFactory.CreateFactory("1G").GetCarRentalSegment("01A1", cars));
        }

        [Fact]
        public void A_fare_display_with_a_modifier_the_converter_does_not_know_is_refused()
        {
            // An unknown modifier after the slash throws instead of being ignored; only the start
            // of the message is checked.
            var error = Assert.Throws<UnsupportedCrypticEntryException>(() =>
                ConversionFactory.CreateFactory("1G").GetFareDisplaySearch("FD15MARLONNYC/ZZ9Q", null, null));

            Assert.StartsWith("INVALID OR UNSUPPORTED FORMAT", error.Message);
        }

        [Fact]
        public void A_host_without_a_converter_is_refused()
        {
            // CreateFactory throws at once for a host code with no converter.
            Assert.Throws<NotImplementedException>(() => ConversionFactory.CreateFactory("1S"));
        }
    }
}
