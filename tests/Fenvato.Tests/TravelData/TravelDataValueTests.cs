using System;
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
    }
}
