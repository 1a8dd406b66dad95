using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Fenvato.RecentTripGateway.Interfaces;
using Fenvato.Tests.Smartpoint;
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
    }
}
