/*
 * Extension helpers that copy same-named properties between objects by reflection and turn objects
 * into JSON strings and back. Serializing uses DataContractJsonSerializer while deserializing uses
 * Newtonsoft's JsonSerializer, so a round trip goes through two serializers with different
 * attribute rules.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using System.Text;

namespace Fenvato.PolicyProvider.PNRAssist.Helpers
{
    /// <summary>        
    /// <Description>Class is defined to cotain the common methods.</Description>       
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>        
        /// <Description>Method to populate the properites from sourceObject to TargetObject</Description>       
        /// </summary>
        public static T ConvertToBusinessObject<T>(this T targetObject, object sourceObject)
        {
            // A null source leaves the target untouched and returns it as is.
            if (sourceObject != null)
            {
                var sourceProperites = sourceObject.GetType().GetProperties();
                // Properties come from the runtime type of the target, not from T, so members of a
                // derived type are also filled.
                var targetProperites = targetObject.GetType().GetProperties();
                if (sourceProperites != null && targetProperites != null)
                {
                    foreach (var sourceProperty in sourceProperites)
                    {
                        // Names match ignoring case, so "FareCode" fills "farecode";
                        // SingleOrDefault throws if two target properties differ only in case.
                        PropertyInfo targetProperty = targetProperites.SingleOrDefault(tp => tp.Name.Equals(sourceProperty.Name, StringComparison.InvariantCultureIgnoreCase));
                        if (targetProperty != null)
                        {
                            var value = sourceProperty.GetValue(sourceObject, null);
                            // SetValue throws when the value's type cannot be assigned to the
                            // target property or the property has no setter.
                            targetProperty.SetValue(targetObject, value, null);
                        }
                    }
                }
            }
            // The same target instance is returned, so the call can be chained after construction.
            return targetObject;
        }
        /// <summary>        
        /// <param name = "t">The t.</param>        
        /// <Description>Json Serializer Method</Description>       
        /// </summary>  
        public static string JsonSerializer<T>(this T t)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            MemoryStream memoryStream = new MemoryStream();
            serializer.WriteObject(memoryStream, t);
            // The serializer writes UTF-8, so the bytes are decoded with the same encoding.
            string jsonString = Encoding.UTF8.GetString(memoryStream.ToArray());
            memoryStream.Close();
            return jsonString;
        }

        /// <summary>        
        /// <param name="jsonString">The json string.</param>        
        /// <Description>Json Deserialize Method</Description>       
        /// </summary>      
        public static T JsonDeserialize<T>(this string jsonString)
        {
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
            {
                using (StreamReader streamReader = new StreamReader(memoryStream))
                {
                    using (JsonTextReader jsonTextReader = new JsonTextReader(streamReader))
                    {
                        // JSON fields with no matching member are skipped, and explicit nulls are
                        // assigned to their members.
                        return new JsonSerializer
                        {
                            MissingMemberHandling = MissingMemberHandling.Ignore,
                            NullValueHandling = NullValueHandling.Include
                        }.Deserialize<T>(jsonTextReader);
                    }
                }
            }
        }
    }
}
