/*
 * Turns objects into JSON and back through one shared instance that holds two Json.NET
 * serializers, one per direction, each built with its own contract resolver but otherwise
 * identical settings. Text, byte and stream input all funnel into the stream overload of
 * DeserializeToType. SerializeToStream writes into a caller-owned MemoryStream and rewinds it.
 * Type names embedded in the JSON are honoured, but a nested binder rejects any type whose
 * assembly lacks a fixed name prefix. DeserializeRailFareResponse adds a second pass that recovers
 * response messages the typed read left empty.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization
{
    /// <summary>
    /// Provide helper methods for Json serialization/deserialization operations.
    /// </summary>
    public class SerializerHelper
    {
        /// <summary>
        /// Both serializers are built once per instance and reused by every call, so settings
        /// cannot vary per call.
        /// </summary>
        protected SerializerHelper()
        {
            JsonSerializerSettings serializersettings = CreateJsonSerializerSettings(SerializerContractResolver.Instance);
            serializer = JsonSerializer.Create(serializersettings);

            JsonSerializerSettings deserializersettings = CreateJsonSerializerSettings(DeserializerContractResolver.Instance);
            deserializer = JsonSerializer.Create(deserializersettings);

        }

        static SerializerHelper instance;

        /// <summary>
        /// Guards only the creation of instance; reads after creation never take the lock.
        /// </summary>
        private static object padlock = new object();
        /// <summary>
        /// Gets the serializer helper instance.
        /// </summary>
        public static SerializerHelper Instance
        {
            get
            {
                // The first null test skips the lock once the instance exists; the second, inside
                // the lock, stops two threads that both saw null from each building one.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new SerializerHelper();
                        }
                    }
                }
                return instance;
            }
        }

        JsonSerializer serializer;

        JsonSerializer deserializer;

        public T DeserializeToType<T>(string json)
        {
            // Encodes as UTF-8 because the stream overload reads through a StreamReader, which
            // decodes the bytes back the same way.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);
            return DeserializeToType<T>(bytes);
        }

        /// <summary>
        /// Deserialize a object from a Json string.
        /// </summary>
        /// <typeparam name="T"> Type of the target object.</typeparam>
        /// <param name="byteArray">A byte array representation of the serialized object in Json format.</param>
        /// <returns></returns>
        public T DeserializeToType<T>(byte[] byteArray)
        {
            return DeserializeToType<T>(new MemoryStream(byteArray));
        }

        /// <summary>
        /// Deserialize a object from a Json string.
        /// </summary>
        /// <typeparam name="T"> Type of the target object.</typeparam>
        /// <param name="stream">A memory stream ontaining the serialized object in Json format.</param>
        /// <returns></returns>
        public T DeserializeToType<T>(MemoryStream stream)
        {
            T deserializedResult;
            // Disposing the StreamReader also disposes the stream passed in, so a caller cannot
            // reuse that stream afterwards.
            using (var streamReader = new StreamReader(stream))
            {
                using (JsonReader jsonReader = new JsonTextReader(streamReader))
                {
                    deserializedResult = deserializer.Deserialize<T>(jsonReader);
                }
            }
            return deserializedResult;
        }

        /// <summary>
        /// Serializes a object into a given Stream
        /// </summary>
        /// <param name="memoryStream">The stream in which to serialize the object.</param>
        /// <param name="value">The object to serialize.</param>
        /// <returns></returns>
        public void SerializeToStream(MemoryStream memoryStream, object value)
        {
            // UTF-8 without a byte order mark, a 1024-character buffer, and leaveOpen true so
            // disposing the writer keeps memoryStream usable for the caller.
            using (var streamWriter = new StreamWriter(memoryStream, new System.Text.UTF8Encoding(false), 1024, true))
            {
                using (var jsonWriter = new JsonTextWriter(streamWriter))
                {
                    serializer.Serialize(jsonWriter, value);
                    // Flush pushes buffered text into memoryStream before the rewind; output
                    // begins at the stream's position on entry, but Position is set to 0
                    // regardless, so reading starts at the stream's beginning.
                    streamWriter.Flush();
                    memoryStream.Position = 0;
                }
            }
        }

        /// <summary>
        /// TypeNameHandling.Auto writes a type name only where the runtime type differs from the
        /// declared one, and any name read back goes through ProductTypesBinder. Reference loops
        /// are dropped instead of throwing, and no $id/$ref markers are written.
        /// </summary>
        private JsonSerializerSettings CreateJsonSerializerSettings(IContractResolver contractResolver)
        {
            return new JsonSerializerSettings
            {
                ContractResolver = contractResolver,
                TypeNameHandling = TypeNameHandling.Auto,
                SerializationBinder = new ProductTypesBinder(),
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                PreserveReferencesHandling = PreserveReferencesHandling.None,
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
            };
        }

        /// <summary>
        /// Binds a type name of the JSON only to a type of the product's own assemblies, so that
        /// the data cannot choose any other type to create.
        /// </summary>
        private class ProductTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The base binder resolves the name first, so the check runs on the resolved type,
                // not on the raw string.
                Type type = base.BindToType(assemblyName, typeName);
                if (!IsProductType(type))
                {
                    throw new JsonSerializationException("The JSON names a type outside the product: " + type.FullName);
                }
                return type;
            }

            private static bool IsProductType(Type type)
            {
                // An array is judged by its element type; other types need an assembly name with
                // the fixed prefix, and a generic type also needs every type argument to pass, so
                // Foo[] checks Foo and Wrapper<Bar> checks both Wrapper and Bar.
                return type.HasElementType
                    ? IsProductType(type.GetElementType())
                    : type.Assembly.GetName().Name.StartsWith("Fenvato.") && type.GetGenericArguments().All(IsProductType);
            }
        }

        public LowCostFareResponse DeserializeRailFareResponse(string json)
        {
            LowCostFareResponse retValue = DeserializeToType<LowCostFareResponse>(json);
            #region Parse The Response Messages Object Model
            // The second pass runs only when the typed read produced no messages.
            if (!retValue.ResponseMessages.Any())
            {
                int iPosRespMsg = json.IndexOf("\"ResponseMessages\":");
                // -1 means the property is absent; 0 cannot occur in a JSON object, which starts
                // with a brace.
                if (iPosRespMsg > 0)
                {
                    string jsonRespMsg = json.Substring(iPosRespMsg);
                    // Spaces are stripped only for this test, so an explicit empty array followed
                    // by a comma skips the pass.
                    if (!jsonRespMsg.Replace(" ", "").StartsWith("\"ResponseMessages\":[],"))
                    {
                        // Prefixing a brace turns the tail into an object whose first member is
                        // ResponseMessages; the original closing brace ends it and later members
                        // are ignored. For {"Id":1,"ResponseMessages":[{"Code":7}]} the text
                        // parsed is { "ResponseMessages":[{"Code":7}]}.
                        jsonRespMsg = "{ \r\n" + jsonRespMsg;
                        // Plain JsonConvert is used here, not the configured deserializer, so
                        // neither the binder nor the contract resolvers apply to this read.
                        ResponseMessageDtoList resultMessageResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseMessageDtoList>(jsonRespMsg);
                        if (resultMessageResponse != null &&
                            resultMessageResponse.ResponseMessages != null &&
                            resultMessageResponse.ResponseMessages.Any())
                        {
                            foreach (ResponseMessageDto resMsg in resultMessageResponse.ResponseMessages)
                            {
                                // Type carries the enum's numeric value and is cast directly to
                                // MessageType.
                                Domain.Common.ResultMessage resultMsg = new Domain.Common.ResultMessage(resMsg.Code, ((Domain.Enumerations.MessageType)resMsg.Type), resMsg.Value);
                                resultMsg.ProviderCode = resMsg.ProviderCode;
                                resultMsg.SupplierCode = resMsg.SupplierCode;
                                retValue.AddResponseMessage(resultMsg);
                            }
                        }
                    }
                }
            }
            #endregion
            return retValue;
        }

        /// <summary>
        /// Fields are matched to JSON members by name; members without a matching field are
        /// skipped.
        /// </summary>
        class ResponseMessageDtoList
        {
            public List<ResponseMessageDto> ResponseMessages;
        }

        class ResponseMessageDto
        {
            public int Code;
            public string ProviderCode;
            public string SupplierCode;
            public int Type;
            public string Value;
        }
    }
}
