namespace Fenvato.Smartpoint.Enterprise.Utilities.Serialization
{
    using System;
    using System.IO;
    using System.Runtime.Serialization.Formatters;
    using Newtonsoft.Json;
    using Fenvato.Smartpoint.Enterprise.Utilities.Constants;

    /// <summary>
    /// A provider for the Newtonsoft Json serialization mechanism.
    /// </summary>
    /// <typeparam name="TObject">The type of the object we are going to serialize.</typeparam>
    public sealed class NewtonsoftJsonSerializationProvider<TObject> : SerializationProvider<TObject>
        where TObject : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewtonsoftJsonSerializationProvider{TObject}"/> class.
        /// </summary>
        /// <param name="tenantToken">The token of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <param name="modifiedDate"> The modified date.</param>
        public NewtonsoftJsonSerializationProvider(string tenantToken, bool uatMode, DateTime modifiedDate)
        {
            // The tenant, mode and date are fixed for this instance and captured by the serialize
            // delegate.
            Serialize = this.GetSerializeFunc(tenantToken, uatMode, modifiedDate);
            Deserialize = this.GetDeserializeFunc();
        }

        /// <summary>
        /// Newton Soft Json's serializer settings.
        /// </summary>
        private JsonSerializerSettings SerializerSettings => new JsonSerializerSettings()
        {
            TypeNameHandling = TypeNameHandling.Objects,
            TypeNameAssemblyFormat = FormatterAssemblyStyle.Simple,
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            CheckAdditionalContent = true,

            /* FormatterAssemblyStyle.Simple mode removes the version and culture information. */
        };

        /// <summary>
        /// Gets the file full location.
        /// </summary>
        /// <param name="tenantToken">The token of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <returns> The folder path of the cached object. </returns>
        public override string GetCacheFullLocation(string tenantToken, bool uatMode)
        {
            return CachedContextConstants.JsonFileFullLocation(tenantToken, uatMode);
        }

        /// <summary>
        /// Gets the local file full location.
        /// </summary>
        /// <param name="tenantToken">The token of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <returns> The folder path of the cached object. </returns>
        public override string GetLocalCacheFullLocation(string tenantToken, bool uatMode)
        {
            return CachedContextConstants.JsonLocalFullLocation(tenantToken, uatMode);
        }

        /// <summary>
        /// Gets the serialize function.
        /// </summary>
        /// <param name="tenantToken">The token of the caller.</param>
        /// <param name="uatMode">The <see cref="bool"/> value indicating the current mode.</param>
        /// <param name="modifiedDate"> The modified date.</param>
        /// <returns> The serialize function. </returns>
        protected override Func<TObject, object> GetSerializeFunc(string tenantToken, bool uatMode, DateTime modifiedDate)
        {
            return context =>
            {
                // The path is normalized once here and again at creation. File.Exists and
                // File.Delete use this normalized form.
                string serializationLocation = this.GetCacheFullLocation(tenantToken, uatMode).Normalize();
                try
                {
                    // Make sure we can overwrite if the file already exists.
                    if (File.Exists(serializationLocation))
                    {
                        // The file is deleted before it is recreated. If serialization fails, no
                        // cache file is left.
                        File.Delete(serializationLocation);
                    }

                    if (!Directory.Exists(CachedContextConstants.CacheDirectory))
                    {
                        Directory.CreateDirectory(CachedContextConstants.CacheDirectory.Normalize());
                    }

                    using (FileStream serializedFile = File.Create(serializationLocation.Normalize()))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(serializedFile))
                        {
                            // The whole JSON string is built in memory before anything is written
                            // to the file.
                            var serializedJson = JsonConvert.SerializeObject(context, this.SerializerSettings);
                            streamWriter.Write(serializedJson);
                            streamWriter.Flush();
                            // Close also disposes the underlying FileStream, so the outer using
                            // has nothing left to release.
                            streamWriter.Close();
                        }
                    }

                    // The XML record is updated only after the JSON has been written.
                    this.UpdateSerializationXml(tenantToken, uatMode, modifiedDate);

                    return true;
                }
                catch (IOException)
                {
                    // Only IOException becomes false. Errors thrown by Json.NET propagate to the
                    // caller.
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
                // The parameter must implement ISerializationData. Only LicenseKey and UatMode are
                // used.
                ISerializationData parameterAsObject = (ISerializationData)parameter;
                string serializationLocation = this.GetCacheFullLocation(parameterAsObject.LicenseKey, parameterAsObject.UatMode);

                TObject deserializedObject = default(TObject);

                if (File.Exists(serializationLocation))
                {
                    using (StreamReader serializedFile = new StreamReader(serializationLocation))
                    {
                        using (var jsonReader = new JsonTextReader(serializedFile))
                        {
                            var json = JsonSerializer.Create(this.SerializerSettings);
                            // TypeNameHandling.Objects reads the "$type" names in the file, and
                            // the binder rejects any type outside its allowed set.
                            json.Binder = CustomSerializationBinder.Instance;

                            // A missing file returns null. Content after the root object makes the
                            // read fail because CheckAdditionalContent is on.
                            deserializedObject = json.Deserialize<TObject>(jsonReader);
                        }
                    }
                }

                return deserializedObject;
            };
        }
    }
}
