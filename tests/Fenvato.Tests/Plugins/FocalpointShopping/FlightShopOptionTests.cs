using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Plugins.FocalpointShopping;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.Plugins.FocalpointShopping
{
    /// <summary>
    /// The shop option of a low fare search result (part 023): the flight groups offered for each
    /// leg become the itineraries the shopping screen lists, capped at the screen's maximum.
    /// </summary>
    public class FlightShopOptionTests
    {
        /// <summary>A flight group of one flight, known by its flight number.</summary>
        private static FlightGroup Flight(int number, string from, string to)
        {
            var departure = new DateTime(2030, 6, 12, 9, 0, 0).AddHours(number % 10);
            var group = new FlightGroup();
            group.Add(new AirSegment(new AirVendor("ZZ"), number, new IataLocation(from), new IataLocation(to), "Y", departure, departure.AddHours(2)));
            return group;
        }

        private static FlightGroupCollection Leg(params FlightGroup[] groups)
        {
            var leg = new FlightGroupCollection();
            foreach (FlightGroup group in groups)
            {
                leg.Add(group);
            }

            return leg;
        }

        private static IEnumerable<int> Numbers(IEnumerable<FlightGroup> groups)
        {
            return groups.Select(group => group.Single().FlightNumber);
        }

        [Fact]
        public void Every_group_of_one_leg_is_combined_with_every_group_of_the_next()
        {
            var option = new FlightShopOption();
            option.Legs.Add(Leg(Flight(101, "LHR", "JFK"), Flight(102, "LHR", "JFK"), Flight(103, "LHR", "JFK")));
            option.Legs.Add(Leg(Flight(201, "JFK", "LHR"), Flight(202, "JFK", "LHR")));

            option.BuildItineraryOptions();

            Assert.Equal(6, option.GetPossibleNumberOfItinOptions());
            Assert.Equal(
                new[] { "101-201", "101-202", "102-201", "102-202", "103-201", "103-202" },
                option.ItineraryOptions.Select(itinerary => string.Join("-", Numbers(itinerary))));
        }

        [Fact]
        public void Over_the_maximum_the_leg_with_most_groups_is_trimmed_evenly_first()
        {
            var option = new FlightShopOption();
            option.Legs.Add(Leg(Flight(101, "LHR", "JFK"), Flight(102, "LHR", "JFK"), Flight(103, "LHR", "JFK"), Flight(104, "LHR", "JFK")));
            option.Legs.Add(Leg(Flight(201, "JFK", "LHR"), Flight(202, "JFK", "LHR")));

            int left = option.ReducePossibleItinOptions(4);

            // 4 x 2 = 8 combinations for a maximum of 4: the outbound leg goes down to 2 groups,
            // every second one removed; the inbound leg stays whole.
            Assert.Equal(4, left);
            Assert.Equal(new[] { 101, 103 }, Numbers(option.Legs[0]));
            Assert.Equal(new[] { 201, 202 }, Numbers(option.Legs[1]));
        }

        [Fact]
        public void A_one_way_search_over_the_maximum_trims_its_only_leg()
        {
            var option = new FlightShopOption();
            option.Legs.Add(Leg(Flight(101, "LHR", "JFK"), Flight(102, "LHR", "JFK"), Flight(103, "LHR", "JFK"), Flight(104, "LHR", "JFK")));

            int left = option.ReducePossibleItinOptions(2);

            Assert.Equal(2, left);
            Assert.Equal(new[] { 101, 103 }, Numbers(option.Legs[0]));
        }
    }
}
