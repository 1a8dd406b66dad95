/*
 * Newtonsoft.Json contract resolver for writing JSON, used through one shared instance, with the
 * same member rules as DeserializerContractResolver. Non-public instance properties are added,
 * every property is readable, and an internal setter makes a property writable. Connection-typed
 * properties and AirfareQuote's TotalPrice and TotalBasePrice are left out of the output. Unlike
 * that resolver, it assigns no converters, so every type is handled member by member.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;
using Fenvato.TravelData.Domain.Air;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization
{
    public class SerializerContractResolver : DefaultContractResolver
    {
        private static SerializerContractResolver instance;

        /// <summary>
        /// Protected so callers go through Instance; the static constructor creates the instance
        /// once.
        /// </summary>
        protected SerializerContractResolver()
        {
        }

        static SerializerContractResolver()
        {
            instance = new SerializerContractResolver();
        }

        public static SerializerContractResolver Instance
        {
            get { return instance; }
        }

        protected override IList<Newtonsoft.Json.Serialization.JsonProperty> CreateProperties(Type type, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            var result = base.CreateProperties(type, memberSerialization);

            foreach (var prop in result)
            {
                PropertyInfo pi = prop.DeclaringType.GetProperty(prop.PropertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                if (pi != null)
                {
                    MethodInfo setMethod = pi.GetSetMethod(true);
                    // Only an internal setter passes IsAssembly; private and protected setters are
                    // not made writable here.
                    if (setMethod != null && setMethod.IsAssembly)
                    {
                        prop.Writable = true;
                    }
                }

                prop.Readable = true;
            }

            return result;
        }

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> allMembers = base.GetSerializableMembers(objectType);

            // Non-public fields are not included; only properties are added to the base list.
            foreach (MemberInfo member in objectType.GetMembers(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (member.MemberType == MemberTypes.Property)
                {
                    allMembers.Add(member);
                }
            }
            return allMembers;
        }

        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            Newtonsoft.Json.Serialization.JsonProperty prop = base.CreateProperty(member, memberSerialization);
            // The ShouldSerialize predicate ignores the object it receives and always returns
            // false, so these members are skipped on every write.
            if (prop.PropertyType == typeof(Connection) ||
                (
                    (prop.DeclaringType == typeof(AirfareQuote) && prop.PropertyName == "TotalPrice") ||
                    (prop.DeclaringType == typeof(AirfareQuote) && prop.PropertyName == "TotalBasePrice")
              ))
            {
                prop.ShouldSerialize = instance =>
                {
                    return false;
                };
            }
            return prop;
        }
    }
}
