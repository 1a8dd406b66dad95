using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Fenvato.RecentTripGateway.Interfaces;
using Fenvato.RecentTripGateway.Models.BookingHistory;
using Fenvato.Tests.Smartpoint;
using Fenvato.TravelData;
using Fenvato.UnusedTicketGateway.Interfaces;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    /// <summary>
    /// The traveller providers as the program ships them: the unused ticket provider (061) in the
    /// UTTProviders folder and the recent trip provider (065) in the RecentTripProviders folder
    /// beside the program, found with MEF by their provider codes as their gateways find them.
    /// (Their look-ups need WPF and the WCF configuration channel factory, which Mono lacks.)
    /// </summary>
    public class TravellerProvidersTests
    {
        [Theory]
        [InlineData(typeof(IUnusedTicketProvider), "UTTProviders", "VALSANEX")]
        [InlineData(typeof(IRecentTripProvider), "RecentTripProviders", "DEMO")]
        public void A_shipped_provider_is_found_by_its_code(Type provider, string folder, string code)
        {
            var container = new CompositionContainer(new DirectoryCatalog(SmartpointProgram.OutputFolder(folder)));
            var codes = container.GetExports(provider, typeof(Dictionary<string, object>), null).Select(p => (string)((Dictionary<string, object>)p.Metadata)["ProviderCode"]);
            Assert.Equal(new[] { code }, codes);
        }

        [Fact]
        public void A_recent_trip_air_segment_shows_afternoon_hours_on_the_24_hour_clock()
        {
            var segment = new AirSegmentModel(new AirSegment(null, 100, null, null, "Y", new DateTime(2024, 5, 6, 14, 5, 0), new DateTime(2024, 5, 6, 16, 30, 0)));

            segment.DecodeSection("Hours");

            Assert.Equal("HOURS (DEPERTURE - ARRIVAL): 14:05 - 16:30", segment.DecodedSectionText);
        }
    }
}
