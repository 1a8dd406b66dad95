/*
 * Reflection-based enum helpers that read a value's Description text, parse text back to a member
 * by name or description, and filter an enum's members by whether they carry a given attribute.
 * Each lookup finds the FieldInfo named by the value's ToString(), so only values that name one
 * declared member have attributes to read. ParseEnum builds on StringValueOf for its description
 * match, and GetByAttribute and GetAllExceptWithAttribute both build on HasAttribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums {
    public static class EnumHelpers {
        public static string StringValueOf<TEnum>(this TEnum value) where TEnum : struct, IConvertible {
            var fi = value.GetType().GetField(value.ToString());
            var attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (attributes != null && attributes.Any()) {
                foreach (var attribute in attributes) {
                    var type = attribute.GetType();
                    // Passes only when the attribute's runtime type is exactly
                    // DescriptionAttribute, so an instance of a subclass is skipped here.
                    if (type.IsAssignableFrom(typeof(DescriptionAttribute))) {
                        return attribute.Description;
                    }
                }
            }
            // With no Description the member name is returned, so a plain member Active yields
            // "Active".
            return value.ToString();
        }

        /// <summary>
        /// The input is trimmed and compared ignoring case against each member's name and its
        /// Description, so " active " matches a member named Active or one described as "ACTIVE".
        /// </summary>
        public static TEnum ParseEnum<TEnum>(this string value) where TEnum : struct, IConvertible {
            if (!typeof(TEnum).IsEnum) {
                throw new ArgumentException("Must be an enumerate type");
            }

            if (string.IsNullOrEmpty(value)) {
                // Null or empty input returns the zero value, which is also the result for no
                // match, so callers cannot tell a blank input from a real zero member.
                return default(TEnum);
            }

            foreach (TEnum enumElement in Enum.GetValues(typeof(TEnum))) {
                if (enumElement.ToString().Equals(value.Trim(), StringComparison.InvariantCultureIgnoreCase) ||
                    enumElement.StringValueOf().Equals(value.Trim(), StringComparison.InvariantCultureIgnoreCase)) {
                    return enumElement;
                }
            }

            return default(TEnum);
        }

        public static bool HasAttribute<TAttribute>(this ValueType itemValue) where TAttribute : Attribute {
            var fi = itemValue.GetType().GetField(itemValue.ToString());
            var attributes = fi.GetCustomAttributes(typeof(TAttribute), false) as TAttribute[];
            return attributes != null && attributes.Any();
        }

        public static TAttribute GetAttribute<TAttribute>(this ValueType itemValue) where TAttribute : Attribute {
            var fi = itemValue.GetType().GetField(itemValue.ToString());
            var attributes = fi.GetCustomAttributes(typeof(TAttribute), false) as TAttribute[];
            // Returns the first matching attribute, or null when the member has none.
            return attributes != null && attributes.Any() ? attributes.FirstOrDefault() : default(TAttribute);
        }

        /// <summary>
        /// Yields the members of TEnum that carry TAttribute; GetAllExceptWithAttribute below
        /// yields exactly the complementary set.
        /// </summary>
        public static IEnumerable<TEnum> GetByAttribute<TEnum, TAttribute>()
            where TEnum : struct, IConvertible
            where TAttribute : Attribute {
            return Enum.GetValues(typeof(TEnum))
                       .Cast<TEnum>()
                       .Where(value => (value as ValueType).HasAttribute<TAttribute>());
        }

        public static IEnumerable<TEnum> GetAllExceptWithAttribute<TEnum, TAttribute>()
            where TEnum : struct, IConvertible
            where TAttribute : Attribute {
            return Enum.GetValues(typeof(TEnum))
                       .Cast<TEnum>()
                       .Where(value => !(value as ValueType).HasAttribute<TAttribute>());
        }
    }
}
