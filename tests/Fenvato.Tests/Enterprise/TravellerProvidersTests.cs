using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using Fenvato.RecentTripGateway.Interfaces;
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
        private static IEnumerable<string> ProviderCodes<T>(string folder)
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Fenvato.sln")))
            {
                directory = directory.Parent;
            }

            var configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')).Name;
            var shipped = Path.Combine(directory.FullName, "126_FenvatoSmartpoint", "bin", configuration, folder);
            var container = new CompositionContainer(new DirectoryCatalog(shipped));
            return container.GetExports<T, Dictionary<string, object>>().Select(p => (string)p.Metadata["ProviderCode"]).ToList();
        }

        [Fact]
        public void The_unused_ticket_provider_is_found_by_its_code()
        {
            Assert.Equal(new[] { "VALSANEX" }, ProviderCodes<IUnusedTicketProvider>("UTTProviders"));
        }

        [Fact]
        public void The_recent_trip_provider_is_found_by_its_code()
        {
            Assert.Equal(new[] { "DEMO" }, ProviderCodes<IRecentTripProvider>("RecentTripProviders"));
        }
    }
}
