/*
 * IsEmpty returns false for null and counts the whole sequence. IsNullOrEmpty is called as a plain
 * static method and adds the null case.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Extensions
{
    public static class IEnumerable
    {
        public static bool IsEmpty<T>(this IEnumerable<T> self)
        {
            return self != null && self.Count() == 0;
        }

        public static bool IsNullOrEmpty<T>(IEnumerable<T> list)
        {
            return list == null || list.IsEmpty();
        }
    }
}
