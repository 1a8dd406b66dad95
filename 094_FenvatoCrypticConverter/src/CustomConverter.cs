using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Fenvato.TravelData;


namespace Fenvato.CrypticConverter
{
    /// <summary>
    /// Contains custom converter functions.
    /// </summary>
    public class CustomConverter
    {
        #region ToDateTime
        /// <summary>
        /// Converts a date string to a DateTime object.
        /// </summary>
        /// <param name="sCheckInDate">The date string.</param>
        /// <returns>The date.</returns>
        public static DateTime ToDateTime(string sCheckInDate)
        {
            // MinValue doubles as the "not parsed" marker, because TryParseExact leaves the result
            // at MinValue when it fails.
            DateTime checkIn = DateTime.MinValue;
            // A single-digit day is zero-padded so it fits ddMMM, e.g. "5JAN" becomes "05JAN".
            // Input of five or more characters is used as it is. A null string throws here.
            if (sCheckInDate.Length < 5)
            {
                sCheckInDate = "0" + sCheckInDate;
            }
            // With no year in the input the current year is assumed, so a day that does not exist
            // this year, such as 29FEB in a non-leap year, fails here.
            DateTime.TryParseExact(
            sCheckInDate,
            "ddMMM",
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out checkIn);

            // The parse is retried with next year's number appended. This accepts a date that
            // exists only in the coming year, e.g. "29FEB" plus "2024" when the current year is
            // 2023.
            if (checkIn.Date == DateTime.MinValue)
            {
                if (
                    DateTime.TryParseExact(
                    sCheckInDate + DateTime.Now.AddYears(1).Year,
                    "ddMMMyyyy",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out checkIn) == false)
                {
                    // The date is rejected only when it fails both for this year and for next
                    // year.
                    throw new InvalidCrypticEntryException("INVALID DATE");
                }
            }
            else if (checkIn.Date < DateTime.Now.Date)
            {
                checkIn = checkIn.AddYears(1);
            }
            return checkIn;
        }

        /// <summary>
        /// Converts a time string to a DateTime object.
        /// </summary>
        /// <param name="sTime">The time string.</param>
        /// <returns>The date.</returns>
        internal static DateTime ToTime(string sTime)
        {
            // MinValue is returned for a null, empty or unparsable time.
            DateTime dtTime = DateTime.MinValue;

            if (string.IsNullOrEmpty(sTime) != true)
            {
                // A one-digit hour with its suffix is padded, e.g. "9A" becomes "09A".
                if (sTime.Length == 2)
                {
                    sTime = "0" + sTime;
                }

                // Three characters are read as a two-digit hour plus a suffix, and only whole
                // hours are produced. "03P" gives 15:00. Any suffix other than 'P' is treated as
                // morning.
                if (sTime.Length == 3)
                {
                    int hour = 0;
                    // If the hour digits do not parse, the hour stays 0.
                    int.TryParse(sTime.Substring(0, 2), out hour);
                    // "12A" is midnight and "12P" noon; "12N" (noon) keeps its 12.
                    if (hour == 12 && sTime[2] != 'N')
                    {
                        hour = 0;
                    }
                    if (sTime[2] == 'P')
                    {
                        // An hour that goes past 23 after adding 12 fails the HH parse, and the
                        // result stays MinValue.
                        hour = hour + 12;
                    }
                    DateTime.TryParseExact(
                        hour.ToString("00"),
                        "HH",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out dtTime);

                }
                else if (sTime.Length == 4)
                {
                    // Four characters are read as a 24-hour time, e.g. "1430" gives 14:30. Any
                    // length other than 3 or 4 after padding returns MinValue.
                    DateTime.TryParseExact(
                        sTime,
                        "HHmm",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out dtTime);
                }

            }

            return dtTime;
        }
        #endregion

        #region ParseNumberSelectionString
        /// <summary>
        /// Parses the number selection string.
        /// </summary>
        /// <param name="input">The number selection string.</param>
        /// <returns>The selected numbers.</returns>
        static internal Collection<int> ParseNumberSelectionString(string input)
        {
            // Only the numbers are kept. Any passenger type attached to a range is dropped.
            Collection<int> parsedValues = new Collection<int>();

            Collection<KeyValuePair<int, string>> dotsAndDashesValues = ParseDotsAndDashesSelectionString(input);

            foreach (KeyValuePair<int, string> dotsAndDashesValue in dotsAndDashesValues)
            {
                parsedValues.Add(dotsAndDashesValue.Key);
            }
            return parsedValues;
        }

        /// <summary>
        /// Parses the passenger string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>Dictionary of Passenger objects with key being the passenger number</returns>
        static internal Dictionary<int, Person> ParsePassengerSelectionString(string input)
        {
            Dictionary<int,Person> parsedValues = new Dictionary<int,Person>();
            Collection<KeyValuePair<int, string>> dotsAndDashesValues = ParseDotsAndDashesSelectionString(input);
            Person passenger;
            foreach (KeyValuePair<int, string> dotsAndDashesValue in dotsAndDashesValues)
            {
                passenger = new Person();
                //if passenger type code is present, set it as SpecificPassengerTypeCode
                if (dotsAndDashesValue.Value != string.Empty)
                {
                    passenger.SpecificPassengerTypeCode = dotsAndDashesValue.Value;
                }
                // The key is the passenger number taken from the selection string.
                parsedValues.Add(dotsAndDashesValue.Key, passenger);
            }
            return parsedValues;
        }



        /// <summary>
        /// Parses the dots and dashes selection input strings.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>A collection of keyvalue pairs containing the parsed numbers (key) and the submenucode values (value)</returns>
        private static Collection<KeyValuePair<int, string>> ParseDotsAndDashesSelectionString(string input)
        {
            Collection<KeyValuePair<int, string>> parsedValues = new Collection<KeyValuePair<int, string>>();
            // Dots separate the selections, and empty pieces are dropped, so "1..3" reads as
            // "1.3". For example, "1.3-5*CNN" gives 1, 3, 4 and 5, with CNN set on 3, 4 and 5.
            string[] numberSelections = input.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            // Holds the last number placed. A single number or the start of a range must be
            // greater than it, which keeps selections ascending and without repeats.
            int previousNumberValue = 0;
            for (int numberSelectionIndex = 0; numberSelectionIndex < numberSelections.Length; numberSelectionIndex++)
            {
                string numberSelection = numberSelections[numberSelectionIndex].ToString();
                if (numberSelection.IndexOf("-") != -1)
                {
                    //range of numbers was specified
                    string[] numberRange = numberSelection.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    // Entries such as "3-", "-3" or "1-2-3" do not give exactly two bounds and are
                    // rejected.
                    if (numberRange.Length != 2)
                    {
                        throw new InvalidCrypticEntryException("INVALID RANGE OF NUMBERS SPECIFIED: " + input);
                    }

                    string lowerNumber = numberRange[0].ToString();
                    string upperNumber = numberRange[1].ToString();
                    string passengerType = string.Empty;
                    // A passenger type is accepted only after the upper bound, as in "2-4*CNN".
                    if (upperNumber.IndexOf("*") != -1)
                    {
                        //range of numbers with passenger type specified
                        string[] upperNumberSections = upperNumber.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
                        // An entry such as "2-4*" with no type, or one with two or more asterisks,
                        // is rejected.
                        if (upperNumberSections.Length != 2)
                        {
                            throw new InvalidCrypticEntryException("INVALID RANGE OF NUMBERS SPECIFIED: " + input);
                        }
                        upperNumber = upperNumberSections[0].ToString();
                        passengerType = upperNumberSections[1].ToString();//the passenger type associated with the selection
                    }
                    int intLowerNumber = 0;
                    int intUpperNumber = 0;
                    // Non-numeric bounds are reported as the same cryptic-entry error instead of a
                    // format exception.
                    try
                    {
                        intLowerNumber = Convert.ToInt32(lowerNumber);
                        intUpperNumber = Convert.ToInt32(upperNumber);
                    }
                    catch (Exception)
                    {
                        throw new InvalidCrypticEntryException("INVALID RANGE OF NUMBERS SPECIFIED: " + input);
                    }
                    // A range must ascend and start above the last number placed, so "3-3", "4-2"
                    // and "2.1-3" are rejected.
                    if (intUpperNumber <= intLowerNumber || intLowerNumber <= previousNumberValue)
                    {
                        throw new InvalidCrypticEntryException("INVALID RANGE OF NUMBERS SPECIFIED: " + input);
                    }
                    // Both ends of the range are included, e.g. "2-4" gives 2, 3 and 4.
                    for (int iCounter = intLowerNumber; iCounter <= intUpperNumber; iCounter++)
                    {
                        parsedValues.Add(new KeyValuePair<int,string>(iCounter,passengerType));
                    }
                    previousNumberValue = intUpperNumber;

                }
                else
                {
                    //range of numbers was not specified
                    int intValueToAdd = 0;
                    if (int.TryParse(numberSelection, out intValueToAdd))
                    {
                        //verify if value is not being repeated
                        if (intValueToAdd <= previousNumberValue)
                        {
                            throw new InvalidCrypticEntryException("INVALID RANGE OF NUMBERS SPECIFIED: " + input);
                        }

                        parsedValues.Add(new KeyValuePair<int,string>( intValueToAdd, string.Empty));
                        previousNumberValue = intValueToAdd;
                    }
                    else
                    {
                        // Any non-numeric single selection is rejected, with the whole input
                        // quoted in the message.
                        throw new InvalidCrypticEntryException("INVALID RANGE OF NUMBERS SPECIFIED: " + input);
                    }
                }
            }
            return parsedValues;
        }
        #endregion
    }
}
