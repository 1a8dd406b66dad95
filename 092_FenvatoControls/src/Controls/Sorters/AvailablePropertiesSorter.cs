/*
 * Moves hotels whose IsAvailable is false behind available ones and calls every other pair equal.
 * The order inside each group therefore depends on whether the caller's sort is stable.
 */
using System.Collections;
using System.Collections.Generic;

using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Sorters
{
    public class AvailablePropertiesSorter : IComparer, IComparer<HotelInfoDisplayModel>
    {
        public int Compare(object x, object y)
        {
            var xx = (HotelInfoDisplayModel)x;
            var yy = (HotelInfoDisplayModel)y;

            return SetNotAvailableHotelsLast(xx, yy);
        }

        public int Compare(HotelInfoDisplayModel x, HotelInfoDisplayModel y)
        {
            return SetNotAvailableHotelsLast(x, y);
        }

        private static int SetNotAvailableHotelsLast(HotelInfoDisplayModel xx, HotelInfoDisplayModel yy)
        {
            // IsAvailable is read directly, so neither hotel may be null.
            if (xx.IsAvailable && !yy.IsAvailable)
            {
                return -1;
            }
            if (!xx.IsAvailable && yy.IsAvailable)
            {
                return 1;
            }

            return 0;
        }
    }
}
