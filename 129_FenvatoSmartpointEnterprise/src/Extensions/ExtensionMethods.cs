namespace Fenvato.Smartpoint.Enterprise.Extensions
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    using Fenvato.TravelData;

    /// <summary>
    /// Extension methods of the enterprise framework on the travel model.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// The "/S&lt;segment&gt;L&lt;leg&gt;&lt;direction&gt;&lt;journey type&gt;/CL-" token that starts the description of
        /// a rail (TUR) segment, for example "/S1L2OD/CL-STD/".
        /// </summary>
        private static readonly Regex RailSegmentDescription = new Regex(@"/S[0-9]+L[0-9]+[SOR][DI]/CL-", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// An amount with two decimals and a dot, whatever the culture: 1234.5 gives "1234.50".
        /// </summary>
        public static string ToPrice(this double amount)
        {
            return amount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whether a passive segment is a rail segment: its description follows the rail segment
        /// layout ("/S1L1OD/CL-...").
        /// </summary>
        public static bool IsRailSegment(this OtherSegment segment)
        {
            return segment != null && !string.IsNullOrEmpty(segment.Description) && RailSegmentDescription.IsMatch(segment.Description);
        }

        /// <summary>
        /// The long date of the current culture followed by the 24-hour time, for example
        /// "Friday, March 15, 2024 14:05".
        /// </summary>
        public static string ToLongDate24Hours(this DateTime date)
        {
            return date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern + " HH:mm", CultureInfo.CurrentCulture);
        }
    }
}
