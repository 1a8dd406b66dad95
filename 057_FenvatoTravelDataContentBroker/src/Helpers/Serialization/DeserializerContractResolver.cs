/*
 * Newtonsoft.Json contract resolver, used through one shared instance, that widens which
 * properties take part in JSON. Non-public instance properties are added as members, every
 * property is marked readable, and properties with an internal setter become writable. Properties
 * of type Connection, and the TotalPrice and TotalBasePrice properties of AirfareQuote, are never
 * written out. For a fixed list of domain types, the contract is given a dedicated converter,
 * which then reads and writes that type in place of the default member-by-member handling.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;
using Fenvato.TravelData.ContentBroker.Helpers.Serialization.Converters;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization
{
    public class DeserializerContractResolver : DefaultContractResolver
    {
        private static DeserializerContractResolver instance;

        /// <summary>
        /// The protected constructor keeps callers on Instance while still allowing subclasses; the
        /// static constructor builds the single instance once, before first use.
        /// </summary>
        protected DeserializerContractResolver()
        {
        }

        static DeserializerContractResolver()
        {
            instance = new DeserializerContractResolver();
        }

        public static DeserializerContractResolver Instance
        {
            get { return instance; }
        }

        protected override IList<Newtonsoft.Json.Serialization.JsonProperty> CreateProperties(Type type, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            var result = base.CreateProperties(type, memberSerialization);

            foreach (var prop in result)
            {
                // The property is looked up by name on its declaring type, public or not. A member
                // that is a field gives null here and only gets the Readable flag below.
                PropertyInfo pi = prop.DeclaringType.GetProperty(prop.PropertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                if (pi != null)
                {
                    MethodInfo setMethod = pi.GetSetMethod(true);
                    // IsAssembly is true only for a setter declared internal, so private,
                    // protected and protected internal setters keep whatever Writable value the
                    // base resolver chose.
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

            // Adds every non-public instance property, including inherited protected or internal
            // ones, to the members the base class chose; non-public fields are not added.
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
            // ShouldSerialize returning false omits these properties when writing JSON; reading
            // them is not affected by this check.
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
        protected override JsonContract CreateContract(Type objectType)
        {
            // Each check compares the exact type, so a subclass of a listed type gets no
            // converter, and since the listed types are distinct, at most one converter is set.
            // The base resolver caches contracts, so each converter is created once per type for
            // the shared instance.
            JsonContract contract = base.CreateContract(objectType);

            if (objectType == typeof(Currency))
            {
                contract.Converter = new CurrencyConverter();
            }

            if (objectType == typeof(AirFiledFare))
            {
                contract.Converter = new AirFiledFareConverter();
            }

            if (objectType == typeof(AirEquipment))
            {
                contract.Converter = new AirEquipmentConverter();
            }

            if (objectType == typeof(CarType))
            {
                contract.Converter = new CarTypeConverter();
            }

            if (objectType == typeof(FareInfo))
            {
                contract.Converter = new FareInfoConverter();
            }

            if (objectType == typeof(Amount))
            {
                contract.Converter = new AmountConverter();
            }

            if (objectType == typeof(BrandInfo))
            {
                contract.Converter = new BrandInfoConverter();
            }

            if (objectType == typeof(AccountCode))
            {
                contract.Converter = new AccountCodeConverter();
            }

            if (objectType == typeof(UpsellBrand))
            {
                contract.Converter = new UpsellBrandConverter();
            }

            if (objectType == typeof(AirAvailabilityInfo))
            {
                contract.Converter = new AirAvailabilityInfoConverter();
            }

            if (objectType == typeof(ClassOfServiceAvailabilityInfo))
            {
                contract.Converter = new ClassOfServiceAvailabilityInfoConverter();
            }

            if (objectType == typeof(BaggageAllowance))
            {
                contract.Converter = new BaggageAllowanceConverter();
            }

            if (objectType == typeof(Weight))
            {
                contract.Converter = new WeightConverter();
            }

            if (objectType == typeof(IataLocation))
            {
                contract.Converter = new IataLocationConverter();
            }

            if (objectType == typeof(AirOriginDestination))
            {
                contract.Converter = new AirOriginDestinationConverter();
            }

            if (objectType == typeof(DiscountCard))
            {
                contract.Converter = new DiscountCardConverter();
            }

            if (objectType == typeof(AirfareQuote))
            {
                contract.Converter = new AirFareQuoteConverter();
            }

            return contract;
        }
    }
}
