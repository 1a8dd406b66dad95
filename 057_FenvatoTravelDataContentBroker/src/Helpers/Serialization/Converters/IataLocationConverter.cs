/*
 * Builds a location from JSON, choosing the concrete type from the $type text. A supplier-info
 * location is built and then filled field by field. A non-IATA location is returned as
 * constructed. Anything else is built as objectType and filled by the serializer.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization.Converters
{
    /// <summary>
    /// A custom converter to deserialize an IATA location object.
    /// </summary>
    public class IataLocationConverter : JsonConverter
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
        /// Deserializes a Json string in an IATA location object.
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

            object retLocation = null;
            // Values are gathered into locals first because the supplier-info branch copies them
            // by hand rather than through Populate.
            string itemType, supplierCode, hubCode, code, name, cityCode, cityName, metroCode, stateCode, stateName, countryCode, countryName;
            bool isRailStation, isAirport;
            double latitude, longitude;
            
            JToken jType = null;

            // When $type is present, SupplierCode, HubCode and IsRailStation must also be present;
            // without $type they default to empty strings and false.
            if (item.TryGetValue("$type", out jType))
            {
                // ToString on the $type value gives its full text, which is searched for type
                // names below.
                itemType = item.GetValue("$type").ToString();
                supplierCode = item.GetValue("SupplierCode").ToObject<string>();
                hubCode = item.GetValue("HubCode").ToObject<string>();
                isRailStation = item.GetValue("IsRailStation").ToObject<bool>();
            }
            else
            {
                itemType = string.Empty;
                supplierCode = string.Empty;
                hubCode = string.Empty;
                isRailStation = false;
            }

            // These twelve properties are required for every location: a missing one makes
            // GetValue return null and ToObject throw NullReferenceException. A JSON null for
            // IsAirport, Latitude or Longitude fails conversion.
            code = item.GetValue("Code").ToObject<string>();
            name = item.GetValue("Name").ToObject<string>();
            isAirport = item.GetValue("IsAirport").ToObject<bool>();
            cityCode = item.GetValue("CityCode").ToObject<string>();
            cityName = item.GetValue("CityName").ToObject<string>();
            metroCode = item.GetValue("MetroCode").ToObject<string>();
            stateCode = item.GetValue("StateCode").ToObject<string>();
            stateName = item.GetValue("StateName").ToObject<string>();
            countryCode = item.GetValue("CountryCode").ToObject<string>();
            countryName = item.GetValue("CountryName").ToObject<string>();
            latitude = item.GetValue("Latitude").ToObject<double>();
            longitude = item.GetValue("Longitude").ToObject<double>();
            // success marks the only branch that is handed to Populate.
            bool success = false;

            // The checks are substring searches, so any $type text containing a name matches, and
            // the supplier-info name is tried first. An empty itemType matches neither check and
            // falls to the last branch.
            if (itemType.IndexOf("IATALocationWithSupplierInfo") != -1)
            {
                // The location is built as IATALocationWithSupplierInfo whatever objectType is,
                // with the default LocationType value, and it is not populated by the serializer.
                retLocation = Activator.CreateInstance(typeof(IATALocationWithSupplierInfo), code, default(LocationType), supplierCode);
            }
            else if (itemType.IndexOf("NonIATALocation") != -1)
            {
                // A NonIATALocation receives the supplier code, city name and default
                // LocationType, and is returned without any further member being set, so the other
                // values read above go unused.
                retLocation = Activator.CreateInstance(typeof(NonIATALocation), supplierCode, cityName, default(LocationType));
            }
            else
            {
                // objectType needs a public constructor taking a string and a LocationType.
                retLocation = Activator.CreateInstance(objectType, code, default(LocationType));
                success = true;
            }

            if(success)
            {
                // Populate reads from a fresh reader over the same JObject, so the required
                // properties above are also applied to their members where writable.
                serializer.Populate(item.CreateReader(), retLocation);
            }
            else if(retLocation != null && retLocation is IATALocationWithSupplierInfo)
            {
                // Only a supplier-info location reaches this block. CityCode, CityName, Code and
                // SupplierCode are copied only when the constructor left them empty, while the
                // remaining values below are always assigned.
                if(string.IsNullOrEmpty((retLocation as IATALocationWithSupplierInfo).CityCode))
                {
                    (retLocation as IATALocationWithSupplierInfo).CityCode = cityCode;
                }

                if (string.IsNullOrEmpty((retLocation as IATALocationWithSupplierInfo).CityName))
                {
                    (retLocation as IATALocationWithSupplierInfo).CityName = cityName;
                }

                if (string.IsNullOrEmpty((retLocation as IATALocationWithSupplierInfo).Code))
                {
                    (retLocation as IATALocationWithSupplierInfo).Code = code;
                }

                if (string.IsNullOrEmpty((retLocation as IATALocationWithSupplierInfo).SupplierCode))
                {
                    (retLocation as IATALocationWithSupplierInfo).SupplierCode = supplierCode;
                }

                (retLocation as IATALocationWithSupplierInfo).CountryCode = countryCode;
                (retLocation as IATALocationWithSupplierInfo).CountryName = countryName;
                (retLocation as IATALocationWithSupplierInfo).HubCode = hubCode;
                (retLocation as IATALocationWithSupplierInfo).IsAirport = isAirport;
                (retLocation as IATALocationWithSupplierInfo).IsRailStation = isRailStation;
                (retLocation as IATALocationWithSupplierInfo).Latitude = latitude;
                (retLocation as IATALocationWithSupplierInfo).Longitude = longitude;
                (retLocation as IATALocationWithSupplierInfo).MetroCode = metroCode;
                (retLocation as IATALocationWithSupplierInfo).Name = name;
                (retLocation as IATALocationWithSupplierInfo).StateCode = stateCode;
                (retLocation as IATALocationWithSupplierInfo).StateName = stateName;
            }
            // Members not copied above keep their constructor values, as do all members of a
            // NonIATALocation other than its constructor arguments.
            return retLocation;
        }
    }
}
