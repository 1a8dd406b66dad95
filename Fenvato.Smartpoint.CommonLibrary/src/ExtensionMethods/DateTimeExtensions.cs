using System;
using System.Globalization;

namespace Fenvato.Smartpoint.CommonLibrary.ExtensionMethods
{
    /// <summary>
    /// Dates and times written the way host entries and displays write them: upper-case month
    /// abbreviations in the invariant culture (05JAN), 24-hour times without a separator (0930).
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>05JAN</summary>
        public static string ToDDMMMFormatString(this DateTime date)
        {
            return date.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
        }

        /// <summary>05JAN24</summary>
        public static string ToDDMMMYYFormatString(this DateTime date)
        {
            return date.ToString("ddMMMyy", CultureInfo.InvariantCulture).ToUpperInvariant();
        }

        /// <summary>05JAN2024</summary>
        public static string ToDDMMMYYYYFormatString(this DateTime date)
        {
            return date.ToString("ddMMMyyyy", CultureInfo.InvariantCulture).ToUpperInvariant();
        }

        /// <summary>0930 (24-hour clock)</summary>
        public static string ToHHMMFormatString(this DateTime date)
        {
            return date.ToString("HHmm", CultureInfo.InvariantCulture);
        }

        /// <summary>0930 (24-hour clock), as <see cref="ToHHMMFormatString(DateTime)"/>.</summary>
        public static string TOHHMMFormatString(this DateTime date)
        {
            return date.ToHHMMFormatString();
        }

        /// <summary>The day of the week in three upper-case letters: MON.</summary>
        public static string ToDDDFormatString(this DateTime date)
        {
            return date.ToString("ddd", CultureInfo.InvariantCulture).ToUpperInvariant();
        }

        /// <summary>A duration as whole hours and minutes: 2 h 5 min gives 0205, 27 h gives 2700.</summary>
        public static string ToHHMMFormatString(this TimeSpan duration)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:00}{1:00}", (int)duration.TotalHours, duration.Minutes);
        }

        /// <summary>A duration as whole hours and minutes with a colon: 2 h 5 min gives 02:05.</summary>
        public static string TOHHMMWithColonFormatString(this TimeSpan duration)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", (int)duration.TotalHours, duration.Minutes);
        }
    }
}
