/*
 * Builds a car type from either four enum values or a pseudo type code, choosing the constructor
 * by what the JSON provides. It then lets the serializer fill the remaining members.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization.Converters
{
    /// <summary>
    /// A custom converter to deserialize a car type object.
    /// </summary>
    public class CarTypeConverter : JsonConverter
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
        /// Deserializes a Json string in a car type object.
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

            string pseudoTypeCode = string.Empty;
            JToken jTypeCode;
            // PseudoTypeCode is optional: when it is absent the code stays empty, and a JSON null
            // also reads as an empty string.
            if (item.TryGetValue("PseudoTypeCode", out jTypeCode))
            {
                pseudoTypeCode = item.GetValue("PseudoTypeCode").ToString();
            }
            bool carSizeParsed = false;
            CarSize carSize;
            // CarSize is required as a property even when a pseudo code is given. Enum.TryParse
            // accepts a member name or any integer text and matches names case-sensitively. It
            // reports false for anything else, including the empty string produced by a JSON null.
            carSizeParsed = Enum.TryParse(item.GetValue("CarSize").ToString(), out carSize);

            // The same rules hold for CarCategory, CarTransmissionAndDrive and
            // CarFuelAndAirConditioning; a missing property throws NullReferenceException before
            // any constructor runs.
            bool carCategoryParsed = false;
            CarCategory carCategory;
            carCategoryParsed = Enum.TryParse(item.GetValue("CarCategory").ToString(), out carCategory);

            bool carDriveTypeParsed = false;
            CarTransmissionAndDrive carDriveType;
            carDriveTypeParsed = Enum.TryParse(item.GetValue("CarTransmissionAndDrive").ToString(), out carDriveType);

            bool carFuelACParsed = false;
            CarFuelAndAirConditioning carFuelAC;
            carFuelACParsed = Enum.TryParse(item.GetValue("CarFuelAndAirConditioning").ToString(), out carFuelAC);

            object retCarType = null;

            // The four-enum constructor is used only when no pseudo code is present and all four
            // values parse. For example, an empty pseudo code with one unparsable category falls
            // through to the string constructor with an empty string.
            if (string.IsNullOrEmpty(pseudoTypeCode) && carSizeParsed && carCategoryParsed && carDriveTypeParsed && carFuelACParsed)
            {
                retCarType = Activator.CreateInstance(objectType, carSize, carCategory, carDriveType, carFuelAC);
            }
            else
            {
                retCarType = Activator.CreateInstance(objectType, pseudoTypeCode);
            }

            // Populate may then set the enum members or PseudoTypeCode again if they are writable
            // under the deserializer's contract.
            serializer.Populate(item.CreateReader(), retCarType);
            return retCarType;
        }
    }
}
