/*
 * Tests GdsCommandParser.ParseCommand on Apollo and Elsavan shop entries. A shop entry comes back
 * as a ShopRequest whose Success and Errors report problems instead of throwing, and an entry that
 * is not a shop entry gives null. The cases cover passenger count, route and date, plating
 * carrier, passenger type groups and malformed input.
 */
using System.Linq;
using Fenvato.GdsCommandParser.TravelTypes;
using Xunit;
using Parser = Fenvato.GdsCommandParser.GdsCommandParser;

namespace Fenvato.Tests.GdsCommandParser
{
    public class ShopCommandParserTests
    {
        [Fact]
        public void Apollo_shop_entry_becomes_a_shop_request()
        {
            // Lower-case fs is still read as a shop entry. 2 is the passenger count, LON10JANPAR
            // splits into origin, date and destination, and /CUA sets plating carrier UA.
            var request = Assert.IsType<ShopRequest>(Parser.ParseCommand(GdsType.Apollo, "fs2LON10JANPAR/CUA"));

            // The joined Errors serve as the failure message, so a failing run shows why parsing
            // did not succeed.
            Assert.True(request.Success, string.Join(";", request.Errors ?? new System.Collections.Generic.List<string>()));
            Assert.Equal(2, request.NumberOfPax);
            var route = Assert.Single(request.Routes);
            Assert.Equal("LON", route.Origin);
            Assert.Equal("PAR", route.Destination);
            Assert.Equal("10JAN", route.Date);
            Assert.Equal("UA", request.PriceModifiers.PlatingCarrier);
        }

        [Fact]
        public void Elsavan_shop_entry_becomes_a_shop_request()
        {
            // Elsavan separates modifiers with a bar instead of a slash. With no count given, the
            // passenger number defaults to 1.
            var request = Assert.IsType<ShopRequest>(Parser.ParseCommand(GdsType.Elsavan, "FSAMS12MARNYC|CKL"));

            Assert.True(request.Success, string.Join(";", request.Errors ?? new System.Collections.Generic.List<string>()));
            Assert.Equal(1, request.NumberOfPax);
            Assert.Equal("NYC", Assert.Single(request.Routes).Destination);
            Assert.Equal("KL", request.PriceModifiers.PlatingCarrier);
        }

        [Fact]
        public void Unknown_price_modifier_is_reported_not_thrown()
        {
            // A second /C modifier is reported in Errors, naming the repeated carrier, and is not
            // thrown.
            var request = (ShopRequest)Parser.ParseCommand(GdsType.Apollo, "FSLON10JANPAR/CUA/CBA");

            Assert.False(request.Success);
            Assert.Contains("Multiple PlatingCarrier Entered - BA", request.Errors);
        }

        [Fact]
        public void Entry_without_a_date_is_rejected()
        {
            // Without a date between the two cities the route cannot be split, and the only error
            // is the general one.
            var request = (ShopRequest)Parser.ParseCommand(GdsType.Elsavan, "FS2LONPAR");

            Assert.False(request.Success);
            Assert.Equal(new[] { "Invalid Command" }, request.Errors);
        }

        [Fact]
        public void Two_digit_seat_count_leaves_the_route_whole()
        {
            // Both digits of 12 are taken as the count, so LON stays whole as the origin rather
            // than becoming 2LO.
            var request = (ShopRequest)Parser.ParseCommand(GdsType.Apollo, "FS12LON10JANPAR");

            Assert.True(request.Success, string.Join(";", request.Errors ?? new System.Collections.Generic.List<string>()));
            Assert.Equal(12, request.NumberOfPax);
            Assert.Equal("LON", Assert.Single(request.Routes).Origin);
        }

        [Fact]
        public void Passenger_group_without_a_type_is_priced_as_adult()
        {
            // N1*CNN types the first passenger group as CNN. The second group, |2, names no type
            // and is priced ADT, in that order.
            var request = (ShopRequest)Parser.ParseCommand(GdsType.Apollo, "FSLON10JANPAR/N1*CNN|2");

            var overrides = request.PriceModifiers.PassengerTypeRequest.PaxOverrides;
            Assert.Equal(new[] { "CNN", "ADT" }, overrides.Select(o => o.PaxOverride));
        }

        [Fact]
        public void Only_shop_entries_are_parsed()
        {
            // An availability entry is not a shop entry, so the parser returns null instead of a
            // request.
            Assert.Null(Parser.ParseCommand(GdsType.Apollo, "A10JANLONPAR"));
        }
    }
}
