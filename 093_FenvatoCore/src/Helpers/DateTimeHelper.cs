/*
 * Extension methods that turn dates into upper-case day-and-month strings and compare dates while
 * ignoring the time of day.
 */
using System;
using System.Globalization;

namespace Fenvato.Core.Helpers
{
    public static class DateTimeHelper
    {
        private const string SmartpointDateFormat = "ddMMM";
        private const string WorldspanDateFormat = "ddMMM";

        public static string ToSmartpointDateString(this DateTime date)
        {
            // The format gives a two-digit day and the invariant three-letter month, so a day 5 in
            // March becomes "05MAR".
            return date.ToString(SmartpointDateFormat,CultureInfo.InvariantCulture).ToUpper(); 
        }

        public static string ToWorldspanDateString(this DateTime date)
        {
            return date.ToString(WorldspanDateFormat, CultureInfo.InvariantCulture).ToUpper();
        }

        public static bool AreDatesEqual(this DateTime date, DateTime compareDate)
        {
            // Only the calendar dates are compared, so times on the same day count as equal.
            return date.Date.Equals(compareDate.Date);
        }
    }
}
