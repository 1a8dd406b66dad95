/*
 * Tests Smart Copy's TimeTableParser on a host timetable answer for GDS.Elsavan, where one
 * 63-character flight line sits between a heading and an end line. The result must be exactly one
 * row, holding the line's carrier, flight, route, dates, times, equipment and seven "Yes"/"No" day
 * flags. A third test sets the hotel grid's info and direction columns to opposite values, checks
 * that each keeps its own, and restores both afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Xunit;

namespace Fenvato.Tests.Plugins.SmartCopy
{
    // Smart Copy's timetable grid (#CTT) is read from the host's timetable answer, one row per
    // flight line after the heading.
    public class TimetableCopyTests
    {
        [Fact]
        public void Each_flight_line_of_the_timetable_answer_becomes_a_row_with_its_days_of_operation()
        {
            string flight = " UA 1234 S M T W T F S  01JAN 31MAR DENSFO  800A  945A  320    ";
            // The heading and "END OF DISPLAY" lines must yield no rows, because the assertions
            // below call Single on the result.
            var answer = new List<string> { "DEN SFO 01JAN TIMETABLE", flight, "END OF DISPLAY" };
            // Pins the fixture's length, so an edit that changes the literal's spacing fails here
            // rather than in the field checks below.
            Assert.Equal(63, flight.Length);

            List<TimeTable> rows = new TimeTableParser().Parse(answer, GDS.Elsavan);

            TimeTable row = rows.Single();
            Assert.Equal("UA", row.Carrier);
            Assert.Equal("1234", row.FlightNumber);
            Assert.Equal("DEN", row.Origin);
            Assert.Equal("SFO", row.Destination);
            Assert.Equal("01JAN", row.FromDate);
            Assert.Equal("31MAR", row.ToDate);
            Assert.Equal("800A", row.DepartureTime);
            Assert.Equal("945A", row.ArrivalTime);
            Assert.Equal("320", row.Equipment);
            // The flags run Sunday to Saturday; the line shows all seven day letters "S M T W T F
            // S", so every flag is "Yes".
            Assert.Equal(new[] { "Yes", "Yes", "Yes", "Yes", "Yes", "Yes", "Yes" }, new[] { row.Sun, row.Mon, row.Tue, row.Wed, row.Thu, row.Fri, row.Sat });
        }

        [Fact]
        public void A_flight_that_does_not_fly_every_day_gets_its_own_days_of_operation()
        {
            // Blanks replace the letters for Sunday, Tuesday, Thursday and Saturday, leaving only
            // M, W and F.
            string flight = " UA 1234   M   W   F    01JAN 31MAR DENSFO  800A  945A  320    ";
            var answer = new List<string> { "DEN SFO 01JAN TIMETABLE", flight, "END OF DISPLAY" };
            Assert.Equal(63, flight.Length);

            TimeTable row = new TimeTableParser().Parse(answer, GDS.Elsavan).Single();

            // Only the Monday, Wednesday and Friday slots, whose letters remain, read "Yes".
            Assert.Equal(new[] { "No", "Yes", "No", "Yes", "No", "Yes", "No" }, new[] { row.Sun, row.Mon, row.Tue, row.Wed, row.Thu, row.Fri, row.Sat });
        }

        [Fact]
        public void The_hotel_grid_direction_column_is_shown_or_hidden_apart_from_the_info_column()
        {
            var columns = new HotelColumnSettings();
            // The current values are saved so that the finally block puts the settings back, even
            // when an assertion fails.
            bool info = columns.Info, direction = columns.Direction;
            try
            {
                columns.Info = false;
                columns.Direction = true;

                Assert.False(columns.Info);
                Assert.True(columns.Direction);
            }
            finally
            {
                columns.Info = info;
                columns.Direction = direction;
            }
        }
    }
}
