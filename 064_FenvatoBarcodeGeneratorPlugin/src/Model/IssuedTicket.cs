/*
 * Holds one issued e-ticket and the booking segments, time tables and vendor locators that
 * TicketService attaches to it.
 */
using System;
using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.Barcode.Generator.Plugin.Model
{
    public class IssuedTicket
    {
        public string RecordLocator { get; set; }
        public string TicketNumber { get; set; }
        public DateTime TicketIssueDate { get; set; }
        public string PassengerFullName { get; set; }
        public List<AirSegment> Segments { get; set; }
        public List<SegmentTimeTable> SegmentTimeTables { get; set; }
        public List<BookingFileVendorLocator> VendorLocators { get; set; }
    }
}
