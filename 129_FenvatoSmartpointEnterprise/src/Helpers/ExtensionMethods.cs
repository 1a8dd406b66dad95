namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml.Linq;

    using Fenvato.TravelData;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Extension methods of the enterprise helpers: values of configuration XML elements, host
    /// (Elsavan XML) date, time and amount formats, list moves, a filed fare's passenger type code.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// The text of the child element <paramref name="elementName"/>; empty when it is missing or empty.
        /// </summary>
        public static string GetStringValueFromElement(this XElement element, string elementName)
        {
            var child = element.Element(elementName);
            return child != null && !string.IsNullOrEmpty(child.Value) ? child.Value : string.Empty;
        }

        /// <summary>
        /// The child element <paramref name="elementName"/> read as a boolean ("true"/"false"); false when it is missing or empty.
        /// </summary>
        public static bool GetBoolValueFromElement(this XElement element, string elementName)
        {
            return element.GetNullableBoolValueFromElement(elementName) ?? false;
        }

        /// <summary>
        /// The child element <paramref name="elementName"/> read as a boolean; null when it is missing or empty.
        /// </summary>
        public static bool? GetNullableBoolValueFromElement(this XElement element, string elementName)
        {
            var value = element.GetStringValueFromElement(elementName);
            return value.Length == 0 ? (bool?)null : bool.Parse(value.Trim());
        }

        /// <summary>
        /// The child element <paramref name="elementName"/> read as a number with a dot as decimal separator; 0 when it is missing or empty.
        /// </summary>
        public static double GetDoubleValueFromElement(this XElement element, string elementName)
        {
            var value = element.GetStringValueFromElement(elementName);
            return value.Length == 0 ? 0d : double.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The host's date format: 5 March 2024 gives "20240305".
        /// </summary>
        public static string ToElsavanFormat(this DateTime date)
        {
            return date.ToString("yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// The host's time format, 24 hours without separator: 14:05 gives "1405".
        /// </summary>
        public static string ToElsavanTimeFormat(this DateTime date)
        {
            return date.ToString("HHmm", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// The host's amount format, the amount without its decimal point for the given number of
        /// decimals: 123.45 with 2 gives "12345".
        /// </summary>
        public static string RemoveDecimals(this double amount, int decimalPlaces)
        {
            return Math.Round(amount * Math.Pow(10, decimalPlaces)).ToString("0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// As <see cref="RemoveDecimals(double, int)"/>; a missing amount gives an empty string.
        /// </summary>
        public static string RemoveDecimals(this double? amount, int decimalPlaces)
        {
            return amount.HasValue ? amount.Value.RemoveDecimals(decimalPlaces) : string.Empty;
        }

        /// <summary>
        /// Moves the item at <paramref name="oldIndex"/> to <paramref name="newIndex"/>, as
        /// ObservableCollection.Move does.
        /// </summary>
        public static void Move<T>(this List<T> list, int oldIndex, int newIndex)
        {
            var item = list[oldIndex];
            list.RemoveAt(oldIndex);
            list.Insert(newIndex, item);
        }

        /// <summary>
        /// The three-letter code of a passenger type (ADT, CNN or INF), as the travel model's
        /// <see cref="Extensions.ToSimplePassengerTypeFormat"/> gives it.
        /// </summary>
        public static string ToSimpleFormat(this PassengerType passengerType)
        {
            return passengerType.ToSimplePassengerTypeFormat();
        }

        /// <summary>
        /// The passenger type code of a filed fare: its specific PTC when it has one, else the
        /// three-letter code of its passenger type; always upper case.
        /// </summary>
        public static string DeterminePtc(this AirFiledFare fare)
        {
            var ptc = fare.SpecificPassengerTypeCode ?? fare.PassengerType.ToSimplePassengerTypeFormat();
            return ptc.ToUpperInvariant();
        }
    }
}
