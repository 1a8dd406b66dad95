/*
 * Evaluates text rule expressions of two kinds: boolean rules made of comparisons joined by
 * AND/OR, and arithmetic rules, including adding or subtracting days from a date. Both public
 * entry points repeatedly replace each innermost parenthesized group with its evaluated text, then
 * evaluate what is left. Boolean evaluation splits on AND/OR and folds the terms left to right.
 * Each term goes to EvaluateEquality, which substitutes PNR segment literals, strips quotes,
 * reduces each side arithmetically, and compares the sides as dates, then as numbers, then as
 * text. Arithmetic evaluation fills empty operands with 0, tries date arithmetic, and sends purely
 * numeric expressions to ArithmeticParser.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.PnrBuilderLibrary;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Helpers;
using Fenvato.GallaDor.Framework.Arithmetic;
using Fenvato.GallaDor.Framework.Interfaces;
using Resources = Fenvato.GallaDor.Utils.Properties.Resources;
using Settings = Fenvato.GallaDor.Framework.Properties.Settings;


namespace Fenvato.GallaDor.Framework
{
    /// <summary>
    /// Holds no instance state; all regexes are static and compiled, so every instance shares them.
    /// </summary>
    public class ExpressionEvaluatorService : IExpressionEvaluatorService
    {
        /// <summary>
        /// Regex group name used to access those literals included in parentheses
        /// </summary>
        private const string leafGroupName = "LEAF";

        /// <summary>
        /// Regex group name used to access boolean operators such as AND/OR
        /// </summary>
        private const string operatorGroupName = "OPERATOR";

        /// <summary>
        /// parentheses regug extression regex instance
        /// </summary>
        private static readonly Regex parenthesesRegex = new Regex(string.Format("\\((?<{0}>[^\\(\\)]+)\\)", leafGroupName), RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// And/Or regular expression regex instance
        /// </summary>
        private static readonly Regex andOrRegex = new Regex(string.Format("\\s+(?<{0}>AND|OR)\\s+", operatorGroupName), RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Arithmetic operators regular expression regex instance
        /// </summary>
        private static readonly Regex equalityOpRegex = new Regex(string.Format(@"\s*(?<{0}>>|<|!|=)\s*", operatorGroupName), RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Arithmetic operators (+,-,*,/) regex instance
        /// </summary>
        private static readonly Regex arimethicOpRegex = new Regex(string.Format(@"\s*(?<!" + //This set of instructions avoid to cut a regular word containing '-'
#region "Defect 35785 - special chars used as a word"
@"[A-Z]+)(?<{0}>[+|\-|*|/])(?![A-Z]+)\s*", operatorGroupName), RegexOptions.IgnoreCase | RegexOptions.Compiled);
#endregion

        /// <summary>
        /// Arithmetic operators regular expression regex instance (only for Dates)
        /// </summary>
        private static readonly Regex dateArimethicOpRegex = new Regex(
                string.Format(@"\s*(?<OPERATION>\s+(?<{0}>[+|\-])\s*)", operatorGroupName),
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Regex instance to determine if an expression contains an arithmetic one
        /// </summary>
        private static readonly Regex identifyOperatorsRegex = new Regex(
            @"^\d+(\.\d+)?\s*([+|\-|*|/|\.|]+\s*\d+(\.\d+)?\s*)*$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Boolean literals
        /// </summary>
        private const string TRUE = "TRUE";
        /// <summary>
        /// Results are produced as these strings so that an evaluated group can be spliced back
        /// into the expression text and read again by EvaluateEquality.
        /// </summary>
        private const string FALSE = "FALSE";

        #region special literals
        /// <summary>
        /// Literal to determine if PNR contains any air segment
        /// </summary>
        private const string PNRCONTAINSAIR = "[PNR.CONTAINS AIR]";

        /// <summary>
        /// Literal to determine if PNR contains any hotel segment
        /// </summary>
        private const string PNRCONTAINSHOTEL = "[PNR.CONTAINS HOTEL]";

        /// <summary>
        /// Literal to determine if PNR contains any car segment
        /// </summary>
        private const string PNRCONTAINSCAR = "[PNR.CONTAINS CAR]";

        /// <summary>
        /// Literal to determine if PNR contains any sur segment
        /// </summary>
        private const string PNRCONTAINSSUR = "[PNR.CONTAINS SUR]";

        /// <summary>
        /// Literal to determine if PNR contains any tur segment
        /// </summary>
        private const string PNRCONTAINSTUR = "[PNR.CONTAINS TUR]";

        /// <summary>
        /// Splits the DateTimeFormats setting, so a value like "yyyyMMdd;dd.MM.yyyy" adds two
        /// formats to the built-in list.
        /// </summary>
        private const char DATETIME_FORMATS_SEPARATOR = ';';

        #endregion

        /// <summary>
        /// The parentheses regex only matches groups with no parentheses inside, so nested groups
        /// are resolved from the inside out across passes. For example, "(A = A OR B = C) AND D !
        /// E" first becomes "TRUE AND D ! E", which then evaluates to true.
        /// </summary>
        public bool EvaluateBooleanExpression(string expression)
        {
            while (parenthesesRegex.IsMatch(expression))
            {
                foreach (Match match in parenthesesRegex.Matches(expression))
                    expression = expression.Replace(match.Value, BooleanOperation(match.Groups[leafGroupName].Value));
            }

            return BooleanOperation(expression).Equals(TRUE, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Uses the same inside-out reduction as the boolean entry point, so in "(2 + 3) * 4" the
        /// group is replaced by its two-decimal result before the final pass.
        /// </summary>
        public string EvaluateArithmeticalExpression(string expression)
        {
            while (parenthesesRegex.IsMatch(expression))
            {
                foreach (Match match in parenthesesRegex.Matches(expression))
                    expression = expression.Replace(match.Value, EvaluateArithmeticalOperands(match.Groups[leafGroupName].Value));
            }

            return EvaluateArithmeticalOperands(expression);
        }

        private string BooleanOperation(string expression)
        {
            // Split keeps the captured AND/OR words, which are dropped here in any letter case.
            var terms = andOrRegex.Split(expression).Where(p => !p.Equals("OR", StringComparison.OrdinalIgnoreCase) && !p.Equals("AND", StringComparison.OrdinalIgnoreCase)).ToList();
            bool result = EvaluateEquality(terms[0]);
            var matches = andOrRegex.Matches(expression);

            // There is no AND-over-OR precedence, so "A = A OR B = C AND D = E" gives (true OR
            // false) AND false, which is false. matches[i - 1] is the operator between terms[i -
            // 1] and terms[i], and &= and |= still evaluate every term.
            for (int i = 1; i < terms.Count(); i++)
            {
                // "AND" in any letter case counts as AND here; any other match is taken as OR.
                if (matches[i - 1].Groups[operatorGroupName].Value.Equals("AND", StringComparison.OrdinalIgnoreCase))
                    result &= EvaluateEquality(terms[i]);
                else
                    result |= EvaluateEquality(terms[i]);
            }

            return result ? TRUE : FALSE;
        }

        /// <summary>
        /// Evaluates one comparison term. A term with no comparison operator is true only when it
        /// is exactly "ALWAYS" or "TRUE", matched case-sensitively.
        /// </summary>
        public bool EvaluateEquality(string expression)
        {
            //Validate for expressions using special literals to determine if PNR contains any segment
            if (expression.Contains(PNRCONTAINSAIR))
            {
                // The literals are matched case-sensitively. "[PNR.CONTAINS AIR] = TRUE" becomes
                // "TRUE = TRUE" when the booking has air segments, and a bare literal becomes
                // "TRUE" or "FALSE" for the final check.
                expression = expression.Replace(PNRCONTAINSAIR, SegmentHelper.AirSegments.Any() ? TRUE : FALSE);
            }
            if (expression.Contains(PNRCONTAINSHOTEL))
            {
                expression = expression.Replace(PNRCONTAINSHOTEL, SegmentHelper.HotelSegments.Any() ? TRUE : FALSE);
            }
            if (expression.Contains(PNRCONTAINSCAR))
            {
                expression = expression.Replace(PNRCONTAINSCAR, SegmentHelper.CarSegments.Any() ? TRUE : FALSE);
            }
            if (expression.Contains(PNRCONTAINSSUR))
            {
                expression = expression.Replace(PNRCONTAINSSUR, SegmentHelper.SurSegments.Any() ? TRUE : FALSE);
            }
            if (expression.Contains(PNRCONTAINSTUR))
            {
                expression = expression.Replace(PNRCONTAINSTUR, SegmentHelper.TurSegments.Any() ? TRUE : FALSE);
            }

            // Quotes are removed so that 'ABC' = ABC compares equal.
            expression = expression.Replace("'", string.Empty).Replace("\"", string.Empty);

            if (equalityOpRegex.IsMatch(expression))
            {
                Match operatorMatch = equalityOpRegex.Match(expression);
                // Only the first operator match chooses the comparison, and only terms[0] and
                // terms[1] are compared. The split removes the whitespace around each operator, so
                // "5 > 3" yields "5" and "3".
                var terms = expression.Split(equalityOpRegex.Matches(expression).OfType<Match>().Select(m => m.Value).ToArray(), StringSplitOptions.None);

                for (int i = 0; i < terms.Count(); i++)
                {
                    // A side such as "2 + 3" is reduced to a number here, so sides can be compared
                    // as values.
                    terms[i] = EvaluateArithmeticalOperands(terms[i]); //This assures calculating to remove operators, only numbers must be resulted

                    //Avoid negative roundings for double operands by formating after calculating (only for ToQueue expressions due to preexisting expresions)
                    double op;
                    if (double.TryParse(terms[i], NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                            CultureInfo.InvariantCulture, out op))
                    {
                        // Normalizes numeric text, so "5.00" becomes "5" and "-0.50" becomes
                        // "-0.5" before the comparison.
                        terms[i] = op.ToString(CultureInfo.InvariantCulture);
                    }
                }


                switch (operatorMatch.Groups[operatorGroupName].Value)
                {
                    case "<":
                        return SmallerThan(terms[0], terms[1]);
                    case ">":
                        return BiggerThan(terms[0], terms[1]);
                    case "!":
                        return Disctinct(terms[0], terms[1]);
                    case "=":
                        // Calls the private two-string Equals defined below, not object.Equals.
                        return Equals(terms[0], terms[1]);
                    default:
                        Trace.WriteLine(string.Format("{0}: Invalid operator {1}", Resources.WARNING, operatorMatch.Value));
                        return false;
                }
            }

            return expression.Equals("ALWAYS") || expression.Equals(TRUE);
        }

        /// <summary>
        /// The order matters: text with no operator is returned as is, date arithmetic is tried
        /// next, and only a purely numeric expression reaches the parser.
        /// </summary>
        private string EvaluateArithmeticalOperands(string expression)
        {
            // A hyphen between letters, as in "NON-REF", is not treated as an operator because of
            // the letter look-arounds in the regex, so such words pass through unchanged.
            if (!arimethicOpRegex.IsMatch(expression))
                return expression;

            CompleteEmptyOperands(ref expression);

            // Dates are checked before the numeric test because a date in MM/dd/yyyy form contains
            // '/', which would otherwise read as division.
            if (EvaluateDateArithmetics(ref expression))
                return expression;

            // Mixed text such as "ABC + 1" matches the operator regex but fails the numeric check,
            // so it is returned unchanged.
            if (!IsArithmeticExpression(expression))
                return expression;

            ArithmeticParser parser = new ArithmeticParser();
            
            //Avoid negative roundings for double operands by formating after calculating (only for ToQueue expressions due to preexisting expresions)
            expression = parser.Evaluate(expression).ToString("0.00", CultureInfo.InvariantCulture);

            return expression;
        }


        private void CompleteEmptyOperands(ref string expression)
        {
            // Split keeps the captured operator, so "-5" splits into "", "-", "5" and is rebuilt
            // as "0-5". This lets it pass the numeric check, which allows no leading sign.
            if (arimethicOpRegex.Split(expression).Any(string.IsNullOrEmpty)) //look for empty operands
            {
                List<string> operands = arimethicOpRegex.Split(expression).ToList();
                StringBuilder builder = new StringBuilder();

                foreach (string operand in operands)
                {
                    if (string.IsNullOrEmpty(operand))
                        builder.Append("0");
                    else
                        builder.Append(operand);
                }
                expression = builder.ToString();
            }
        }

        private bool IsArithmeticExpression(string expression)
        {
            // Trimming is needed because the numeric pattern is anchored at both ends.
            expression = expression.Trim();

            if (identifyOperatorsRegex.IsMatch(expression))
                return true;

            return false;
        }

        /// <summary>
        /// Returns true whenever any word parses as a date, even if no arithmetic follows; in that
        /// case the caller returns the expression unchanged.
        /// </summary>
        private bool EvaluateDateArithmetics(ref string expression)
        {
            string[] allowedFormats = new string[] {"MM-dd-yyyy", "MM/dd/yyyy", "MMddyy", "MM-dd-yy", "MM/dd/yy", "MMddyyyy", "ddMMMyyyy", "ddMMM", "dd-MMM-yyyy", "dd/MMM/yyyy", "ddMMMyy", "dd-MMM-yy", "dd/MMM/yy", "ddMMMMyyyy", "dd-MMMM-yyyy", "dd/MMMM/yyyy", "ddMMMMyy", "dd-MMMM-yy", "dd/MMMM/yy", "ddMMyyyy", "dd-MM-yyyy", "dd/MM/yyyy", "ddMMyy", "dd-MM-yy", "dd/MM/yy"};

            try
            {
                // If the setting cannot be read, the error is logged and the built-in formats are
                // still used.
                string confFormats = Settings.Default.DateTimeFormats;
                if (!string.IsNullOrEmpty(confFormats))
                {
                    string[] configuredFormats = confFormats.Split(DATETIME_FORMATS_SEPARATOR);
                    allowedFormats = allowedFormats.Concat(configuredFormats).ToArray();
                } }
            catch(Exception ex)
            { Tracing.LogError(ex, Properties.NonLocalizableResources.ERROR_GETTING_DATETIME_FORMATS);
            }

            DateTime date = DateTime.MinValue;
            
            // Words are split on single spaces. Any stops at the first word that parses, so date
            // holds that word's value.
            bool dateFound = expression.Split(' ').Any(item => DateTime.TryParseExact(item, allowedFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date));
            
            if (dateFound)
            {
                MatchCollection opMatches = dateArimethicOpRegex.Matches(expression);
                // terms[0] is the text before the first " + " or " - " (a space before the
                // operator is required); each later term is a number of days.
                string[] terms = expression.Split(dateArimethicOpRegex.Matches(expression).OfType<Match>().Select(m => m.Value).ToArray(), StringSplitOptions.None);

                if (opMatches.Count > 0 && terms.Any())
                {
                    for (int i = 1; i < terms.Count(); i++)
                    {
                        double inc = ParseDouble(terms[i]);
                        // A plus sign adds the parsed number of days; a minus sign subtracts only
                        // its whole-day part. A term that is not numeric moves the date by zero
                        // days.
                        date = opMatches[i - 1].Groups[operatorGroupName].Value.Equals("+")
                            ? date.AddDays(inc)
                            : date.Subtract(new TimeSpan((int) inc, 0, 0, 0));
                    }

                    // Output has no leading zeros and uses the invariant culture.
                    expression = date.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
                }
            }
            return dateFound;
        }

        private static double ParseDouble(string operand)
        {
            double aux;
            if (!double.TryParse(operand, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out aux))
                return 0d;
            return aux;
        }

        /// <summary>
        /// A pair compares as dates only if both sides parse as dates, then as numbers if both
        /// parse (so "5" equals "5.0"), and otherwise as case-insensitive text.
        /// </summary>
        private bool Equals(string s1, string s2)
        {
            DateTime d1, d2;

            if (ParseDates(s1, s2, out d1, out d2))
                return d1.Equals(d2);

            double db1, db2;

            if (ParseDoubles(s1, s2, out db1, out db2))
                return db1.Equals(db2);

            return s1.Equals(s2, StringComparison.InvariantCultureIgnoreCase);
        }

        private bool ParseDoubles(string s1, string s2, out double db1, out double db2)
        {
            // Uses & and not &&, so both out values are always set; the parse tries the invariant
            // culture first, then the current culture.
            return TryParseDouble(s1, out db1) & TryParseDouble(s2, out db2);
        }

        private static bool TryParseDouble(string s, out double value)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(s, out value);
        }

        private bool ParseDates(string s1, string s2, out DateTime d1, out DateTime d2)
        {
            // Both sides must parse for this to return true; the dates are parsed with the
            // invariant culture first, then the current culture.
            return TryParseDate(s1, out d1) & TryParseDate(s2, out d2);
        }

        private static bool TryParseDate(string s, out DateTime value)
        {
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(s, out value);
        }


        /// <summary>
        /// Mirrors Equals with the result negated at each stage.
        /// </summary>
        private bool Disctinct(string s1, string s2)
        {
            DateTime d1, d2;
            if (ParseDates(s1, s2, out d1, out d2))
                return !d1.Equals(d2);

            double db1, db2;
            if (ParseDoubles(s1, s2, out db1, out db2))
                return !db1.Equals(db2);

            return !s1.Equals(s2, StringComparison.InvariantCultureIgnoreCase);
        }

        private bool BiggerThan(string s1, string s2)
        {
            DateTime d1, d2;

            if (ParseDates(s1, s2, out d1, out d2))
                return d1 > d2;

            double db1, db2;

            // There is no text fallback, so "B > A" is false because neither side is a date or a
            // number.
            return ParseDoubles(s1, s2, out db1, out db2) && db1 > db2;
        }

        private bool SmallerThan(string s1, string s2)
        {
            DateTime d1, d2;

            if (ParseDates(s1, s2, out d1, out d2))
                return d1 < d2;

            double db1, db2;

            // As with BiggerThan, sides that are neither dates nor numbers always compare false.
            return ParseDoubles(s1, s2, out db1, out db2) && db1 < db2;
        }
    }
}
