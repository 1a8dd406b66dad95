/*
 * Orders MediaInfo items by the numeric value of ImageCategory, smallest first, with null items or
 * null categories last. The object overload casts its arguments and forwards them to the typed
 * overload.
 */
using System.Collections;
using System.Collections.Generic;

using Fenvato.Core.Domain;

namespace Fenvato.Controls.Controls.Sorters
{
    public class MediaInfoCategorySorter : IComparer, IComparer<MediaInfo>
    {
        public int Compare(object x, object y)
        {
            var xx = (MediaInfo)x;
            var yy = (MediaInfo)y;

            return Compare(xx,yy);
        }

        public int Compare(MediaInfo x, MediaInfo y)
        {
            var category1 = x?.ImageCategory;
            var category2 = y?.ImageCategory;

            if (!category1.HasValue && !category2.HasValue)
            {
                return 0;
            }

            if (!category1.HasValue)
            {
                return 1;
            }

            if (!category2.HasValue)
            {
                return -1;
            }

            // Casting to int compares the enum's underlying numbers, so the order follows the
            // declared values and not the names.
            if ((int)category1 > (int)category2)
            {
                return 1;
            }

            if ((int)category1 < (int)category2)
            {
                return -1;
            }

            return 0;
        }
    }
}
