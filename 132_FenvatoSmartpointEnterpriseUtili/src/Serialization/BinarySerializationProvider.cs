using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Fenvato.Smartpoint.Enterprise.Utilities.Constants;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Serialization
{
    /// <summary>
    /// A provider for the BinaryFormatter serialization mechanism.
    /// </summary>
    /// <typeparam name="TObject">The type of the object we are going to serialize.</typeparam>
    public sealed class BinarySerializationProvider<TObject> : SerializationProvider<TObject>
        where TObject : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BinarySerializationProvider{TObject}"/> class.
        /// </summary>
        /// <param name="licenseKey">The license key of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <param name="modifiedDate"> The modified date.</param>
        public BinarySerializationProvider(string licenseKey, bool uatMode, DateTime modifiedDate)
        {
            // Both delegates are built once per instance. The serializer captures the key, mode
            // and date passed here, so a provider always writes for that one tenant and mode.
            Serialize = this.GetSerializeFunc(licenseKey, uatMode, modifiedDate);
            Deserialize = this.GetDeserializeFunc();
        }

        /// <summary>
        /// Gets the file full location.
        /// </summary>
        /// <param name="tenantToken">The token of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <returns> The folder path of the cached object. </returns>
        public override string GetCacheFullLocation(string tenantToken, bool uatMode)
        {
            return CachedContextConstants.BinaryFileFullLocation(tenantToken, uatMode);
        }

        /// <summary>
        /// Gets the local file full location.
        /// </summary>
        /// <param name="tenantToken">The token of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <returns> The folder path of the cached object. </returns>
        public override string GetLocalCacheFullLocation(string tenantToken, bool uatMode)
        {
            return CachedContextConstants.BinaryLocalFullLocation(tenantToken, uatMode);
        }

        /// <summary>
        /// Gets the serialize function.
        /// </summary>
        /// <param name="licenseKey">The token of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <param name="modifiedDate"> The modified date.</param>
        /// <returns> The serialize function. </returns>
        protected override Func<TObject, object> GetSerializeFunc(string licenseKey, bool uatMode, DateTime modifiedDate)
        {
            return (context) =>
            {
                // Construct whole serialization location path.
                string serializationLocation = this.GetCacheFullLocation(licenseKey, uatMode).Normalize();
                try
                {
                    // Make sure we can overwrite if the file already exists.
                    if (File.Exists(serializationLocation))
                    {
                        // The old file is removed first so File.Create starts from an empty file.
                        // If a later step fails, the cache file stays missing.
                        File.Delete(serializationLocation);
                    }

                    // The directory is created only after the delete, because the delete needs no
                    // directory to exist.
                    if (!Directory.Exists(CachedContextConstants.CacheDirectory))
                    {
                        Directory.CreateDirectory(CachedContextConstants.CacheDirectory.Normalize());
                    }

                    using (FileStream serializedFile = File.Create(serializationLocation.Normalize()))
                    {
                        BinaryFormatter serializer = new BinaryFormatter();
                        serializer.Serialize(serializedFile, context);
                    }

                    // The XML record is written only after the binary file is complete, so its
                    // date never describes an unwritten file.
                    this.UpdateSerializationXml(licenseKey, uatMode, modifiedDate);
                    return true;
                }
                catch (IOException)
                {
                    // Only IOException is mapped to false. Serialization and permission exceptions
                    // still propagate.
                    return false;
                }
            };
        }

        /// <summary>
        /// Gets the deserialize function.
        /// </summary>
        /// <returns> The deserialize function. </returns>
        protected override Func<object, TObject> GetDeserializeFunc()
        {
            return parameter =>
            {
                // The parameter must implement ISerializationData, or the cast throws
                // InvalidCastException.
                ISerializationData parameterAsObject = (ISerializationData)parameter;
                string serializationLocation = this.GetCacheFullLocation(parameterAsObject.LicenseKey, parameterAsObject.UatMode);
                TObject deserializedObject = default(TObject);
                // A missing cache file yields null rather than an exception.
                if (File.Exists(serializationLocation))
                {
                    using (StreamReader serializedFile = new StreamReader(serializationLocation))
                    {
                        BinaryFormatter deserializer = new BinaryFormatter();
                        // The binder restricts which types the stream may instantiate. It throws
                        // for any type that is not allowed.
                        deserializer.Binder = CustomSerializationBinder.Instance;
                        // A payload of a different type gives null through the "as" cast.
                        deserializedObject = deserializer.Deserialize(serializedFile.BaseStream) as TObject;
                    }
                }

                return deserializedObject;
            };
        }
    }
}
