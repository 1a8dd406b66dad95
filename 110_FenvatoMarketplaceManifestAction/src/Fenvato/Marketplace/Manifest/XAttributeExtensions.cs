using System;
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest
{
    /// <summary>
    /// Attribute values for the action readers that do not throw on a missing attribute.
    /// </summary>
    public static class XAttributeExtensions
    {
        /// <summary>
        /// The attribute's value, or null when the attribute is missing.
        /// </summary>
        public static string SafeStringValue(this XAttribute attribute)
        {
            return attribute != null ? attribute.Value : null;
        }

        /// <summary>
        /// The attribute's value as a member of T (case ignored), or defaultValue when the
        /// attribute is missing or names no member.
        /// </summary>
        public static T SafeEnumValue<T>(this XAttribute attribute, T defaultValue) where T : struct
        {
            T value;
            if (attribute != null && Enum.TryParse(attribute.Value, true, out value))
            {
                return value;
            }

            return defaultValue;
        }
    }
}
