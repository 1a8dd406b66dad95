/*
 * Builds a fare info from its key, passenger type and endpoints, choosing between two
 * constructors. When a fare basis code is present, that code and an effective date are also
 * passed. The serializer then fills the remaining members.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.ContentBroker;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization.Converters
{
    /// <summary>
    /// A custom converter to deserialize a Fenvato.TravelData.Domain.Air.FareInfo object.
    /// </summary>
    public class FareInfoConverter : JsonConverter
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
        /// Deserializes a Json string in a Fenvato.TravelData.Domain.Air.FareInfo object.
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

            string key = item.GetValue("Key").ToString();
            // FareBasisCode is the only optional property here: if it is absent, the
            // null-conditional yields null, while the other properties throw
            // NullReferenceException when missing.
            string fareBasisCode = item.GetValue("FareBasisCode")?.ToString();
            // ToObject<T> without arguments uses a default serializer, not the one passed into
            // ReadJson, so the caller's settings, such as type-name handling, do not apply to
            // these values.
            PassengerType passengerType = item.GetValue("PassengerType").ToObject<PassengerType>();
            IataLocation origin = item.GetValue("Origin").ToObject<IataLocation>();
            IataLocation destination = item.GetValue("Destination").ToObject<IataLocation>();
            // EffectiveDate is read and must convert even when the shorter constructor ends up
            // being used.
            DateTime effectiveDate = item.GetValue("EffectiveDate").ToObject<DateTime>();

            // Default value for the FareInfo
            // A fare info without a fare basis code is built as the lighter constructor builds it.
            var val = string.IsNullOrEmpty(fareBasisCode)
                ? Activator.CreateInstance(objectType, key, passengerType, origin, destination)
                : Activator.CreateInstance(objectType, key, fareBasisCode, passengerType, origin, destination, effectiveDate);

            // Populate all the other properties
            serializer.Populate(item.CreateReader(), val);
            // A non-empty code selects the six-argument constructor with the effective date.
            // objectType needs public constructors for both argument lists, and Populate fills the
            // rest.
            return val;
        }
    }
}
