using System;
using System.Globalization;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.ViewModels
{
    /// <summary>
    /// Flight number range view model.
    /// </summary>
    public class SegmentViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes new instance of <see cref="SegmentViewModel"/>.
        /// </summary>
        public SegmentViewModel(AirSegment currentSegment)
        {
            // A snapshot of the segment in terminal style. For example, a departure on Tuesday 5
            // March at 07:30 gives StartDate "05MAR" in an English culture, DayOfWeek "TU" and
            // StartTime "0730".
            CarrierCode = currentSegment.Carrier.Code;
            FlightNumber = currentSegment.FlightNumber;
            BookingClass = currentSegment.BookingClass;
            // Uses the current culture, so in non-English cultures the month abbreviation can
            // differ, unlike DayOfWeek.
            StartDate = currentSegment.StartDateTime.Date.ToString("ddMMM").ToUpperInvariant();
            // A TimeSpan's "hh" is the hours component, 00 to 23, so 14:05 becomes "1405".
            StartTime = currentSegment.StartDateTime.TimeOfDay.ToString("hhmm");
            // Uses the invariant culture and keeps only the first two letters, so Wednesday
            // becomes "WE".
            DayOfWeek = currentSegment.StartDateTime.Date.ToString("ddd", CultureInfo.InvariantCulture).Substring(0, 2).ToUpper();
            EndTime = currentSegment.EndDateTime.TimeOfDay.ToString("hhmm");
            OriginCode = currentSegment.Origin.Code;
            DestinationCode = currentSegment.Destination.Code;
        }

        /// <summary>
        /// Carrier code.
        /// </summary>
        public string CarrierCode { get; private set; }

        /// <summary>
        /// Flight number.
        /// </summary>
        public int FlightNumber { get; private set; }

        /// <summary>
        /// Booking class.
        /// </summary>
        public string BookingClass { get; private set; }

        /// <summary>
        /// Start date.
        /// </summary>
        public string StartDate { get; private set; }

        /// <summary>
        /// Start time.
        /// </summary>
        public string StartTime { get; private set; }

        /// <summary>
        /// Day of week.
        /// </summary>
        public string DayOfWeek { get; private set; }

        /// <summary>
        /// End time.
        /// </summary>
        public string EndTime { get; private set; }

        /// <summary>
        /// Origin code.
        /// </summary>
        public string OriginCode { get; private set; }

        /// <summary>
        /// Destination code.
        /// </summary>
        public string DestinationCode { get; private set; }
    }
}
