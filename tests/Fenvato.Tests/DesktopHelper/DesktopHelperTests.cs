/*
 * Checks that the desktop helpers produce the exact text the host expects. TravelCodeTranslator
 * maps card issuers, passenger types, global indicators and fare-filing causes to host strings.
 * StringHelper turns line numbers into a selection string and back. FareConstruction builds a fare
 * search from a fare line and its coupons. Each fact calls these helpers with fixed inputs and
 * compares the results, and no state is shared between facts.
 */
using System;
using System.Collections.ObjectModel;
using Fenvato.DesktopHelper;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.DesktopHelper
{
    public class DesktopHelperTests
    {
        [Fact]
        public void Travel_codes_are_written_as_the_host_reads_them()
        {
            Assert.Equal("VI", TravelCodeTranslator.GetCreditCardCode(CreditCardIssuer.VisaCard));
            // With an age of 7 the child code is "C" followed by the age in two digits, "C07".
            // Without the age argument, the generic "CNN" comes back instead.
            Assert.Equal("C07", TravelCodeTranslator.GetPassengerTypeCode(PassengerType.Child, null, 7));
            Assert.Equal("CNN", TravelCodeTranslator.GetPassengerTypeCode(PassengerType.Child, null));
            // For PassengerTypeCode the given code string is returned as the code itself.
            Assert.Equal("MIL", TravelCodeTranslator.GetPassengerTypeCode(PassengerType.PassengerTypeCode, "MIL"));
            Assert.Equal("VIA ATLANTIC", TravelCodeTranslator.GetGlobalIndicatorDescription("AT"));
        }

        [Fact]
        public void A_fare_filing_failure_is_given_the_text_of_its_cause()
        {
            Assert.Equal("CURRENCY MISMATCH", TravelCodeTranslator.GetFareFilingFailureReason(FareFilingCauseOfError.CurrenciesDoesNotMatch));
            Assert.Equal("NEED NAMES", TravelCodeTranslator.GetFareFilingFailureReason(FareFilingCauseOfError.NoNamesInBookingFile));
        }

        [Fact]
        public void Line_numbers_are_joined_into_a_selection_and_read_back()
        {
            // The run 5, 6, 7 collapses to "5-7" and the lone numbers are joined with dots, giving
            // "3.5-7.11".
            string selection = StringHelper.MakeDotsAndDashesSelectionString(new Collection<int> { 3, 5, 6, 7, 11 });

            Assert.Equal("3.5-7.11", selection);
            // Parsing expands each range back into every number it covers, as strings, so the
            // round trip restores the input list.
            Assert.Equal(new[] { "3", "5", "6", "7", "11" }, StringHelper.ParseDotsAndDashesSelectionString(selection));
            // "+" separates entries just as the dot does, and a trailing "*" stays on its entry
            // unchanged.
            Assert.Equal(new[] { "2", "3", "11*" }, StringHelper.ParseDotsAndDashesSelectionString("2-3+11*"));
        }

        [Fact]
        public void A_fare_component_after_a_new_start_point_ends_where_its_fare_breaks()
        {
            // The second coupon starts at FRA rather than JFK, where the first coupon ended, and
            // the fare line marks that new start with "//".
            var coupons = new ReadOnlyCollection<TicketCoupon>(new[]
            {
                new TicketCoupon { StartAirportCode = "LHR", EndAirportCode = "JFK", VendorCode = "BA", StartDate = "10MAR" },
                new TicketCoupon { StartAirportCode = "FRA", EndAirportCode = "LHR", VendorCode = "BA", StartDate = "20MAR" },
            });
            var construction = new FareConstruction("LON BA NYC 100.00 //FRA BA LON 100.00 NUC200.00END", coupons);

            // RelatedSegments[1] is the FRA–LHR segment. Its destination is expected to be the
            // coupon's airport, LHR, not the city code LON written in the fare line.
            var search = construction.GetFareSearchCriteria(construction.RelatedSegments[1], "ADT");

            Assert.NotNull(search.Destination);
            Assert.Equal("LHR", search.Destination.Code);
        }

        [Fact]
        public void A_selection_that_does_not_rise_is_refused()
        {
            // A range that falls, or stays level as in "5-5", throws a plain Exception instead of
            // yielding an empty or single-entry result.
            Exception error = Assert.Throws<Exception>(() => StringHelper.ParseDotsAndDashesSelectionString("5-8.7"));

            Assert.Equal("INVALID RANGE OF NUMBERS SPECIFIED", error.Message);
            Assert.Throws<Exception>(() => StringHelper.ParseDotsAndDashesSelectionString("5-5"));
        }
    }
}
