/*
 * Turns the short date and time texts found in host replies into DateTime values, and turns a time
 * back into a 12-hour text with an A or P suffix. The ddMMM overloads pad a 4-character day-month
 * to 5 and parse it with the invariant culture. A date that parses but lies before today moves to
 * next year, unless addYear is false. Text that does not parse in the current year is tried again
 * with next year appended. Bad lengths and failed parses throw a plain Exception, while
 * ddMmToDateTime returns null and ToTime returns DateTime.MinValue.
 */
namespace Fenvato.TravelData.Helpers
{
    using System;
    using System.Globalization;

    /// <summary>DateTimeHelper</summary>
    public static class DateTimeHelper
    {
        /// <summary>The dd mm to date time.</summary>
        /// <param name="date">The date.</param>
        /// <returns>The Fenvato.Hap.Managed.TravelData.Helpers. date time helper</returns>
        internal static DateTime? ddMmToDateTime(string date)
        {
            // Needs at least 3 characters, and all of them must parse as an integer. Otherwise the
            // result is null.
            if (!String.IsNullOrEmpty(date) && date.Length >= 3)
            {
                try
                {
                    int i;
                    if (Int32.TryParse(date, out i))
                    {
                        int month, year;
                        // With 3 digits the month is one digit: "312" gives month 3 and year 2000
                        // + 12. With more digits the first two are the month: "1230" gives month
                        // 12 and year 2000 + 30.
                        if (date.Length == 3)
                        {
                            month = Int32.Parse(date.Substring(0, 1), NumberFormatInfo.InvariantInfo);
                            year = Int32.Parse(date.Substring(1), NumberFormatInfo.InvariantInfo) + 2000;
                        }
                        else
                        {
                            month = Int32.Parse(date.Substring(0, 2), NumberFormatInfo.InvariantInfo);
                            year = Int32.Parse(date.Substring(2), NumberFormatInfo.InvariantInfo) + 2000;
                        }

                        // The day is always 1. A month outside 1 to 12, such as in "1412", makes
                        // DateTime throw, and the catch returns null.
                        return new DateTime(year, month, 1);
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>The dd mm to date time.</summary>
        /// <param name="date">The date.</param>
        /// <returns>The Fenvato.Hap.Managed.TravelData.Helpers. date time helper</returns>
        public static DateTime ddMMMToDateTime(string date)
        {
            DateTime retVal = DateTime.MinValue;

            // A single-digit day is padded, so "5JAN" becomes "05JAN". Any other length except 5
            // throws.
            if (date.Length < 5)
            {
                date = "0" + date;
            }

            if (date.Length == 5)
            {
                // Without a year in the format, the current year is used. A failed parse leaves
                // retVal at MinValue, which the next check treats as failure.
                DateTime.TryParseExact(date, "ddMMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
            }
            else
            {
                throw new Exception("Not a valid DateTime");
            }

            // The retry only helps when the day-month is invalid this year but valid next year.
            // For example, "29FEB" parses this way in the year before a leap year.
            if (retVal.Date == DateTime.MinValue)
            {
                var year = DateTime.Now.AddYears(1).Year.ToString();
                bool isTrue = DateTime.TryParseExact(date + year, "ddMMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
                if (!(isTrue))
                {
                    throw new Exception("Not a valid DateTime");
                }
            }
            else if (retVal.Date < DateTime.Now.Date)
            {
                retVal = retVal.AddYears(1);
            }

            return retVal;
        }

        /// <summary>Gets the ddmmm to date time.</summary>
        /// <param name="date">The date.</param>
        /// <param name="addYear">if set to <c>true</c> [add year].</param>
        /// <returns>The Fenvato.Hap.Managed.TravelData.Helpers. date time helper</returns>
        public static DateTime ddMMMToDateTime(string date, bool addYear)
        {
            DateTime retVal = DateTime.MinValue;

            if (date.Length < 5)
            {
                date = "0" + date;
            }

            if (date.Length == 5)
            {
                DateTime.TryParseExact(date, "ddMMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
            }
            else
            {
                throw new Exception("Not a valid DateTime");
            }

            if (retVal.Date == DateTime.MinValue)
            {
                var year = DateTime.Now.AddYears(1).Year.ToString();
                bool isTrue = DateTime.TryParseExact(date + year, "ddMMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
                if (!(isTrue))
                {
                    throw new Exception("Not a valid DateTime");
                }
            }
            else if (retVal.Date < DateTime.Now.Date && addYear)
            {
                retVal = retVal.AddYears(1);
            }

            return retVal;
        }

        /// <summary>The dd mm to date time.</summary>
        /// <param name="sCheckInDate">The date.</param>
        /// <param name="hour">The hour.</param>
        /// <returns>The Fenvato.Hap.Managed.TravelData.Helpers. date time helper</returns>
        public static DateTime ddMMMToDateTime(string sCheckInDate, string hour)
        {
            DateTime retVal = DateTime.MinValue;

            if (sCheckInDate.Length < 5)
            {
                sCheckInDate = "0" + sCheckInDate;
            }

            if (sCheckInDate.Length == 5)
            {
                // The hour must be four digits in 24-hour form. For example, "5JAN" with "0930"
                // parses "05JAN 0930".
                DateTime.TryParseExact(sCheckInDate + " " + hour, "ddMMM HHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
            }
            else
            {
                throw new Exception("Not a valid DateTime");
            }

            if (retVal.Date == DateTime.MinValue)
            {
                var year = DateTime.Now.AddYears(1).Year.ToString();

                // On retry the year goes between the day-month and the time, so the text matches
                // "ddMMMyyyy HHmm".
                bool isTrue = DateTime.TryParseExact(sCheckInDate + year + " " + hour, "ddMMMyyyy HHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
                if (!(isTrue))
                {
                    throw new Exception("Not a valid DateTime");
                }
            }
            else if (retVal.Date < DateTime.Now.Date)
            {
                retVal = retVal.AddYears(1);
            }

            return retVal;
        }

        /// <summary>The dd mm to date time.</summary>
        /// <param name="sCheckInDate">The date.</param>
        /// <param name="hour">The hour.</param>
        /// <param name="addYear">if set to <c>true</c> [add year].</param>
        /// <returns>The Fenvato.Hap.Managed.TravelData.Helpers. date time helper</returns>
        public static DateTime ddMMMToDateTime(string sCheckInDate, string hour, bool addYear)
        {
            DateTime retVal = DateTime.MinValue;

            if (sCheckInDate.Length < 5)
            {
                sCheckInDate = "0" + sCheckInDate;
            }

            if (sCheckInDate.Length == 5)
            {
                DateTime.TryParseExact(sCheckInDate + " " + hour, "ddMMM HHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
            }
            else
            {
                throw new Exception("Not a valid DateTime");
            }

            if (retVal.Date == DateTime.MinValue)
            {
                var year = DateTime.Now.AddYears(1).Year.ToString();

                bool isTrue = DateTime.TryParseExact(sCheckInDate + year + " " + hour, "ddMMMyyyy HHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
                if (!(isTrue))
                {
                    throw new Exception("Not a valid DateTime");
                }
            }
            else if (retVal.Date < DateTime.Now.Date && addYear)
            {
                retVal = retVal.AddYears(1);
            }

            return retVal;
        }

        /// <summary>The dd mm yyyy DD mm mm y yy y to date time.</summary>
        /// <param name="sCheckInDate">The s check in date.</param>
        /// <returns>The Fenvato.Hap.Managed.TravelData.Helpers. date time helper</returns>
        public static DateTime ddMMyyyyToDateTime(string sCheckInDate)
        {
            // Expects "ddMMMyyyy", e.g. "05JAN2025". An 8-character input is padded with a leading
            // zero. The given year is kept, even for a date in the past.
            DateTime retVal = DateTime.MinValue;

            if (sCheckInDate.Length < 9)
            {
                sCheckInDate = "0" + sCheckInDate;
            }

            if (sCheckInDate.Length == 9)
            {
                // Parses the year as given, so no move to next year is made for past dates.
                DateTime.TryParseExact(sCheckInDate, "ddMMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
            }
            else
            {
                throw new Exception("Not a valid DateTime");
            }

            if (retVal.Date == DateTime.MinValue)
            {
                var year = DateTime.Now.AddYears(1).Year.ToString();
                bool isTrue = DateTime.TryParseExact(sCheckInDate + year, "ddMMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out retVal);
                if (!(isTrue))
                {
                    throw new Exception("Not a valid DateTime");
                }
            }

            return retVal;
        }

        /// <summary>The ToTime .</summary>
        /// <param name="sTime">The s time.</param>
        /// <returns>The time.</returns>
        internal static DateTime ToTime(string sTime)
        {
            // Returns DateTime.MinValue for empty input, for lengths other than 2 to 5, and when
            // parsing fails. A parsed time carries today's date.
            DateTime time = DateTime.MinValue;
            if (!String.IsNullOrEmpty(sTime))
            {
                // A 2-character time is a one-digit hour plus suffix. For example, "3P" becomes
                // "03P" and gives 15:00.
                if (sTime.Length == 2)
                {
                    sTime = "0" + sTime;
                }

                if (sTime.Length == 3)
                {
                    int hour = 0;
                    Int32.TryParse(sTime.Substring(0, 2), out hour);
                    // "12A" is midnight and "12P" noon; other suffixes keep the 12 as written.
                    if (hour == 12 && (sTime[2] == 'A' || sTime[2] == 'P'))
                    {
                        hour = 0;
                    }
                    if (sTime[2] == 'P')
                    {
                        hour += 12;
                    }

                    // Only the hour is set, so minutes are zero. For example, "09A" gives 09:00,
                    // and a suffix other than A or P leaves the hour as written.
                    DateTime.TryParseExact(hour.ToString("00"), "HH", CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
                }
                else if (sTime.Length == 4 || sTime.Length == 5)
                {
                    // The suffix is the last character. For example, "930A" reads hour 9 and
                    // minute 30, and "1230P" reads hour 12 and minute 30.
                    int index = sTime.Length == 4 ? 3 : 4;

                    if (sTime[index] == 'A' || sTime[index] == 'P' || sTime[index] == 'M')
                    {
                        int hour = 0;
                        int minute = 0;

                        if (sTime.Length == 4)
                        {
                            Int32.TryParse(sTime.Substring(0, 1), out hour);
                            Int32.TryParse(sTime.Substring(1, 2), out minute);
                        }
                        else
                        {
                            Int32.TryParse(sTime.Substring(0, 2), out hour);
                            Int32.TryParse(sTime.Substring(2, 2), out minute);
                        }

                        // For A and P, hour 12 first becomes 0, so "1230A" gives 00:30 and "1230P"
                        // gives 12:30. The M suffix keeps the hour, so "1200M" gives 12:00.
                        if (hour == 12 && sTime[index] != 'M')
                        {
                            hour = 0;
                        }
                        if (sTime[index] == 'P')
                        {
                            hour += 12;
                        }

                        DateTime.TryParseExact(hour.ToString("00") + minute.ToString("00"), "HHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
                    }
                    else
                    {
                        // Without an A, P or M suffix, the text is read as a plain 24-hour "HHmm",
                        // for example "0930".
                        DateTime.TryParseExact(sTime, "HHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
                    }
                }
            }

            return time;
        }

        /// <summary>Gets API time from date.</summary>
        /// <param name="time">The time.</param>
        /// <returns>API time.</returns>
        internal static string GetAPTimeFromDate(DateTime time)
        {
            // Builds hour, minute and suffix, such as 13:05 giving "0105P". Noon and midnight
            // write the hour as 00, so 12:30 gives "0030P" and 00:15 gives "0015A". ToTime turns
            // both back into the same time.
            string apTime = string.Empty;

            int hours = time.Hour;
            int minutes = time.Minute;

            if (hours >= 12)
            {
                apTime += (hours - 12).ToString("00", CultureInfo.InvariantCulture);
            }
            else
            {
                apTime += hours.ToString("00", CultureInfo.InvariantCulture);
            }

            apTime += minutes.ToString("00", CultureInfo.InvariantCulture);

            if (hours >= 12)
            {
                apTime += "P";
            }
            else
            {
                apTime += "A";
            }

            return apTime;
        }
    }
}
