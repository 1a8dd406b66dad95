/*
 * Read-only view of one AirSegment for display. It exposes the carrier, flight, class and airport
 * codes, and formats dates and times as compact upper-case strings. Every getter reads the wrapped
 * segment directly, so the segment must not be null, and its carrier, origin and destination are
 * dereferenced too.
 */
using System;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper;
using Fenvato.TravelData;
using System.Globalization;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel
{
    public class SegmentViewModel : ValidationViewModelBase
    {
        private AirSegment segment;
        public SegmentViewModel(AirSegment segment)
        {
            this.segment = segment;
        }

        public string CarrierCode
        {
            get { return segment.Carrier.Code; }
        }

        public int FlightNo
        {
            get { return segment.FlightNumber; }
        }

        public string BookingClass
        {
            get { return segment.BookingClass; }
        }

        public string StartDate
        {
            // Formats as day then month abbreviation in the current culture, upper-cased, for
            // example "05MAR" under an English culture.
            get { return segment.StartDateTime.Date.ToString("ddMMM").ToUpperInvariant(); ; }
        }

        public string StartTime
        {
            // TimeSpan "hhmm" gives zero-padded hours and minutes with no separator, for example
            // 07:45 becomes "0745".
            get { return segment.StartDateTime.TimeOfDay.ToString("hhmm"); }
        }

        public string DayOfWeekBlock
        {
            // Uses the invariant day name cut to two letters, for example Monday gives "MO".
            get { return segment.StartDateTime.Date.ToString("ddd", CultureInfo.InvariantCulture).Substring(0,2).ToUpper(); }
        }

        public string EndTime
        {
            get { return segment.EndDateTime.TimeOfDay.ToString("hhmm"); }
        }

        public string OriginCode
        {
            get { return segment.Origin.Code; }
        }
        
        public string DestCode
        {
            get { return segment.Destination.Code; }
        }

        public AirSegment Segment
        {
            get { return segment; }
        }
    }
}
