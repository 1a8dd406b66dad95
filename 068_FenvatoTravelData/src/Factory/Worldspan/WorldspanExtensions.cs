namespace Fenvato.TravelData.Factory.Worldspan
{
    using System;
    using System.Globalization;
    using System.Xml;
    using Fenvato.TravelData.Helpers;
    using Fenvato.CommonLibrary.Helpers;

    /// <summary>
    /// Worldspan XML Extensions
    /// </summary>
    internal static class WorldspanExtensions
    {
        /// <summary>
        /// Converts a date to string in the standard format used in web service requests.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>Date as string</returns>
        internal static string ToWebServiceDateString(this DateTime date)
        {
            // Gives day and upper-case month only, e.g. 5 March becomes "05MAR"; the year is never
            // sent.
            return date.ToString("ddMMM", DateTimeFormatInfo.InvariantInfo).ToUpper(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value in an XML node to a floating point number.
        /// </summary>
        /// <param name="node">The XML node.</param>
        /// <param name="amountNodeName">Name of the amount node.</param>
        /// <returns>Value converted to a double.</returns>
        internal static double ToDouble(this XmlNode node, string amountNodeName)
        {
            var amountText = node.ToString(amountNodeName);
            var amount = -1D;
            // AllowDecimalPoint alone rejects a sign, thousands separators and exponents, so
            // "-12.50" or "1,200" throws.
            if (string.IsNullOrEmpty(amountText) || !double.TryParse(amountText, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out amount))
            {
                throw new FormatException("Invalid value for amount");
            }

            return amount;
        }

        internal static DateTime ToDateTime(this XmlNode node, string dateSubnodeName, string timeSubnodeName)
        {
            // Both subnodes are required; a missing one throws NullReferenceException instead of
            // returning a default.
            var dateText = node.SelectSingleNode(dateSubnodeName).InnerText;
            var timeText = node.SelectSingleNode(timeSubnodeName).InnerText;
            // The date text has no year, so the current year is appended, e.g. "05MAR" becomes
            // "05MAR" plus the year's digits, before parsing.
            var date = DateTime.Parse(dateText + DateTime.Now.Year.ToString("00", CultureInfo.InvariantCulture), DateTimeFormatInfo.InvariantInfo);

            // A date earlier than today is taken to be next year, so a March flight read in
            // December moves to the following March.
            if (date < DateTime.Today)
            {
                date = date.AddYears(1);
            }

            // The time is padded to four digits, so 745 becomes "0745", which gives 07:45.
            timeText = int.Parse(timeText, NumberFormatInfo.InvariantInfo).ToString("0000", NumberFormatInfo.InvariantInfo);
            return new DateTime(date.Year, date.Month, date.Day, int.Parse(timeText.Substring(0, 2), NumberFormatInfo.InvariantInfo), int.Parse(timeText.Substring(2, 2), NumberFormatInfo.InvariantInfo), 0);
        }

        internal static DateTime ToDateTime(this XmlNode node, string dateSubnodeName, string timeSubnodeName, string dayChangeNodeName)
        {
            var date = ToDateTime(node, dateSubnodeName, timeSubnodeName);

            var dayChangeText = node.ToString(dayChangeNodeName);
            // A missing or empty day-change node leaves the date unchanged; a negative value moves
            // it back.
            if (!string.IsNullOrEmpty(dayChangeText))
            {
                var dayChangeNumber = int.Parse(dayChangeText, NumberFormatInfo.InvariantInfo);
                date = date.AddDays(dayChangeNumber);
            }

            return date;
        }
    }
}
