/*
 * Chooses once, by reflection on HotelSearch, how a single property identifier is read from a
 * search, and exposes that choice as a shared delegate.
 */
namespace Fenvato.SmartpointClient.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Fenvato.TravelData.Search;

    public static class PropertyIdentifierHelper
    {
        /// <summary>
        /// The static constructor sets this before any member is used; the delegate may return
        /// null.
        /// </summary>
        public static Func<HotelSearch, string> GetPropertyIdentifier;

        static PropertyIdentifierHelper()
        {
            SetPropertyIdentifierGetter();
        }

        private static void SetPropertyIdentifierGetter()
        {
            Type type = typeof(HotelSearch);
            PropertyInfo propertyBase = type.GetProperty("PropertyIdentifier", typeof(string));
            // A string PropertyIdentifier marked Obsolete is skipped, so the list form is tried
            // instead.
            if (propertyBase != null && propertyBase.GetCustomAttributes(typeof(ObsoleteAttribute), false).Length == 0)
            {
                GetPropertyIdentifier = ((search) => propertyBase?.GetValue(search) as string);
            }
            else
            {
                PropertyInfo propertySinceV7337 = type.GetProperty("PropertyIdentifiers", typeof(List<string>));
                if (propertySinceV7337 != null)
                {
                    GetPropertyIdentifier = ((search) =>
                    {
                        var listResult = propertySinceV7337.GetValue(search) as List<string>;
                        // Only the first list entry is returned; a null or empty list yields null.
                        return listResult?.FirstOrDefault();
                    });
                }
                else
                {
                    // When neither property exists, every lookup returns null.
                    GetPropertyIdentifier = ((search) => null);
                }
            }
        }
    }
}
