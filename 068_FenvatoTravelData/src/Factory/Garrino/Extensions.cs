/*
 * Converts between typed values and the text of Garrino XML fields: dates as yyyyMMdd, times as
 * HHmm or HHmmss, flags as Y/N, amounts as integers scaled by a power of ten, and GDS day-month
 * dates whose year comes from a comparison date. Most readers take a parent node plus a child
 * name, fetch the child text through the common library's ToString(name) helper, and parse it with
 * invariant formatting so results do not depend on the machine's locale. The sibling methods walk
 * forward along NextSibling to find a named element before an optional stop name. The
 * SpecificSiblingTo* wrappers then read a value from the sibling found. No state is kept between
 * calls.
 */
using System;
using System.Globalization;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;

namespace Fenvato.TravelData.Factory.Garrino
{
	/// <summary>
	/// Extension methods that turn Garrino response fields into typed values and write typed values
	/// back as fields.
	/// </summary>
	internal static class Extensions
	{
		internal static string ToWebServiceDateString(this DateTime date)
		{
			// Invariant format info keeps Gregorian calendar digits whatever the thread culture
			// is, so the output is always four year digits, two month digits and two day digits
			// with no separators.
			return date.ToString("yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
		}

		internal static string ToWebServiceTimeString(this DateTime time)
		{
			// Uses the 24-hour clock with no separator, so 14:05 becomes "1405" and 09:30 becomes
			// "0930".
			return time.ToString("HHmm", DateTimeFormatInfo.InvariantInfo);
		}

		internal static string ToHourMinuteString(this TimeSpan? timespan)
		{
			// Only the Hours and Minutes components are used and days are dropped: a span of 1
			// day, 2 hours and 5 minutes gives "0205". A null span gives an empty string.
			return timespan == null
					? string.Empty
					: timespan.Value.Hours.ToString("00", NumberFormatInfo.InvariantInfo) + timespan.Value.Minutes.ToString("00", NumberFormatInfo.InvariantInfo);
		}

		#region XmlNode extension methods

		internal static XmlNode AddNode(this XmlNode parentNode, string nodeName, bool value)
		{
			// Booleans go out as "Y" or "N" through the string AddNode overload, and that
			// overload's return value is passed through.
			return value ? parentNode.AddNode(nodeName, "Y") : parentNode.AddNode(nodeName, "N");
		}

		internal static bool ToBool(this XmlNode node, string subnodeName)
		{
			// Gives true only for "Y" in either case. Empty text, "N" and any other text give
			// false, and the text is not trimmed, so " Y" is false.
			var result = node.ToString(subnodeName);

			if (!string.IsNullOrEmpty(result) && result.Equals("Y", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			//return false for anything not equal Y
			return false;
		}

		internal static bool? ToBoolOrNull(this XmlNode node, string subnodeName)
		{
			// Three-state read: "Y" gives true, "N" gives false, and anything else, including
			// empty text, gives null. This lets callers tell "not sent" apart from "no".
			var result = node.ToString(subnodeName);

			if (!string.IsNullOrEmpty(result) && result.Equals("Y", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			if (!string.IsNullOrEmpty(result) && result.Equals("N", StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}

			return null;
		}

		internal static bool ToBool(this XmlNode node, string subnodeName, string valueForTrue)
		{
			var result = node.ToString(subnodeName);

			// Unlike the Y/N readers, this trims the text before the case-insensitive comparison,
			// so " ok " matches a valueForTrue of "OK".
			if (!string.IsNullOrEmpty(result) && result.Trim().Equals(valueForTrue, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			return false;
		}

		internal static MatchType ToMatchType(this XmlNode node, string nodeName)
		{
			var result = node.ToString(nodeName);

			// Blank or whitespace-only text maps to the not-applicable value. "Y" in any case maps
			// to Match, and any other non-blank text maps to NoMatch.
			if (string.IsNullOrWhiteSpace(result))
			{
				return MatchType.DoesNotApplyNotRequestedOrNotKnown;
			}

			return result.Equals("Y", StringComparison.OrdinalIgnoreCase) ? MatchType.Match : MatchType.NoMatch;
		}

		internal static double ToDouble(this XmlNode node, string amountNodeName, string decimalPositionNodeName)
		{
			var strAmount = node.ToString(amountNodeName);
			var strDecimalPosition = node.ToString(decimalPositionNodeName);

			double amount;
			// The amount may use any numeric style (sign, decimal point, thousands separator,
			// exponent) in invariant culture. A missing or unparsable amount throws
			// FormatException instead of returning a default.
			if (string.IsNullOrEmpty(strAmount) || !double.TryParse(strAmount, NumberStyles.Any, CultureInfo.InvariantCulture, out amount))
			{
				throw new FormatException("Invalid value for amount");
			}
			int decimalPosition;
			// The decimal position is optional. If it is missing or not an integer, the parsed
			// amount comes back unscaled.
			if (string.IsNullOrEmpty(strDecimalPosition) || !int.TryParse(strDecimalPosition, out decimalPosition))
			{
				// we do not know decimal position, return amount as is
				return amount;
			}

			// Shifts the decimal point left: amount 12345 with position 2 gives 123.45. A position
			// of -1 divides by 0.1, so 12345 gives 123450.
			return amount / Math.Pow(10, decimalPosition);
		}

		internal static double? ToDoubleOrNull(this XmlNode node, string amountNodeName, string decimalPositionNodeName)
		{
			var strAmount = node.ToString(amountNodeName);
			var strDecimalPosition = node.ToString(decimalPositionNodeName);

			int amount;
			if (string.IsNullOrEmpty(strAmount) || !int.TryParse(strAmount, out amount))
			{
				return null;
			}

			int decimalPosition;
			if (string.IsNullOrEmpty(strDecimalPosition) || !int.TryParse(strDecimalPosition, out decimalPosition))
			{
				// we do not know decimal position, return amount as is
				return amount;
			}

			return amount/ Math.Pow(10, decimalPosition);
		}

		internal static double ToDouble(this XmlNode node, string amountNodeName, int decimalPosition)
		{
			var strAmount = node.ToString(amountNodeName);

			int amount;
			// The caller supplies a fixed decimal position, and the field must still parse as an
			// Int32: "995" with position 2 gives 9.95.
			if (string.IsNullOrEmpty(strAmount) || !int.TryParse(strAmount, NumberStyles.Any, CultureInfo.InvariantCulture, out amount))
			{
				throw new FormatException("Invalid value for amount");
			}

			return amount / Math.Pow(10, decimalPosition);
		}

		/// <summary>
		/// Convert a string to a double
		/// </summary>
		/// <param name="node">XmlNode</param>
		/// <param name="amountNodeName">Xml Node</param>
		/// <returns>double</returns>
		internal static double ToDouble(this XmlNode node, string amountNodeName)
		{
			var strAmount = node.ToString(amountNodeName);

			double amount;
			// After trimming, only digits and one decimal point are allowed. "12.50" gives 12.5,
			// but "-3" or "1,000" fails to parse and throws FormatException.
			if (string.IsNullOrEmpty(strAmount) || !double.TryParse(strAmount.Trim(), NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out amount))
			{
				throw new FormatException("Invalid value for amount");
			}

			return amount;
		}

		internal static DateTime ToDate(this XmlNode node, string subnodeName)
		{
			var strDate = node.ToString(subnodeName);

			// DateTime.MinValue serves as the "no date" result. Callers must compare against it
			// rather than expect null.
			if (String.IsNullOrEmpty(strDate))
				return DateTime.MinValue;

			// Characters 0-3 are the year, 4-5 the month and 6-7 the day. Text shorter than eight
			// characters makes Substring throw, and non-digits make int.Parse throw.
			return new DateTime(int.Parse(strDate.Substring(0, 4), NumberFormatInfo.InvariantInfo),
								int.Parse(strDate.Substring(4, 2), NumberFormatInfo.InvariantInfo),
								int.Parse(strDate.Substring(6, 2), NumberFormatInfo.InvariantInfo));
		}

		internal static DateTime ToDateFromGdsDate(this XmlNode node, string subnodeName, bool assumeLaterThanDate, DateTime compareDate)
		{
			var strDate = node.ToString(subnodeName);
			if (String.IsNullOrEmpty(strDate))
			{
				return DateTime.MinValue;
			}

			DateTime parsedDate;
			// GDS dates carry no year, so compareDate's year is appended before parsing with
			// ddMMMyyyy. Month abbreviations must therefore be the invariant English ones. A 29FEB
			// value fails to parse when compareDate falls in a non-leap year and gives MinValue.
			if (DateTime.TryParseExact(strDate + compareDate.Year.ToString(NumberFormatInfo.InvariantInfo),
										"ddMMMyyyy", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out parsedDate))
			{
				// Both conditions must hold. The comparison includes time of day, so if
				// compareDate carries a time, a parsed date on that same day counts as earlier and
				// moves a year ahead. Adding a year to 29 February yields 28 February.
				if (parsedDate < compareDate & assumeLaterThanDate)
				{ //if date is old and we assume it is later than possible wrong current date, it should be added one year
					parsedDate = parsedDate.AddYears(1);
				}

				return parsedDate;
			}

			return DateTime.MinValue;
		}

		internal static DateTime ToDateTimeFromGdsDate(this XmlNode node, string dateNodeName, string timeNodeName, bool assumeNextYear)
		{
			// Compares against DateTime.Today, which is midnight, so a date equal to today is not
			// rolled forward. Only dates before today move to next year when assumeNextYear is
			// true.
			return ToDateTimeFromGdsDate(node, dateNodeName, timeNodeName, assumeNextYear, DateTime.Today);
		}

		internal static DateTime ToDateTimeFromGdsDate(this XmlNode node, string dateNodeName, string timeNodeName, bool assumeLaterThanDate, DateTime compareDate)
		{
			var strDate = node.ToString(dateNodeName);
			if (String.IsNullOrEmpty(strDate))
			{
				return DateTime.MinValue;
			}

			DateTime parsedDate;
			if (DateTime.TryParseExact(strDate + compareDate.Year.ToString(NumberFormatInfo.InvariantInfo),
										"ddMMMyyyy", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out parsedDate))
			{
				// The year roll-forward must happen before the time is added. Otherwise a same-day
				// date with a time could compare differently against compareDate.
				if (parsedDate < compareDate & assumeLaterThanDate)
				{ //if date is old and we assume it is later than possible wrong current date, it should be added one year
					parsedDate = parsedDate.AddYears(1);
				}

				var timeNode = node.SelectSingleNode(timeNodeName);
				var strTime = timeNode != null ? timeNode.InnerText : null;
				if (!String.IsNullOrEmpty(strTime))
				{
					// The time is read with SelectSingleNode instead of the helper and normalised
					// to four digits, so "930" becomes "0930" and adds 9 hours and 30 minutes.
					// Non-numeric time text throws FormatException.
					strTime = int.Parse(strTime, NumberFormatInfo.InvariantInfo).ToString("0000", NumberFormatInfo.InvariantInfo);
					parsedDate = parsedDate.AddHours(int.Parse(strTime.Substring(0, 2), NumberFormatInfo.InvariantInfo));
					parsedDate = parsedDate.AddMinutes(int.Parse(strTime.Substring(2, 2), NumberFormatInfo.InvariantInfo));
				}

				return parsedDate;
			}

			return DateTime.MinValue;
		}

		internal static DateTime ToDateTime(this XmlNode node, string dateSubnodeName, string timeSubnodeName)
		{
			var dateNode = node.SelectSingleNode(dateSubnodeName);
			var timeNode = node.SelectSingleNode(timeSubnodeName);

			var strDate = dateNode != null ? dateNode.InnerText : null;
			var strTime = timeNode != null ? timeNode.InnerText : null;

			// A missing date gives MinValue, while a missing time is treated as "0", which means
			// midnight.
			if (String.IsNullOrEmpty(strDate))
				return DateTime.MinValue;

			if (String.IsNullOrEmpty(strTime))
				strTime = "0";

			// Length alone decides whether seconds are present. "93015" pads to "093015" and gives
			// 09:30:15, but "00930" also takes this path and gives 00:09:30, not 09:30.
			if (strTime.Length > 4)
			{
				strTime = int.Parse(strTime, NumberFormatInfo.InvariantInfo).ToString("000000", NumberFormatInfo.InvariantInfo);
				return new DateTime(int.Parse(strDate.Substring(0, 4), NumberFormatInfo.InvariantInfo),
									int.Parse(strDate.Substring(4, 2), NumberFormatInfo.InvariantInfo),
									int.Parse(strDate.Substring(6, 2), NumberFormatInfo.InvariantInfo),
									int.Parse(strTime.Substring(0, 2), NumberFormatInfo.InvariantInfo),
									int.Parse(strTime.Substring(2, 2), NumberFormatInfo.InvariantInfo),
									int.Parse(strTime.Substring(4, 2), NumberFormatInfo.InvariantInfo));
			}

			// Four digits or fewer are read as HHmm: "5" becomes "0005", which is 00:05, and
			// seconds are always 0 on this path.
			strTime = int.Parse(strTime, NumberFormatInfo.InvariantInfo).ToString("0000", NumberFormatInfo.InvariantInfo);
			return new DateTime(int.Parse(strDate.Substring(0, 4), NumberFormatInfo.InvariantInfo),
								int.Parse(strDate.Substring(4, 2), NumberFormatInfo.InvariantInfo),
								int.Parse(strDate.Substring(6, 2), NumberFormatInfo.InvariantInfo),
								int.Parse(strTime.Substring(0, 2), NumberFormatInfo.InvariantInfo),
								int.Parse(strTime.Substring(2, 2), NumberFormatInfo.InvariantInfo),
								0);
		}

        internal static DateTime ToDateTime(this XmlNode node, string dateSubnodeName, string timeSubnodeName, string dayChangeNodeName)
        {
            var dateNode = node.SelectSingleNode(dateSubnodeName);
            var timeNode = node.SelectSingleNode(timeSubnodeName);

            var strDate = dateNode.InnerText;
            var strTime = timeNode != null ? timeNode.InnerText : null;

            if (String.IsNullOrEmpty(strTime))
                strTime = "0";

            // The same HHmm normalisation as the two-node ToDateTime is used, but there is no
            // seconds form here, so a time field is always read as hours and minutes.
            strTime = int.Parse(strTime, NumberFormatInfo.InvariantInfo).ToString("0000", NumberFormatInfo.InvariantInfo);

            var finalDate = new DateTime(int.Parse(strDate.Substring(0, 4), NumberFormatInfo.InvariantInfo),
                                         int.Parse(strDate.Substring(4, 2), NumberFormatInfo.InvariantInfo),
                                         int.Parse(strDate.Substring(6, 2), NumberFormatInfo.InvariantInfo),
                                         int.Parse(strTime.Substring(0, 2), NumberFormatInfo.InvariantInfo),
                                         int.Parse(strTime.Substring(2, 2), NumberFormatInfo.InvariantInfo),
                                         0);

            int dayChangeValue;
            // The day-change text is parsed as a signed Int32, so "1", "+1" or "-1" moves the
            // result by that many days. Missing or unparsable text leaves the date unchanged.
            if (Int32.TryParse(node.ToString(dayChangeNodeName), out dayChangeValue))
            {
                finalDate = finalDate.AddDays(dayChangeValue);
            }

            return finalDate;
        }

		internal static TimeSpan ToTimeSpan(this XmlNode node, string subnodeName)
		{
			var strTime = node.ToString(subnodeName);

			if (String.IsNullOrEmpty(strTime))
				return new TimeSpan();

			// Parsing then padding makes "45" become "0045", which gives 0 hours and 45 minutes.
			// Empty text gives a zero TimeSpan rather than throwing.
			strTime = int.Parse(strTime, NumberFormatInfo.InvariantInfo).ToString("0000", NumberFormatInfo.InvariantInfo);

			return new TimeSpan(int.Parse(strTime.Substring(0, 2), NumberFormatInfo.InvariantInfo),
								int.Parse(strTime.Substring(2, 2), NumberFormatInfo.InvariantInfo), 0);
		}

		internal static short ToSignMultiplier(this XmlNode node, string signNodeName)
		{
			var sign = node.ToString(signNodeName);

			// Only an exact "-" gives -1. "+", empty text and any other text give 1, so the result
			// can always be multiplied into an unsigned amount. No trimming is done.
			if (String.IsNullOrEmpty(sign) || sign.Equals("+"))
			{
				return 1;
			}

			if (sign.Equals("-"))
			{
				return -1;
			}

			return 1;
		}

		/// <summary>
		/// Looks for the specified sibling, stopping when either the specified sibling looked for or end of sibling list has been reached.
		/// </summary>
		/// <param name="node">Node to start search through siblings from</param>
		/// <param name="siblingName">Name of sibling to return</param>
		internal static XmlNode SpecificSibling(this XmlNode node, string siblingName)
		{
			// An empty stop name turns the stop check off, so the search runs until the last
			// sibling.
			return node.SpecificSibling(siblingName, string.Empty);
		}

		/// <summary>
		/// Looks for the specified sibling, stopping when either the specified sibling looked for or end of sibling list has been reached, or the sibling name to stop at.
		/// </summary>
		/// <param name="node">Node to start search through siblings from</param>
		/// <param name="siblingName">Name of sibling to return</param>
		/// <param name="stopAtSiblingName">Name of sibling to stop searching at</param>
		internal static XmlNode SpecificSibling(this XmlNode node, string siblingName, string stopAtSiblingName)
		{
			// Only siblings after node are examined, never node itself or earlier siblings. Name
			// comparisons ignore case.
			if (node == null)
			{
				return null;
			}

			var nextSibling = node;
			do
			{
				nextSibling = nextSibling.NextSibling;
				if (nextSibling != null && nextSibling.Name.Equals(siblingName, StringComparison.OrdinalIgnoreCase))
				{
					return nextSibling;
				}

				// The target check runs first, so a sibling whose name matches both siblingName
				// and stopAtSiblingName is returned rather than ending the search.
				if (nextSibling != null && !string.IsNullOrEmpty(stopAtSiblingName) && nextSibling.Name.Equals(stopAtSiblingName, StringComparison.OrdinalIgnoreCase))
				{
					return null;
				}
			}
			while (nextSibling != null);

			return null;
		}

		/// <summary>
		/// Looks for the specified sibling, stopping when either the specified sibling looked for or end of sibling list has been reached, or the sibling name to stop at.
		/// </summary>
		/// <param name="node">Node to start search through siblings from</param>
		/// <param name="siblingName1">Name of preferred sibling to return</param>
		/// <param name="siblingName2">Name of second preferred sibling to return</param>
		/// <param name="siblingName3">Name of third preferred sibling to return</param>
		/// <param name="stopAtSiblingName">Name of sibling to stop searching at</param>
		internal static XmlNode SpecificSibling(this XmlNode node, string siblingName1, string siblingName2, string siblingName3, string stopAtSiblingName)
		{
			if (node == null)
			{
				return null;
			}

			var nextSibling = node;
			do
			{
				nextSibling = nextSibling.NextSibling;
				// Siblings are visited in document order, and the first one matching any of the
				// three names is returned. The numbering only ranks names on the same node, so a
				// nearer siblingName3 wins over a later siblingName1.
				if (nextSibling != null && nextSibling.Name.Equals(siblingName1, StringComparison.OrdinalIgnoreCase))
				{
					return nextSibling;
				}
				if (nextSibling != null && nextSibling.Name.Equals(siblingName2, StringComparison.OrdinalIgnoreCase))
				{
					return nextSibling;
				}
				if (nextSibling != null && nextSibling.Name.Equals(siblingName3, StringComparison.OrdinalIgnoreCase))
				{
					return nextSibling;
				}
				if (nextSibling != null && !string.IsNullOrEmpty(stopAtSiblingName) && nextSibling.Name.Equals(stopAtSiblingName, StringComparison.OrdinalIgnoreCase))
				{
					return null;
				}
			}
			while (nextSibling != null);

			return null;
		}

		internal static string SpecificSiblingToString(this XmlNode node, string siblingName, string xpathInSibling, string stopAtSiblingName)
		{
			// A null start node returns null, but no matching sibling returns an empty string, so
			// callers can receive either value for "nothing found".
			if (node == null)
			{
				return null;
			}

			var nextSibling = node.SpecificSibling(siblingName, stopAtSiblingName);
			return nextSibling != null ? nextSibling.ToString(xpathInSibling) : String.Empty;
		}

		internal static bool SpecificSiblingToBool(this XmlNode node, string siblingName, string xpathInSibling, string stopAtSiblingName)
		{
			// Gives false when node is null, when no matching sibling appears before the stop
			// name, or when the sibling's field is not "Y".
			if (node == null)
			{
				return false;
			}

			var nextSibling = node.SpecificSibling(siblingName, stopAtSiblingName);
			return nextSibling != null && nextSibling.ToBool(xpathInSibling);
		}

		/// <summary>
		/// Same search as the Y/N variant, but truth is decided by the trimmed, case-insensitive
		/// comparison with valueForTrue.
		/// </summary>
		internal static bool SpecificSiblingToBool(this XmlNode node, string siblingName, string xpathInSibling, string stopAtSiblingName, string valueForTrue)
		{
			if (node == null)
			{
				return false;
			}

			var nextSibling = node.SpecificSibling(siblingName, stopAtSiblingName);
			return nextSibling != null && nextSibling.ToBool(xpathInSibling, valueForTrue);
		}
		#endregion

		#region string extensions
		/// <summary>
		/// Pads on the left by default, which right-aligns the text: "42" with length 5 gives "
		/// 42". Strings already at or above lengthNeed come back unchanged, not truncated.
		/// </summary>
		internal static string GetStringWithPadding(this string originalString, int lengthNeed, bool isLeftPadded = true, char characterTobeIncluded = ' ')
		{
			if (!isLeftPadded)
			{
				return originalString.PadRight(lengthNeed, characterTobeIncluded);
			}
			return originalString.PadLeft(lengthNeed, characterTobeIncluded);
		}

		/// <summary>
		/// Works like the XmlNode ToTimeSpan on raw text: "1405" gives 14 hours 5 minutes, and null
		/// or empty text gives a zero TimeSpan.
		/// </summary>
		internal static TimeSpan ToTimeSpan(this string time)
		{
			if (String.IsNullOrEmpty(time))
				return new TimeSpan();

			time = int.Parse(time, NumberFormatInfo.InvariantInfo).ToString("0000", NumberFormatInfo.InvariantInfo);

			return new TimeSpan(int.Parse(time.Substring(0, 2), NumberFormatInfo.InvariantInfo), int.Parse(time.Substring(2, 2), NumberFormatInfo.InvariantInfo), 0);
		}
		#endregion
	}
}
