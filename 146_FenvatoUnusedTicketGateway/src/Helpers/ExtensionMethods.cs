/*
 * Makes deep copies of objects by binary serialization and discovers unused ticket providers
 * through MEF. DeepCopy writes the object into a MemoryStream with SerializeToStream, then
 * DeserializeFromStream rewinds that stream and reads it back through a binder that resolves each
 * type by simple assembly name among the assemblies already loaded. UnusedTicketProviderHelper
 * loads its provider exports once, in its constructor, from a UTTProviders folder under the
 * application base directory plus the executing assembly. It then records each provider code and
 * hands out providers either as the first export or by matching code.
 */
namespace Fenvato.UnusedTicketGateway.Helpers
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using Smartpoint.Helpers;
    using Properties;
    using System.Collections.Generic;
    using System.Linq;
    using UnusedTicketGateway.Interfaces;
    using TravelData;

    public static class ExtensionMethods
    {
        /// <summary>
        /// Round-trips the object through binary serialization, so the copy shares no references
        /// with the original; the object and everything it reaches must be serializable, as the
        /// models marked [Serializable] are. A null input returns null without serializing
        /// anything.
        /// </summary>
        public static T DeepCopy<T>(this T originalObject)
        {
            object returnObject = null;

            if (originalObject != null)
            {
                returnObject = DeserializeFromStream<T>(originalObject.SerializeToStream());
            }

            return (T)returnObject;
        }

        public static T DeserializeFromStream<T>(this MemoryStream memoryStream)
        {
            //Deserialize the object.
            BinaryFormatter formatter = new BinaryFormatter();
            // SerializeToStream leaves the stream positioned at its end, so it must be rewound
            // here or Deserialize would find no data to read.
            memoryStream.Seek(0, SeekOrigin.Begin);

            //Used to mapp the serialized object when versioning has been changed.
            formatter.Binder = new Version1ToVersion2DeserializationBinder();
            return (T)formatter.Deserialize(memoryStream);
        }

        public static MemoryStream SerializeToStream(this object originalObject)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(memoryStream, originalObject);
            return memoryStream;
        }

        private sealed class Version1ToVersion2DeserializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type typeToDeserialize = null;

                try
                {
                    // For each assemblyName/typeName that you want to deserialize
                    // to a different type, set typeToDeserialize to the desired type.
                    String exeAssembly = assemblyName.Split(',')[0];

                    // The following line of code returns the type.
                    foreach (var ass in AppDomain.CurrentDomain.GetAssemblies())
                        if (ass.FullName.Split(',')[0] == exeAssembly)
                        {
                            // GetType returns null when the matched assembly lacks typeName; the
                            // break means only the first assembly with a matching simple name is
                            // searched.
                            typeToDeserialize = ass.GetType(typeName);
                            break;
                        }
                }
                catch (Exception)
                {
                }

                // Null is returned when no loaded assembly matches or any step throws; a null
                // result leaves type resolution to the formatter's own lookup.
                return typeToDeserialize;
            }
        }

        
    }

    /// <summary>
    /// Exported through MEF; each instance loads its providers once, when it is constructed.
    /// </summary>
    [Export]
    public class UnusedTicketProviderHelper
    {
        /// <summary>
        /// Every export's metadata must carry a ProviderCode entry, because CurrentProviders and
        /// GetSpecificUttProvider read that key directly.
        /// </summary>
        [ImportMany(AllowRecomposition = true)]
        List<Lazy<IUnusedTicketProvider, Dictionary<string, object>>> uttProviders;

        /// <summary>
        /// Stays null when the folder is missing, no exports are found, or loading throws.
        /// </summary>
        public List<string> CurrentProviders { get; set; }

        public UnusedTicketProviderHelper()
        {
            this.LoadUttProviders();
        }

        /// <summary>
        /// Returns the first discovered provider in catalog order, or null when the list was never
        /// loaded or is empty; reading Value creates the provider lazily on first access.
        /// </summary>
        public IUnusedTicketProvider GetCurrentUttProvider()
        {
            IUnusedTicketProvider factory = null;

            if (this.uttProviders == null)
            {
                return factory;
            }

            var firstFactory = this.uttProviders.FirstOrDefault();
            if (firstFactory != null)
            {
                factory = firstFactory.Value;
            }

            return factory;
        }

        public IUnusedTicketProvider GetSpecificUttProvider(string providerCode)
        {
            if (string.IsNullOrEmpty(providerCode) || this.uttProviders == null)
            {
                return null;
            }

            IUnusedTicketProvider factory = null;

            // Codes are compared ignoring case, so a request for "abc" matches an export whose
            // ProviderCode is "ABC"; when codes repeat, the first match wins.
            var firstFactory = this.uttProviders.FirstOrDefault(p => p.Metadata["ProviderCode"].ToString().Equals(providerCode, StringComparison.InvariantCultureIgnoreCase));
            if (firstFactory != null)
            {
                factory = firstFactory.Value;
            }

            return factory;
        }

        private void LoadUttProviders()
        {
            // Providers are plug-in assemblies placed in the UTTProviders folder beside the
            // application; without that folder nothing is loaded and uttProviders stays null.
            string currentDirectory = string.Format("{0}\\UTTProviders\\", AppDomain.CurrentDomain.BaseDirectory);

            if (!Directory.Exists(currentDirectory))
            {
                return;
            }

            try
            {
                // The executing assembly is added so that providers it exports itself are found
                // alongside the plug-ins.
                AggregateCatalog catalogs = new AggregateCatalog(new DirectoryCatalog(currentDirectory), new AssemblyCatalog(Assembly.GetExecutingAssembly()));
                CompositionContainer container = new CompositionContainer(catalogs);
                this.uttProviders = container.GetExports<IUnusedTicketProvider, Dictionary<string, object>>().ToList();

                if (this.uttProviders.Any())
                {
                    this.CurrentProviders = this.uttProviders.Select(p => p.Metadata["ProviderCode"].ToString()).ToList();
                }
            }
            catch (Exception exp)
            {
                // Failures are only logged, so callers receive null providers instead of an
                // exception.
                Tracing.LogError(exp, Resources.Error_loading_UTT_providers);
            }
        }
    }
}
