using System;
using Fenvato.Smartpoint.Enterprise.Utilities.Constants;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Serialization
{
    /// <summary>
    /// The Serialization mechanism for the application. It serializes and deserializes objects.
    /// </summary>
    /// <typeparam name="TObject">The type of the object we are going to serialize.</typeparam>
    public abstract class SerializationProvider<TObject> : ISerializationProvider<TObject>
    {
        /// <summary>
        /// Data container class to handle serialization actions.
        /// </summary>
        private readonly SerializationXmlConfiguration xmlConfiguration = new SerializationXmlConfiguration();

        /// <summary>
        /// Both delegates are set once by the derived constructors. The setters reject null.
        /// </summary>
        private Func<TObject, object> serializer;
        private Func<object, TObject> deserializer;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializationProvider{TObject}"/> class.
        /// </summary>
        protected SerializationProvider()
        {
        }

        /// <summary>
        /// The derived class decides the file name, binary or JSON, for a given key and mode.
        /// </summary>
        public abstract string GetCacheFullLocation(string licenseKey, bool uatMode);

        public abstract string GetLocalCacheFullLocation(string licenseKey, bool uatMode);

        /// <summary>
        /// Public access to the Serialize function.
        /// </summary>
        public Func<TObject, object> Serialize
        {
            get
            {
                return this.serializer;
            }

            protected set
            {
                if (value == null)
                {
                    // The setter rejects null, so a derived class cannot leave either delegate
                    // unset by passing null.
                    throw new ArgumentNullException();
                }

                this.serializer = value;
            }
        }

        /// <summary>
        /// Public access to the Deserialize function.
        /// </summary>
        public Func<object, TObject> Deserialize
        {
            get
            {
                return this.deserializer;
            }

            protected set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                this.deserializer = value;
            }
        }

        /// <summary>
        /// Gets the xml file location.
        /// </summary>
        /// <param name="licenseKey">The token of the caller.</param>
        /// <param name="uatMode">The UAT setting for the caller.</param>
        /// <returns> The folder path of the xml for the cached object. </returns>
        public string GetXmlLocation(string licenseKey, bool uatMode)
        {
            // The XML record sits at a path derived from the same key and mode as the cache file.
            return CachedContextConstants.XmlFileFullLocation(licenseKey, uatMode);
        }

        /// <summary>
        /// Gets the local xml file location.
        /// </summary>
        /// <param name="licenseKey">The token of the caller.</param>
        /// <param name="uatMode">The UAT setting for the caller.</param>
        /// <returns> The folder path of the xml for the cached object. </returns>
        public string GetLocalXmlLocation(string licenseKey, bool uatMode)
        {
            return CachedContextConstants.XmlLocalFullLocation(licenseKey, uatMode);
        }

        /// <summary>
        /// Updates the serialization xml file.
        /// </summary>
        /// <param name="licenseKey">The token of the caller.</param>
        /// <param name="uatMode">The uat mode.</param>
        /// <param name="modifiedDateTime"> The modified date. </param>
        public void UpdateSerializationXml(string licenseKey, bool uatMode, DateTime modifiedDateTime)
        {
            string serializationXmlLocation = this.GetXmlLocation(licenseKey, uatMode);

            // The date is non-nullable here, so WriteXml's .Value call always finds a value.
            ISerializationData serializationData = new SerializationData()
            {
                LicenseKey = licenseKey,
                UatMode = uatMode,
                ModifiedDate = modifiedDateTime,
            };

            // The XML file is replaced, not merged, on each update.
            this.xmlConfiguration.WriteXml(serializationXmlLocation, serializationData);
        }

        /// <summary>
        /// Updates the local serialization xml file.
        /// </summary>
        /// <param name="licenseKey">The token of the caller.</param>
        /// <param name="uatMode">The uat mode.</param>
        /// <param name="modifiedDateTime">The modified date.</param>
        public void UpdateLocalSerializationXml(string licenseKey, bool uatMode, DateTime modifiedDateTime)
        {
            // Same as UpdateSerializationXml, but for the local XML location.
            string serializationXmlLocation = this.GetLocalXmlLocation(licenseKey, uatMode);

            ISerializationData serializationData = new SerializationData()
            {
                LicenseKey = licenseKey,
                UatMode = uatMode,
                ModifiedDate = modifiedDateTime,
            };

            this.xmlConfiguration.WriteXml(serializationXmlLocation, serializationData);
        }

        /// <summary>
        /// Gets the serialize function.
        /// </summary>
        /// <param name="licenseKey">The token of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <param name="modifiedDate"> The last time it was modified.</param>
        /// <returns> The serialize function. </returns>
        protected abstract Func<TObject, object> GetSerializeFunc(string licenseKey, bool uatMode, DateTime modifiedDate);

        /// <summary>
        /// Gets the deserialize function.
        /// </summary>
        /// <returns> The deserialize function. </returns>
        protected abstract Func<object, TObject> GetDeserializeFunc();
    }
}
