/*
 * Deserializes JSON into T with JavaScriptSerializer, then rejects the JSON unless each of its
 * top-level keys matches a public instance property of T, compared without case. A deserialization
 * failure is logged, and default(T) is returned without the key check; an unmatched key throws.
 */
using System;
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Properties;
using System.Reflection;
using System.Web.Script.Serialization;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization
{
    public class JsonValidatorService
    {
        public T GetValidatedObjectByJson<T>(string jsonObject)
        {
            T validatedObject = default(T);

            //Obtiene el Objeto del Json
            try
            {
                validatedObject = new JavaScriptSerializer().Deserialize<T>(jsonObject);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, string.Format(NonLocalizableResources.ERROR_JSON_DESERIALIZATION_MESSAGE,
                                                                typeof(T).Name, jsonObject));
            }

            // A result equal to default(T) skips the check, so for a value type such as int, a
            // JSON 0 is returned unchecked.
            if (validatedObject != null && !validatedObject.Equals(default(T)))
            {
                // Obtiene los propiedades del Objeto
                PropertyInfo[] resultProperties = validatedObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

                // Obtiene los propiedades del Json
                var genericJSONObjectProperties = new JavaScriptSerializer().DeserializeObject(jsonObject) as Dictionary<string, object>;

                // Si existen propiedades Json en el Objeto
                if (genericJSONObjectProperties?.Keys != null)
                {
                    // Por cada Propiedad Json
                    foreach (string propKey in genericJSONObjectProperties.Keys)
                    {
                        // Si no existe una propiedad del objeto con el mismo nombre informa el error. 
                        if (!Array.Exists(resultProperties, resultProp => resultProp.Name
                                                                                    .Equals(propKey, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            // For example, JSON with an extra key Foo throws an exception naming
                            // Foo.
                            throw new Exception(string.Format("Property not found : Type {0} - Property {1})", typeof(T).Name, propKey));
                        }
                    }
                }
            }
            return validatedObject;
        }
    }
}
