using System;
using System.ComponentModel;
using System.Reflection;

namespace Fenvato.Smartpoint.CommonLibrary.ExtensionMethods
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the value's Description attribute (a localized description attribute
        /// gives its text in the current culture), else the value's name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }

        /// <summary>The value's description in the current culture; see <see cref="GetDescription"/>.</summary>
        public static string GetLocalizedDescription(this Enum value)
        {
            return GetDescription(value);
        }
    }
}
