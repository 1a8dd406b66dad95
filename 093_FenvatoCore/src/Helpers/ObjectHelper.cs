/*
 * Reads and writes properties by name through reflection. PropertyInfo lookups are cached in one
 * shared concurrent dictionary, keyed by the runtime type's full name and the property name.
 * GetValue returns default(T) and TryToSetValue returns false, without throwing, when the property
 * is absent, the types don't fit, or any exception occurs.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Fenvato.Core.Helpers
{
    public static class ObjectHelper
    {
        /// <summary>
        /// Misses are cached too: a name the type lacks is stored with a null PropertyInfo, so
        /// later calls skip the reflection lookup.
        /// </summary>
        private static ConcurrentDictionary<string, PropertyInfo> cachedProperties = new ConcurrentDictionary<string, PropertyInfo>();

        public static T GetValue<T>(this Object targetObject, string propertyName)
        {
            try
            {
                PropertyInfo propInfo = GetPropertyInfo(targetObject, propertyName);
                if (propInfo == null)
                {
                    return default(T);
                }

                // A cast that doesn't fit throws and is caught below. For example, reading an int
                // property as long yields 0, because unboxing to a different type fails.
                return (T)propInfo.GetValue(targetObject, null);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static bool TryToSetValue<T>(this object targetObject, string propertyName, T value)
        {
            try
            {
                PropertyInfo propInfo = GetPropertyInfo(targetObject, propertyName);
                if (propInfo == null)
                {
                    return false;
                }

                // The test uses the static type T, not the value's runtime type. A string passed
                // as object into a string property returns false, and an int into a long property
                // also returns false.
                if (propInfo.PropertyType.IsAssignableFrom(typeof(T)))
                {
                    propInfo.SetValue(targetObject, value);
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static PropertyInfo GetPropertyInfo(object targetObject, string propertyName)
        {
            try
            {
                // A null target throws here and is caught, so the callers report default or false.
                Type targetType = targetObject.GetType();
                // The key comes from the runtime type, so a derived instance gets its own cache
                // entry.
                string propKey = $"{targetType.FullName}.{propertyName}";
                // Under concurrent calls the factory may run more than once, but GetOrAdd returns
                // the single value that was stored.
                PropertyInfo property = cachedProperties.GetOrAdd(propKey, propFullNameKey =>
                 {
                     property = targetObject.GetType().GetProperty(propertyName);
                     return property;
                 });

                return property;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
