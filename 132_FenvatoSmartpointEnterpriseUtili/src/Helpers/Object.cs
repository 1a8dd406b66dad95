/*
 * Collects, by reflection, the values of an object's public properties that carry a
 * GroupByAttribute with the requested group name, keyed by property name. A null instance returns
 * an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fenvato.Smartpoint.Enterprise.Utilities.Helpers.Attributes;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Helpers
{
    public class Object
    {
        public static Dictionary<string, K> GetFields<K, T>(T objectInstance, string parameter) where T : class, new()
        {
            var dictionary = new Dictionary<string, K>();
            if (objectInstance != null)
            {
                // The group name is compared ignoring case, and only an attribute whose type is
                // exactly GroupByAttribute counts.
                var propertiesWithAttributes = typeof(T).GetProperties()
                    .Where(p => p.GetCustomAttributes(false)
                        .FirstOrDefault(a => a.GetType() == typeof(GroupByAttribute)) is GroupByAttribute groupBy
                        && groupBy.GroupingName().Equals(parameter, StringComparison.InvariantCultureIgnoreCase))
                    .ToList();
                foreach (PropertyInfo property in propertiesWithAttributes)
                {
                    // Null values and values of other types fail this test and are skipped, so
                    // with K = string an int property in the group is left out.
                    if (property.GetValue(objectInstance, null) is K )
                    {
                        dictionary.Add(property.Name, (K)property.GetValue(objectInstance, null));
                    }
                }
            }

            return dictionary;
        }
    }
}
