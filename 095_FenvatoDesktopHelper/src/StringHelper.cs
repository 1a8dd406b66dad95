/*
 * Converts between lists of line numbers and compact selection strings such as 3-5.8. One method
 * packs integers into dot-separated runs joined by dashes, and the other expands such a string
 * back into individual terms held as strings. The two are not exact inverses, because parsing also
 * accepts '+' separators and '*' suffixes, and those suffixes stay on the returned terms.
 */
using System;
using System.Collections.ObjectModel;

namespace Fenvato.DesktopHelper
{
    public class StringHelper
    {

        /// <summary>
        /// Changes a collection of numbers to a dot-delimited selection string, using dashes for consecutive ranges
        /// </summary>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static string MakeDotsAndDashesSelectionString(Collection<int> numbers)
        {
            string response = string.Empty;
            int lastNumber = -1;
            Collection<int> consecutives = new Collection<int>();
            // The loop runs one step past the end so the final run is written out; with [3,4,5,8]
            // the runs 3-5 and 8 give "3-5.8", and an empty list returns an empty string.
            for (int i = 0; i <= numbers.Count; i++)
            {
                // -1 marks the pass beyond the end, and it is also the starting lastNumber, which
                // is why index 0 is forced into the first run instead of being tested for
                // consecutiveness.
                int currentNumber = (i < numbers.Count) ? numbers[i] : -1;
                bool isConsecutive = currentNumber == (lastNumber + 1);
                // The i != numbers.Count check stops the sentinel from extending a run that ends
                // in -2. Values are not sorted, so [5,3] gives "5.3" and [2,2] gives "2.2".
                if ((isConsecutive && i != numbers.Count) || i == 0)
                {
                    consecutives.Add(currentNumber);
                }
                else
                {
                    if (response != string.Empty)
                    {
                        response += ".";
                    }
                    int lastConsecutivesIndex = consecutives.Count - 1;
                    // A run of two or more values becomes a dash pair, so [4,5] gives "4-5" rather
                    // than "4.5".
                    if (consecutives.Count > 1)
                    {
                        response += consecutives[0].ToString() + "-" + consecutives[lastConsecutivesIndex].ToString();
                    }
                    else
                    {
                        response += consecutives[0].ToString();
                    }
                    consecutives.Clear();
                    // The sentinel added on the final pass is never written out.
                    consecutives.Add(currentNumber);
                }
                lastNumber = currentNumber;
            }
            return response;
        }

        /// <summary>
        /// Parses a line selection string into a string array
        /// Besides just simple numbers, the string selection should accept two other formats:
        /// A hyphen can be used between two numbers to indicate a range of numbers.
        /// An asterisk can be used after a number to indicate ALL.
        /// Example: 3.5-8.11*.14-16. This would include the following: 3, 5, 6, 7, 8, 11, 14, 15, 16.
        /// </summary>
        /// <param name="stringToParse">The string to parse.</param>
        /// <returns>The string array of numbers</returns>
        public static Collection<string> ParseDotsAndDashesSelectionString(string stringToParse)
        {
            Collection<string> response = new Collection<string>();
            // Empty pieces from doubled or trailing separators are skipped below, so "3..5." reads
            // as 3 and 5.
            string[] numbers = stringToParse.Split(new char[] { '.', '+' });
            int highestNumber = 0;
            foreach (string number in numbers)
            {
                if (!string.IsNullOrEmpty(number))
                {
                    //chopup range sections if 'hyphen' sections are encountered
                    if (number.IndexOf("-") != -1)
                    {
                        string[] range = number.Split(new char[] { '-' });
                        // A piece such as 1-2-3 splits into three parts and is rejected.
                        if (range.Length != 2)
                        {
                            throw new Exception("INVALID OR UNSUPPORTED FORMAT: " + stringToParse);
                        }
                        string rangeStart = range[0];
                        string rangeEnd = range[1];
                        string rangeSuffix = string.Empty;
                        if (rangeEnd.IndexOf("*") != -1)
                        {
                            // Whatever follows the star is kept on every expanded term, so
                            // "11-13*" yields 11*, 12* and 13*.
                            string[] rangeEndSplit = rangeEnd.Split(new char[] { '*' });
                            if (rangeEndSplit.Length != 2)
                            {
                                throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED: " + stringToParse);
                            }
                            rangeEnd = rangeEndSplit[0];
                            rangeSuffix = "*" + rangeEndSplit[1];
                        }
                        int rangeStartInt;
                        int rangeEndInt;
                        if (!int.TryParse(rangeStart, out rangeStartInt) || !int.TryParse(rangeEnd, out rangeEndInt))
                        {
                            throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
                        }
                        // A range must rise strictly, so 5-5 or 8-5 throws.
                        if (rangeEndInt <= rangeStartInt)
                        {
                            throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
                        }
                        for (int i = rangeStartInt; i <= rangeEndInt; i++)
                        {
                            string responseString = string.Empty;
                            if (!string.IsNullOrEmpty(rangeSuffix))
                            {
                                responseString = i.ToString() + rangeSuffix;
                            }
                            else
                            {
                                responseString = i.ToString();
                            }
                            response.Add(responseString);
                        }
                        // Later single terms must exceed this end value, so "3.5-8.7" throws when
                        // it reaches 7.
                        highestNumber = rangeEndInt;
                    }
                    else
                    {
                        string trimmedTerm = number;
                        if (number.IndexOf("*") != -1)
                        {
                            trimmedTerm = number.Split(new char[] { '*' })[0];
                        }
                        int termNumber;
                        // Single terms must increase; because highestNumber starts at 0, a leading
                        // 0 or a negative term is rejected.
                        if (!int.TryParse(trimmedTerm, out termNumber) || termNumber <= highestNumber)
                        {
                            throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
                        }
                        // The term is added as written, star included, so 3.5-8.11*.14-16 returns
                        // 3, 5, 6, 7, 8, 11*, 14, 15 and 16.
                        response.Add(number);
                        highestNumber = termNumber;
                    }

                }
            }
            return response;
        }
    }

}
