/*
 * Discovers content providers with MEF, from a ContentProviders folder under the application base
 * directory and from this assembly. It keeps them as lazy exports with metadata and hands out one
 * provider by its ProviderCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Fenvato.TravelData.ContentBroker.Interfaces;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public class ContentProviderHelper
    {
        [ImportMany(AllowRecomposition = true)]
        private List<Lazy<IContentProvider, Dictionary<string, object>>> contentProviders;

        public ContentProviderHelper()
        {
            LoadContentProviders();            
        }

        public IContentProvider GetSpecificContentProvider(string providerCode)
        {
            // The metadata dictionary is indexed directly, so an export without a ProviderCode
            // entry throws. Equals compares the stored object with the string, and the result is
            // null when no code matches.
            var singleCp = contentProviders.FirstOrDefault(p => p.Metadata["ProviderCode"].Equals(providerCode));                                    

            IContentProvider currentProvider = null;

            if (singleCp != null)
            {
                // Reading Value builds the provider instance on first access, so providers that
                // are never asked for are not constructed here.
                currentProvider = singleCp.Value;
            }

            return currentProvider;
        }

        public List<string> CurrentProviders { get; set; }

        private void LoadContentProviders()
        {
            // The base directory normally ends with a separator, so the folder name is appended
            // straight onto it.
            string path = $@"{AppDomain.CurrentDomain.BaseDirectory}ContentProviders\";

            var catalog = new AggregateCatalog(
                new DirectoryCatalog(path),
                new AssemblyCatalog(Assembly.GetExecutingAssembly())
            );

            var container = new CompositionContainer(catalog);

            contentProviders = container.GetExports<IContentProvider, Dictionary<string, object>>().ToList();

            if (contentProviders.Any())
            {
                // When no export is found, CurrentProviders is left unassigned rather than set to
                // an empty list.
                CurrentProviders = contentProviders.Select(p => p.Metadata["ProviderCode"].ToString()).ToList();
            }
        }
    }
}
