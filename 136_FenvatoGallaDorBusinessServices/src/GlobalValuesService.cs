using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Business.Properties;

namespace Fenvato.GallaDor.Business.Services
{
    /// <summary>
    /// <see cref="IGlobalValuesService"/> implementation
    /// </summary>
    public sealed class GlobalValuesService : IGlobalValuesService
    {
        /// <summary>
        /// Token value that marks a value / setting as compatibility with PNR Assist prior to the Multi Tenant version.
        /// Globalise features saved with the Multi Tenant version will instead use a column containing the list of tokens that the feature is associated with, and
        /// the feature will not work for any tenant not in the token list.
        /// </summary>
        private const string DefaultCompatibilityToken = "Default";

        /// <summary>
        /// Name of the element that will be used to wrap the table once written to disk
        /// </summary>
        private const string TableXmlElementName = "GlobalValues";

        /// <summary>
        /// Name of the element containing the global value key once the table is transformed to an XML file
        /// </summary>
        private const string KeyXmlElementName = "Key";

        /// <summary>
        /// Name of the element containing the global value value once the table is transformed to an XML file
        /// </summary>
        private const string ValueXmlElementName = "Value";

        /// <summary>
        /// Name of the attribute containing the tenant token once the table is transformed to an XML file
        /// </summary>
        private const string TokenXmlAttributeName = "token";

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalValuesService"/> class.
        /// </summary>
        public GlobalValuesService()
        {
            // The configured relative path is resolved under the user's roaming application data
            // folder.
            string globalValuesPath = Path.Combine(
                                           Environment.GetFolderPath(
                                               Environment.SpecialFolder.ApplicationData),
                                           Settings.Default.GlobalValuesFilePath).Normalize();

            this.XmlCacheFile = new FileInfo(globalValuesPath);
        }

        /// <summary>
        /// Gets the global values cached in the XML file.
        /// </summary>
        /// <value>
        /// The global values
        /// </value>
        public Dictionary<string, string> GlobalValues
        {
            get
            {
                // The file is read at most once per instance, and later reads use the in-memory
                // cache. Edits made to the file on disk afterwards are not seen.
                this.CachedGlobalValues = this.CachedGlobalValues ?? this.LoadFromCache(this.XmlCacheFile);
                // TenantService is injected through a property, so it must be set before this
                // getter or WriteToXml is used.
                var currentToken = this.TenantService.GetCurrentTenant().TenantToken;
                // The legacy "Default" set is accepted as a match for any tenant. SingleOrDefault
                // throws if both the tenant's token and "Default" are present in the cache.
                return this.CachedGlobalValues.SingleOrDefault(v => v.Key.Equals(currentToken) || v.Key.Equals(DefaultCompatibilityToken)).Value
                       ?? new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// The injected tenant service
        /// </summary>
        public ITenantService TenantService { get; set; }

        /// <summary>
        /// Gets or sets the cached file
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> CachedGlobalValues { get; set; }

        /// <summary>
        /// Gets or sets the XML cache file
        /// </summary>
        private FileInfo XmlCacheFile { get; set; }

        /// <summary>
        /// Loads global values from the specified XML file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>
        /// A dictionary containing the XML cache file values.
        /// </returns>
        private Dictionary<string, Dictionary<string, string>> LoadFromCache(FileInfo file)
        {
            // A missing file yields an empty cache, so every tenant sees no values until something
            // is written.
            if (file == null || !file.Exists)
            {
                return new Dictionary<string, Dictionary<string, string>>();
            }

            using (DataTable globalValuesTable = this.CreateGlobalValuesDataTable())
            {
                globalValuesTable.ReadXml(file.FullName);

                // Zero rows under the current schema indicates the older file layout, which has an
                // upper-case root element and no token attribute.
                if (globalValuesTable.Rows.Count == 0)
                {
                    using (var legacyGlobalValuesTable = new DataTable(TableXmlElementName.ToUpper()))
                    {
                        legacyGlobalValuesTable.Columns.Add(KeyXmlElementName, typeof(string));
                        legacyGlobalValuesTable.Columns.Add(ValueXmlElementName, typeof(string));
                        // Re-reads the same file with the legacy table name, and each legacy row
                        // is re-tagged with the "Default" token so older files still load.
                        legacyGlobalValuesTable.ReadXml(this.XmlCacheFile.FullName);
                        foreach (DataRow legacyRow in legacyGlobalValuesTable.Rows)
                        {
                            DataRow newRow = globalValuesTable.NewRow();
                            newRow[TokenXmlAttributeName] = DefaultCompatibilityToken;
                            newRow[KeyXmlElementName] = legacyRow[KeyXmlElementName];
                            newRow[ValueXmlElementName] = legacyRow[ValueXmlElementName];
                            globalValuesTable.Rows.Add(newRow);
                        }
                    }
                }

                var globalValues = new Dictionary<string, Dictionary<string, string>>();
                foreach (DataRow item in globalValuesTable.Rows)
                {
                    string token = item[TokenXmlAttributeName].ToString();
                    string key = item[KeyXmlElementName].ToString();
                    string value = item[ValueXmlElementName].ToString();

                    if (!globalValues.ContainsKey(token))
                    {
                        globalValues[token] = new Dictionary<string, string>();
                    }

                    // Dictionary.Add throws on a duplicate key within one token, so a file
                    // containing a repeated key for the same tenant fails to load.
                    globalValues[token].Add(key, value);
                }

                return globalValues;
            }
        }

        /// <summary>
        /// Gets a DataTable with the columns used to store and load the cached Global Values in XML format.
        /// </summary>
        /// <returns>
        /// A DataTable with the columns used to store and load the cached Global Values in XML format.
        /// </returns>
        private DataTable CreateGlobalValuesDataTable()
        {
            /* The token column is written as an XML attribute, by setting the return value of the ColumnMapping property */
            DataTable globalValuesTable = new DataTable(TableXmlElementName);
            // Mapping the token as an attribute writes it as token="..." on each row element
            // instead of as a child element.
            globalValuesTable.Columns.Add(TokenXmlAttributeName, typeof(string)).ColumnMapping = MappingType.Attribute;
            globalValuesTable.Columns.Add(KeyXmlElementName, typeof(string));
            globalValuesTable.Columns.Add(ValueXmlElementName, typeof(string));
            return globalValuesTable;
        }

        /// <summary>
        /// Writes the cache to XML.
        /// </summary>
        /// <param name="globalValues">The global values.</param>
        public void WriteToXml(Dictionary<string, string> globalValues)
        {
            // CachedGlobalValues is null unless GlobalValues has been read first, so that getter
            // must run before this call.
            var compatibilityFile = this.CachedGlobalValues.Any(v => v.Key.Equals(DefaultCompatibilityToken));
            if (compatibilityFile)
            {
                /* Remove the compatibility file to use the Tenant path */
                this.CachedGlobalValues.Remove(DefaultCompatibilityToken);
            }

            var token = this.TenantService.GetCurrentTenant().TenantToken;
            var hasGlobalValues = this.CachedGlobalValues.Any(v => v.Key == token);
            if (hasGlobalValues)
            {
                /* Update current tenant global values */
                this.CachedGlobalValues[token] = globalValues;
            }
            else
            {
                /* Add tenant global values */
                this.CachedGlobalValues.Add(token, globalValues);
            }

            // The table is rebuilt from the full cache, so other tenants' values are preserved in
            // the rewritten file.
            using (DataTable globalValuesTable = this.CreateGlobalValuesDataTable())
            {
                foreach (var cachedToken in this.CachedGlobalValues.Keys)
                {
                    Dictionary<string, string> cachedGlobalValues = this.CachedGlobalValues[cachedToken];
                    foreach (var cachedKey in cachedGlobalValues.Keys)
                    {
                        var newRow = globalValuesTable.NewRow();
                        newRow[TokenXmlAttributeName] = cachedToken;
                        newRow[KeyXmlElementName] = cachedKey;
                        newRow[ValueXmlElementName] = cachedGlobalValues[cachedKey];
                        globalValuesTable.Rows.Add(newRow);
                    }
                }

                if (this.XmlCacheFile.Directory != null && !this.XmlCacheFile.Directory.Exists)
                {
                    this.XmlCacheFile.Directory.Create();
                }

                if (this.XmlCacheFile.Exists)
                {
                    // Clears a read-only flag that would otherwise make WriteXml fail when
                    // overwriting the file.
                    this.XmlCacheFile.IsReadOnly = false;
                }

                globalValuesTable.WriteXml(this.XmlCacheFile.FullName);
            }
        }
    }
}
