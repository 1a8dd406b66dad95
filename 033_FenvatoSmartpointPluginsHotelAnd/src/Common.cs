using System;
using System.Globalization;

namespace Fenvato.Smartpoint.Plugins.HotelAndCarSearch
{
    /// <summary>
    /// Date helpers of the search forms.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// Reads a DDMMM date (for example "05MAR", as the forms show it) as the first such day
        /// from today on: this year's, or next year's once this year's has gone by.
        /// </summary>
        internal static DateTime GetFutureDateTime(string ddmmm)
        {
            DateTime today = DateTime.Today;
            DateTime thisYear = DateTime.ParseExact(ddmmm.Trim().ToUpperInvariant() + today.Year.ToString(CultureInfo.InvariantCulture), "ddMMMyyyy", CultureInfo.InvariantCulture);
            return thisYear < today ? thisYear.AddYears(1) : thisYear;
        }
    }
}
