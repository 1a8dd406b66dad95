using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Models.Air;
using Xunit;

namespace Fenvato.Tests.Smartpanel
{
    /// <summary>
    /// The columns the smart panel's air search and air pricing grids show: the air search takes
    /// the user's saved choice (the program's SmartpanelColumnVisibility setting), the air pricing
    /// always starts from its fixed set.
    /// </summary>
    public class ColumnsVisibilityTests
    {
        [Fact]
        public void The_air_search_grid_shows_the_columns_of_the_saved_setting()
        {
            var settings = Fenvato.Smartpoint.Properties.Settings.Default;
            string saved = settings.SmartpanelColumnVisibility;
            try
            {
                // Destination, origin, time, class, direct, include/exclude, carriers, connection
                // one and two, in that order.
                settings.SmartpanelColumnVisibility = "True|False|True|True|False|True|False|True|False";

                var columns = new ColumnsVisibilityModel(ColumnsVisibilityModality.AirSearchVisibilityMode);

                Assert.True(columns.ExpandToAllAirportFromDestinationVisibility);
                Assert.False(columns.ExpandToAllAirportFromOriginVisibility);
                Assert.False(columns.DirectFlightsOnlyVisibility);
                Assert.True(columns.IncludeExcludeCarrierVisibility);
                Assert.False(columns.CarriersVisibility);
                Assert.True(columns.ConnectionOneVisibility);
            }
            finally
            {
                settings.SmartpanelColumnVisibility = saved;
            }
        }

        [Fact]
        public void The_air_pricing_grid_hides_the_search_only_columns()
        {
            var columns = new ColumnsVisibilityModel(ColumnsVisibilityModality.AirPricingVisibilityMode);

            Assert.False(columns.ExpandToAllAirportFromOriginVisibility);
            Assert.False(columns.DirectFlightsOnlyVisibility);
            Assert.False(columns.CarriersVisibility);
            Assert.True(columns.ClassServiceVisibility);
        }
    }
}
