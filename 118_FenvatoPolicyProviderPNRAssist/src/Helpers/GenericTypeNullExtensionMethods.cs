using System.Collections.Generic;
using System.Linq;
namespace Fenvato.PolicyProvider.PNRAssist.Helpers
{
    internal static class  GenericTypeNullExtensionMethods
    {
        /// <summary>
        /// Extension method to check whether a generic object is null
        /// </summary>
        /// <typeparam name="T">any generic object</typeparam>
        /// <param name="value">var to be checked for null</param>
        /// <returns>true/false</returns>
        internal static bool IsNull<T>(this T value) where T : class
        {
            return value == null;
        }

        /// <summary>
        /// Extension method to check whether a generic value type object is null
        /// </summary>
        /// <typeparam name="T">any generic value type object</typeparam>
        /// <param name="value">var to be checked for null</param>
        /// <returns>true/false</returns>
        internal static bool IsNull<T>(this T? value) where T : struct
        {
            return !value.HasValue;
        }

        /// <summary>
        /// Returns the items whose selected value matches the given value by hash code;
        /// if none match, returns the items whose selected value is null or matches
        /// </summary>
        /// <param name="source"> Items to filter </param>
        /// <param name="parameter"> Selector of the value to compare </param>
        /// <param name="value"> Value to compare by hash code </param>
        /// <returns> Filtered items </returns>
        internal static IEnumerable<T> IsValueOrNull<T>(this IEnumerable<T> source, System.Func<T, object> parameter, object value)
        {
            // Lists are used as is, and anything else is copied once, so the source is enumerated
            // once. The returned query runs lazily over this list.
            var list = source as IList<T> ?? source.ToList();
            // Matching compares hash codes only, so different values with equal hash codes count
            // as a match. The value passed in must not be null.
            if (list.Any(x =>
                parameter != null && parameter(x) != null && parameter(x).GetHashCode().Equals(value.GetHashCode())))
                return from x in list
                       where parameter != null && parameter(x) != null &&
                             parameter(x).GetHashCode().Equals(value.GetHashCode())
                       select x;
            // No item matched above, so the hash-code test can't pass here and this keeps only
            // items whose selected value is null.
            return from x in list where parameter(x) == null || parameter(x).GetHashCode().Equals(value.GetHashCode()) select x;
        }
    }
}
