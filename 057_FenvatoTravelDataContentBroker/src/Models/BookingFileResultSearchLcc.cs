/*
 * A read-only search result for one booking file: record locator, host, passenger, seat count,
 * first segment date and cancel flag, all set only within the assembly.
 */
using System;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class BookingFileResultSearchLcc
    {
        public bool Canceled { get; internal set; }

        public string FileAddress { get; internal set; }

        public DateTime FirstSegmentDate { get; internal set; }

        public Gds Host { get; internal set; }

        public int NumberOfSeats { get; internal set; }

        public string PassengerName { get; internal set; }

        public string RecordLocator { get; internal set; }
    }
}
