/*
 * Holds a license's fixed fields plus a name-to-string map of additional values, and moves them
 * between three forms: an XML document (ToXml and FromXml), lookups by key name (GetValueByKey,
 * SetValueByKey, RegistryKeys), and one underscore-joined canonical string. FromXml routes every
 * additional value back through SetValueByKey, so that setter is the path that turns stored text
 * into typed fields. IsLicensed combines Status, the trial flag kept in the additional map, Mode
 * and ExpirationDate. HasValidSignature hands the license and its Signature to
 * DigitalSignatureChecker.
 */
using System.Linq;
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using Fenvato.Marketplace.Common.Cryptography;
using Fenvato.Marketplace.Services.Interface;
using System.Globalization;

namespace Fenvato.Marketplace.Common
{
    public class License
    {
        public const string RegKeyMetadata = "metadata";
        public const string RegKeyMode = "mode";
        public const string RegKeyExpirationDate = "expiration";
        public const string RegKeyVersion = "version";
        public const string RegKeyGuid = "guid";
        public const string RegKeyStatus = "status";
        public const string RegKeySignature = "signature";
        public const string RegKeyName = "name";
        public const string RegKeyPlatform = "platform";
        public const string RegKeyInternalId = "__id";

        /// <summary>
        /// Extra named values beyond the fixed fields; created in the constructor and read directly
        /// by ToXml, GetCanonicalString, IsTrial and the key-based accessors.
        /// </summary>
        private Dictionary<string, string> additionalValues;
        public string Metadata { get; set; }
        public LicenseMode Mode { get; set; }
        public DateTime ExpirationDate { get; set; }
        public Version Version { get; set; }
        public Guid Guid { get; set; }
        public string Signature { get; set; }
        public LicenseStatus Status { get; set; }
        public string Name { get; set; }
        public string Platform { get; set; }
        public int InternalId { get; set; }

        public int DaysLeft
        {
            get
            {
                // TimeSpan.Days truncates toward zero, so 1.9 days remaining gives 1, and a
                // license expired half a day ago still gives 0; only a full day past expiration
                // goes negative.
                TimeSpan difference = this.ExpirationDate - System.DateTime.UtcNow;
                return difference.Days;
            }
        }

        public License()
        {
            this.additionalValues = new Dictionary<string, string>();
            this.Version = new Version("0.0.0.0");
            this.Status = LicenseStatus.Activated;
            this.InternalId = 0;
        }

        /// <summary>
        /// Serializes the license to a string containing an XML document.
        /// </summary>
        public string ToXml()
        {
            var guidValue = this.Guid.ToString("D");
            // Each additional entry becomes an additional.value element carrying its key and value
            // as name and value attributes, which FromXml reads back.
            var addIns = this.additionalValues != null ?
                this.additionalValues.Select(kvp => new XElement("additional.value",
                    new XAttribute(License.RegKeyName, kvp.Key),
                    new XAttribute("value", kvp.Value)))
                : null;
            // Fixed fields become child elements named by the RegKey constants; null strings are
            // written as empty text, and the date uses the invariant culture so FromXml parses it
            // with the same culture.
            var doc = new XDocument(
                new XElement("license",
                    new XElement(License.RegKeyGuid, guidValue),
                    new XElement(License.RegKeyMetadata, this.Metadata ?? string.Empty),
                    new XElement(License.RegKeyMode, this.Mode.ToString()),
                    new XElement(License.RegKeyExpirationDate, this.ExpirationDate.ToString(CultureInfo.InvariantCulture)),
                    new XElement(License.RegKeyVersion, this.Version != null ? this.Version.ToString() : ""),
                    new XElement(License.RegKeySignature, this.Signature ?? string.Empty),
                    new XElement(License.RegKeyStatus, this.Status.ToString()),
                    new XElement(License.RegKeyName, this.Name ?? string.Empty),
                    new XElement(License.RegKeyPlatform, this.Platform ?? string.Empty),
                    new XElement(License.RegKeyInternalId, this.InternalId.ToString(CultureInfo.InvariantCulture)),
                    new XElement("additional.values", addIns)
                    ));
            return doc != null ? doc.ToString(SaveOptions.None) : null;
        }


        /// <summary>
        /// Creates a License object from the specified xml string
        /// </summary>
        public static License FromXml(string xml)
        {
            var doc = XDocument.Parse(xml);
            var l = new License();
            // Each fixed element must occur exactly once anywhere in the document, since Single
            // throws when it is missing or repeated; bad Guid, enum, date, version or integer text
            // also throws instead of falling back to a default.
            l.Guid = Guid.Parse(doc.Descendants(License.RegKeyGuid).Single().Value);
            l.Metadata = doc.Descendants(License.RegKeyMetadata).Single().Value;
            l.Mode = (LicenseMode)Enum.Parse(typeof(LicenseMode), doc.Descendants(License.RegKeyMode).Single().Value);
            l.ExpirationDate = DateTime.Parse(doc.Descendants(License.RegKeyExpirationDate).Single().Value, CultureInfo.InvariantCulture);
            l.Version = Version.Parse(doc.Descendants(License.RegKeyVersion).Single().Value);
            l.Signature = doc.Descendants(License.RegKeySignature).Single().Value;
            l.Status = (LicenseStatus)Enum.Parse(typeof(LicenseStatus), doc.Descendants(License.RegKeyStatus).Single().Value);
            l.Name = doc.Descendants(License.RegKeyName).Single().Value;
            l.Platform = doc.Descendants(License.RegKeyPlatform).Single().Value;
            l.InternalId = int.Parse(doc.Descendants(License.RegKeyInternalId).Single().Value, CultureInfo.InvariantCulture);
            // Every element under additional.values is treated as an entry and needs both name and
            // value attributes; because entries go through SetValueByKey, one named like a fixed
            // key such as mode overwrites that property instead of landing in the additional map.
            var additionalValues = doc.Descendants("additional.values").Descendants();
            foreach (var av in additionalValues)
            {
                l.SetValueByKey(av.Attribute(License.RegKeyName).Value, av.Attribute("value").Value);
            }
            return l;
        }

        /// <summary>
        /// Joins eleven fields with underscores: lowercased Metadata, Mode as its integer,
        /// invariant date, version, hyphenated Guid, Name, Platform, Status name, InternalId, then
        /// all additional keys and all values, each group joined with a pipe. Keys and values come
        /// from the same dictionary, so positions line up: keys trial and seat with values 1 and 5
        /// end the string with trial|seat_1|5. Signature is not part of the string.
        /// </summary>
        public string GetCanonicalString()
        {
            return string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}_{8}_{9}_{10}",
                this.Metadata != null ? this.Metadata.ToLowerInvariant() : string.Empty,
                (int)this.Mode,
                this.ExpirationDate.ToString(CultureInfo.InvariantCulture),
                this.Version.ToString(),
                this.Guid.ToString("D"),
                this.Name ?? string.Empty,
                this.Platform ?? string.Empty,
                this.Status.ToString(),
                this.InternalId.ToString(CultureInfo.InvariantCulture),
                this.additionalValues.Keys.Any() ? string.Join("|", this.additionalValues.Keys) : string.Empty,
                this.additionalValues.Values.Any() ? string.Join("|", this.additionalValues.Values.Select(v => v ?? string.Empty)) : string.Empty);
        }

        /// <summary>
        /// Adds the entry or overwrites one with the same name; unlike SetValueByKey it never
        /// redirects fixed key names to the properties.
        /// </summary>
        public void SetAdditionalValue(string valueName, string value)
        {
            if (this.additionalValues.ContainsKey(valueName))
            {
                this.additionalValues[valueName] = value;
            }
            else
            {
                this.additionalValues.Add(valueName, value);
            }
        }

        public bool IsLicensed
        {
            get
            {
                // A status other than Activated fails first, and an activated trial then passes
                // regardless of mode or expiration.
                if (this.Status != LicenseStatus.Activated)
                {
                    return false;
                }

                if (this.IsTrial)
                {
                    return true;
                }

                // Enterprise, Site and Seat need the expiration strictly after the current UTC
                // time, compared by raw ticks whatever the date's Kind; Plicense and PushLicense
                // ignore the date, and any other mode is unlicensed.
                switch (this.Mode)
                {
                    case LicenseMode.Enterprise:
                        return this.ExpirationDate.CompareTo(DateTime.UtcNow) > 0;

                    case LicenseMode.Site:
                        return this.ExpirationDate.CompareTo(DateTime.UtcNow) > 0;

                    case LicenseMode.Seat:
                        return this.ExpirationDate.CompareTo(DateTime.UtcNow) > 0;

                    case LicenseMode.Plicense:
                        return true;

                    case LicenseMode.PushLicense:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsTrial
        {
            get
            {
                var result = false;
                // The flag is the trial value read as a 16-bit integer: 1 or 5 mean trial, 0 or -3
                // do not, a missing or empty entry means no trial, and non-numeric or out-of-range
                // text makes Convert.ToInt16 throw.
                if (this.additionalValues.ContainsKey("trial"))
                {
                    if (!string.IsNullOrEmpty(this.additionalValues["trial"]))
                    {
                        result = Convert.ToInt16(this.additionalValues["trial"]) > 0;
                    }
                }
                return result;
            }
            // Stores 1 or 0 as text so the flag travels with the additional values through XML and
            // the canonical string.
            set { this.SetAdditionalValue("trial", value ? "1" : "0"); }
        }

        public IEnumerable<string> RegistryKeys
        {
            // Signature is left out of the fixed names; Union drops duplicates, so an additional
            // key equal to a fixed name appears once.
            get { return new[] { RegKeyMetadata, RegKeyMode, RegKeyExpirationDate, RegKeyVersion, RegKeyGuid, RegKeyStatus, RegKeyName, RegKeyPlatform, RegKeyInternalId }.Union(this.additionalValues.Keys); }
        }

        public string GetValueByKey(string valueName)
        {
            // Names not matched below, signature included, are looked up in the additional map,
            // giving null when absent.
            switch (valueName)
            {
                case RegKeyMetadata:
                    return this.Metadata;

                case RegKeyMode:
                    return this.Mode.ToString();

                case RegKeyExpirationDate:
                    return this.ExpirationDate.ToString(CultureInfo.InvariantCulture);

                case RegKeyVersion:
                    return this.Version.ToString();

                case RegKeyStatus:
                    return this.Status.ToString();

                case RegKeyGuid:
                    return this.Guid.ToString("D");

                case RegKeyName:
                    return this.Name;

                case RegKeyInternalId:
                    return this.InternalId.ToString(CultureInfo.InvariantCulture);

                case RegKeyPlatform:
                    return this.Platform;

                default:
                    return this.additionalValues.ContainsKey(valueName) ? this.additionalValues[valueName] : null;
            }
        }

        public void SetValueByKey(string valueName, string value)
        {
            switch (valueName)
            {
                case RegKeyMetadata:
                    this.Metadata = value;
                    break;

                case RegKeyMode:
                    this.Mode = string.IsNullOrEmpty(value) ? LicenseMode.NotApplicable : (LicenseMode)Enum.Parse(typeof(LicenseMode), value);
                    break;

                case RegKeyExpirationDate:
                    this.ExpirationDate = string.IsNullOrEmpty(value) ? new DateTime(3000, 1, 1) : DateTime.Parse(value, CultureInfo.InvariantCulture);
                    break;

                case RegKeyVersion:
                    this.Version = string.IsNullOrEmpty(value) ? new Version("0.0.0.0") : Version.Parse(value);
                    break;

                case RegKeyStatus:
                    this.Status = (LicenseStatus)Enum.Parse(typeof(LicenseStatus), value);
                    break;

                case RegKeyGuid:
                    this.Guid = Guid.Parse(value);
                    break;

                case RegKeyName:
                    this.Name = value;
                    break;

                case RegKeyPlatform:
                    this.Platform = value;
                    break;

                case RegKeyInternalId:
                    int id;
                    this.InternalId = int.TryParse(value, out id) ? id : 0;
                    break;

                default:
                    {
                        this.SetAdditionalValue(valueName, value);

                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the dictionary's live key collection, so later additions show up in a sequence
        /// already handed out.
        /// </summary>
        public IEnumerable<string> AdditionalValueNames
        {
            get
            {
                return this.additionalValues.Keys;
            }
        }

        public bool HasValidSignature
        {
            // A null or empty Signature fails without calling the checker; otherwise the license
            // and its stored signature go to DigitalSignatureChecker.CompareSignatures.
            get { return !string.IsNullOrEmpty(this.Signature) && DigitalSignatureChecker.CompareSignatures(this, this.Signature); }
        }
    }
}
