namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using Interfaces.Common;

    public static class Extensions
    {
        /// <summary>
        ///     Extension method to return the string value of the description attribute, if one
        ///     exists.  If one does not exist the ToString() method is called on the object and
        ///     returned.
        /// </summary>
        /// <param name="element">The object this method applies to.</param>
        /// <returns>The string represenation of the objects value.</returns>
        public static string GetDescription(this Enum element)
        {
            var desc = string.Empty;
            // A value with no named member, such as a flag combination, finds no member and falls
            // back to ToString.
            var memInfo = element.GetType().GetMember(element.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                var attrs = memInfo[0].GetCustomAttributes(typeof (DescriptionAttribute), false);
                if (attrs != null && attrs.ToList().Any())
                    desc = ((DescriptionAttribute) attrs.ToList().First()).Description;
                else
                    desc = element.ToString();
            }
            else
                desc = element.ToString();

            return desc;
        }

        /// <summary>
        /// Only null and "" are replaced; whitespace is returned unchanged.
        /// </summary>
        public static string GetDefaultIfNullOrEmptyString(this string suspiciousValue, string defaultValue)
        {
            if (!string.IsNullOrEmpty(suspiciousValue))
                return suspiciousValue;
            return defaultValue;
        }

        /// <summary>
        /// Finds the Id of the entry whose Code matches enumItem.ToString(), ignoring case; with no
        /// match, or an empty list, the result is 0.
        /// </summary>
        public static long GetEnumId<T, U>(this List<T> list, U enumItem) where T: IGenericEnum
        {
            long id = 0;
            // Throws if enumItem is null or if an entry's Code is null before a match is found.
            if(list.Any(x => x.Code.Equals(enumItem.ToString(), StringComparison.OrdinalIgnoreCase)))
            {
                // When Codes repeat, the first matching entry wins.
                id = list.First(x => x.Code.Equals(enumItem.ToString(), StringComparison.OrdinalIgnoreCase)).Id;
            }
            return id;
        }
    }

    
}
