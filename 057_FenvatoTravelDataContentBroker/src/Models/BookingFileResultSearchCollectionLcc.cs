/*
 * A collection of low-cost-carrier booking search results that also carries one booking file and
 * an error list, both set only within the assembly.
 */
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class BookingFileResultSearchCollectionLcc : Collection<BookingFileResultSearchLcc>
    {
        public BookingFileResultSearchLcc BookingFile { get; internal set; }

        public Collection<string> Errors { get; internal set; }
    }
}
