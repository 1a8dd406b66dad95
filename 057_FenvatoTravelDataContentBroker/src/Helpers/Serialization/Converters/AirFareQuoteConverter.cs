/*
 * Builds a fare quote through its non-public parameterless constructor and populates it from the
 * JSON. For AirfareQuote instances, it seeds the fee list with a marker entry before populating
 * and removes marker entries afterwards.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.ContentBroker;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization.Converters
{
    /// <summary>
    /// A custom converter to deserialize a Fenvato.TravelData.Domain.Air.AirFareQuote object.
    /// </summary>
    public class AirFareQuoteConverter : JsonConverter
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
        /// Deserializes a Json string in a Fenvato.TravelData.Domain.Air.AirFareQuote object.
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
            // Passing true lets Activator use a non-public parameterless constructor.
            object val = Activator.CreateInstance(objectType, true);
            // For a type that is not an AirfareQuote, retVal is null and the object is only
            // populated.
            AirfareQuote retVal = val as AirfareQuote;
            if (retVal != null)
            {
                // FeeInfos is created here when the constructor leaves it null, so the marker has
                // a list to go into.
                if (retVal.FeeInfos == null)
                {
                    retVal.FeeInfos = new List<FeeInfo>();
                }
                // The marker fee has currency XXX and amount 0, so FeeInfos is a non-empty list
                // when Populate runs.
                retVal?.FeeInfos.Add(new FeeInfo(new Amount("XXX", 0f), "XX", string.Empty));
            }

            serializer.Populate(item.CreateReader(), val);
            // Every fee whose currency code is XXX is removed after populating, including any that
            // came from the JSON itself. For example, fees in EUR, XXX and USD leave only EUR and
            // USD.
            retVal?.FeeInfos?.RemoveAll(x => x.Amount.CurrencyCode == "XXX");
            return val;
        }
    }
}
