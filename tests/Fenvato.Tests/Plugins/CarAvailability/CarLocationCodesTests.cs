/*
 * Checks two static helpers of the car availability plug-in's Common class by calling them
 * directly, with no host or connection. One helper turns a pickup location category into a
 * one-letter or two-letter code. The other finds where a newly read page of the location menu
 * picks up from the lines already read.
 */
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Plugins.CarAvailability;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.Plugins.CarAvailability
{
    // The rental location codes the car availability plug-in builds (the drop-off location number
    // of GetCarSearchWithSearchObject, the location column) and the paging of the CAD menu.
    public class CarLocationCodesTests
    {
        [Fact]
        public void A_drop_off_location_number_starts_with_the_one_letter_category_of_the_location()
        {
            Assert.Equal("T", Common.LocationOneLetter(CarPickupLocation.AirportTerminal));
            Assert.Equal("X", Common.LocationOneLetter(CarPickupLocation.TrainStation));
            Assert.Equal("N", Common.LocationOneLetter(CarPickupLocation.NorthSuburban));
            // The two-letter code comes from ToCode and is a separate helper from the one-letter
            // code.
            Assert.Equal("NS", Common.ToCode(CarPickupLocation.NorthSuburban));
            // DefaultForCity has no category letter, so the drop-off number gets an empty prefix
            // instead of a letter.
            Assert.Equal(string.Empty, Common.LocationOneLetter(CarPickupLocation.DefaultForCity));
        }

        [Fact]
        public void A_next_page_of_the_location_menu_resumes_after_the_lines_already_read()
        {
            var read = new Collection<string> { "HEADER", "01 LHR T HERTZ", "02 LHR O AVIS" };
            var nextPage = new ReadOnlyCollection<string>(new[] { "HEADER", "01 LHR T HERTZ", "03 LHR C BUDGET" });

            // Here both pages share their first two lines and differ at the third, so the expected
            // index 2 is the BUDGET line of the next page.
            Assert.Equal(2, Common.GetIndex(read, nextPage));
            // When nothing has been read yet, reading starts at the first line of the page.
            Assert.Equal(0, Common.GetIndex(new Collection<string>(), nextPage));
        }
    }
}
