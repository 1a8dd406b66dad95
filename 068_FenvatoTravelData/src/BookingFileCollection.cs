using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A list of items of a booking file. The factories fill it; readers may take it as a
    /// read-only collection (the conversion gives a read-only view of the same items).
    /// </summary>
    public class BookingFileCollection<T> : Collection<T>
    {
        public BookingFileCollection()
        {
        }

        public BookingFileCollection(IList<T> items)
            : base(items)
        {
        }

        public static implicit operator ReadOnlyCollection<T>(BookingFileCollection<T> items)
        {
            return items == null ? null : new ReadOnlyCollection<T>(items);
        }
    }
}
