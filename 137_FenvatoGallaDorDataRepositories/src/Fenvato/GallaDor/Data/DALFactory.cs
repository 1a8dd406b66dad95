/*
 * Builds and holds the one shared data context that the rest of the data layer reads through
 * Instance. The static constructor sets up an Autofac container, resolves a logger and fixes the
 * mode to ServiceCache before any member is used. Callers then run Initialize with a license key.
 * It resolves the serialization provider and, on the first keyed call or when the key changes,
 * downloads a zipped cache from the sync service and extracts it locally. It then deserializes
 * that cache into the context. Instance and Initialize share one lock, so a read waits while a
 * context is being replaced.
 */
namespace Fenvato.GallaDor.Data
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;

    using Autofac;

    using global::GallaDor.Environment;

    using ICSharpCode.SharpZipLib.Zip;

    using Fenvato.Smartpoint.Enterprise.Context;
    using Fenvato.Smartpoint.Enterprise.Context.Core;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Enterprise.Utilities.Constants;
    using Fenvato.Smartpoint.Enterprise.Utilities.Serialization;
    using Fenvato.GallaDor.Data.CacheService;
    using Fenvato.GallaDor.Data.Enumerations;
    using Fenvato.GallaDor.Data.Properties;
    using Fenvato.GallaDor.Utils.Logging;

    /// <summary>
    /// DAL Factory.
    /// </summary>
    public static class DALFactory
    {
        /// <summary>
        /// Stores the mode.
        /// </summary>
        private static readonly eDALMode Mode;

        /// <summary>
        /// License key.
        /// </summary>
        private static string licenseKey = string.Empty;

        /// <summary>
        /// Last tenant token.
        /// </summary>
        private static string lastTenantToken = string.Empty;

        /// <summary>
        /// Locker object.
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// Serialization context.
        /// </summary>
        private static IContext context;

        /// <summary>
        /// Initializes static members of the <see cref="DALFactory"/> class.
        /// 
        /// Set the static constructor.
        /// </summary>
        static DALFactory()
        {
            // Initialize IoC container
            InitializeContainer();

            // Initialize Logging component
            LoggingHandler = GetLogger();

            // Mode retrieval and instance creation
            Mode = eDALMode.ServiceCache;
        }

        /// <summary>
        /// Gets an instance of IContext.
        /// </summary>
        public static IContext Instance
        {
            get
            {
                // Taking the same lock as Initialize makes a read wait until a running Initialize
                // finishes; before the first Initialize this returns null.
                lock (locker)
                {
                    // It returns the instance depending of the configuration set
                    return context;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether is cache is loaded.
        /// </summary>
        public static bool IsCacheLoaded { get; private set; }

        /// <summary>
        /// Gets or sets the serialization provider.
        /// </summary>
        private static ISerializationProvider<EnterpriseCachedContextAdapter> SerializationProvider { get; set; }

        /// <summary>
        /// Gets get the Configuration path.
        /// </summary>
        private static string ConfigFilePath
        {
            get
            {
                // The config file next to this assembly supplies the sync service client binding
                // used in GetCacheData; an empty string results when the directory comes back null
                // or empty.
                var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return !string.IsNullOrEmpty(assemblyLocation)
                       ? Path.Combine(assemblyLocation, "Fenvato.GallaDor.Data.config")
                       : string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets IoCContainer.
        /// </summary>
        private static IContainer IoCContainer { get; set; }

        /// <summary>
        /// Gets or sets logging component.
        /// </summary>
        private static ILoggingHandler LoggingHandler { get; set; }

        /// <summary>
        /// Initialize Container.
        /// </summary>
        private static void InitializeContainer()
        {
            // Initialize Container
            var builder = new ContainerBuilder();

            // Because of SingleInstance, each closed provider type is constructed once, and later
            // resolves return that same object; parameters passed on later resolves are not used
            // to rebuild it.
            builder.RegisterGeneric(typeof(BinarySerializationProvider<>)).As(typeof(ISerializationProvider<>)).SingleInstance();
            // Registered without a lifetime modifier, so each resolve creates a new handler.
            builder.RegisterType<LoggingHandler>().As<ILoggingHandler>();

            IoCContainer = builder.Build();
        }

        /// <summary>
        /// Gets ILoggingHandler from the IoCContainer.
        /// </summary>
        /// <returns>
        /// The <see cref="ILoggingHandler"/>.
        /// </returns>
        private static ILoggingHandler GetLogger()
        {
            using (var scope = IoCContainer.BeginLifetimeScope())
            {
                // The handler resolved here is kept in the static LoggingHandler property and used
                // after this scope is disposed.
                var loggingHandler = scope.Resolve<ILoggingHandler>();
                loggingHandler.Name = "DALFactory";
                return loggingHandler;
            }
        }

        /// <summary>
        /// Gets the instance of ISerializationProvider from the IoCContainer.
        /// </summary>
        /// <returns>
        /// The <see cref="ISerializationProvider{T}"/>.
        /// </returns>
        private static ISerializationProvider<EnterpriseCachedContextAdapter> GetSerializationProvider()
        {
            // Positional parameters feed the provider's constructor in order: license key, the UAT
            // setting and DateTime.MinValue. They only take effect the first time the single
            // instance is built.
            using (var scope = IoCContainer.BeginLifetimeScope())
            {
                // Resolve ISerializationProvider<EnterpriseCachedContextAdapter> dependency.
                return scope.Resolve<ISerializationProvider<EnterpriseCachedContextAdapter>>(
                    new PositionalParameter(0, licenseKey),
                    new PositionalParameter(1, Settings.Default.UATMode),
                    new PositionalParameter(2, DateTime.MinValue));
            }
        }

        /// <summary>
        /// Gets files from wcf services.
        /// </summary>
        /// <param name="token">
        /// Tenant's token.
        /// </param>
        /// <param name="uatMode">
        /// Booking or UAT mode.
        /// </param>
        private static void GetCacheData(string token, bool uatMode)
        {
            // Stays MinValue when no local XML data is found; otherwise it is replaced by the
            // stored ModifiedDate. Either value is sent to GetData as the date argument.
            DateTime? minDateTime = DateTime.MinValue;

            // Check if local data exists
            var fileName = CachedContextConstants.XmlLocalFullLocation(licenseKey, uatMode);

            var xmlConfiguration = new SerializationXmlConfiguration();
            // A null result means there is no local data, and the minimum date is kept.
            ISerializationData localSerializationData = xmlConfiguration.ReadXml(fileName);

            if (localSerializationData != null)
            {
                // Get local min date time.
                minDateTime = localSerializationData.ModifiedDate;
            }

            // If there is a valid key don't use the network resource!
            if (!AuthorizationHelper.Instance.VerifyDefaultLicenseKey())
            {
                Stream fileStream;
                // All network work sits in this try so that any failure returns before the local
                // cache is touched; endpoint-not-found and fault errors are logged, and any other
                // exception ends the method with nothing logged.
                try
                {
                    // Get sync service endpoint address.
                    var endpoint = EnvironmentHelper.Instance.Endpoints.SingleOrDefault(e => e.Key.Equals("syncservice", StringComparison.InvariantCultureIgnoreCase));

                    // When no endpoint key matches "syncservice" (case-insensitively) or its value
                    // is empty, this throws, and the general catch below turns that into a silent
                    // return; more than one match also throws there.
                    if (string.IsNullOrEmpty(endpoint.Value))
                    {
                        throw new Exception("Sync service endpoint not found");
                    }

                    var endPointAddress = new EndpointAddress(endpoint.Value);
                    var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = ConfigFilePath };

                    var config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                    // The binding named BasicHttpBinding_SyncService is read from the mapped
                    // config file, while the address is always overridden with the environment
                    // endpoint.
                    var configurationChannelFactory = new ConfigurationChannelFactory<SyncService>("BasicHttpBinding_SyncService", config, null) { Endpoint = { Address = endPointAddress } };

                    var client = configurationChannelFactory.CreateChannel();

                    // The token passed here is the license key Initialize was given.
                    fileStream = client.GetData(token, uatMode, minDateTime);
                }

                // No internet connection!
                catch (EndpointNotFoundException err)
                {
                    LoggingHandler.Log<EndpointNotFoundException>(err, "Synchronization service is down or cannot be accessed");
                    return;
                }
                catch (FaultException err)
                {
                    LoggingHandler.Log<FaultException>(err);
                    return;
                }
                catch (Exception)
                {
                    return;
                }

                // The response is buffered fully into memory so its length can be checked; an
                // empty response leaves all existing cache files untouched.
                using (var memoryStream = new MemoryStream())
                {
                    // Check valid data.
                    fileStream.CopyTo(memoryStream);
                    memoryStream.Position = 0;

                    if (memoryStream.Length > 0)
                    {
                        // The previous cache file is deleted only after non-empty data has
                        // arrived.
                        var cleanFilePath = SerializationProvider.GetLocalCacheFullLocation(licenseKey, uatMode);

                        // Delete older file.
                        if (File.Exists(cleanFilePath))
                        {
                            File.Delete(cleanFilePath);
                        }

                        if (!Directory.Exists(CachedContextConstants.LocalCacheDirectory))
                        {
                            Directory.CreateDirectory(CachedContextConstants.LocalCacheDirectory);
                        }

                        // Stores the zip file in the temp location.
                        var zipLocalFilePath = CachedContextConstants.ZippedLocalFullLocation(licenseKey, uatMode);

                        // The zip is written to its temp location first, and extraction then reads
                        // it from disk.
                        using (var outFile = File.Create(zipLocalFilePath))
                        {
                            memoryStream.CopyTo(outFile);
                            memoryStream.Close();
                        }

                        // Unzip files in the local cache directory.
                        var fastZip = new FastZip();

                        // A null filter makes FastZip extract every entry in the archive.
                        string fileFilter = null;

                        // Will fail if the target directory already contains the file and it is marked read-only.
                        fastZip.ExtractZip(zipLocalFilePath, CachedContextConstants.LocalCacheDirectory, fileFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Set the context.
        /// </summary>
        /// <param name="licenseKey">
        /// License key parameter.
        /// </param>
        public static void Initialize(string licenseKey)
        {
            // The parameter shadows the static field, hence the class-qualified assignment. It is
            // stored before the lock because GetSerializationProvider and GetCacheData read the
            // field, not the parameter.
            DALFactory.licenseKey = licenseKey;
            lock (locker)
            {
                SerializationProvider = GetSerializationProvider();

                // Cleared first so no context from an earlier key survives this call.
                context = null;

                switch (Mode)
                {
                    case eDALMode.ServiceCache:
                        // If the key is null return essential context
                        if (string.IsNullOrEmpty(licenseKey))
                        {
                            // A null or empty key yields a bare cached context with no download or
                            // deserialization.
                            context = new EnterpriseCachedContext();
                            return;
                        }

                        try
                        {
                            // A bare context is set first so that a FileNotFoundException during
                            // download or deserialization still leaves a non-null Instance. The
                            // download runs only on the first keyed call, or when the key differs
                            // case-insensitively from the last one. The flag and token are set
                            // before GetCacheData, so a failed download is not retried for the
                            // same key.
                            context = new EnterpriseCachedContext();

                            // Do not read local data when license keys are different.
                            if (!IsCacheLoaded || !lastTenantToken.Equals(licenseKey, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Flag
                                IsCacheLoaded = true;

                                // Store last token.
                                lastTenantToken = licenseKey;

                                // Get data stream from sync service.
                                GetCacheData(licenseKey, Settings.Default.UATMode);
                            }

                            // Deserialize data.
                            context = EnterpriseCachedContext.Instance(licenseKey, Settings.Default.UATMode, SerializationProvider.Deserialize);
                        }
                        catch (FileNotFoundException err)
                        {
                            // Log error.
                            LoggingHandler.Log<FileNotFoundException>(err);
                        }

                        // Exceptions other than FileNotFoundException propagate out of Initialize,
                        // leaving the bare context in place.
                        break;
                    case eDALMode.Database:
                        context = new EnterpriseContext();
                        break;
                    default:
                        // Any mode other than the two handled values throws.
                        throw new NotImplementedException();
                }
            }
        }
    }
}
