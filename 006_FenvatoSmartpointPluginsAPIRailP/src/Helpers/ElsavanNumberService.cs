/*
 * Turns compact number expressions such as "K.1-3.5" into lists of integers, where a dot separates
 * single numbers and a hyphen joins the two ends of an inclusive range. Two static parsers do this
 * independently. ConvertElsavanFormatIntoListOfNumbers scans character pairs and reads each number
 * as one digit. GetNumbersFromExpression matches whole digit runs, cuts the text at an '@', and
 * returns null for out-of-order or over-separated input. Neither keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager.Helpers
{
    public class ElsavanNumberService
    {
        /// <summary>
        /// Walks the string two characters at a time from its first digit. Traced for "K.1-3.5":
        /// the appended dot gives "K.1-3.5.", and scanning starts at index 2. The pair "1-"
        /// followed by '3' adds 1, 2, 3; the pair ".5" is passed over; the pair "5." adds 5. The
        /// result is [1, 2, 3, 5]. Returns null when the entry holds no digit.
        /// </summary>
        public static List<int> ConvertElsavanFormatIntoListOfNumbers(string entry)
        {
            List<int> numberList = new List<int>();

            //MK.1
            //K.1-3.5
            //MK-2.3-5.K-2.1.3-4
            entry += ".";
            // The dot appended just above lets a final digit pair with a dot and be added. Only
            // the first single digit is needed here, and IndexOf on that character finds the same
            // position as the match.
            Match firstNumber = Regex.Match(entry, @"\d", RegexOptions.IgnoreCase);

            if(firstNumber.Success)
            {
                string firstNumberValue = firstNumber.Groups[0].Value;
                int firstNumberPosition = entry.IndexOf(firstNumberValue);

                if (firstNumberPosition >= 0)
                {
                    for (int i = firstNumberPosition; i < entry.Length; i++)
                    {
                        if (i + 1 < entry.Length)
                        {
                            string currentPair = entry.Substring(i, 2);
                            int currentFirstNumber = 0;

                            if (int.TryParse(currentPair.Substring(0, 1), out currentFirstNumber))
                            {
                                //its a dot
                                if (currentPair.Substring(1, 1).Equals("."))
                                {
                                    numberList.Add(currentFirstNumber);
                                    // Skips the dot so the next pass starts on the character after
                                    // it.
                                    i++;
                                }
                                else if (currentPair.Substring(1, 1).Equals("-") && i + 2 < entry.Length)
                                {
                                    int currentSecondNumber = 0;

                                    if (int.TryParse(entry.Substring(i + 2, 1), out currentSecondNumber))
                                    {
                                        // Each end of a range is one digit, and an end smaller
                                        // than the start, as in "5-3", adds nothing.
                                        for (int j = currentFirstNumber; j <= currentSecondNumber; j++)
                                        {
                                            numberList.Add(j);
                                        }
                                    }

                                    // Together with the loop's own increment, this moves past the
                                    // hyphen and the range end, so the 3 of "1-3." is not read
                                    // again as a single number.
                                    i = i + 2;
                                }
                            }
                        }
                    }
                }

                // Fallback for when digits exist but none precedes a dot or forms a range. For
                // example, "1x" becomes "1x.", no pair matches, and the list becomes [1].
                if(!numberList.Any())
                    numberList.Add(int.Parse(firstNumberValue));

            }

            // Null here only when the entry contains no digit at all, since the fallback above
            // fills the list otherwise.
            return (numberList.Count > 0) ? numberList : null;
        }

        /// <summary>
        /// Parses whole digit runs, so multi-digit numbers work, and requires each number to be
        /// larger than the one before it. Traced for "2-5.7": the numbers 2, 5, 7 with separators
        /// '-' and '.' give 2, then 3, 4, 5 from the range, then 7, so [2, 3, 4, 5, 7]. "5.3"
        /// returns null because 3 is not above 5. A null expression throws on the first IndexOf.
        /// </summary>
        public static List<int> GetNumbersFromExpression(string expression)
        {
            var toReturn = new List<int>();
            var generalPattern = @"(\d{1,}[\.\-]?)*$"; //first rule is that an expression ends either in number, a dot or a hyphen

            var result = new List<int>();
            //remove information after the cursor
            //cleans string after pressing commad button
            var expressionString = expression.IndexOf('@') < 0 ? expression : expression.Substring(0, expression.IndexOf('@')).Trim(new char[] {'.', '-'});

            if(Regex.IsMatch(expressionString, generalPattern))
            {
                var numberPattern = @"\d{1,}";
                var separatorsPattern = @"[.-]";
                //numbers
                MatchCollection numbers = Regex.Matches(expressionString, numberPattern, RegexOptions.CultureInvariant);

                if(numbers.Count == 0) //special rule, no numbers no case
                {
                    result = null;
                }
                else
                {
                    MatchCollection separators = Regex.Matches(expressionString, separatorsPattern, RegexOptions.CultureInvariant);

                    // Separators are counted across the whole string, so "1..2", with two numbers
                    // and two separators, is rejected. A single number passes whatever separators
                    // surround it, so "-3" yields [3].
                    if(numbers.Count > 1 && separators.Count >= numbers.Count ) //can't have more than one number adjacent separated with separator
                    {
                        result = null;
                    }
                    else if(numbers.Count > 0)
                    {
                        // auxNumber holds the previously accepted number. Starting it at 0 means
                        // the first number must be at least 1, so "0" returns null.
                        int auxNumber = 0;
                        string auxSeparator = string.Empty;
                        var currentSeparatorIndex = 0;
                        var numberCount = 0;

                        foreach (Match part in numbers)
                        {
                            int currentNumber;

                            // A digit run too large for int fails TryParse and is skipped without
                            // advancing the separator index.
                            if(int.TryParse(part.Value, out currentNumber))
                            {
                                //for first number there is no separator
                                if(numberCount > 0 && separators.Count > 0 && currentSeparatorIndex <= separators.Count)
                                    auxSeparator = separators[currentSeparatorIndex - 1].Value;
                                else
                                    auxSeparator = string.Empty;

                                //first condition is that the current number should be greater than the preceding
                                if (currentNumber <= auxNumber)
                                {
                                    result = null;
                                    break;
                                }
                                else
                                {
                                    switch (auxSeparator)
                                    {
                                        case "":
                                            toReturn.Add(currentNumber);
                                            auxNumber = currentNumber;
                                            break;
                                        case ".":
                                            toReturn.Add(currentNumber);
                                            auxNumber = currentNumber;
                                            break;
                                        case "-":
                                            // The range starts after the previous number, which
                                            // was already added, so "2-5" adds 3, 4, 5 here.
                                            for (int i = auxNumber + 1; i <= currentNumber; i++)
                                            {
                                                toReturn.Add(i);
                                            }
                                            auxNumber = currentNumber;
                                            break;
                                        default:
                                            result = null;
                                            break;
                                    }
                                    currentSeparatorIndex++;
                                }

                                numberCount++;
                            }

                            // Once result is null it stays null. Otherwise it is pointed at the
                            // accumulated list after each match, so the method returns toReturn
                            // unless a rule failed.
                            if (result != null)
                                result = toReturn;
                        }
                            
                    }
                }
            }
            else //expression doesn't follow general rule
            {
                result = null;
            }

            return result;
        }
    }
}
