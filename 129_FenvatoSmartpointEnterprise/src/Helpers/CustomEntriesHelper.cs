/*
 * Finds fare-related remarks in a booking file, expands remark-number expressions and fills remark
 * templates with manual-fare amounts. A fare quote becomes a search string in one of two ways:
 * GetFareKey uses the first fare's total, and GetFareId uses the sum of all totals. That string is
 * then looked for in the invoice remarks or the notepads. FRSTART-/FREND- marker lines bound a
 * block of remarks, which comes back either as a "first-last" delete range or as the remark
 * objects themselves. GetMarkupValuesFromString yields the fare, tax and total markup amounts that
 * ReplaceWithManualFareData takes as parameters when it expands %TOKEN% placeholders. The only
 * state the methods share is constants and one read-only pattern, so they can be called in any
 * order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Windows;
using System.Data;
using System.Xml.Serialization;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.Properties;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.IO.IsolatedStorage;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    /// <summary>
    /// Instances carry no mutable state, so one helper can serve any number of calls.
    /// </summary>
    public class CustomEntriesHelper
    {
        #region Variables
        /// <summary>
        /// The trailing space is part of the prefix, so a line such as "FAREMARKUP:12.00" with no
        /// space is not picked up by the StartsWith lookups.
        /// </summary>
        private const string fareMarkup_MFLabel = "FAREMARKUP: ";
        private const string taxMarkup_MFLabel = "TAXMARKUP: ";
        private const string MarkupStructure = "Fenvato.Smartpoint.Plugins.MarkupHelper.Helpers.MarkupStructure.xml";

        /// <summary>
        /// The fare key or identifier is appended to this pattern as raw regex text, so any "." in
        /// it matches any single character.
        /// </summary>
        private readonly string remarkRegex = "((FRSTART)|(FREND))-";
        /// <summary>
        /// The en-US format with user overrides turned off fixes "." as the decimal separator
        /// whatever the machine's culture, so amounts render as "12.50", not "12,50".
        /// </summary>
        private static NumberFormatInfo usaNumberFormat = new CultureInfo("en-US", false).NumberFormat;

        /// <summary>
        /// The aliases share numeric values, so a switch on Mir or Mandatory takes the
        /// ItineraryRemarks branch. The Apollo values (2 and 3) have no case in this helper's
        /// switches and give an empty string, null or an empty list.
        /// </summary>
        public enum RemarkType
        {
            ItineraryRemarks = 0,
            Notepads = 1,
            TicketRemarksApollo = 2,
            NotepadRemarksApollo = 3,

            // The names the rail plug-in (APIRailPNRManager) uses: notepads, the remarks of a rail
            // key (notepads), and the MIR/mandatory remarks (the invoice remarks ItineraryRemarks reads).
            Notepad = Notepads,
            ByKeyword = Notepads,
            Mir = ItineraryRemarks,
            Mandatory = ItineraryRemarks,

            // The names AutoBenchmarking uses: the invoice (DI) and notepad (NP) remarks, and
            // their Apollo forms (T- and the notepad remarks).
            NormalPersonalRemark = ItineraryRemarks,
            NormalCorporateRemark = Notepads,
            ApolloPersonalRemark = TicketRemarksApollo,
            ApolloCorporateRemark = NotepadRemarksApollo
        };
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the numbers from expression string. E.g. 1.2.3.4.5-10 will return a list containing [1,2,3,4,5,6,7,8,9,10]
        /// </summary>
        /// <param name="expression">Elsavan expression</param>
        public List<int> GetNumbersFromExpression(string expression)
        {
            // Each number is paired with the operator before it. For "1.2.5-8", numbers [1,2,5,8]
            // and operators [.,.,-] give 1, 2 and 5, then "-" fills 6, 7 and 8, producing
            // [1,2,5,6,7,8].
            var resultList = new List<int>();

            var reSeq = "(\\d{1,}[\\.\\-]?)*$";
            if (Regex.IsMatch(expression, reSeq))
            {
                var reNum = @"\d{1,}";
                var reOps = @"[.-]";

                // Have a regular expression match all numbers.
                var matchNums = Regex.Matches(expression, reNum, RegexOptions.CultureInvariant);

                // An input with no digits at all, such as "" or "-", is rejected here.
                if (matchNums.Count == 0)
                {
                    throw new ArgumentException(Resources.NO_NUMBERS_IN_EXPRESSION);
                }

                // Operators are matched on their own, so operators[k-1] is taken as the separator
                // just before the k-th number.
                var operators = Regex.Matches(expression, reOps, RegexOptions.CultureInvariant);

                //display exception when number of operators is greater than total numbers or equal to it.
                if (operators.Count >= matchNums.Count)
                {
                    throw new ArgumentException(Resources.EXPRESSION_CANT_CONTAIN_MORE_OPERATORS);
                }

                if (matchNums.Count > 0)
                {
                    var lastValue = 0;
                    var currentSign = string.Empty;
                    var opsCount = 0;
                    var loopCounter = 0;

                    foreach (Match match in matchNums)
                    {
                        // int.Parse throws OverflowException for a digit run beyond the int range.
                        var val = int.Parse(match.Value);

                        //we don't want operators till we get first number in the expression
                        if (loopCounter > 0 && operators.Count > 0 && opsCount <= operators.Count)
                        {
                            currentSign = operators[opsCount - 1].Value;
                        }
                        else
                        {
                            currentSign = string.Empty;
                        }

                        // Numbers must strictly increase. "5.3" and "4.4" both throw, and so does
                        // a leading 0, because lastValue starts at 0.
                        if (val <= lastValue)
                        {
                            throw new ArgumentException(Resources.NUMBERS_SEQUENCE_NOT_CONSECUTIVE);
                        }

                        switch (currentSign)
                        {
                            case "":
                                resultList.Add(val);
                                lastValue = val;
                                break;
                            case ".":
                                resultList.Add(val);
                                lastValue = val;
                                break;
                            case "-":
                                // The range starts just after the previous number, which has
                                // already been added. For "3-6", 3 comes first and this loop then
                                // adds 4, 5 and 6.
                                var fromExcl = lastValue + 1;
                                while (fromExcl <= val)
                                {
                                    resultList.Add(fromExcl);
                                    fromExcl++;
                                }

                                lastValue = val;
                                break;
                            default:
                                throw new ArgumentException(Resources.UNEXPECTED_FAIL_IN_EXPRESSION_PARSING);
                        }

                        opsCount++;
                        loopCounter++;
                    }

                    return resultList;
                }
            }
            else
            {
                throw new ArgumentException(Resources.WRONG_ELSAVAN_EXPRESSION);
            }

            return null;
        }

        public List<string> CreateRemarkLinesForManualFares(AirFiledFareQuote filedFare, string fareId, ref string type, ref double grandTotal, ref List<string> additionalRemarks)
        {
            return null;
        }

        public string ReplaceWithManualFareData(string line, AirFiledFare fare, double fareMarkup, double taxMarkup, double totalMarkup, ref double grandTotal)
        {
            // Tokens are letters between percent signs, such as %TOTALTAX%. A line with no token
            // comes back unchanged.
            string pattern = @"%[A-Za-z]*%";
            // It will match values e.g %RULEID% passed on line parameter
            Regex regex = new Regex(pattern);
            if (regex.Match(line).Success)
            {
                // It will collect all values in line parameter which matches surrounded with %
                var matches = Regex.Matches(line, pattern);
                //Check all collected key value pair for this FQ
                for (int i = 0; i < matches.Count; i++)
                {
                    // The matches are collected from the original line. Replace swaps every copy
                    // of a token, so when a repeated token comes up again it finds nothing left to
                    // replace.
                    string currentMatch = matches[i].Value;
                    //Identify if the collected values are part of key value pair in this FQ
                    switch (currentMatch)
                    {
                        case "%RULEID%":
                            //Re-assign the current matched key value pair from line
                            line = line.Replace(currentMatch, "0");
                            break;
                        case "%RULEDESCRIPTION%":
                            //Re-assign the current matched key value pair from line
                            string description = "MANUAL FARE REMARKS";
                            line = line.Replace(currentMatch, description);
                            break;
                        case "%DATE%":
                            //Re-assign the current matched key value pair from line
                            string dateLoaded = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                            line = line.Replace(currentMatch, dateLoaded);
                            break;
                        case "%TOTALAMOUNT%":
                            //Re-assign the current matched key value pair from line
                            grandTotal = (fare.TotalAmount + fareMarkup + taxMarkup) * fare.Passengers.Count();
                            // The equivalent-amount currency is preferred, and the total-amount
                            // currency is used only when it is null. The other amount tokens below
                            // follow the same rule.
                            string total = (fare.EquivalentAmountCurrency ?? fare.TotalAmountCurrency) + " " + String.Format(usaNumberFormat, "{0:0.00}", grandTotal);
                            line = line.Replace(currentMatch, total);
                            break;
                        case "%TAXMARKUP%":
                            //Re-assign the current matched key value pair from line
                            line = line.Replace(currentMatch, (fare.EquivalentAmountCurrency ?? fare.TotalAmountCurrency) + " " + String.Format(usaNumberFormat, "{0:0.00}", taxMarkup * fare.Passengers.Count()));
                            break;
                        case "%TOTALMARKUP%":
                            //Re-assign the current matched key value pair from line
                            totalMarkup = totalMarkup * fare.Passengers.Count();
                            line = line.Replace(currentMatch, (fare.EquivalentAmountCurrency ?? fare.TotalAmountCurrency) + " " + String.Format(usaNumberFormat, "{0:0.00}", totalMarkup));
                            break;
                        case "%MARKUPFARE%":
                            //Re-assign the current matched key value pair from line
                            line = line.Replace(currentMatch, (fare.EquivalentAmountCurrency ?? fare.TotalAmountCurrency) + " " + String.Format(usaNumberFormat, "{0:0.00}", fareMarkup * fare.Passengers.Count()));
                            break;
                        case "%FILEDFARE%":
                            //Re-assign the current matched key value pair from line
                            string filedFareAmount = (fare.EquivalentAmountCurrency ?? fare.TotalAmountCurrency) + " " + String.Format(usaNumberFormat, "{0:0.00}", ((fare.TotalAmount - fare.TaxAmount) * fare.Passengers.Count()));
                            line = line.Replace(currentMatch, filedFareAmount);
                            break;
                        case "%PTC%":
                            //Re-assign the current matched key value pair from line
                            line = line.Replace(currentMatch, ExtensionMethods.DeterminePtc(fare));
                            break;
                        case "%TOTALTAX%":
                            //Re-assign the current matched key value pair from line
                            string totalTax = (fare.EquivalentAmountCurrency ?? fare.TotalAmountCurrency) + " " + String.Format(usaNumberFormat, "{0:0.00}", (fare.TaxAmount * fare.Passengers.Count()));
                            line = line.Replace(currentMatch, totalTax);
                            break;
                        default:
                            //No match found on the remark format, return null. 
                            return null;
                    }
                }
                //return the new string after all replacements are completed
                return line;
            }
            //No match found return the line unchanged
            return line;
        }

        public void GetMarkupValuesFromString(ReadOnlyCollection<string> markupValues, ref double fareMarkupAmt, ref double taxMarkupAmt, ref double totalMarkupAmt, string currency)
        {
            // Both markups are reset so that a missing line counts as 0. The total is always their
            // sum, including when both are 0.
            fareMarkupAmt = 0.0d;
            taxMarkupAmt = 0.0d;

            string fareMarkupString = markupValues.FirstOrDefault(v => v.StartsWith(fareMarkup_MFLabel));
            if (!string.IsNullOrEmpty(fareMarkupString))
            {
                if (fareMarkupString.StartsWith(fareMarkup_MFLabel + currency))
                {
                    // The amount is taken to follow a three-letter currency code directly.
                    // Example: "FAREMARKUP: USD12.50" with currency "USD" gives a substring
                    // starting at index 15, "12.50", which parses to 12.5.
                    fareMarkupAmt = Convert.ToDouble(fareMarkupString.Substring(fareMarkup_MFLabel.Length + 3), CultureInfo.InvariantCulture);
                }
                else
                {
                    // the space between the colon might be inconsistent
                    fareMarkupAmt = Convert.ToDouble(fareMarkupString.Split(':').GetValue(1).ToString(), CultureInfo.InvariantCulture);
                }
            }

            string taxMarkupString = markupValues.FirstOrDefault(v => v.StartsWith(taxMarkup_MFLabel));
            if (!string.IsNullOrEmpty(taxMarkupString))
            {
                if (taxMarkupString.StartsWith(taxMarkup_MFLabel + currency))
                {
                    taxMarkupAmt = Convert.ToDouble(taxMarkupString.Substring(taxMarkup_MFLabel.Length + 3), CultureInfo.InvariantCulture);
                }
                else
                {
                    // the space between the colon might be inconsistent
                    taxMarkupAmt = Convert.ToDouble(taxMarkupString.Split(':').GetValue(1).ToString().Trim(), CultureInfo.InvariantCulture);
                }
            }

            totalMarkupAmt = fareMarkupAmt + taxMarkupAmt;
        }

        public string GetFareKey(AirFiledFareQuote filedFare)
        {
            // Only the first fare counts, formatted with two decimals in the invariant culture, so
            // 123.4 becomes "123.40". An empty Fares list throws.
            return filedFare.Fares[0].TotalAmount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        public string GetFareId(AirFiledFareQuote filedFare)
        {
            // The id is built from the sum of every fare's total, so it differs from GetFareKey
            // whenever there is more than one fare.
            return filedFare.Fares.Sum(f => f.TotalAmount).ToPrice();
        }

        public string GetFormatToDeleteRemarksForFareQuote(AirFiledFareQuote fare, BookingFile bf, RemarkType remarkType)
        {
            //format: "begin-end" e.g. "2-N"
            var fareId = GetFareId(fare);
            return GetFormatToDeleteRemarks(fareId, bf, remarkType);
        }

        public string GetDeleteRemarkFormat(AirFiledFareQuote fare, BookingFile bf, RemarkType remarkType)
        {
            string retVal = string.Empty;
            List<int> remarks = new List<int>();
            string fareKey = GetFareKey(fare);
            // The remark text has "." replaced by "@" before matching. Because "." in the key is
            // unescaped, key "123.40" matches both "FRSTART-123.40" and "FRSTART-123@40".
            Regex regex = new Regex(remarkRegex + fareKey);
            switch (remarkType)
            {
                case RemarkType.ItineraryRemarks:
                    // Invoice remarks with null or empty text are skipped before matching.
                    var itinRemarks = bf.InvoiceRemarks.Where(di => !string.IsNullOrEmpty(di.Text) && regex.IsMatch(di.Text.Replace(".", "@"))).Select(di => di.Number).ToList();
                    if (itinRemarks.Any())
                    {
                        remarks.Add(itinRemarks.Min());
                        remarks.Add(itinRemarks.Max());
                    }
                    if (remarks.Count == 2)
                    {
                        remarks.AddRange(bf.InvoiceRemarks.Where(di => di.Number > remarks[0] && di.Number < remarks[1]).Select(di => di.Number).ToList());
                    }
                    break;
                case RemarkType.Notepads:
                    // Notepads are matched in the same way as invoice remarks.
                    var noteRemarks = bf.Remarks.Where(remark => regex.IsMatch(remark.Text.Replace(".", "@"))).Select(remark => remark.Number).ToList();
                    if (noteRemarks.Any())
                    {
                        remarks.Add(noteRemarks.Min());
                        remarks.Add(noteRemarks.Max());
                    }
                    if (remarks.Count == 2)
                    {
                        remarks.AddRange(bf.Remarks.Where(di => di.Number > remarks[0] && di.Number < remarks[1]).Select(di => di.Number).ToList());
                    }
                    break;
            }

            if (remarks.Count > 0)
            {
                // The range runs from the lowest to the highest matching marker number. Markers at
                // 4 and 9 give "4-9", and a single marker at 6 gives "6-6". Remark types without a
                // case return an empty string.
                retVal = string.Format("{0}-{1}", remarks.Min(), remarks.Max());
            }

            if (retVal != string.Empty)
            {
                if (retVal.EndsWith(".") || retVal.EndsWith("*"))
                {
                    retVal = retVal.Substring(0, retVal.Length - 1);
                }
            }
            return retVal;
        }

        public string GetFormatToDeleteRemarks(string remarkKey, BookingFile bf, RemarkType remarkType)
        {
            // look for the fare key in the booking file remarks/invoice remarks to determine the remarks that we need to delete
            var remarksRequested = new List<int>();

            // The first pass is a plain substring search for the key, as given, in each remark's
            // text.
            switch (remarkType)
            {
                case RemarkType.ItineraryRemarks:
                    remarksRequested.AddRange(
                        bf.InvoiceRemarks.Where(
                            di =>
                            {
                                return di.Text.Contains(remarkKey);
                            }).Select(di => di.Number).ToList());
                    break;
                case RemarkType.Notepads:
                    remarksRequested.AddRange(
                        bf.Remarks.Where(
                            di =>
                            {
                                return di.Text.Contains(remarkKey);
                            }).Select(di => di.Number).ToList());
                    break;
            }

            // Only when nothing matched is the key searched again with "." replaced by "@", so
            // "12.50" also finds "12@50".
            if (remarksRequested.Count == 0)
            {
                // replace "." with "@" and try again
                switch (remarkType)
                {
                    case RemarkType.ItineraryRemarks:
                        remarksRequested.AddRange(
                            bf.InvoiceRemarks.Where(
                                di =>
                                {
                                    return di.Text.Contains(remarkKey.Replace(".", "@"));
                                }).Select(di => di.Number).ToList());
                        break;
                    case RemarkType.Notepads:
                        remarksRequested.AddRange(
                            bf.Remarks.Where(
                                di =>
                                {
                                    return di.Text.Contains(remarkKey.Replace(".", "@"));
                                }).Select(di => di.Number).ToList());
                        break;
                }
            }

            // check for the format begin-end. e.g. 1-5
            if (remarksRequested.Count > 0)
            {
                // The range uses the first and last matches in booking-file order, not the minimum
                // and maximum. Matches 3, 4 and 7 give "3-7", and a single match at 3 gives "3".
                if (remarksRequested.First() != remarksRequested.Last())
                    return remarksRequested.First().ToString() + "-" + remarksRequested.Last().ToString();
                else
                    return remarksRequested.First().ToString();
            }
            // Returns null when neither pass matches, or when the remark type has no case.
            return null;
        }

        public List<BookingFileRemark> GetRemarks(BookingFile bf, string identifier, RemarkType remarkType)
        {
            var remarksRequested = new List<BookingFileRemark>();
            var remarksToAdd = new List<int>();
            // The block is bounded by the lowest and highest numbers among the FRSTART-/FREND-
            // lines that match the identifier.
            Regex regex = new Regex(remarkRegex + identifier);

            switch (remarkType)
            {
                case RemarkType.ItineraryRemarks:
                    // As in GetDeleteRemarkFormat, the text is matched with "." replaced by "@".
                    var itinRemarks = bf.InvoiceRemarks.Where(di => regex.IsMatch(di.Text.Replace(".", "@"))).Select(di => di.Number).ToList();

                    if (itinRemarks.Any())
                    {
                        remarksToAdd.Add(itinRemarks.Min());
                        remarksToAdd.Add(itinRemarks.Max());
                    }

                    if (remarksToAdd.Count == 2)
                    {
                        remarksRequested.AddRange(
                            bf.InvoiceRemarks.Where(
                                di =>
                                {
                                    // The bounds are exclusive, so the marker lines themselves are
                                    // left out. Markers at 4 and 9 return remarks 5 to 8, and a
                                    // single marker returns an empty list.
                                    return di.Number > remarksToAdd[0] && di.Number < remarksToAdd[1];
                                }).ToList());
                    }
                    break;
                case RemarkType.Notepads:
                    var noteRemarks = bf.Remarks.Where(di => regex.IsMatch(di.Text.Replace(".", "@"))).Select(di => di.Number).ToList();

                    if (noteRemarks.Any())
                    {
                        remarksToAdd.Add(noteRemarks.Min());
                        remarksToAdd.Add(noteRemarks.Max());
                    }

                    if (remarksToAdd.Count == 2)
                    {
                        remarksRequested.AddRange(
                            bf.Remarks.Where(
                                di =>
                                {
                                    return di.Number > remarksToAdd[0] && di.Number < remarksToAdd[1];
                                }).ToList());
                    }
                    break;
            }

            return remarksRequested;
        }

        public List<BookingFileRemark> GetRemarksWithStartAndEnding(BookingFile bf, string identifier, RemarkType remarkType)
        {
            var remarksRequested = new List<BookingFileRemark>();
            var remarksToAdd = new List<int>();
            // Same block search as GetRemarks, but the marker lines are included in the result.
            Regex regex = new Regex(remarkRegex + identifier);

            switch (remarkType)
            {
                case RemarkType.ItineraryRemarks:
                    var itinRemarks = bf.InvoiceRemarks.Where(di => regex.IsMatch(di.Text.Replace(".", "@"))).Select(di => di.Number).ToList();

                    if (itinRemarks.Any())
                    {
                        remarksToAdd.Add(itinRemarks.Min());
                        remarksToAdd.Add(itinRemarks.Max());
                    }

                    if (remarksToAdd.Count == 2)
                    {
                        remarksRequested.AddRange(
                            bf.InvoiceRemarks.Where(
                                di =>
                                {
                                    // The bounds are inclusive. Markers at 4 and 9 return remarks
                                    // 4 to 9, and a single marker at 6 returns just remark 6.
                                    return di.Number >= remarksToAdd[0] && di.Number <= remarksToAdd[1];
                                }).ToList());
                    }
                    break;
                case RemarkType.Notepads:
                    var noteRemarks = bf.Remarks.Where(di => regex.IsMatch(di.Text.Replace(".", "@"))).Select(di => di.Number).ToList();

                    if (noteRemarks.Any())
                    {
                        remarksToAdd.Add(noteRemarks.Min());
                        remarksToAdd.Add(noteRemarks.Max());
                    }

                    if (remarksToAdd.Count == 2)
                    {
                        remarksRequested.AddRange(
                            bf.Remarks.Where(
                                di =>
                                {
                                    return di.Number >= remarksToAdd[0] && di.Number <= remarksToAdd[1];
                                }).ToList());
                    }
                    break;
            }

            return remarksRequested;
        }
               
        #endregion
    }
}
