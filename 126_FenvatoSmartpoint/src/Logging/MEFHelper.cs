#region Using Directives

using System;
using System.Linq;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition;
using System.Collections.Generic;

#endregion

namespace Fenvato.Smartpoint.Logging
{
    /// <summary>
    /// MEFHelper class will handle all the operations related to managed extensibility framework.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MEFHelper<T>
    {
        #region Private Variables

        protected DirectoryCatalog _dirCatalog = null;

        #endregion

        #region Public Functions

        /// <summary>
        /// Initializes a directory catalog based on the specific path provided.
        /// </summary>
        /// <param name="path"></param>
        public MEFHelper(string path)
        {
            // DirectoryCatalog resolves a relative path against the application base directory and
            // scans the DLLs found there when it is constructed.
            _dirCatalog = new DirectoryCatalog(path);
        }

        /// <summary>
        /// This special type will eventually be filled with all DLLs implementing the ITransLogging interface.
        /// </summary>
        [ImportMany(AllowRecomposition = true)]
        public IEnumerable<Lazy<T, IMetadata>> plugins
        {
            // Filled by ComposeParts in Compose. It is null until Compose has run.
            get;
            set;
        }

        /// <summary>
        /// Find all the DLLs .
        /// </summary>
        public void Compose()
        {
            // Each call builds a new container, so plugin instances from one call are not reused
            // by the next.
            AggregateCatalog catalog = new AggregateCatalog();

            catalog.Catalogs.Add(_dirCatalog); // loads all the dlls in the catalog directory.
            CompositionContainer container = new CompositionContainer(catalog);
            container.ComposeParts(this);
        }

        /// <summary>
        /// This method returns a particular object based on the Name provided . 
        /// </summary>
        /// <param name="name">Name of the DLL.</param>
        /// <returns>Instance of it.</returns>
        public T GetPluginByName(string name)
        {
            Compose();
            // The comparison is ordinal and case-sensitive. When several plugins share a name, the
            // first wins. If none match, default(T) is returned. Because the query is deferred,
            // only the matched plugin's Lazy value is created. A plugin whose metadata Name is
            // null makes this throw.
            return plugins.Where(l => l.Metadata.Name.Equals(name)).Select(l => l.Value).FirstOrDefault();
        }

        #endregion
    }
}
