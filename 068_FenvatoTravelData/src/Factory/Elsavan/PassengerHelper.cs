/*
 * Turns passenger name remarks into fields on a Person. ParseFromRemarks sends each "P-" remark,
 * by the letter after the prefix, to a child, infant, contract bulk child or general parser. Each
 * parser sets PassengerType, a specific type code, age and date of birth from named regex groups.
 * They share ParseDateOfBirth, which reads the dd, mmm or mm and yy groups, so any regex passed to
 * it must use those names. Remarks without "P-" count only when the last name is "I", which marks
 * an infant, and a person still Unknown at the end becomes Adult.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Properties;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Passenger Helper.
    /// </summary>
    public class PassengerHelper
    {
        /// <summary>
        /// Parse Person Data from Remarks.
        /// </summary>
        /// <param name="person">Reference Person.</param>
        /// <param name="remark">Remark.</param>
        /// <param name="lastName">Last Name.</param>
        public static void ParseFromRemarks(Person person, string remark, string lastName)
        {
            // The remark is stored before any checks, so a null or empty remark is still kept on
            // the person.
            person.NameRemark = remark;
            if (!string.IsNullOrEmpty(remark))
            {
                if (remark.StartsWith("P-", StringComparison.OrdinalIgnoreCase))
                {
                    // "P-C", "P-I" and "P-J" are tested first, and any other "P-" remark, such as
                    // one carrying a three-character code, goes to the general parser.
                    if (remark.StartsWith("P-C", StringComparison.OrdinalIgnoreCase))
                    {
                        PassengerHelper.ParseCommonChildFromRemarks(person, remark);
                    }
                    else if (remark.StartsWith("P-I", StringComparison.OrdinalIgnoreCase))
                    {
                        PassengerHelper.ParseInfantFromRemarks(person, remark);
                    }
                    else if (remark.StartsWith("P-J", StringComparison.OrdinalIgnoreCase))
                    {
                        PassengerHelper.ParseContractBulkChild(person, remark);
                    }
                    else
                    {
                        PassengerHelper.ParseCommonPassengerFromRemarks(person, remark);
                    }
                }
                else if (!string.IsNullOrEmpty(lastName) && lastName.Equals("I", StringComparison.OrdinalIgnoreCase))
                {
                    person.PassengerType = PassengerType.Infant;
                    DateTime dateOfBirth;
                    // The whole remark is tried as an invariant date first, then only its first
                    // seven characters. If both fail, DateOfBirth is left as it was.
                    if (DateTime.TryParse(remark, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateOfBirth))
                    {
                        person.DateOfBirth = dateOfBirth;
                    }
                    else if (remark.Length >= 7 && DateTime.TryParse(remark.Substring(0, 7), DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateOfBirth))
                    {
                        person.DateOfBirth = dateOfBirth;
                    }
                }
            }

            // This also runs for empty remarks. Parsers that set Child or PassengerTypeCode keep
            // their type.
            if (person.PassengerType == PassengerType.Unknown)
            {
                person.PassengerType = PassengerType.Adult;
            }
        }

        /// <summary>
        /// Parse Common Child from Remarks.
        /// </summary>
        /// <param name="person">Reference Person.</param>
        /// <param name="remark">Remark.</param>
        internal static void ParseCommonChildFromRemarks(Person person, string remark)
        {
            // The age group takes one or two digits, NN or HD, and ChildAge may follow. For
            // example, "P-CNN08" gives ptc "CNN", age "NN" and ChildAge "08". The regex is not
            // anchored, so it can match anywhere in the remark.
            Regex childRegex = new Regex("P-(?<ptc>C(?<age>\\d{1,2}|NN|HD))(?<ChildAge>\\d{1,2})?(\\sDOB(?<dd>\\d{1,2})(?<mm>[A-Z]{3})(?<yy>(\\d{4}|\\d{2})))?");
            Match childMatch = childRegex.Match(remark);
            if (childMatch.Success)
            {
                person.PassengerType = PassengerType.Child;
                string age = childMatch.Groups["age"].Value;
                // NN turns the child into a specific type code built from the ptc group, for
                // example "CNN".
                if (!string.IsNullOrEmpty(age) && age == "NN")
                {
                    person.PassengerType = PassengerType.PassengerTypeCode;
                    person.SpecificPassengerTypeCode = childMatch.Groups["ptc"].Value;
                }

                // ChildAge overrides age. For "HD" with no ChildAge, byte.TryParse fails and Age
                // is left unchanged.
                if (!string.IsNullOrEmpty(childMatch.Groups["ChildAge"].Value))
                {
                    age = childMatch.Groups["ChildAge"].Value;
                }

                Byte returnedAge;
                if (byte.TryParse(age, out returnedAge))
                {
                    person.Age = returnedAge;
                }

                // The month group here is named mm but holds three letters. ParseDateOfBirth
                // therefore falls back to it and takes its letter-month TryParse branch.
                if (PassengerHelper.ParseDateOfBirth(childMatch, out DateTime dateOfBirth))
                {
                    person.DateOfBirth = dateOfBirth;
                }
            }
            else
            {
                // A "P-C" remark that fails the regex keeps everything after "P-" as its code, so
                // "P-CXY" gives "CXY".
                person.PassengerType = PassengerType.PassengerTypeCode;
                person.SpecificPassengerTypeCode = remark.Substring(2);
            }
        }

        /// <summary>
        /// Parse Infant from Remarks.
        /// </summary>
        /// <param name="person">Reference Person.</param>
        /// <param name="remark">Remark.</param>
        internal static void ParseInfantFromRemarks(Person person, string remark)
        {
            Regex infantRegex = new Regex("P-I([0-9]{1,2})");
            // The capturing group makes Regex.Split include the digits as element 1. For example,
            // "P-I12" splits into "", "12" and "", which gives code "INN" and Age 12.
            if (infantRegex.Split(remark).Length > 1)
            {
                string age = infantRegex.Split(remark)[1];
                Byte returnedAge;
                if (age != null && byte.TryParse(age, out returnedAge))
                {
                    person.PassengerType = PassengerType.PassengerTypeCode;
                    person.SpecificPassengerTypeCode = "INN";
                    person.Age = returnedAge;
                }
            }
            else
            {
                person.PassengerType = PassengerType.PassengerTypeCode;
                // For longer remarks, characters 2 to 4 become the code and the date is searched
                // from index 6, so index 5 is skipped. For example, "P-INF 12JAN20" gives code
                // "INF" and date text "12JAN20".
                if (remark.Length > 5)
                {
                    person.SpecificPassengerTypeCode = remark.Substring(2, 3);

                    // The month may be three letters (mmm) or two digits (mm). ParseDateOfBirth
                    // handles both forms.
                    Regex infantDobRegex = new Regex("(?<dd>\\d{1,2})((?<mmm>[A-Z]{3})|(?<mm>[0-9]{2}))(?<yy>\\d{2,4})");
                    Match infantDobMatch = infantDobRegex.Match(remark.Substring(6));
                    if (infantDobMatch.Success && PassengerHelper.ParseDateOfBirth(infantDobMatch, out DateTime dateOfBirth))
                    {
                        person.DateOfBirth = dateOfBirth;
                    }
                }
                else
                {
                    person.SpecificPassengerTypeCode = remark.Substring(2);
                }
            }
        }

        /// <summary>
        /// Parse Contract Bulk Child.
        /// </summary>
        /// <param name="person">Reference Person.</param>
        /// <param name="remark">Remark.</param>
        internal static void ParseContractBulkChild(Person person, string remark)
        {
            Regex contractBulkChildRegex = new Regex("P-J(?<Age>[0-9]{1,2})(\\sDOB(?<dd>\\d{1,2})((?<mmm>[A-Z]{3})|(?<mm>[0-9]{2}))(?<yy>\\d{2,4}))?");
            Match contractBulkChildMatch = contractBulkChildRegex.Match(remark);
            if (contractBulkChildMatch.Success)
            {
                person.PassengerType = PassengerType.PassengerTypeCode;
                // The type code comes from the non-localizable resources rather than from the
                // remark text.
                person.SpecificPassengerTypeCode = NonLocalizableResources.PTC_JNN;
                // The Age group is one or two digits, so the value always fits in a byte.
                person.Age = Convert.ToByte(contractBulkChildMatch.Groups["Age"].Value);
                if (contractBulkChildMatch.Groups["dd"].Success && PassengerHelper.ParseDateOfBirth(contractBulkChildMatch, out DateTime dateOfBirth))
                {
                    person.DateOfBirth = dateOfBirth;
                }
            }
            else
            {
                // "P-J" without digits right after it is treated as a general passenger code.
                PassengerHelper.ParseCommonPassengerFromRemarks(person, remark);
            }
        }

        /// <summary>
        /// Parse Common Passenger from Remarks.
        /// </summary>
        /// <param name="person">Reference Person.</param>
        /// <param name="remark">Remark.</param>
        internal static void ParseCommonPassengerFromRemarks(Person person, string remark)
        {
            // The type is set first, so a remark that does not match still ends up as a type code.
            person.PassengerType = PassengerType.PassengerTypeCode;
            // Ptc is exactly three letters or digits, and a two-digit Age may follow the optional
            // DOB. For example, "P-SRC65" gives code "SRC" and Age 65.
            Regex passengerRegex = new Regex("P-(?<Ptc>[A-Za-z0-9]{3})(\\sDOB(?<dd>\\d{1,2})((?<mmm>[A-Z]{3})|(?<mm>[0-9]{2}))(?<yy>\\d{2,4}))?(?<Age>[0-9]{2})?");
            Match passengerMatch = passengerRegex.Match(remark);
            if (passengerMatch.Success)
            {
                // The ADT comparison ignores case. Adults get no SpecificPassengerTypeCode.
                if (passengerMatch.Groups["Ptc"].Value.ToUpper() == "ADT")
                {
                    person.PassengerType = PassengerType.Adult;
                }
                else
                {
                    person.SpecificPassengerTypeCode = passengerMatch.Groups["Ptc"].Value;
                }

                if (passengerMatch.Groups["Age"].Success)
                {
                    string age = passengerMatch.Groups["Age"].Value;
                    if (!string.IsNullOrEmpty(age))
                    {
                        Byte returnedAge;
                        if (byte.TryParse(age, out returnedAge))
                        {
                            person.Age = returnedAge;
                        }
                    }
                }

                if (passengerMatch.Groups["dd"].Success && PassengerHelper.ParseDateOfBirth(passengerMatch, out DateTime dateOfBirth))
                {
                    person.DateOfBirth = dateOfBirth;
                }
            }
            else
            {
                // Everything after "P-" is kept, so "P-X" gives "X".
                person.SpecificPassengerTypeCode = remark.Substring(2);
            }
        }

        /// <summary>
        /// Parse Date of Birth Value.
        /// </summary>
        /// <param name="match">Regex Match.</param>
        /// <param name="dateOfBirth">Date of Birth value.</param>
        /// <returns>Whether Date of birth is a valid Date.</returns>
        internal static bool ParseDateOfBirth(Match match, out DateTime dateOfBirth)
        {
            bool isValidDate = false;
            // When any part is missing or fails to parse, the result is false and the out value is
            // DateTime.MinValue.
            dateOfBirth = DateTime.MinValue;

            string day = match.Groups["dd"].Value;
            // mmm is preferred. Regexes that only define mm, letters or digits, supply the month
            // through it.
            string month = match.Groups["mmm"].Success ? match.Groups["mmm"].Value : match.Groups["mm"].Value;
            string year = match.Groups["yy"].Value;
            if (!string.IsNullOrEmpty(day) && !string.IsNullOrEmpty(month) && !string.IsNullOrEmpty(year))
            {
                string dateStringValue = day + "-" + month + "-" + year;
                // Numeric months are parsed against the exact formats d-MM-yy and d-MM-yyyy.
                // Letter months go through invariant TryParse of the joined "day-month-year" text.
                if (char.IsDigit(month[0]))
                {
                    isValidDate = DateTime.TryParseExact(dateStringValue, new[] { "d-MM-yy", "d-MM-yyyy" }, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateOfBirth);
                }
                else
                {
                    isValidDate = DateTime.TryParse(dateStringValue, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateOfBirth);
                }
            }

            return isValidDate;
        }
    }
}
