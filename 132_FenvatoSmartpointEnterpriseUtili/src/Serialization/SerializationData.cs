using System;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Serialization
{
    /// <summary>
    /// A structure to store serialization information.
    /// </summary>
    public class SerializationData : ISerializationData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerializationData"/> class.
        /// </summary>
        public SerializationData()
            : this(string.Empty, false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializationData"/> class.
        /// </summary>
        /// <param name="licenseKey"> The license key.</param>
        /// <param name="uatMode"> The uat mode.</param>
        /// <param name="modifiedDate"> The modified date.</param>
        public SerializationData(string licenseKey, bool uatMode, DateTime? modifiedDate)
        {
            // The parameterless constructor gives an empty key, false and a null date. WriteXml
            // reads ModifiedDate.Value, so it throws on a null date.
            this.LicenseKey = licenseKey;
            this.UatMode = uatMode;
            this.ModifiedDate = modifiedDate;
        }

        /// <summary>
        /// Used as the cache path key, and written to the XML as the "token" attribute.
        /// </summary>
        public string LicenseKey { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public bool UatMode { get; set; }
    }
}
