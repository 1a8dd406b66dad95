using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

namespace Fenvato.Smartpanel.Models.Helpers
{
    /// <summary>
    /// Lists an enum's values with their descriptions, for the models' choice lists (cabins, fare
    /// types, segment statuses).
    /// </summary>
    public static class EnumerableDescriptionHelper
    {
        /// <summary>
        /// Pairs each enum value with its localized description, in Enum.GetValues order.
        /// </summary>
        public static Collection<KeyValuePair<Enum, string>> GetValues(Type enumType)
        {
            var values = new Collection<KeyValuePair<Enum, string>>();
            foreach (Enum value in Enum.GetValues(enumType))
            {
                values.Add(new KeyValuePair<Enum, string>(value, value.GetLocalizedDescription()));
            }

            return values;
        }
    }
}
