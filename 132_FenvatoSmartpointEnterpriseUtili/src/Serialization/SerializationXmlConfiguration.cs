using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Serialization
{
    using static System.Xml.DtdProcessing;

    /// <summary>
    /// A structure to store a link to the object and the cache info.
    /// </summary>
    public sealed class SerializationXmlConfiguration
    {
        private const string TenantElementName = "tenant";
        private const string ModifiedDateAttribute = "cachedTenantModifiedDate";
        private const string TokenAttribute = "token";
        private const string UatAttribute = "uatMode";

        /// <summary>
        /// Reads the xml and returns a SerializationData object.
        /// </summary>
        /// <param name="path">The path to read the xml from.</param>
        /// <returns>The SerializationData.</returns>
        public ISerializationData ReadXml(string path)
        {
            // Null means the file is missing or has no tenant element.
            ISerializationData serializationData = null;

            if (File.Exists(path))
            {
                var filesSettings = new XmlReaderSettings();

                // Do not allow DTD processing.
                filesSettings.DtdProcessing = Prohibit;

                // A null XmlResolver prevents resolving external entities.
                filesSettings.XmlResolver = null;

                // The using statement disposes the reader after using it.
                using (var reader = XmlReader.Create(path, filesSettings))
                {
                    while (reader.Read())
                    {
                        // Only start tags named "tenant" are handled. If there are several, the
                        // last one wins.
                        if (!reader.Name.Equals(TenantElementName) || !reader.IsStartElement())
                        {
                            continue;
                        }

                        // The date format is RFC3339 (derived from ISO 8601).
                        // The date is arranged so that it may be treated as a simple string. The seven fraction digits keep the full tick precision.
                        DateTime modified = DateTime.ParseExact(reader[ModifiedDateAttribute], "yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                        // A missing or malformed attribute makes ParseExact or bool.Parse throw.
                        // Nothing is caught here.
                        serializationData = new SerializationData
                        {
                            ModifiedDate = modified,
                            LicenseKey = reader[TokenAttribute],
                            UatMode = bool.Parse(reader[UatAttribute]),
                        };
                    }

                    reader.Close();
                }
            }

            return serializationData;
        }

        /// <summary>
        /// Writes the information to xml.
        /// </summary>
        /// <param name="path">The path to write the xml to.</param>
        /// <param name="data">The <see cref="ISerializationData" /> data object.</param>
        public void WriteXml(string path, ISerializationData data)
        {
            // The existing file is deleted so XmlWriter.Create starts a fresh file.
            if (File.Exists(path))
            {
                File.Delete(path.Normalize());
            }

            using (var writer = XmlWriter.Create(path))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(TenantElementName);
                writer.WriteAttributeString(TokenAttribute, data.LicenseKey);

                // UAT writer
                writer.WriteAttributeString(UatAttribute, data.UatMode.ToString());

                // The date format is RFC3339 (derived from ISO 8601).
                // The date is arranged so that it may be treated as a simple string. The seven fraction digits keep the full tick precision.
                writer.WriteAttributeString(ModifiedDateAttribute, data.ModifiedDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture));
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
        }
    }
}
