/*
 * Chooses between 12-hour and 24-hour time display for a terminal connection and formats times
 * accordingly. The host user setting IsTwelveHoursTimeSetting decides when it has a value; when it
 * is null, Amadeus connections use 12-hour and all others 24-hour. GetTimeStringPattern returns a
 * .NET format pattern, while ToTimeString builds a compact five-character host-style string by
 * hand.
 */
namespace Fenvato.Smartpoint.Helpers
{
    using System;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;

    /// <summary>
    /// Helper methods to provide information on Date/Time.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Gets the timestring pattern.
        /// </summary>
        /// <returns>A <see cref="System.String"/> value describing the time string pattern.</returns>
        public static string GetTimeStringPattern()
        {            
            string value = string.Empty;

            // IsTwelveHoursTimeSetting is a nullable bool: true means 12-hour, false 24-hour, and
            // null falls through to the GDS default below.
            if (UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.IsTwelveHoursTimeSetting != null)
            {
                if (UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.IsTwelveHoursTimeSetting == true)
                {
                    // With this pattern 13:05 formats as "01:05" plus the culture's PM designator,
                    // which differs from the " 105P" that ToTimeString produces.
                    value = "hh:mmtt";
                }
                else
                {
                    value = "HH:mm";
                }
            }
            else
            {
                // This method reads the GDS from the current terminal control, whereas
                // ToTimeString(DateTime, Connection) reads it from the connection's type.
                if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Amadeus)
                {
                    value = "hh:mmtt";
                }
                else
                {
                    value = "HH:mm";
                }                
            }
           
            return value;            
        }

        /// <summary>
        /// Converts to timestring.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>A <see cref="System.String"/> containing the time</returns>
        public static string ToTimeString(DateTime dateTime)
        {
           // Uses the current terminal control's connection; callers holding another connection
           // use the overload below.
           return ToTimeString(dateTime, UIHelper.Instance.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Converts to timestring.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="connection">The connection.</param>
        /// <returns>A <see cref="System.String"/> containing the time.</returns>
        public static string ToTimeString(DateTime dateTime, Connection connection)
        {
            string value = string.Empty;
            if (connection.HostUserSettings.IsTwelveHoursTimeSetting != null)
            {
                if (connection.HostUserSettings.IsTwelveHoursTimeSetting == true)
                {
                    value = GetTwelveHourTime(dateTime);
                }
                else
                {
                    value = GetTwentyFourHourTime(dateTime);
                }
            }
            else
            {
                // Same fallback as GetTimeStringPattern when the user setting has no value.
                if (connection.ConnectionType.Gds == Gds.Amadeus)
                {
                    value = GetTwelveHourTime(dateTime);
                }
                else
                {
                    value = GetTwentyFourHourTime(dateTime);
                }
            }

            return value;
        }

        /// <summary>
        /// Gets time in 24 hour format.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>A <see cref="System.String"/> containing the time.</returns>
        private static string GetTwentyFourHourTime(DateTime dateTime)
        {
            // Return the time in format: HHmm
            var time = dateTime.Hour.ToString().PadLeft(2, '0')
                     + dateTime.Minute.ToString().PadLeft(2, '0');

            // Hours and minutes are zero-padded and the four digits padded right to five
            // characters, e.g. 09:05 gives "0905 ", so both formats are five wide.
            return time.PadRight(5, ' ');
        }

        /// <summary>
        /// Gets the time in 12 hour format.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>A <see cref="System.String"/> containing time.</returns>
        private static string GetTwelveHourTime(DateTime dateTime)
        {
            // Return the time in format: hmmA/P/N
            string time = string.Empty;
            // The hour starts as the 24-hour value and the period as "A", which stays for every
            // time before noon.
            int hoursInTwelveHourFormat = dateTime.Hour;
            string period = "A";
            if (dateTime.Hour >= 12)                
            {
                if (hoursInTwelveHourFormat != 12)
                {
                    // Hours 13 to 23 become 1 to 11, while 12 stays 12.
                    hoursInTwelveHourFormat = hoursInTwelveHourFormat - 12;
                }

                // Exactly 12:00 is marked "N"; every other time from noon on gets "P", e.g. 12:30
                // gives "1230P".
                period = (dateTime.Hour == 12 && dateTime.Minute == 00) ? "N" : "P";
            }

            if (dateTime.Hour == 00)
            {
                // Hour 0 is shown as 12 with period "A", e.g. 00:30 gives "1230A".
                hoursInTwelveHourFormat = 12;
            }

            time = hoursInTwelveHourFormat.ToString() + dateTime.Minute.ToString().PadLeft(2, '0') + period;

            // The hour is not padded, so one-digit hours give four characters and are padded left,
            // e.g. 13:05 gives " 105P" and 09:05 gives " 905A".
            return time.PadLeft(5, ' ');
        }
    }
}
