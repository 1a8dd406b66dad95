using Fenvato.Smartpoint.Plugins.CarSell;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.Plugins.CarSell
{
    // The pickup location of the car sell response line ("/PUP-LHRT05"): the location code, its
    // category code and the two-digit location number.
    public class PickupLocationCodeTests
    {
        [Fact]
        public void The_pickup_category_code_is_one_letter_for_city_resort_and_airport_and_two_for_suburbs()
        {
            Assert.Equal("T", Common.GetLocationCategoryOneLetter(CarPickupLocation.AirportTerminal));
            Assert.Equal("C", Common.GetLocationCategoryOneLetter(CarPickupLocation.City));
            Assert.Equal("R", Common.GetLocationCategoryOneLetter(CarPickupLocation.Resort));
            Assert.Equal("WS", Common.GetLocationCategoryOneLetter(CarPickupLocation.WestSuburban));
        }
    }
}
