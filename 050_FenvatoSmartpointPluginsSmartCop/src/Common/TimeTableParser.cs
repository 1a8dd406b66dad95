/*
 * Converts a fixed-width timetable response, one string per line, into TimeTable records. The GDS
 * value picks the column layout. Sabre lines must be exactly 61 characters long, and every other
 * GDS value requires exactly 63. Lines of any other length are dropped without error, and the
 * first line is always skipped. Each layout reads its fields at fixed character offsets and sets
 * seven day flags to "Yes" or "No".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public class TimeTableParser
    {
        /// <summary>
        /// An empty or one-line response returns an empty list. Any GDS value other than Sabre goes
        /// through the Apollo layout.
        /// </summary>
        public List<TimeTable> Parse(List<string> response, GDS gds)
        {
            var list = new List<TimeTable>();
            var index = 0;
            foreach (var line in response)
            {
                //skip first line
                if (index > 0)
                {
                    if (gds == GDS.Sabre)
                    {
                        if (line.Length == 61)
                        {
                            list.Add(ProcessLine(line));
                        }
                    }
                    else
                    {
                        if (line.Length == 63)
                        {
                            list.Add(ProcessLineApollo(line));
                        }
                    }
                }
                index++;
            }
            return list;
        }

        /// <summary>
        /// Sabre layout: the from date is read from columns 0–4 and the to date from 8–12, both
        /// converted by MyHelper. Days come from 17–24, and times are parsed as "HHmm" from 36–39
        /// and 42–45. Origin is trimmed from four characters, while Destination and Equipment keep
        /// their three raw characters. Carrier is not set by this layout.
        /// </summary>
        private TimeTable ProcessLine(string line)
        {
            var tt = new TimeTable();
            tt.FromDate = MyHelper.ConvertToDate(line.Substring(0, 5));
            tt.ToDate = MyHelper.ConvertToDate(line.Substring(8, 5));
            SetDaysOperate(tt, line.Substring(17, 8));
            tt.Origin = line.Substring(26, 4).Trim();
            tt.Destination = line.Substring(31, 3);
            tt.DepartureTime = MyHelper.ConvertToTime(line.Substring(36, 4), "HHmm");
            tt.ArrivalTime = MyHelper.ConvertToTime(line.Substring(42, 4), "HHmm");
            tt.FlightNumber = line.Substring(47, 7).Trim();
            tt.Equipment = line.Substring(56, 3);
            return tt;
        }

        /// <summary>
        /// Apollo layout: dates and times are kept as raw substrings rather than converted, and
        /// only the times are trimmed. Carrier is read from columns 1–2 and the flight number from
        /// 4–7. The 13 characters from column 9 hold the day slots.
        /// </summary>
        private TimeTable ProcessLineApollo(string line)
        {
            var tt = new TimeTable();
            tt.Origin = line.Substring(36, 3);
            tt.Destination = line.Substring(39, 3);
            tt.Carrier = line.Substring(1, 2);
            tt.FlightNumber = line.Substring(4, 4);
            tt.FromDate = line.Substring(24, 5);
            tt.ToDate = line.Substring(30, 5);

            tt.DepartureTime = line.Substring(42, 6).Trim();
            tt.ArrivalTime = line.Substring(48, 6).Trim();
            tt.Equipment = line.Substring(56, 3);

            var daysOperate = line.Substring(9, 13);
            SetDaysOperateApollo(tt, daysOperate);
            return tt;
        }

        private void SetDaysOperate(TimeTable tt, string value)
        {
            // Splits on '.' and marks a day Yes when any piece contains its digit, with 1 for
            // Monday through 7 for Sunday. "1.3.5" gives Monday, Wednesday and Friday. A run with
            // no dots, such as "12345", also marks Monday to Friday because only digit presence is
            // tested.
            var daysOperate = value.Split(new[] { '.' });
            tt.Mon = daysOperate.Any(x => x.Contains("1")) ? "Yes" : "No";
            tt.Tue = daysOperate.Any(x => x.Contains("2")) ? "Yes" : "No";
            tt.Wed = daysOperate.Any(x => x.Contains("3")) ? "Yes" : "No";
            tt.Thu = daysOperate.Any(x => x.Contains("4")) ? "Yes" : "No";
            tt.Fri = daysOperate.Any(x => x.Contains("5")) ? "Yes" : "No";
            tt.Sat = daysOperate.Any(x => x.Contains("6")) ? "Yes" : "No";
            tt.Sun = daysOperate.Any(x => x.Contains("7")) ? "Yes" : "No";
        }

        //Parser for apollo
        private void SetDaysOperateApollo(TimeTable tt, string value)
        {
            // Slots are positional and start on Sunday; a blank slot yields an empty string,
            // meaning the day does not operate. Each slot is read at its own column.
            var daysOperate = Enumerable.Range(0, 7).Select(i => value.Substring(i * 2, 1).Trim()).ToArray();
            // Slot i is read at index i*2, so the 13-character value supplies characters 0, 2, 4 …
            // 12. Any non-blank character, even '.', counts as Yes.
            tt.Sun = string.IsNullOrEmpty(daysOperate[0]) ? "No" : "Yes";
            tt.Mon = string.IsNullOrEmpty(daysOperate[1]) ? "No" : "Yes";
            tt.Tue = string.IsNullOrEmpty(daysOperate[2]) ? "No" : "Yes";
            tt.Wed = string.IsNullOrEmpty(daysOperate[3]) ? "No" : "Yes";
            tt.Thu = string.IsNullOrEmpty(daysOperate[4]) ? "No" : "Yes";
            tt.Fri = string.IsNullOrEmpty(daysOperate[5]) ? "No" : "Yes";
            tt.Sat = string.IsNullOrEmpty(daysOperate[6]) ? "No" : "Yes";
        }
    }
}
