/*
 * Loads an XML loyalty document and its XSD schema from an Azure blob container, and keeps a copy
 * of both in a local cache folder. Initialize starts one background load. That load reads the
 * cache, asks the server for each blob's last-modified time, and downloads a blob only when the
 * server copy is newer or nothing is cached. It then validates the document against the schema and
 * stores the chosen pair in the loyaltyData field that GetLoyaltyData reads. Server data that
 * validates is written back to the cache; otherwise valid cached data is used. lockObject guards
 * starting and cancelling a load through the shared token source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;

using Microsoft.WindowsAzure.Storage.Blob;

using Fenvato.Core.Domain;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Tracking;
using static Fenvato.Tracking.Telemetry;
using Fenvato.Utility;

namespace Fenvato.DataServices.Hub.Providers
{
    /// <summary>
    /// ProvidersFactory creates one instance on first request and returns the same object
    /// afterwards, so every caller shares the loaded data and the load state.
    /// </summary>
    public class AzureBlobProvider : ILoyaltyDataProvider, IProvider, IDisposable
    {
        public AzureBlobProvider(ISettingsManager settingsManager)
        {
            // Parsing the connection string and taking a container reference make no network
            // request; the first blob access happens during a load. A malformed connection string
            // makes Parse throw, so the constructor fails.
            var account = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(settingsManager.AzureSettings.AzureStorageConnectionString);
            var client = account.CreateCloudBlobClient();
            container = client.GetContainerReference(settingsManager.AzureSettings.LoyalityBlobContainerName);

            string localApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The cache sits under the current user's local application data folder; both file
            // paths are fixed here and used by both the cache reader and the cache writer.
            loyaltyCacheFolder = Path.Combine(localApplicationDataFolder, @"HotelRetail", LoyaltyСacheFolderName);
            loyaltyDataFilePath = Path.Combine(loyaltyCacheFolder, LoyaltyDataBlobName);
            loyaltySchemaFilePath = Path.Combine(loyaltyCacheFolder, LoyaltySchemaBlobName);

            // GetLeftPart(UriPartial.Authority) keeps only the scheme, host and port of the blob
            // endpoint, and that is what gets registered; the later blob calls are wrapped by
            // ServerCertificateValidationHelper.
            ServerCertificateValidationUtility.AddBaseAddress(account.BlobEndpoint.GetLeftPart(UriPartial.Authority));
        }

        #region Fields

        private readonly CloudBlobContainer container;
        /// <summary>
        /// Makes the check-and-replace of InitializationTask and tokenSource in Initialize one
        /// step, and keeps Release from cancelling while a new source is being swapped in.
        /// </summary>
        private readonly object lockObject = new object();
        private readonly string loyaltyCacheFolder;
        private readonly string loyaltyDataFilePath;
        private readonly string loyaltySchemaFilePath;

        // Should not be a local variable so that it can be accessed after sending a request asynchronously.
        private LoyaltyData loyaltyData;

        /// <summary>
        /// Initialize replaces this with a new source for each load; Release cancels whichever
        /// source is current.
        /// </summary>
        private CancellationTokenSource tokenSource = new CancellationTokenSource();
        #endregion

        #region Properties
        /// <summary>
        /// Holds the unwrapped task from StartNew, which finishes only when loading ends.
        /// </summary>
        private Task InitializationTask { get; set; }
        #endregion

        #region IProvider implementation

        public ProviderType ProviderType
        {
            get { return ProviderType.Azure; }
        }

        public void Initialize()
        {
            lock (lockObject)
            {
                // Wait for current operation to finish.
                var currentTask = InitializationTask;
                // While an earlier load has not completed, a second call returns at once instead
                // of starting a parallel load. A completed, faulted or cancelled task falls
                // through.
                if (currentTask != null &&
                   (currentTask.IsCompleted == false ||
                     currentTask.Status == TaskStatus.Running ||
                     currentTask.Status == TaskStatus.WaitingToRun ||
                     currentTask.Status == TaskStatus.WaitingForActivation))
                {
                    return;
                }

                // Only a load writes loyaltyData, so once a load succeeds later calls do nothing.
                // After a load fails and clears the field, the next call starts a new load.
                if (loyaltyData != null)
                {
                    // No need to initialize if it's already initialized.
                    return;
                }

                // A new source per load means a token that Release already cancelled does not stop
                // the new load before it begins.
                tokenSource = new CancellationTokenSource();

                // StartNew with an async lambda returns Task<Task>, hence Unwrap.
                // InternalInitialize catches its own exceptions, so the stored task normally ends
                // without a fault.
                InitializationTask = Task.Factory.StartNew(async () => { await InternalInitialize(tokenSource.Token); }, tokenSource.Token).Unwrap();
            }
        }

        public XmlDocument GetLoyaltyData()
        {
            // Returns null until a load has applied data, and again after a load fails.
            return loyaltyData?.Content;
        }

        public void Release()
        {
            try
            {
                lock (lockObject)
                {
                    // Cancelling only signals the token; a running load stops at its next blob
                    // call that observes it. Any exception from Cancel, such as the
                    // ObjectDisposedException raised after Dispose, is swallowed.
                    tokenSource.Cancel();
                }
            }
            catch
            {
            }
        }
        #endregion
        #region Implementation

        /// <summary>
        /// Preference order: the server result, then the cache, then nothing. Every exception ends
        /// in the catch at the bottom.
        /// </summary>
        private async Task InternalInitialize(CancellationToken cancellationToken)
        {
            try
            {
                // A missing, blank or unreadable cache gives null here rather than an exception.
                LoyaltyData loyaltyDataCached = GetLoyaltyDataCachedSafe();
                // The cached data is passed in so that blobs whose server timestamp is not newer
                // are not downloaded. In that case the returned object holds the cached documents
                // and is rewritten to the cache below.
                LoyaltyData loyaltyDataLastFromServer = await LoadLoyaltyDataSafeFromServerIfNeeded(loyaltyDataCached, cancellationToken);

                string validationError = null;
                // Each IsValid call overwrites validationError, so the surviving message comes
                // from the last candidate checked. When a candidate is null, ?. skips the call and
                // leaves the message unchanged.
                if (loyaltyDataLastFromServer?.IsValid(out validationError) == true)
                {
                    // Try fetch loyalty data from server
                    ApplyLoyaltyData(loyaltyDataLastFromServer);
                    // The cache is rewritten only after validation passes, so an invalid download
                    // never replaces a cache that worked.
                    InvalidateLoyaltyDataCacheSafeWith(loyaltyDataLastFromServer);
                }
                else if (loyaltyDataCached?.IsValid(out validationError) == true)
                {
                    // Use cache if fetching loyalty data from server failed or returned invalid data
                    ApplyLoyaltyData(loyaltyDataCached);
                }
                else
                {
                    // When neither candidate exists, validationError is still null and nothing is
                    // thrown, so loyaltyData keeps its previous value. Only a failed validation
                    // reaches the throw.
                    if (!string.IsNullOrWhiteSpace(validationError))
                    {
                        throw new LoyaltyDataValidationException(validationError);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, including the validation exception above, clears the applied data.
                // GetLoyaltyData then returns null, and the next Initialize call loads again.
                ApplyLoyaltyData(null);
                Tracker.TrackError(exception);
            }
        }

        /// <summary>
        /// XmlSchema.Read with a null handler throws on schema errors; both callers run it inside a
        /// try block that catches them.
        /// </summary>
        private static XmlSchema CreateXmlSchemaDocument(string schemaContent)
        {
            using (StringReader schemaReader = new StringReader(schemaContent))
            {
                using (var schemaXmlReader = XmlReader.Create(schemaReader))
                {
                    var schema = XmlSchema.Read(schemaXmlReader, null);
                    return schema;
                }
            }
        }

        private static XmlDocument CreateXmlDocument(string content)
        {
            // Blank text gives null rather than an exception, and IsValid later reports that as
            // empty content.
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }

            var loyaltyDocument = new XmlDocument
            {
                XmlResolver = null // Prevents reading external resources or validates against the schema specified in the xml document.
            };
            // LoadXml throws XmlException on malformed text; both callers catch it.
            loyaltyDocument.LoadXml(content);

            return loyaltyDocument;
        }

        private async Task<string> DownloadContent(string blobName, CancellationToken cancellationToken)
        {
            // TrackAsyncDependency records each download as an HTTP dependency and passes the blob
            // text through.
            return await Tracker.TrackAsyncDependency(TrackingDependencyTypes.Http.ToString(), "Azure: Download Loyalty Content", async () =>
            {
                string blobContent = await container.GetBlockBlobReference(blobName).DownloadTextAsync(cancellationToken);
                return blobContent;
            });
        }

        private async Task<DateTimeOffset?> GetLastModifiedDate(string blobName, CancellationToken cancellationToken)
        {
            return await Tracker.TrackAsyncDependency(TrackingDependencyTypes.Http.ToString(), "Azure: Get Last Modified Date", async () =>
            {
                var blockBlob = container.GetBlockBlobReference(blobName);
                // FetchAttributesAsync fills blockBlob.Properties from the service; without it
                // LastModified would not hold the server value. A blob that does not exist makes
                // this call throw, and the caller catches it.
                await blockBlob.FetchAttributesAsync(cancellationToken);
                
                return blockBlob.Properties.LastModified;
            });
        }

        private LoyaltyData GetLoyaltyDataCachedSafe()
        {
            LoyaltyData loyaltyData;
            try
            {
                // Both files must exist, because the data is only usable with its schema. A cache
                // left half-written by a failed rewrite therefore yields null.
                if (!File.Exists(loyaltyDataFilePath) || !File.Exists(loyaltySchemaFilePath))
                {
                    return null;
                }

                string content = File.ReadAllText(loyaltyDataFilePath);
                if (string.IsNullOrWhiteSpace(content))
                {
                    return null;
                }
                // The cache writer sets this write time to the blob's server LastModified, so it
                // stands in for the server timestamp in the comparison made later.
                var contentLastModifiedDate = File.GetLastWriteTimeUtc(loyaltyDataFilePath);

                string schemaContent = File.ReadAllText(loyaltySchemaFilePath);
                if (string.IsNullOrWhiteSpace(schemaContent))
                {
                    return null;
                }
                var schemaLastModifiedDate = File.GetLastWriteTimeUtc(loyaltySchemaFilePath);

                XmlDocument contentDocument = CreateXmlDocument(content);
                XmlSchema schemaDocument = CreateXmlSchemaDocument(schemaContent);

                // The UTC DateTime write times convert implicitly to DateTimeOffset values with a
                // zero offset.
                loyaltyData = CreateLoyaltyData(contentLastModifiedDate, contentDocument, schemaLastModifiedDate, schemaDocument);
            }
            catch (Exception exception)
            {
                Tracker.TrackError(exception);
                return null;
            }

            return loyaltyData;
        }

        /// <summary>
        /// Content and schema are refreshed independently, each only when the server reports a
        /// newer last-modified time. For example, cached content stamped 10:00 and a server stamp
        /// of 10:05 means a download; a server stamp of 10:00 keeps the cached document.
        /// </summary>
        private async Task<LoyaltyData> LoadLoyaltyDataSafeFromServerIfNeeded(LoyaltyData loyaltyDataCached, CancellationToken cancellationToken)
        {
            try
            {
                var content = loyaltyDataCached?.Content;
                DateTimeOffset? contentLastModifiedDate = loyaltyDataCached?.ContentLastModifiedDate;

                XmlSchema schema = loyaltyDataCached?.Schema;
                DateTimeOffset? schemaLastModifiedDate = loyaltyDataCached?.SchemaLastModifiedDate;
                
                DateTimeOffset? contentLastModifiedFromServer = await ServerCertificateValidationHelper.CallWithCertificateValidationAsync(async () => await GetLastModifiedDate(LoyaltyDataBlobName, cancellationToken));
                // A null server timestamp never triggers a download; with nothing cached, any
                // server timestamp does.
                if (contentLastModifiedFromServer != null && (contentLastModifiedDate == null || contentLastModifiedFromServer > contentLastModifiedDate))
                {
                    string contentServerContent = await ServerCertificateValidationHelper.CallWithCertificateValidationAsync(async () => await DownloadContent(LoyaltyDataBlobName, cancellationToken));
                    // A blank download yields null content, which fails validation later with the
                    // empty-content message.
                    content = CreateXmlDocument(contentServerContent);
                    contentLastModifiedDate = contentLastModifiedFromServer.Value;
                }

                DateTimeOffset? schemaLastModifiedFromServer = await ServerCertificateValidationHelper.CallWithCertificateValidationAsync(async () => await GetLastModifiedDate(LoyaltySchemaBlobName, cancellationToken));
                if (schemaLastModifiedFromServer != null && (schemaLastModifiedDate == null || schemaLastModifiedFromServer > schemaLastModifiedDate))
                {
                    string schemaServerContent = await ServerCertificateValidationHelper.CallWithCertificateValidationAsync(async () => await DownloadContent(LoyaltySchemaBlobName, cancellationToken));
                    schema = CreateXmlSchemaDocument(schemaServerContent);
                    schemaLastModifiedDate = schemaLastModifiedFromServer.Value;
                }

                // A date is still null only when neither the cache nor the server supplied it, so
                // no pair can be built.
                if (schemaLastModifiedDate == null || contentLastModifiedDate == null)
                {
                    return null;
                }

                return CreateLoyaltyData(contentLastModifiedDate.Value, content, schemaLastModifiedDate.Value, schema);
            }
            catch (Exception exception)
            {
                // A network, certificate or parse failure returns null, and the caller falls back
                // to the cache.
                Tracker.TrackError(exception);
                return null;
            }
        }

        private void InvalidateLoyaltyDataCacheSafeWith(LoyaltyData loyaltyDataParameter)
        {
            try
            {
                // The old files are deleted before writing. If a later step fails, the reader
                // finds a file missing and ignores the cache rather than pairing new content with
                // an old schema.
                if (File.Exists(loyaltyDataFilePath))
                {
                    File.Delete(loyaltyDataFilePath);
                }

                if (File.Exists(loyaltySchemaFilePath))
                {
                    File.Delete(loyaltySchemaFilePath);
                }

                if (!Directory.Exists(loyaltyCacheFolder))
                {
                    Directory.CreateDirectory(loyaltyCacheFolder);
                }

                File.WriteAllText(loyaltyDataFilePath, loyaltyDataParameter.Content.InnerXml);
                // The write time is set after writing, because writing updates it; it has to equal
                // the server timestamp for the next comparison.
                File.SetLastWriteTimeUtc(loyaltyDataFilePath, loyaltyDataParameter.ContentLastModifiedDate.UtcDateTime);

                // FileMode.Create overwrites any existing schema file.
                using (var fileStream = new FileStream(loyaltySchemaFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    // The parameterless UTF8Encoding writes no byte order mark.
                    using (var writer = new XmlTextWriter(fileStream, new System.Text.UTF8Encoding()))
                    {
                        writer.Formatting = Formatting.Indented;
                        loyaltyDataParameter.Schema.Write(writer);
                    }
                }
                File.SetLastWriteTimeUtc(loyaltySchemaFilePath, loyaltyDataParameter.SchemaLastModifiedDate.UtcDateTime);
            }
            catch (Exception exception)
            {
                // A failed cache write is only tracked; the data already applied stays in use.
                Tracker.TrackError(exception);
            }
        }

        /// <summary>
        /// This is the only writer of loyaltyData, and it is called from the load that runs on a
        /// background thread.
        /// </summary>
        private void ApplyLoyaltyData(LoyaltyData loyaltyDataParameter)
        {
            loyaltyData = loyaltyDataParameter;
        }

        private static LoyaltyData CreateLoyaltyData(DateTimeOffset contentLastModifiedDate, XmlDocument content, DateTimeOffset schemaLastModifiedDate, XmlSchema schema)
        {
            return new LoyaltyData(contentLastModifiedDate, content, schemaLastModifiedDate, schema);
        }

        public void Dispose()
        {
            tokenSource?.Dispose();
        }
        #endregion

        #region Private Classes
        /// <summary>
        /// Pairs a document and a schema with the server timestamps they came from. Those
        /// timestamps decide later downloads and are written onto the cache files.
        /// </summary>
        private class LoyaltyData
        {
            public LoyaltyData(DateTimeOffset contentLastModifiedDate, XmlDocument content, DateTimeOffset schemaLastModifiedDate, XmlSchema schema)
            {
                ContentLastModifiedDate = contentLastModifiedDate;
                Content = content;
                SchemaLastModifiedDate = schemaLastModifiedDate;
                Schema = schema;
            }

            public DateTimeOffset ContentLastModifiedDate { get; private set; }

            public XmlDocument Content { get; private set; }

            public DateTimeOffset SchemaLastModifiedDate { get; private set; }

            public XmlSchema Schema { get; private set; }

            public bool IsValid(out string validationError)
            {
                // A missing part counts as invalid with a fixed message, so InternalInitialize
                // still throws when no other candidate is valid.
                if (Content == null || Schema == null)
                {
                    validationError = string.Format("{0} or {1} is empty", nameof(Content), nameof(Schema));
                    return false;
                }

                try
                {
                    // Schema needs to bee re-added every time in order to take into account the new schema.
                    Content.Schemas.Add(Schema);
                    // With a null handler, Validate throws XmlSchemaValidationException, a
                    // subclass of XmlSchemaException, on the first error. Schemas.Add throws
                    // XmlSchemaException for a schema that fails to compile, so the catch below
                    // handles both.
                    Content.Validate(null);
                    validationError = null;
                    return true;
                }
                catch (XmlSchemaException exception)
                {
                    Debug.WriteLine(exception.ToString());

                    // The failing schema is removed again, so a later check of this document does
                    // not validate against it.
                    if (Content.Schemas.Contains(Schema))
                    {
                        Content.Schemas.Remove(Schema);
                    }

                    validationError = exception.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// The blob names also serve as the cache file names.
        /// </summary>
        private const string LoyaltyСacheFolderName = "LoyaltyCache";
        private const string LoyaltyDataBlobName = "LoyaltyData.xml";
        private const string LoyaltySchemaBlobName = "LoyaltySchema.xsd";

        /// <summary>
        /// Thrown and caught inside InternalInitialize, so it only ever reaches Tracker.TrackError.
        /// </summary>
        public class LoyaltyDataValidationException : Exception
        {
            public LoyaltyDataValidationException(string validationError)
                : base(validationError)
            {
            }
        }
        #endregion
    }
}
