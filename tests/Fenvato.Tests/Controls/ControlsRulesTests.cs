/*
 * Checks rules of the terminal-facing controls one test at a time. It covers how the hotel list
 * filter combines a rounded distance limit with a chain choice, and how an inside booking entry is
 * read into a booking or refused. It also covers where the all-rates sort puts a hotel without
 * rates, that a lower-case traveler email passes validation, and that a hotel modify command reads
 * its rate line again when its parameters change. Each test builds its own objects, so no test
 * depends on another's state.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Controls.Sorters;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Entities;
using Fenvato.Controls.Models.Hotels;
using Fenvato.Controls.Models.Terminal.Commands1P;
using Fenvato.Controls.Models.Terminal.Parsers;
using Fenvato.Controls.Services.Data.HotelData;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.DataServices.Hub.Providers;
using Xunit;

namespace Fenvato.Tests.Controls
{
    public class ControlsRulesTests
    {
        /// <summary>
        /// Builds a display model with only a short name, a chain whose name is the code followed
        /// by " Hotels", and a distance; every other member keeps its default, so the filters and
        /// sorts see no rates.
        /// </summary>
        private static HotelInfoDisplayModel Hotel(string name, string chainCode, decimal distance)
        {
            return new HotelInfoDisplayModel
            {
                ShortName = name,
                Chain = new Chain(chainCode + " Hotels", chainCode),
                Location = new LocationInfo { Distance = distance }
            };
        }

        [Fact]
        public void HotelListFiltersCombineAndRoundTheDistance()
        {
            var hotels = new List<HotelInfoDisplayModel>
            {
                Hotel("NEAR", "HI", 5.4m),
                Hotel("EDGE", "HI", 5.5m),
                Hotel("OTHER", "MC", 1m)
            };
            var filter = new HotelFilteringParameters(null)
            {
                IsDistanceFilter = true,
                SelectedDistanceString = "5",
                SelectedDistanceUnit = DistanceUnitsConstants.Miles,
                IsChainsFilter = true
            };
            // The selected chain is a separate instance from the ones the hotels carry, so the
            // filter has to match chains by value rather than by reference identity for NEAR to be
            // shown.
            filter.SelectedChains.Add(new Chain("HI Hotels", "HI"));

            // Both filters must pass for a hotel to be kept: OTHER is within the distance but is
            // dropped by the chain filter, and EDGE has the chain but fails the distance.
            var shown = new HotelFilteringStrategy().FilterHotels(hotels, filter).Select(h => h.ShortName).ToList();

            // 5.4 rounds to 5 and passes a limit of 5, 5.5 rounds to 6; the chain filter drops MC.
            Assert.Equal(new[] { "NEAR" }, shown);
        }

        [Fact]
        public void InsideBookingEntryIsReadIntoTheBooking()
        {
            var parser = new InsideCommandParser(new GenericCreditCardsProvider());

            // The leading digits give the number of rooms (02 gives 2), the lower-case keyword is
            // accepted, and everything after the first slash, including the CD part, is kept as
            // the guarantee line.
            IBookingInfo booking = parser.ParseCommand("02inside/G-VI4111111111111111EXP0527/CD-ABC123");

            Assert.Equal(2, booking.RoomsAmount);
            Assert.Equal(FormOfPayment.CreditCard, booking.FormOfPayment);
            Assert.Equal("G-VI4111111111111111EXP0527/CD-ABC123", booking.GuaranteeLine);
            // The expiry block EXP0527 is split into month digits 05 and year digits 27, and the
            // two-digit year is widened to four digits.
            Assert.Equal(5, booking.CreditCardDetails.ExpirationDate.Month);
            Assert.Equal(2027, booking.CreditCardDetails.ExpirationDate.Year);
        }

        [Fact]
        public void InsideBookingEntryWithoutGuaranteeIsRefused()
        {
            var parser = new InsideCommandParser(new GenericCreditCardsProvider());

            // An entry with no G- guarantee part gives null instead of a booking.
            Assert.Null(parser.ParseCommand("01INSIDE/CD-ABC123"));
            // The static check names only the parameters it does not know: /FG-HH1 is accepted, so
            // just /XX-1 appears after the fixed prefix.
            Assert.Equal("UNSUPPORTED PARAMETER(S):/XX-1", InsideCommandParser.GetInvalidParametersMessage("01INSIDE/FG-HH1/XX-1"));
        }

        [Fact]
        public void AllRatesSortPutsAHotelWithoutRatesAfterOneWhoseLowestRateIsZero()
        {
            var withoutRates = Hotel("NONE", "HI", 1m);
            var zeroRate = Hotel("ZERO", "HI", 1m);
            // A zero price counts as a real lowest rate, while the other hotel has no rate set at
            // all.
            zeroRate.OtherRate = new Price(0, "USD");

            // A positive result puts the first argument after the second; checking both argument
            // orders shows the comparison is consistent for this pair.
            Assert.True(HotelListBaseComparator.SortAllRatesAscending(withoutRates, zeroRate) > 0);
            Assert.True(HotelListBaseComparator.SortAllRatesAscending(zeroRate, withoutRates) < 0);
        }

        [Fact]
        public void LowerCaseTravelerEmailIsValid()
        {
            var details = new BookingDetailsDisplayModel();
            // The constructor already provides a details object to set the email on.
            details.ConfermaDetails.TravelerEmail = "john.smith@example.com";

            Assert.True(details.IsTravelerEmailValid);
        }

        [Fact]
        public void HotelModifyEditedToHaveNoRateLineForgetsTheOldLine()
        {
            // The digits after H are read as the rate line number, so H02 gives 2.
            Assert.True(CommandH01P.TryGetCommand("H02/G-CC", out var command));
            Assert.Equal(2, command.RateLineNumber);

            // Assigning Parameters parses the text again instead of keeping the number from the
            // first parse, so text with no line digits clears RateLineNumber.
            command.Parameters = "/G-CC";

            Assert.Null(command.RateLineNumber);
        }
    }
}
