/*
 * Orders booking prefill models by SourceTypeType through a fixed priority table, with lower
 * priority first. Descending order swaps the arguments before calling Ascending, which reverses
 * null placement as well. In ascending order, a null model or a missing source type comes first. A
 * source type that has no row in the table gets -1 and also sorts ahead of every listed type.
 */
namespace Fenvato.Controls.Controls.Sorters
{
    using Fenvato.Controls.Models.Booking;

    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class BookingDetailsSourceSorter : IComparer, IComparer<BookingPrefillInfoDisplayModel>
    {
        private readonly bool isAscending;

        public BookingDetailsSourceSorter(bool isAscending = true)
        {
            this.isAscending = isAscending;
        }

        public int Compare(object x, object y)
        {
            var xx = (BookingPrefillInfoDisplayModel)x;
            var yy = (BookingPrefillInfoDisplayModel)y;

            return Ascending(!isAscending ? yy : xx, !isAscending ? xx : yy);
        }

        public int Compare(BookingPrefillInfoDisplayModel x, BookingPrefillInfoDisplayModel y)
        {
            return Ascending(!isAscending ? y : x, !isAscending ? x : y);
        }

        /// <summary>
        /// TravelScreen and Command share priority 1, so they compare equal and keep whatever
        /// relative order the sort leaves. IWF, Remarks and FormOfPayment follow at 2, 3 and 4.
        /// </summary>
        private static readonly List<BookingDetailsSourceOrderItem> BookingDetailsSourcesAscending =
            new List<BookingDetailsSourceOrderItem>
            {
                new BookingDetailsSourceOrderItem(1, BookingDetailsSourceType.TravelScreen),
                new BookingDetailsSourceOrderItem(1, BookingDetailsSourceType.Command),
                new BookingDetailsSourceOrderItem(2, BookingDetailsSourceType.IWF),
                new BookingDetailsSourceOrderItem(3, BookingDetailsSourceType.Remarks),
                new BookingDetailsSourceOrderItem(4, BookingDetailsSourceType.FormOfPayment)
            };

        private static int Ascending(BookingPrefillInfoDisplayModel xx, BookingPrefillInfoDisplayModel yy)
        {
            var firstSourceType = xx?.SourceTypeType;
            var secondSourceType = yy?.SourceTypeType;

            if (!firstSourceType.HasValue && !secondSourceType.HasValue)
            {
                return 0;
            }

            // In ascending order, a missing source type ranks before any present one.
            if (!firstSourceType.HasValue)
            {
                return -1;
            }

            if (!secondSourceType.HasValue)
            {
                return 1;
            }


            // FirstOrDefault returns null for a type with no row. For example, Remarks (3) against
            // TravelScreen (1) gives 3.CompareTo(1), a positive result, so Remarks comes after.
            var firstOrder =
                BookingDetailsSourcesAscending.FirstOrDefault(x => x.IsMatch(firstSourceType.Value));
            var secondOrder =
                BookingDetailsSourcesAscending.FirstOrDefault(x => x.IsMatch(secondSourceType.Value));

            // The -1 fallback places an unlisted type before priority 1.
            var firstValue = firstOrder != null ? firstOrder.Priority : -1;
            var secondValue = secondOrder != null ? secondOrder.Priority : -1;

            return firstValue.CompareTo(secondValue);
        }

        private class BookingDetailsSourceOrderItem
        {
            public BookingDetailsSourceOrderItem(int priority, BookingDetailsSourceType bookingDetailsSourceType)
            {
                Priority = priority;
                BookingDetailsSourceType = bookingDetailsSourceType;
            }

            public int Priority { get; set; }
            public BookingDetailsSourceType BookingDetailsSourceType { get; set; }

            public bool IsMatch(BookingDetailsSourceType bookingDetailsSourceType)
            {
                return BookingDetailsSourceType == bookingDetailsSourceType;
            }
        }
    }
}
