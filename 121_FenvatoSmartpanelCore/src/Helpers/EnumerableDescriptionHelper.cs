/*
 * Builds lists that pair each member of an enum type, in Enum.GetValues order, with a display
 * string. The string comes either from the localized description extension or from the core
 * resource table. Each call returns a new collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

namespace Fenvato.Smartpanel.Core.Helpers
{
    public static class EnumerableDescriptionHelper
    {
        public static Collection<KeyValuePair<Enum, string>> GetValues(Type enumType)
        {
            var variants = new Collection<KeyValuePair<Enum, string>>();
            foreach (Enum value in Enum.GetValues(enumType))
            {
                var description = value.GetLocalizedDescription();
                variants.Add(new KeyValuePair<Enum, string>(value, description));
            }

            return variants;
        }
        public static Collection<KeyValuePair<Enum, string>> GetValuesTranslation(Type enumType)
        {
            var variants = new Collection<KeyValuePair<Enum, string>>();
            foreach (Enum value in Enum.GetValues(enumType))
            {
                // The resource key is the member name in upper case, e.g. a member Economy is
                // looked up as ECONOMY. A missing key leaves a null description in the pair.
                var description = Fenvato.Smartpanel.Core.Properties.Resources.ResourceManager.GetString(value.ToString().ToUpper());
                variants.Add(new KeyValuePair<Enum, string>(value, description));
            }

            return variants;
        }
    }
}
