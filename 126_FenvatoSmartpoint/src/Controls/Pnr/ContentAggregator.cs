/*
 * Each GetSpanLine overload formats one kind of segment into a text. The shared Line helper then
 * prefixes the segment number, wraps the text in a SpanPNRSegment that keeps the segment, and ends
 * it with a line break. Date turns an unset date into nothing and any other date into day plus
 * upper-case month. Confirmation adds a suffix only when a number exists. SpanPNRSegment carries
 * its segment, so a host sell response can later be placed under the right line.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Documents;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls.Pnr
{
    /// <summary>
    /// Builds the itinerary line of the PNR viewer for each kind of segment: the segment number,
    /// what the segment is, its date and, for flights, class, city pair, status and seats; for
    /// hotels and cars the vendor, status and count, place, dates, property or car type and the
    /// confirmation number.
    /// </summary>
    public class ContentAggregator
    {
        /// <summary>
        /// Worked example: carrier XX, flight 12, class Y, 5 March 09:30 to 11:45, AAA to BBB,
        /// status HK with 2 seats, segment 1. This gives " 1 XX  12 Y 05MAR AAABBB HK2 0930 1145".
        /// </summary>
        public SpanPNRSegment GetSpanLine(AirSegment segment, Segment nextSegment, CurrentPnrScreenVM currentPnr, BookingFile bookingFile)
        {
            var text = new StringBuilder();
            // With no carrier the line starts directly with the padded flight number.
            if (segment.Carrier != null)
            {
                text.Append(segment.Carrier.Code);
            }

            // PadLeft(4) right-aligns the flight number in four columns, so 12 becomes "  12".
            // Numbers longer than four digits are kept whole and push the later columns right.
            text.Append(segment.FlightNumber.ToString(CultureInfo.InvariantCulture).PadLeft(4));
            text.Append(' ').Append(segment.BookingClass);
            text.Append(' ').Append(Date(segment.StartDateTime));
            // Origin and destination codes are joined with no space, as a city pair. A missing one
            // leaves only the other, which shifts the columns.
            text.Append(' ').Append(segment.Origin != null ? segment.Origin.Code : string.Empty);
            text.Append(segment.Destination != null ? segment.Destination.Code : string.Empty);
            // The status code and the seat count run together, so HK and 2 give HK2.
            text.Append(' ').Append(segment.SegmentStatusCode).Append(segment.NumberOfSeats.ToString(CultureInfo.InvariantCulture));
            // Unlike the date, the times are not blanked for an unset DateTime: MinValue prints as
            // 0000.
            text.Append(' ').Append(segment.StartDateTime.ToString("HHmm", CultureInfo.InvariantCulture));
            text.Append(' ').Append(segment.EndDateTime.ToString("HHmm", CultureInfo.InvariantCulture));
            return Line(segment, text.ToString());
        }

        public SpanPNRSegment GetSpanLine(OpenAirSegment segment, Segment nextSegment, CurrentPnrScreenVM currentPnr, BookingFile bookingFile)
        {
            // Open, train, other and cruise segments use the segment's own ToString for the body
            // and add only the date, which is empty when unset.
            return Line(segment, segment + " " + Date(segment.StartDateTime));
        }

        public SpanPNRSegment GetSpanLine(ArrivalUnknownSegment segment)
        {
            return Line(segment, segment.ToString());
        }

        public SpanPNRSegment GetSpanLine(HotelSegment segment, CurrentPnrScreenVM currentPnr)
        {
            // Null-conditional codes give empty text between the fixed spaces. Vendor XX, status
            // HK, 1 room, location AAA, 5 to 7 March and confirmation 123 give "HTL XX HK1 AAA
            // 05MAR-07MAR <name> CF-123". With a null vendor the line starts "HTL  HK1".
            return Line(segment, "HTL " + segment.Vendor?.Code + " " + segment.StatusCode + segment.NumberOfRooms.ToString(CultureInfo.InvariantCulture)
                + " " + segment.PropertyLocation?.Code + " " + Date(segment.StartDateTime) + "-" + Date(segment.EndDateTime) + " " + segment.PropertyName
                + Confirmation(segment.ConfirmationNumber));
        }

        public SpanPNRSegment GetSpanLine(HotelSegment segment, CurrentPnrScreenVM currentPnr, Gds gds)
        {
            // Produces the same line for every Gds value, because it forwards to the overload
            // above.
            return this.GetSpanLine(segment, currentPnr);
        }

        public SpanPNRSegment GetSpanLine(CarRentalSegment segment)
        {
            // When CarType is null, the null-conditional ToString yields null, which the
            // concatenation treats as empty text.
            return Line(segment, "CAR " + segment.Vendor?.Code + " " + segment.SegmentStatus + segment.SegmentNumberOfCars.ToString(CultureInfo.InvariantCulture)
                + " " + segment.Location?.Code + " " + Date(segment.StartDateTime) + "-" + Date(segment.EndDateTime) + " " + segment.CarType?.ToString()
                + Confirmation(segment.ConfirmationNumber));
        }

        public SpanPNRSegment GetSpanLine(TrainSegment segment)
        {
            return Line(segment, segment + " " + Date(segment.StartDateTime));
        }

        public SpanPNRSegment GetSpanLine(DueOrPaidSegment segment)
        {
            return Line(segment, segment.ToString());
        }

        public SpanPNRSegment GetSpanLine(OtherSegment segment)
        {
            return Line(segment, segment + " " + Date(segment.StartDateTime));
        }

        public SpanPNRSegment GetSpanLine(CruiseSegment segment)
        {
            return Line(segment, segment + " " + Date(segment.StartDateTime));
        }

        private static string Confirmation(string number)
        {
            // Both null and empty give nothing. "123" gives " CF-123" with its own leading space,
            // so it is appended straight after the last field.
            return string.IsNullOrEmpty(number) ? string.Empty : " CF-" + number;
        }

        private static string Date(DateTime date)
        {
            // DateTime.MinValue marks an unset date and gives empty text. The invariant culture
            // keeps English month abbreviations whatever the user's culture, so 5 March becomes
            // 05MAR.
            return date == DateTime.MinValue ? string.Empty : date.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
        }

        private static SpanPNRSegment Line(Segment segment, string text)
        {
            var span = new SpanPNRSegment { Segment = segment };
            // The number is padded to two characters: 3 becomes " 3" and 12 stays "12". Three
            // digits are not cut and shift the rest of the line by one.
            span.Inlines.Add(new SmartRun(segment.SegmentNumber.ToString(CultureInfo.InvariantCulture).PadLeft(2) + " " + text));
            // Every line ends with its own break, so spans can be appended one after another
            // without extra separators.
            span.Inlines.Add(new LineBreak());
            return span;
        }
    }
}

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// The line of one itinerary segment in the PNR viewer.
    /// </summary>
    public class SpanPNRSegment : Span
    {
        /// <summary>
        /// The segment the line was built from, set by Line when the span is created.
        /// </summary>
        public Segment Segment { get; set; }

        /// <summary>Shows the host's answer to selling the segment under its line.</summary>
        public void ShowSegmentSellResponse(Span response)
        {
            // The response goes after the span's existing line break, so it appears below the
            // segment line, followed by a break of its own.
            this.Inlines.Add(response);
            this.Inlines.Add(new LineBreak());
        }
    }
}
