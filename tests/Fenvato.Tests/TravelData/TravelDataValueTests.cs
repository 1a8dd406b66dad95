/*
 * Checks values the travel data assembly derives from packed codes and date texts: an ancillary
 * name from a code, a date with its year, times from a private parser reached by reflection, a
 * booking file's fare search defaults and frequent flyer equality.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;
using Xunit;

namespace Fenvato.Tests.TravelData
{
    /// <summary>
    /// Values the travel data assembly reads from packed codes and date texts.
    /// </summary>
    public class TravelDataValueTests
    {
        [Fact]
        public void A_travel_services_check_in_value_is_named_check_in()
        {
            Assert.Equal("ANCILLARY TYPE CHECK IN", Ancillary.GetAncillary(null, "TSCI").Name);
        }

        [Fact]
        public void A_past_date_with_its_year_keeps_that_year()
        {
            Assert.Equal(new DateTime(2020, 1, 5), DateTimeHelper.ddMMyyyyToDateTime("05JAN2020"));
        }

        [Fact]
        public void Twelve_pm_is_noon()
        {
            // ToTime is not public, so reflection finds it; only the time of day of its result is
            // compared.
            MethodInfo toTime = typeof(DateTimeHelper).GetMethod("ToTime", BindingFlags.Static | BindingFlags.NonPublic);

            // Both the bare hour and the hour with minutes, followed by P, must give times in the
            // noon hour.
            Assert.Equal(new TimeSpan(12, 0, 0), ((DateTime)toTime.Invoke(null, new object[] { "12P" })).TimeOfDay);
            Assert.Equal(new TimeSpan(12, 30, 0), ((DateTime)toTime.Invoke(null, new object[] { "1230P" })).TimeOfDay);
        }

        [Fact]
        public void A_booking_file_searching_private_fares_leaves_published_fares_out_unless_asked()
        {
            // Setting only the private fares flag turns published fares off, while a new booking
            // file searches them.
            var bookingFile = new NewBookingFile { SearchAgencyPrivateFares = true };

            Assert.False(bookingFile.SearchPublishedFares);
            Assert.True(new NewBookingFile().SearchPublishedFares);
        }

        [Fact]
        public void A_card_with_more_cross_accrual_vendors_equals_neither_way()
        {
            var fewer = new FrequentFlyer();
            fewer.AddCrossAccrual(new AirVendor("LH"));
            var more = new FrequentFlyer();
            more.AddCrossAccrual(new Collection<AirVendor> { new AirVendor("LH"), new AirVendor("UA") });

            // Both directions are asserted, so an equality that only checked one card's vendors
            // against the other's would fail.
            Assert.False(more.Equals(fewer));
            Assert.False(fewer.Equals(more));
        }
    }
}
