/*
 * Converts between enum members and their Description text by reflection. GetValueFromDescription
 * scans the enum's fields to find the member for a text, and GetDescription goes the other way;
 * both fall back to the member name when no Description is present.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Extensions
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;

    public static class EnumExtension
    {
        public static T GetValueFromDescription<T>(this string description)
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                // T must be an enum type; any other type throws here, before any field is read.
                throw new InvalidOperationException();
            }

            foreach (var field in type.GetFields())
            {
                // A member with a Description is matched only by that text, never by its name,
                // while a member without one is matched by name; both comparisons are exact and
                // case-sensitive.
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute && description != null)
                {
                    if (attribute.Description == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }

            // No match returns default(T), the enum's zero value.
            return default;
        }

        public static string GetDescription(this Enum element)
        {
            // An undefined value such as (MyEnum)7 has no member, so the fallback returns its
            // ToString(), here "7".
            var fi = element.GetType().GetMember(element.ToString());

            if (fi.Any())
            {
                var attributes = fi[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes.Any())
                {
                    return ((DescriptionAttribute)attributes[0]).Description;
                }

                return element.ToString();
            }

            return element.ToString();
        }


    }
}
