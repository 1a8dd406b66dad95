/*
 * Discovers IPolicyProvider exports with MEF when constructed, from a PolicyProviders folder under
 * the application base directory and from this assembly. It then hands providers out by their
 * ProviderCode metadata, and lookups search the list built at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using Fenvato.PolicyGateway.Interfaces;

namespace Fenvato.PolicyGateway.Helpers
{
    [Export]
    public class PolicyProvidersHelper
    {
        /// <summary>
        /// Filled by LoadPolicyProviders from GetExports; each entry pairs a lazily created
        /// provider with its metadata dictionary.
        /// </summary>
        [ImportMany(AllowRecomposition = true)]
        private List<Lazy<IPolicyProvider, Dictionary<string, object>>> policyProviders;
        public PolicyProvidersHelper()
        {
            this.LoadPolicyProviders();
        }

        /// <summary>
        /// Stays null when no provider is exported.
        /// </summary>
        public List<string> CurrentProviders { get; set; }

        public IPolicyProvider GetSpecificPolicyProvider(string providerCode)
        {
            // Picks the first export whose ProviderCode metadata equals the code; an export
            // without that key makes the indexer throw.
            var policyProvider = this.policyProviders.FirstOrDefault(p => p.Metadata["ProviderCode"].Equals(providerCode));
            IPolicyProvider provider = null;

            if (policyProvider != null)
            {
                // Value creates the provider on first access, and the Lazy keeps that instance for
                // later calls.
                provider = policyProvider.Value;
            }

            return provider;
        }

        private void LoadPolicyProviders()
        {
            string directoryPath = $@"{AppDomain.CurrentDomain.BaseDirectory}\PolicyProviders\";

            var aggregateCatalog = new AggregateCatalog(
            new DirectoryCatalog(directoryPath),
            new AssemblyCatalog(Assembly.GetExecutingAssembly())
        );

            CompositionContainer container = new CompositionContainer(aggregateCatalog);

            this.policyProviders = container.GetExports<IPolicyProvider, Dictionary<string, object>>().ToList();
            if (this.policyProviders.Any())
            {
                this.CurrentProviders = this.policyProviders.Select(p => p.Metadata["ProviderCode"].ToString()).ToList();
            }
        }

    }
}
