/*
 * Turns an object's public readable properties into name/value dictionaries for telemetry,
 * skipping null values. Getters are built once per type as compiled expression delegates and
 * cached, so later conversions of the same type avoid reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;

namespace Fenvato.Tracking.Helper
{
    public static class ObjectConverter
    {
        public static Dictionary<string, double> ObjectToDoubleDictionary(object obj)
        {
            // obj must not be null. Each value goes through Convert.ChangeType, so 3 becomes 3.0
            // and true becomes 1.0, while a non-numeric string throws.
            return GetProperties(obj.GetType())
                .Select(p => new { p.Name, Value = p.Accessor(obj) })
                .Where(p => p.Value != null)
                .ToDictionary(p => p.Name, p => (double)Convert.ChangeType(p.Value, typeof(double)));
        }

        public static Dictionary<string, string> ObjectToStringDictionary(object obj)
        {
            // Values are rendered with ToString, so an int 3 becomes "3".
            return GetProperties(obj.GetType())
                .Select(p => new { p.Name, Value = p.Accessor(obj) })
                .Where(p => p.Value != null)
                .ToDictionary(p => p.Name, p => p.Value.ToString());
        }

        private static Property[] GetProperties(Type type)
        {
            // Indexers are excluded because a property expression cannot be built for them without
            // arguments.
            return AccessorCache.GetOrAdd(type, t => t.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(property => property.GetIndexParameters().Length == 0).Select(property =>
            {
                var p = Expression.Parameter(typeof(object));
                // Builds (object o) => (object)((T)o).Property; the boxing convert lets value-type
                // properties share one delegate signature.
                var lambda = Expression.Lambda(Expression.Convert(Expression.Property(Expression.Convert(p, t), property), typeof(object)), p);
                var accessor = (Func<object, object>)lambda.Compile();
                return new Property(property.Name, accessor);
            }).ToArray());
        }

        /// <summary>
        /// Shared across threads; GetOrAdd may run the factory more than once for a type under
        /// contention, but only one array is stored.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Property[]> AccessorCache = new ConcurrentDictionary<Type, Property[]>();

        private class Property
        {
            public Property(string name, Func<object, object> accessor)
            {
                this.Name = name;
                this.Accessor = accessor;
            }

            public Func<object, object> Accessor { get; }
            public string Name { get; }
        }
    }
}
