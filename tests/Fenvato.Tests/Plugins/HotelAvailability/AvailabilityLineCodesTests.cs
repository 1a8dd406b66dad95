/*
 * Pins how the hotel availability Common class maps values of the travel model's enums to the
 * short codes the screens print, calling its static helpers directly. Each test covers the mapped
 * values and also the value that falls back to a blank or empty code. A change to any single
 * mapping or to the fallback then fails here.
 */
using Fenvato.TravelData;
using Xunit;
using HotelCommon = Fenvato.Smartpoint.Plugins.HotelAvailability.Common;

namespace Fenvato.Tests.Plugins.HotelAvailability
{
    // The codes the hotel availability screens (HOA lines, HOD description, rate rules) print for
    // what the travel model's hotel answer holds.
    public class AvailabilityLineCodesTests
    {
        [Fact]
        public void The_best_available_rate_column_shows_bang_for_participants_hash_for_enhanced_ones_and_a_blank_otherwise()
        {
            Assert.Equal("!", HotelCommon.SetBestAvailableRateParticipant(BestAvailableRateParticipantType.Participant));
            Assert.Equal("#", HotelCommon.SetBestAvailableRateParticipant(BestAvailableRateParticipantType.EnhancedParticipant));
            // A non-participant prints a single space rather than an empty string, so the column
            // still takes one character.
            Assert.Equal(" ", HotelCommon.SetBestAvailableRateParticipant(BestAvailableRateParticipantType.NonParticipant));
        }

        [Fact]
        public void The_direction_of_a_hotel_from_the_search_point_is_printed_as_a_compass_point()
        {
            Assert.Equal("NE", HotelCommon.GetCompassPoint(CompassHeading.Northeast));
            Assert.Equal("W", HotelCommon.GetCompassPoint(CompassHeading.West));
            // AnyDirection has no compass point and prints nothing.
            Assert.Equal(string.Empty, HotelCommon.GetCompassPoint(CompassHeading.AnyDirection));
        }

        [Fact]
        public void The_cards_a_rate_accepts_are_listed_by_their_host_codes()
        {
            Assert.Equal("TP", HotelCommon.GetCreditCardCode(CreditCardIssuer.AirPlus));
            // The host codes are not built from the issuer names: AirPlus prints TP and
            // MasterCardAccessEuroCard prints CA.
            Assert.Equal("CA", HotelCommon.GetCreditCardCode(CreditCardIssuer.MasterCardAccessEuroCard));
            Assert.Equal("VI", HotelCommon.GetCreditCardCode(CreditCardIssuer.VisaCard));
            Assert.Equal("JC", HotelCommon.GetCreditCardCode(CreditCardIssuer.Jcb));
            // An unknown issuer gets an empty code rather than an exception.
            Assert.Equal(string.Empty, HotelCommon.GetCreditCardCode(CreditCardIssuer.Unknown));
        }
    }
}
