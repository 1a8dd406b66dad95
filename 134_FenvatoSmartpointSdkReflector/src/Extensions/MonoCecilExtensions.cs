/*
 * Adds Mono.Cecil helpers that find a type's custom attribute by its full name and read a named
 * attribute property. It also adds a lazy DistinctBy that keeps the first element for each key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

namespace Fenvato.Smartpoint.SdkReflector.Extensions
{
    internal static class MonoCecilExtensions
    {
        /// <summary>
        /// Returns true and the first attribute whose type full name equals attributeType exactly.
        /// Returns false and null when the type has no attributes or none match.
        /// </summary>
        internal static bool TryGetCustomAttribute(this TypeDefinition type, string attributeType, out CustomAttribute result)
        {
            result = null;

            if (type.HasCustomAttributes)
            {
                result = type.CustomAttributes.FirstOrDefault(attribute => attribute.AttributeType.FullName == attributeType);
            }

            return result != null;
        }

        internal static T GetPropertyValueOrDefault<T>(this CustomAttribute attribute, string property)
        {
            // Properties holds structs, so a miss gives a default argument with a null Name, which
            // the check below catches.
            var namedArgument = attribute.Properties.FirstOrDefault(attributeProperty => attributeProperty.Name == property);

            if (!string.IsNullOrEmpty(namedArgument.Name))
            {
                // Unboxing cast: it throws InvalidCastException when the stored value is not a T.
                return (T)namedArgument.Argument.Value;
            }
            return default;
        }

        internal static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // See https://github.com/MoreLinq/MoreLINQ/blob/master/MoreLinq/DistinctBy.cs
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // HashSet.Add returns false for a key already seen, so only the first element per
                // key is yielded, in source order. For example, "ant", "ape", "bee" keyed by first
                // letter give "ant", "bee".
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
