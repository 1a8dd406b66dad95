/*
 * Turns an enum type into a list pairing each of its values with a localized description.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

namespace Fenvato.Smartpoint.Helpers
{
    public static class EnumToCollectionValueDescriptionPair
    {
        public static Collection<KeyValuePair<Enum,string>> GetCollection(Type enumType)
        {
            Collection<KeyValuePair<Enum, string>> enumValueDescriptionCollection = new Collection<KeyValuePair<Enum, string>>();
            // Values come in Enum.GetValues order, sorted by underlying value; a type that is not
            // an enum makes GetValues throw ArgumentException.
            foreach (Enum value in Enum.GetValues(enumType))
            {
                // GetLocalizedDescription, an extension method from CommonLibrary, supplies the
                // text.
                string description = value.GetLocalizedDescription();
                enumValueDescriptionCollection.Add(new KeyValuePair<Enum, string>(value, description));
            }
            return enumValueDescriptionCollection;
        }
    }
}
