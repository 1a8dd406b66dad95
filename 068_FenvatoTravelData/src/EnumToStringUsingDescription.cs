/*
 * ConvertTo and ConvertFrom each read DescriptionAttribute by reflection over the enum's public
 * fields, and hand every case they do not handle to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Converts an enum value to the text of its Description attribute (the member name when it
    /// has none) and back.
    /// </summary>
    public class EnumToStringUsingDescription : EnumConverter
    {
        public EnumToStringUsingDescription(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType().IsEnum)
            {
                // GetField finds a member only when the value is a single defined member. An
                // undefined number or a combined flags value formats to a string that no field
                // has, so the base converter formats it instead.
                FieldInfo field = value.GetType().GetField(value.ToString());
                if (field != null)
                {
                    DescriptionAttribute description = field.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
                    return description != null ? description.Description : value.ToString();
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                // The search is an exact, case-sensitive comparison with each description; if two
                // members share one, the first wins.
                foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    DescriptionAttribute description = field.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
                    if (description != null && description.Description == text)
                    {
                        return field.GetValue(null);
                    }
                }
            }

            // Text that matches no description, a plain member name included, goes to
            // EnumConverter, which parses member names, so both forms convert.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
