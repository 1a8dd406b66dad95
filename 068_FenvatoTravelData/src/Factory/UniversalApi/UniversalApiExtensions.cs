using System;
using Fenvato.TravelData.UniversalApiAir;
using Fenvato.TravelData.Properties;
using System.Linq;
using System.Globalization;
using Newtonsoft.Json;

namespace Fenvato.TravelData.Factory.UniversalApi
{
    /// <summary>
    /// Extensions for Universal API.
    /// </summary>
    internal static class UniversalApiExtensions
    {
        /// <summary>
        /// To the web service date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>A string.</returns>
        internal static string ToWebServiceDate(this DateTime date)
        {
            // Formats with the invariant culture so the date is always four-digit year, month, day
            // with hyphens, whatever the server culture, e.g. 2024-03-07.
            string returnedDate = date.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
            return returnedDate;
        }

        /// <summary>
        /// To the currency amount.
        /// </summary>
        /// <param name="currencyValue">The currency value.</param>
        /// <returns>A double.</returns>
        internal static double ToCurrencyAmount(this string currencyValue)
        {
            double amount = 0;

            // Values are expected as a three-letter currency code followed by the amount, e.g.
            // "USD123.45". Null, blank or code-only text yields zero.
            if (string.IsNullOrWhiteSpace(currencyValue) || currencyValue.Length <= 3)
            {
                return amount;
            }

            // Takes everything after the code; "USD123.45" gives "123.45".
            string amountText = currencyValue.Substring(3);

            // Only a sign and a decimal point are allowed, so text with thousands separators or
            // exponents fails and the method returns zero.
            if (double.TryParse(amountText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out amount))
            {
                return amount;
            }

            return amount;
        }

        /// <summary>
        /// To the currency code.
        /// </summary>
        /// <param name="currencyValue">The currency value.</param>
        /// <returns>A string.</returns>
        internal static string ToCurrencyCode(this string currencyValue)
        {
            // The same length rule as ToCurrencyAmount applies, so a bare "USD" with no amount
            // yields an empty code rather than "USD".
            if (string.IsNullOrWhiteSpace(currencyValue) || currencyValue.Length <= 3)
            {
                return string.Empty;
            }

            return currencyValue.Substring(0, 3);
        }

        /// <summary>
        /// To the web service date time.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="time">The time.</param>
        /// <returns>A string.</returns>
        internal static string ToWebServiceDateTime(this DateTime date, TimeSpan? time)
        {
            string returnedDate = date.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);

            string returnedTime = string.Empty;
            if (time != null)
            {
                // The "hh" custom TimeSpan format shows only the hours component, so days are
                // dropped: 1.02:30:00 prints as 02:30:00. A null time gives a date-only string.
                returnedTime = "T" + time.Value.ToString("hh\\:mm\\:ss", DateTimeFormatInfo.InvariantInfo);
            }

            return returnedDate + returnedTime;
        }

        /// <summary>
        /// To the location.
        /// </summary>
        /// <param name="iataLocation">The iata location.</param>
        /// <returns>A Location.</returns>
        internal static Location ToLocation(this IataLocation iataLocation)
        {
            Location location;
            if (iataLocation.IsAirport)
            {
                location = new Airport
                {
                    Code = iataLocation.Code
                };
            }
            else
            {
                location = new City
                {
                    Code = iataLocation.Code
                };
            }
            return location;
        }

        /// <summary>
        /// To the location array.
        /// </summary>
        /// <param name="iataLocation">The iata location.</param>
        /// <returns>An array of typeSearchLocation.</returns>
        internal static typeSearchLocation[] ToLocationArray(this IataLocation iataLocation)
        {
            // The search request takes an array, so a single location is wrapped in a one-element
            // array.
            typeSearchLocation[] location = new typeSearchLocation[1] { new typeSearchLocation() };
            location[0].Item = iataLocation.ToLocation();
            return location;
        }

        /// <summary>
        /// To the duration.
        /// </summary>
        /// <param name="durationText">The duration text.</param>
        /// <returns>A TimeSpan.</returns>
        internal static TimeSpan ToDuration(this string durationText)
        {
            if (string.IsNullOrWhiteSpace(durationText))
            {
                return new TimeSpan();
            }

            string hourText = string.Empty;
            string minutes = string.Empty;

            // The last two characters are minutes and the rest is hours, e.g. "1345" gives 13 h 45
            // min. Text of one or two characters is all minutes, e.g. "45" gives 45 min.
            hourText = durationText.Substring(0, Math.Max(durationText.Length - 2, 0));
            minutes = durationText.Substring(Math.Max(durationText.Length - 2, 0));

            int hour;
            // Parse failures leave the value at zero, so non-numeric parts count as zero instead
            // of throwing.
            int.TryParse(hourText, out hour);
            int minute;
            int.TryParse(minutes, out minute);
            return new TimeSpan(hour, minute, 0);
        }

        /// <summary>
        /// To key.
        /// </summary>
        /// <param name="arrayIndex">Index of the array.</param>
        /// <returns>A string.</returns>
        internal static string ToKey(this int arrayIndex)
        {
            // Keys are one-based with a "T" suffix: index 0 gives "1T".
            string arrayIndexString = (arrayIndex + 1).ToString(NumberFormatInfo.InvariantInfo);
            arrayIndexString = arrayIndexString + "T";
            return arrayIndexString;
        }
    }
}
