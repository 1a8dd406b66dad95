/*
 * Converts between the text of XML elements and .NET values: Y/N flags, amounts with an implied
 * decimal position, yyyyMMdd dates, HHmm or HHmmss times, day-and-month dates whose year is
 * inferred from a reference date, and +/- signs. Most readers take a parent node and a child name
 * or XPath. They fetch the text through the shared CommonLibrary XmlExtensions.ToString helper or
 * through SelectSingleNode, then parse it with invariant formats. The sibling helpers walk forward
 * through a node's following siblings by element name and can halt at a boundary element. The
 * SpecificSiblingTo* methods hand the sibling they find to the ToBool readers or to the shared
 * ToString helper. No state is kept, so the calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Extension methods only; every reader parses on each call and caches nothing.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Produces the 8-digit year-month-day form that ToDate and ToDateTime read back, with
        /// invariant digits whatever the thread culture.
        /// </summary>
        internal static string ToWebServiceDateString(this DateTime date)
        {
            return date.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Uses a 24-hour clock with no separator, so 9:05 PM becomes "2105"; seconds are dropped.
        /// </summary>
        internal static string ToWebServiceTimeString(this DateTime time)
        {
            return time.ToString("HHmm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// A null value gives an empty string rather than "0000".
        /// </summary>
        internal static string ToHourMinuteString(this TimeSpan? timespan)
        {
            if (!timespan.HasValue)
            {
                return string.Empty;
            }
            else
            {
                // Uses the Hours and Minutes components, not the total hours, so a span of 1 day 2
                // hours 5 minutes yields "0205".
                return timespan.Value.Hours.ToString("00", System.Globalization.NumberFormatInfo.InvariantInfo) + timespan.Value.Minutes.ToString("00", System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Writes a bool as "Y" or "N"; ToBool and ToBoolOrNull read that same pair back.
        /// </summary>
        internal static System.Xml.XmlNode AddNode(this System.Xml.XmlNode parentNode, string nodeName, bool value)
        {
            if (value)
                return Fenvato.CommonLibrary.Helpers.XmlExtensions.AddNode(parentNode, nodeName, "Y");
            else
                return Fenvato.CommonLibrary.Helpers.XmlExtensions.AddNode(parentNode, nodeName, "N");
        }


        /// <summary>
        /// Only a "Y" in any case gives true; empty text, "N" and any other value give false. The
        /// text is not trimmed, so " Y" reads as false.
        /// </summary>
        internal static bool ToBool(this System.Xml.XmlNode node, string subnodeName)
        {
            bool returnValue = false;

            // The child text is looked up twice, once for the empty check and once for the
            // comparison.
            if (!string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName)) && Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName).Equals("Y", StringComparison.OrdinalIgnoreCase))
            {
                returnValue = true;
            }

            return returnValue;
        }


        /// <summary>
        /// Three-way reader: "Y" gives true, "N" gives false, and empty or any other text gives
        /// null, which lets callers tell an absent flag from an explicit "N".
        /// </summary>
        internal static bool? ToBoolOrNull(this System.Xml.XmlNode node, string subnodeName)
        {
            bool? returnValue = null;

            if (!string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName)) && Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName).Equals("Y", StringComparison.OrdinalIgnoreCase))
            {
                returnValue = true;
            }
            else if (!string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName)) && Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName).Equals("N", StringComparison.OrdinalIgnoreCase))
            {
                returnValue = false;
            }

            return returnValue;
        }


        /// <summary>
        /// Unlike the two-argument ToBool, this version trims the text before comparing, and it
        /// compares case-insensitively to the caller's own true marker. For example, with
        /// valueForTrue "X", the text " x " reads as true.
        /// </summary>
        internal static bool ToBool(this System.Xml.XmlNode node, string subnodeName, string valueForTrue)
        {
            bool returnValue = false;

            if (!string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName)) && Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName).Trim().Equals(valueForTrue, StringComparison.OrdinalIgnoreCase))
            {
                returnValue = true;
            }

            return returnValue;
        }


        /// <summary>
        /// Empty or whitespace-only text means the check does not apply, "Y" means a match, and
        /// every other value, "N" included, counts as no match.
        /// </summary>
        internal static MatchType ToMatchType(this System.Xml.XmlNode node, string nodeName)
        {
            string value = Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, nodeName);

            if (string.IsNullOrWhiteSpace(value))
            {
                return MatchType.DoesNotApplyNotRequestedOrNotKnown;
            }
            else if (value.Equals("Y", StringComparison.OrdinalIgnoreCase))
            {
                return MatchType.Match;
            }
            else
            {
                // Any unrecognised code also ends up here as NoMatch rather than raising an error.
                return MatchType.NoMatch;
            }
        }


        /// <summary>
        /// Scales an amount by a power of ten that is read from a second child element. An amount
        /// of "12345" with a position of "2" gives 12345 / 10^2 = 123.45. The amount is parsed with
        /// NumberStyles.Any, so signs, separators and decimals are accepted. A missing or
        /// unparseable amount throws FormatException.
        /// </summary>
        internal static double ToDouble(this System.Xml.XmlNode node, string amountNodeName, string decimalPositionNodeName)
        {
            if (string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, amountNodeName)) || !double.TryParse(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, amountNodeName), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double amount))
            {
                throw new FormatException("Invalid value for amount");
            }

            // A missing or non-integer decimal position is not an error; the amount comes back
            // unscaled.
            if (string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, decimalPositionNodeName)) || !int.TryParse(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, decimalPositionNodeName), out int decimalPosition))
            {
                return amount;
            }

            // A negative position multiplies instead: a position of -1 turns 5 into 50.
            double divisor = Math.Pow(10, decimalPosition);
            return amount / divisor;
        }


        /// <summary>
        /// Returns null where the double reader throws. The amount must parse as a whole number
        /// with default integer parsing, so "123.45" also yields null.
        /// </summary>
        internal static double? ToDoubleOrNull(this System.Xml.XmlNode node, string amountNodeName, string decimalPositionNodeName)
        {
            // The amount is an int and the divisor a double, so the division below is
            // floating-point, and "1999" with position "2" gives 19.99, not 19.
            if (string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, amountNodeName)) || !int.TryParse(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, amountNodeName), out int amount))
            {
                return null;
            }

            if (string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, decimalPositionNodeName)) || !int.TryParse(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, decimalPositionNodeName), out int decimalPosition))
            {
                return amount;
            }

            double divisor = Math.Pow(10, decimalPosition);
            return amount / divisor;
        }


        /// <summary>
        /// Takes a fixed decimal position from the caller instead of a node. "1999" with
        /// decimalPosition 2 gives 19.99. The amount must be an integer, and anything else throws
        /// FormatException.
        /// </summary>
        internal static double ToDouble(this System.Xml.XmlNode node, string amountNodeName, int decimalPosition)
        {
            if (string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, amountNodeName)) || !int.TryParse(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, amountNodeName), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out int amount))
            {
                throw new FormatException("Invalid value for amount");
            }

            double divisor = Math.Pow(10, decimalPosition);
            return amount / divisor;
        }


        /// <summary>
        /// Reads a plain decimal such as "12.50". Only a decimal point is allowed, so a sign,
        /// thousands separator or exponent makes "-5" or "1,000" throw FormatException.
        /// </summary>
        internal static double ToDouble(this System.Xml.XmlNode node, string amountNodeName)
        {
            // Trim is needed because AllowDecimalPoint alone does not permit leading or trailing
            // white space.
            if (string.IsNullOrEmpty(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, amountNodeName)) || !double.TryParse(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, amountNodeName).Trim(), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo, out double amount))
            {
                throw new FormatException("Invalid value for amount");
            }

            return amount;
        }


        /// <summary>
        /// Empty text gives DateTime.MinValue, which callers can test as "no date"; the time part
        /// is always midnight.
        /// </summary>
        internal static DateTime ToDate(this System.Xml.XmlNode node, string subnodeName)
        {
            string input = Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName);
            if (string.IsNullOrEmpty(input))
            {
                return DateTime.MinValue;
            }
            // Characters 0-3 are the year, 4-5 the month and 6-7 the day; any characters after the
            // eighth are ignored. Text shorter than eight characters makes Substring throw, and an
            // impossible month or day makes the DateTime constructor throw.
            return new DateTime(int.Parse(input.Substring(0, 4), System.Globalization.NumberFormatInfo.InvariantInfo), int.Parse(input.Substring(4, 2), System.Globalization.NumberFormatInfo.InvariantInfo), int.Parse(input.Substring(6, 2), System.Globalization.NumberFormatInfo.InvariantInfo));
        }


        /// <summary>
        /// Reads a day and month such as "05MAR" and takes the year from compareDate. With
        /// assumeLaterThanDate, a result earlier than compareDate moves forward one year, so a day
        /// and month that have already passed in the reference year land in the next year. Empty or
        /// unparseable text gives DateTime.MinValue.
        /// </summary>
        internal static DateTime ToDateFromGdsDate(this System.Xml.XmlNode node, string subnodeName, bool assumeLaterThanDate, DateTime compareDate)
        {
            string input = Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName);
            if (string.IsNullOrEmpty(input))
            {
                return DateTime.MinValue;
            }
            DateTime result;
            // A "29FEB" input takes compareDate's year when that year is a leap year, and
            // otherwise the year after it; every other input uses compareDate's year.
            string year = Regex.IsMatch(input, "^29FEB$", RegexOptions.Compiled | RegexOptions.IgnoreCase) ? (DateTime.IsLeapYear(Convert.ToInt16(compareDate.Year)) ? compareDate.Year.ToString() : compareDate.AddYears(1).Year.ToString()) : compareDate.Year.ToString();
            if (DateTime.TryParseExact(input + year, "ddMMMyyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out result))
            {
                // The result is at midnight, so if compareDate carries a time of day, the same
                // calendar day counts as earlier and also rolls forward.
                if (result < compareDate && assumeLaterThanDate)
                {
                    result = result.AddYears(1);
                }
                return result;
            }
            return DateTime.MinValue;
        }


        /// <summary>
        /// Uses today at midnight as the reference, so with assumeNextYear set, a date earlier than
        /// today moves to next year while today itself stays.
        /// </summary>
        internal static DateTime ToDateTimeFromGdsDate(this System.Xml.XmlNode node, string dateNodeName, string timeNodeName, bool assumeNextYear)
        {
            return node.ToDateTimeFromGdsDate(dateNodeName, timeNodeName, assumeNextYear, DateTime.Today);
        }


        /// <summary>
        /// Like ToDateFromGdsDate but with a time of day added. It has no special "29FEB" rule: the
        /// year is always compareDate's year, so that day parses only when that year is a leap
        /// year.
        /// </summary>
        internal static DateTime ToDateTimeFromGdsDate(this System.Xml.XmlNode node, string dateNodeName, string timeNodeName, bool assumeLaterThanDate, DateTime compareDate)
        {
            string dateString = Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, dateNodeName);

            // An empty or unparseable date gives DateTime.MinValue and the time element is not
            // read.
            if (!string.IsNullOrEmpty(dateString) && DateTime.TryParseExact(dateString + compareDate.Year.ToString(System.Globalization.NumberFormatInfo.InvariantInfo), "ddMMMyyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out DateTime parsedDate))
            {
                // The year roll-over is decided on the date alone, before the time is added.
                if (parsedDate < compareDate && assumeLaterThanDate)
                {
                    parsedDate = parsedDate.AddYears(1);
                }

                // A missing time element is read as an empty time.
                string timeString = node.SelectSingleNode(timeNodeName)?.InnerText;
                if (!string.IsNullOrEmpty(timeString))
                {
                    // The time is left-padded to four digits, so "930" becomes "0930", which is 9
                    // hours and 30 minutes. A value of "2400" adds 24 hours, which moves the
                    // result to the next day. Non-numeric text makes int.Parse throw.
                    timeString = int.Parse(timeString, System.Globalization.NumberFormatInfo.InvariantInfo).ToString("0000", System.Globalization.NumberFormatInfo.InvariantInfo);
                    parsedDate = parsedDate.AddHours(int.Parse(timeString.Substring(0, 2), System.Globalization.NumberFormatInfo.InvariantInfo));
                    parsedDate = parsedDate.AddMinutes(int.Parse(timeString.Substring(2, 2), System.Globalization.NumberFormatInfo.InvariantInfo));
                }

                return parsedDate;
            }
            else
            {
                return DateTime.MinValue;
            }
        }


        /// <summary>
        /// The date is "yyyyMMdd". An empty or missing date gives DateTime.MinValue, and an empty
        /// or missing time counts as midnight.
        /// </summary>
        internal static DateTime ToDateTime(this System.Xml.XmlNode node, string dateSubnodeName, string timeSubnodeName)
        {
            // Both elements are read with null-conditional access, so either one may be missing.
            string dateString = node.SelectSingleNode(dateSubnodeName)?.InnerText;
            string timeString = node.SelectSingleNode(timeSubnodeName)?.InnerText;

            if (string.IsNullOrEmpty(dateString))
            {
                return DateTime.MinValue;
            }

            // An empty time becomes "0", which the padding branch below turns into "0000" and then
            // into 00:01.
            if (string.IsNullOrEmpty(timeString))
            {
                timeString = "0";
            }

            // More than four characters are read as HHmmss: "93015" pads to "093015", which is
            // 09:30:15. Up to four characters are read as HHmm.
            if (timeString.Length > 4)
            {
                timeString = int.Parse(timeString, System.Globalization.NumberFormatInfo.InvariantInfo).ToString("000000", System.Globalization.NumberFormatInfo.InvariantInfo);

                return new DateTime(int.Parse(dateString.Substring(0, 4), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(dateString.Substring(4, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(dateString.Substring(6, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(timeString.Substring(0, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(timeString.Substring(2, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(timeString.Substring(4, 2), System.Globalization.NumberFormatInfo.InvariantInfo));
            }
            else
            {
                timeString = int.Parse(timeString, System.Globalization.NumberFormatInfo.InvariantInfo).ToString("0000", System.Globalization.NumberFormatInfo.InvariantInfo);

                // Both "0000" and "2400" become 00:01 on the given date. No day is added for
                // "2400", which differs from ToDateTimeFromGdsDate.
                if (timeString == "2400" || timeString == "0000")
                {
                    timeString = "0001";
                }

                return new DateTime(int.Parse(dateString.Substring(0, 4), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(dateString.Substring(4, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(dateString.Substring(6, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(timeString.Substring(0, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    int.Parse(timeString.Substring(2, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                    0);
            }
        }


        /// <summary>
        /// Reads a yyyyMMdd date and an HHmm time, then shifts the result by a signed day offset
        /// taken from a third element. With a time of "2330" and an offset of "1", the result is
        /// 23:30 on the following day.
        /// </summary>
        internal static DateTime ToDateTime(this System.Xml.XmlNode node, string dateSubnodeName, string timeSubnodeName, string dayChangeNodeName)
        {
            // The date element must be present; it has no null-conditional access, unlike the time
            // element, and a missing date node throws.
            string dateString = node.SelectSingleNode(dateSubnodeName).InnerText;
            string timeString = node.SelectSingleNode(timeSubnodeName)?.InnerText;

            if (string.IsNullOrEmpty(timeString))
            {
                timeString = "0";
            }

            // A missing time, "0000" or "2400" all end up as 00:01 on the given date, before any
            // day shift is applied.
            timeString = int.Parse(timeString, System.Globalization.NumberFormatInfo.InvariantInfo).ToString("0000", System.Globalization.NumberFormatInfo.InvariantInfo);

            if (timeString == "2400" || timeString == "0000")
            {
                timeString = "0001";
            }

            DateTime dateTime = new DateTime(int.Parse(dateString.Substring(0, 4), System.Globalization.NumberFormatInfo.InvariantInfo),
                                             int.Parse(dateString.Substring(4, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                             int.Parse(dateString.Substring(6, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                             int.Parse(timeString.Substring(0, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                             int.Parse(timeString.Substring(2, 2), System.Globalization.NumberFormatInfo.InvariantInfo),
                                             0);

            // An empty or non-integer offset leaves the date unshifted; negative offsets move it
            // back.
            if (int.TryParse(Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, dayChangeNodeName), out int dayChange))
            {
                dateTime = dateTime.AddDays(dayChange);
            }

            return dateTime;
        }


        /// <summary>
        /// Reads an HHmm duration: "945" pads to "0945" and gives 9 hours 45 minutes. Empty text
        /// gives a zero span. Hours above 23 are kept, so "2400" yields one whole day.
        /// </summary>
        internal static TimeSpan ToTimeSpan(this System.Xml.XmlNode node, string subnodeName)
        {
            string input = Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, subnodeName);
            if (string.IsNullOrEmpty(input))
            {
                return new TimeSpan();
            }
            input = int.Parse(input, System.Globalization.NumberFormatInfo.InvariantInfo).ToString("0000", System.Globalization.NumberFormatInfo.InvariantInfo);
            return new TimeSpan(int.Parse(input.Substring(0, 2), System.Globalization.NumberFormatInfo.InvariantInfo), int.Parse(input.Substring(2, 2), System.Globalization.NumberFormatInfo.InvariantInfo), 0);
        }


        /// <summary>
        /// Returns -1 only for exactly "-". Empty text, "+" and any other text, including a "-"
        /// with spaces around it, give 1, so the result can be multiplied into an amount.
        /// </summary>
        internal static short ToSignMultiplier(this System.Xml.XmlNode node, string signNodeName)
        {
            string signString = Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(node, signNodeName);

            if (string.IsNullOrEmpty(signString) || signString.Equals("+"))
            {
                return 1;
            }
            else if (signString.Equals("-"))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }


        /// <summary>
        /// Scans to the end of the sibling list with no stop element.
        /// </summary>
        internal static System.Xml.XmlNode SpecificSibling(this System.Xml.XmlNode node, string siblingName)
        {
            return SpecificSibling(node, siblingName, string.Empty);
        }


        /// <summary>
        /// Walks the siblings that follow the node; the node itself is never checked. It returns
        /// the first sibling whose Name matches siblingName case-insensitively. It returns null if
        /// the stop element comes first, if the list runs out, or if the node is null. An empty
        /// stopAtSiblingName means no stop element.
        /// </summary>
        internal static System.Xml.XmlNode SpecificSibling(this System.Xml.XmlNode node, string siblingName, string stopAtSiblingName)
        {
            if (node == null)
            {
                return null;
            }

            System.Xml.XmlNode nextSibling = node;

            do
            {
                nextSibling = nextSibling.NextSibling;
                // The match test runs before the stop test, so a sibling whose name equals both
                // siblingName and stopAtSiblingName is returned rather than ending the search.
                if (nextSibling != null && nextSibling.Name.Equals(siblingName, StringComparison.OrdinalIgnoreCase))
                {
                    return nextSibling;
                }
                else if (nextSibling != null && !string.IsNullOrEmpty(stopAtSiblingName) && nextSibling.Name.Equals(stopAtSiblingName, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            } while (nextSibling != null);

            return null;
        }


        /// <summary>
        /// Same forward walk, but it returns the first sibling matching any of four names. A null
        /// name never matches, so callers can leave unused slots as null. Each name is tested
        /// before the stop element.
        /// </summary>
        internal static System.Xml.XmlNode SpecificSibling(this System.Xml.XmlNode node, string siblingName1, string siblingName2, string siblingName3, string siblingName4, string stopAtSiblingName)
        {
            if (node == null)
            {
                return null;
            }

            System.Xml.XmlNode nextSibling = node;

            do
            {
                nextSibling = nextSibling.NextSibling;
                if (nextSibling != null && nextSibling.Name.Equals(siblingName1, StringComparison.OrdinalIgnoreCase))
                {
                    return nextSibling;
                }
                else if (nextSibling != null && nextSibling.Name.Equals(siblingName2, StringComparison.OrdinalIgnoreCase))
                {
                    return nextSibling;
                }
                else if (nextSibling != null && nextSibling.Name.Equals(siblingName3, StringComparison.OrdinalIgnoreCase))
                {
                    return nextSibling;
                }
                else if (nextSibling != null && nextSibling.Name.Equals(siblingName4, StringComparison.OrdinalIgnoreCase))
                {
                    return nextSibling;
                }
                else if (nextSibling != null && !string.IsNullOrEmpty(stopAtSiblingName) && nextSibling.Name.Equals(stopAtSiblingName, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            } while (nextSibling != null);

            return null;
        }


        /// <summary>
        /// Collects every following sibling with the given name until the stop element or the end
        /// of the list, in document order. A null node gives null, while no matches give an empty
        /// list.
        /// </summary>
        internal static List<System.Xml.XmlNode> SpecificSiblingList(this System.Xml.XmlNode node, string siblingName, string stopAtSiblingName)
        {
            if (node == null)
            {
                return null;
            }

            List<System.Xml.XmlNode> nodeList = new List<System.Xml.XmlNode>();
            System.Xml.XmlNode nextSibling = node;

            do
            {
                nextSibling = nextSibling.NextSibling;
                if (nextSibling != null && nextSibling.Name.Equals(siblingName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeList.Add(nextSibling);
                }
                // The add runs before this check, so a sibling whose name matches both the
                // searched name and the stop name is kept in the list and then ends the walk.
                if (nextSibling != null && !string.IsNullOrEmpty(stopAtSiblingName) && nextSibling.Name.Equals(stopAtSiblingName, StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
            } while (nextSibling != null);

            return nodeList;
        }


        /// <summary>
        /// Has three distinct results: a null node gives null, no sibling found gives an empty
        /// string, and otherwise the text at xpathInSibling inside the found sibling is returned.
        /// </summary>
        internal static string SpecificSiblingToString(this System.Xml.XmlNode node, string siblingName, string xpathInSibling, string stopAtSiblingName)
        {
            if (node == null)
            {
                return null;
            }

            System.Xml.XmlNode foundNode = node.SpecificSibling(siblingName, stopAtSiblingName);

            if (foundNode != null)
            {
                return Fenvato.CommonLibrary.Helpers.XmlExtensions.ToString(foundNode, xpathInSibling);
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Gives true only when the sibling is found and its value at xpathInSibling is "Y"; a null
        /// node or no sibling gives false.
        /// </summary>
        internal static bool SpecificSiblingToBool(this System.Xml.XmlNode node, string siblingName, string xpathInSibling, string stopAtSiblingName)
        {
            if (node == null)
            {
                return false;
            }

            System.Xml.XmlNode foundNode = node.SpecificSibling(siblingName, stopAtSiblingName);

            return (foundNode != null && foundNode.ToBool(xpathInSibling));
        }


        /// <summary>
        /// Uses the trimming ToBool with the caller's own true marker. A null node or no sibling
        /// before the stop element gives false.
        /// </summary>
        internal static bool SpecificSiblingToBool(this System.Xml.XmlNode node, string siblingName, string xpathInSibling, string stopAtSiblingName, string valueForTrue)
        {
            if (node == null)
            {
                return false;
            }

            System.Xml.XmlNode foundNode = node.SpecificSibling(siblingName, stopAtSiblingName);

            return (foundNode != null && foundNode.ToBool(xpathInSibling, valueForTrue));
        }
    }
}
