/*
 * Builds a discount card from its Code, Number, Description and Key values and lets the serializer
 * fill the remaining members. It returns null when no key is present.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Fenvato.TravelData.Domain.Air;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization.Converters
{
    /// <summary>
    /// A custom converter to deserialize a Fenvato.TravelData.Domain.Air.DiscountCard object.
    /// </summary>
    public class DiscountCardConverter : JsonConverter
    {
        /// <summary>
        /// Type checks are not supported by this converter.
        /// </summary>
        /// <param name="objectType">The object type.</param>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        public override bool CanConvert(Type objectType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Serialization is not handled by this converter; nothing is written.
        /// </summary>
        /// <param name="writer">The json writer</param>
        /// <param name="value">The value to serialize</param>
        /// <param name="serializer">The serializer</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        /// <summary>
        /// Deserializes a Json string in a Fenvato.TravelData.Domain.Air.DiscountCard object.
        /// </summary>
        /// <param name="reader">The Json reader.</param>
        /// <param name="objectType">The target object type.</param>
        /// <param name="existingValue">The exiting value.</param>
        /// <param name="serializer">The serializer.</param>
        /// <returns></returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            JObject item = JObject.Load(reader);

            // ToObject<string> keeps a JSON null as null, unlike ToString. Each of the four
            // properties must exist, since a missing one makes GetValue return null and the call
            // throw.
            string code = item.GetValue("Code").ToObject<string>();
            string description = item.GetValue("Description").ToObject<string>();
            string key = item.GetValue("Key").ToObject<string>();
            string number = item.GetValue("Number").ToObject<string>();

            // A null or empty key discards the card: the whole JSON object has already been
            // consumed, so the caller receives null in its place.
            if(!string.IsNullOrEmpty(key))
            {
                // The constructor arguments run code, number, description, key, which differs from
                // the reading order above; objectType needs a matching public constructor taking
                // four strings.
                var val = Activator.CreateInstance(objectType, code, number, description, key);
                
                // Populate all the other properties
                serializer.Populate(item.CreateReader(), val);
                // existingValue is ignored, so each accepted card is a new instance.
                return val;
            }

            return null;
        }
    }
}
