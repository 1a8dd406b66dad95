using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Fenvato.GDTools
{
    /// <summary>
    /// Helpers shared by the GD tools: reading the desktop's XML replies, its date forms and
    /// amounts, comparing free text, and facts about the desktop and this terminal.
    /// </summary>
    public static class Utilities
    {
        /// <summary>True when Elsavan Desktop runs and answers on its desktop API.</summary>
        public static bool IsGDRunning
        {
            get { return DesktopApi.IsAvailable(); }
        }

        /// <summary>Version of the desktop program, as the desktop reports it.</summary>
        public static string FocalpointVersion
        {
            get { return DesktopInfo(1); }
        }

        /// <summary>Identifier of the terminal the desktop is signed on at.</summary>
        public static string GetTerminalID()
        {
            return DesktopInfo(2);
        }

        public static string GetOperatingSystem()
        {
            return Environment.OSVersion.VersionString;
        }

        /// <summary>Text of the named child element; an empty string when the node or child is missing.</summary>
        public static string GetChildNodeText(XmlNode node, string childName)
        {
            if (node == null)
                return string.Empty;
            XmlNode child = node.SelectSingleNode(childName);
            return child == null ? string.Empty : child.InnerText;
        }

        public static string GetNodeText(XmlNode node)
        {
            return node == null ? string.Empty : node.InnerText;
        }

        /// <summary>
        /// A date in the desktop's form YYYYMMDD, with an optional time HHMM (null or empty means
        /// midnight). For example ("20240315", "0930") is 15 March 2024 09:30.
        /// </summary>
        public static DateTime GetDateTime(string date, string time)
        {
            DateTime result = DateTime.ParseExact(date.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(time) && time.Trim() != string.Empty)
            {
                string hhmm = time.Trim().PadLeft(4, '0');
                result = result.AddHours(int.Parse(hhmm.Substring(0, 2))).AddMinutes(int.Parse(hhmm.Substring(2, 2)));
            }
            return result;
        }

        /// <summary>A date in the day-month-year form ddMMMyy, for example "05MAR24".</summary>
        public static DateTime GetWSDateTime(string date)
        {
            return DateTime.ParseExact(date.Trim(), new[] { "ddMMMyy", "ddMMMyyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>
        /// The next date, from today on, with the day and month given as ddMMM (for example
        /// "05MAR"): this year's, or next year's when this year's has passed.
        /// </summary>
        public static DateTime GetFutureDateTime(string dayMonth)
        {
            DateTime today = DateTime.Today;
            string text = dayMonth.Trim();
            DateTime date = DateTime.ParseExact(text + today.Year, "ddMMMyyyy", CultureInfo.InvariantCulture);
            if (date < today)
                date = DateTime.ParseExact(text + (today.Year + 1), "ddMMMyyyy", CultureInfo.InvariantCulture);
            return date;
        }

        /// <summary>The amount with the given number of decimals and a point, whatever the culture.</summary>
        public static string FormatDoubleToString(double amount, int decimals)
        {
            return amount.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Compares two texts, optionally ignoring case, punctuation and white space.
        /// </summary>
        public static bool CompareStrings(string first, string second, bool ignoreCase, bool ignorePunctuation, bool ignoreWhiteSpace)
        {
            string a = Normalise(first, ignoreCase, ignorePunctuation, ignoreWhiteSpace);
            string b = Normalise(second, ignoreCase, ignorePunctuation, ignoreWhiteSpace);
            return string.Equals(a, b, StringComparison.Ordinal);
        }

        /// <summary>The seat attribute for the desktop's attribute code (A aisle, W window, ...).</summary>
        public static SeatAttribute GetSeatType(string code)
        {
            switch ((code ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "A": return SeatAttribute.Aisle;
                case "B": return SeatAttribute.BabyBassinet;
                case "E": return SeatAttribute.ExitRow;
                case "K": return SeatAttribute.Bulkhead;
                case "N": return SeatAttribute.NonSmoking;
                case "S": return SeatAttribute.Smoking;
                case "U": return SeatAttribute.UpperDeck;
                case "W": return SeatAttribute.Window;
                case "C": return SeatAttribute.NotChildSuitable;
                default: return SeatAttribute.NotSpecified;
            }
        }

        private static string Normalise(string text, bool ignoreCase, bool ignorePunctuation, bool ignoreWhiteSpace)
        {
            if (text == null)
                return null;
            StringBuilder result = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (ignorePunctuation && char.IsPunctuation(c)) continue;
                if (ignoreWhiteSpace && char.IsWhiteSpace(c)) continue;
                result.Append(ignoreCase ? char.ToUpperInvariant(c) : c);
            }
            return result.ToString();
        }

        /// <summary>Line of the desktop's PING answer: name, version, terminal.</summary>
        private static string DesktopInfo(int line)
        {
            string[] lines = DesktopApi.Send("PING", string.Empty).Replace("\r", string.Empty).Split('\n');
            return line < lines.Length ? lines[line].Trim() : string.Empty;
        }
    }
}
