namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    using Fenvato.Core.Interfaces;
    using System;
    using System.Text.RegularExpressions;
    using Fenvato.Core.Services.SearchParser.Exceptions;

    /// <summary>
    /// Date parser for worldSpan Search parser 1P.
    /// </summary>
    public class DateParserHelper1P
    {
        /// <summary>
        /// Allowed days for past date success (yesterday).
        /// </summary>
        public const int NumberOfAllowedDaysInPast = 1;

        /// <summary>
        /// The allowed date time frame.
        /// </summary>
        public const int AllowedDaysTimeFrame = 363;

        /// <summary>
        /// The error message when in date is not valid.
        /// </summary>
        private const string InDateNotValidError = "IN DATE NOT VALID";

        /// <summary>
        /// The error message when out date is not valid.
        /// </summary>
        private const string OutDateNotValidError = "OUT DATE NOT VALID";

        /// <summary>
        /// The general date not valid.
        /// </summary>
        private const string DateNotValidError = "DATE NOT VALID";

        /// <summary>
        /// The error message when days between checkin date and two days from current date is exceeded.
        /// </summary>
        private const string DatePeriodExceedError = "CHECK-OUT DATE IS BEYOND SYSTEM STORAGE";

        /// <summary>
        /// The regex for checkin date parameter.
        /// </summary>
        public static readonly Regex RegexInDate =
            new Regex("((^[0-9][0-9]?)(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1})([1-9][0-9]?)?$");

        /// <summary>
        /// The regex for checkout date parameter.
        /// </summary>
        public static readonly Regex RegexOutDate =
            new Regex("^\\-(?<OutDate>([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){0,1})(?<NumberPeople>[1-9][0-9]?)?$");

        /// <summary>
        /// The regex for checkin and checkout date parameter.
        /// </summary>
        private readonly Regex regexInDateOutDate =
            new Regex("((^[0-9][0-9]?)(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1})(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){0,1})([1-9][0-9]?)?$");

        /// <summary>
        /// The regex for testing if in date - out date format of search it is correct.
        /// </summary>
        private readonly Regex regexInDateIncorrectOutDate =
            new Regex("((^[0-9][0-9]?)(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}).+$");

        /// <summary>
        /// The regex for checkin date and number of nights parameter.
        /// </summary>
        private readonly Regex regexInDateNt =
            new Regex("((^[0-9][0-9]?)(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){0,1}(-{0,1}([1-9][0-9]?)NT){1}([1-9][0-9]?)?$");

        /// <summary>
        /// Parses the date arguments.
        /// </summary>
        /// <param name="dateArguments">The date part string.</param>
        /// <param name="searchParameters">The search parameters.</param>
        /// <param name="segmentNumber">The segment number.</param>
        public void ParseDateArguments(string dateArguments, ISearchParameters searchParameters,
            int segmentNumber, IDefaultTableData defaultTableData)
        {
            // All four patterns are tried up front, but the order of the checks below decides the
            // winner: a lone in-date is tried first, then "-outdate", then in-date plus out-date,
            // then nights.
            var matchRegexInDate = RegexInDate.Match(dateArguments);
            var matchRegexOutDate = RegexOutDate.Match(dateArguments);
            var matchRegexInDateOutDate = this.regexInDateOutDate.Match(dateArguments);
            var matchRegexInDateNt = this.regexInDateNt.Match(dateArguments);

            DateParameters dateParameters = null;
            if (matchRegexInDate.Success)
            {
                dateParameters = GetDatesSingleDate(matchRegexInDate.Groups, true, searchParameters.CheckinDate, searchParameters.CheckoutDate, defaultTableData);
            }
            else if (matchRegexOutDate.Success)
            {
                dateParameters = GetDatesOutDate(matchRegexOutDate.Groups);
                // Any form that sets the out date clears IsNextSegmentFlight, so
                // ModifySearchParametersWithDates will write the checkout date.
                searchParameters.IsNextSegmentFlight = false;
            }
            else if (matchRegexInDateOutDate.Success)
            {
                dateParameters = GetDatesInDateOutDate(matchRegexInDateOutDate.Groups);
                searchParameters.IsNextSegmentFlight = false;
            }
            else if (matchRegexInDateNt.Success)
            {
                dateParameters =
                    GetDatesInDateNt(matchRegexInDateNt.Groups, searchParameters.CheckinDate);
                searchParameters.IsNextSegmentFlight = false;
            }
            else
            {
                // Text that starts with a valid in-date but fails every form is blamed on the out
                // date; otherwise on the in date.
                throw new ParseException(this.regexInDateIncorrectOutDate.IsMatch(dateArguments)
                    ? OutDateNotValidError
                    : InDateNotValidError);
            }

            // Year roll-over and range checks must run before the dates are copied into the search
            // parameters.
            CheckDateParameters(dateParameters);
            ModifySearchParametersWithDates(searchParameters, dateParameters);
        }

        public void ParseDateMainPart(string mainPartRemainder, ISearchParameters searchParameters, IDefaultTableData defaultTableData)
        {
            // Unlike ParseDateArguments, the two-date and nights forms win over a lone in-date
            // here.
            var matchRegexInDateOutDate = this.regexInDateOutDate.Match(mainPartRemainder);
            var matchRegexInDateNt = this.regexInDateNt.Match(mainPartRemainder);
            var matchSingleInDate = RegexInDate.Match(mainPartRemainder);

            DateParameters dateParameters = null;

            // A lone in-date is allowed only when there is no default table or it has a positive
            // night count; with zero nights, "12MAR" alone is rejected.
            bool GDSRateSourceFareIdNot = defaultTableData == null || defaultTableData.NumberOfNights > 0;

            if (matchRegexInDateOutDate.Success)
            {
                dateParameters = GetDatesInDateOutDate(matchRegexInDateOutDate.Groups);
            }
            else if (matchRegexInDateNt.Success)
            {
                dateParameters =
                    GetDatesInDateNt(matchRegexInDateNt.Groups, searchParameters.CheckinDate);
            }
            else if (GDSRateSourceFareIdNot && matchSingleInDate.Success)
            {
                dateParameters = GetDatesSingleDate(matchSingleInDate.Groups, true, searchParameters.CheckinDate,
                    searchParameters.CheckoutDate, defaultTableData);
            }
            else
            {
                throw new ParseException(this.regexInDateIncorrectOutDate.IsMatch(mainPartRemainder)
                    ? OutDateNotValidError
                    : InDateNotValidError);
            }

            CheckDateParameters(dateParameters);
            ModifySearchParametersWithDates(searchParameters, dateParameters);
        }

        /// <summary>
        /// Applies the same roll-over and range rules to dates given as DateTime; throws
        /// ParseException like the text parsers.
        /// </summary>
        public static void GetValidCheckInCheckOutParams(DateTime checkin, DateTime checkout, out DateTime? validCheckin, out DateTime? validCheckout)
        {
            var dateParameters = new DateParameters()
            {
                InDate = checkin,
                OutDate = checkout
            };

            CheckDateParameters(dateParameters);
            validCheckin = dateParameters.InDate;
            validCheckout = dateParameters.OutDate;
        }

        /// <summary>
        /// Gets the dates for single date parameters format.
        /// </summary>
        /// <param name="dateRegexGroups">The date regex matched groups.</param>
        /// <param name="overwriteCheckinDate">Indicating weather to overwriteCheckinDate..</param>
        /// <param name="existingCheckinDate">Existing arrival date.</param>
        /// <param name="existingCheckoutDate">Existing departure date.</param>
        /// <returns>The date parameters.</returns>
        /// <exception cref="ParseException">
        /// Thrown when any exceptions during transformation occur.
        /// </exception>
        private static DateParameters GetDatesSingleDate(GroupCollection dateRegexGroups, bool overwriteCheckinDate, DateTime existingCheckinDate, DateTime existingCheckoutDate, IDefaultTableData defaultTableData)
        {
            // Group 1 is day plus month, such as "12MAR"; with no year, DateTime.Parse takes the
            // current year and the current culture.
            var inDate = dateRegexGroups[1].Value;
            var numberPeople = dateRegexGroups[4].Value;

            var dateParameters = new DateParameters()
            {
                InDate = existingCheckinDate,
                OutDate = existingCheckoutDate
            };
            try
            {
                if (overwriteCheckinDate)
                {
                    // Checkout defaults to one night after check-in unless the table gives a night
                    // count; "12MAR" gives 12 to 13 March.
                    var nightsNumber = defaultTableData?.NumberOfNights ?? 1;
                    dateParameters.InDate = DateTime.Parse(inDate);
                    dateParameters.OutDate = dateParameters.InDate.Value.AddDays(nightsNumber);
                }
                else
                {
                    dateParameters.OutDate = DateTime.Parse(inDate);
                }

                dateParameters.NumberPeople = GetNumberPeople(numberPeople);

                return dateParameters;
            }
            catch (Exception e)
            {
                // Any parse failure, including a day that does not exist such as 31FEB, is
                // reported as a plain date error.
                throw new ParseException(DateNotValidError);
            }
        }

        /// <summary>
        /// Gets the dates for out date parameters format.
        /// </summary>
        /// <param name="dateRegexGroups">The date regex matched groups.</param>
        /// <returns>The date parameters.</returns>
        /// <exception cref="ParseException">
        /// Thrown when any exceptions during transformation occur.
        /// </exception>
        private static DateParameters GetDatesOutDate(GroupCollection dateRegexGroups)
        {
            // The out date may lack a month, as in "-15"; DateTime.Parse then fails and a date
            // error is raised.
            var outDate = dateRegexGroups["OutDate"].Value;
            var numberPeople = dateRegexGroups["NumberPeople"].Value;

            var dateParameters = new DateParameters();
            try
            {
                // No in date, so only the checkout and party size change; the existing check-in is
                // kept.
                dateParameters.InDate = default(DateTime?);
                dateParameters.OutDate = DateTime.Parse(outDate);
                dateParameters.NumberPeople = GetNumberPeople(numberPeople);

                return dateParameters;
            }
            catch (Exception e)
            {
                throw new ParseException(DateNotValidError);
            }
        }

        /// <summary>
        /// Gets the dates in date out date parameters format.
        /// </summary>
        /// <param name="dateRegexGroups">The date regex matched groups.</param>
        /// <returns>The date parameters.</returns>
        /// <exception cref="ParseException">
        /// Thrown when any exceptions during transformation occur.
        /// </exception>
        private static DateParameters GetDatesInDateOutDate(GroupCollection dateRegexGroups)
        {
            var inDate = dateRegexGroups[1].Value;
            // Group 4 is the out date, whose month is optional in the regex; a bare day such as
            // "12MAR15" fails to parse and becomes a date error.
            var outDate = dateRegexGroups[4].Value;
            var numberPeople = dateRegexGroups[7].Value;

            var dateParameters = new DateParameters();
            try
            {
                dateParameters.InDate = DateTime.Parse(inDate);
                dateParameters.OutDate = DateTime.Parse(outDate);
                dateParameters.NumberPeople = GetNumberPeople(numberPeople);

                return dateParameters;
            }
            catch (Exception e)
            {
                throw new ParseException(DateNotValidError);
            }
        }

        /// <summary>
        /// Gets the dates in date number of nights parameters format.
        /// </summary>
        /// <param name="dateRegexGroups">The date regex matched groups.</param>
        /// <param name="checkinDate">The checkin date.</param>
        /// <returns>The date parameters.</returns>
        /// <exception cref="ParseException">
        /// Thrown when any exceptions during transformation occur.
        /// </exception>
        private static DateParameters GetDatesInDateNt(GroupCollection dateRegexGroups, DateTime checkinDate)
        {
            var inDate = dateRegexGroups[1].Value;
            var numberNights = dateRegexGroups[5].Value;
            var numberPeople = dateRegexGroups[6].Value;

            var dateParameters = new DateParameters();
            try
            {
                // With no in date, as in "3NT", the nights count from the existing check-in date.
                dateParameters.InDate = string.IsNullOrEmpty(inDate)
                    ? checkinDate
                    : DateTime.Parse(inDate);

                // Example: 10MAY with 3NT gives check-out 13 May.
                dateParameters.OutDate = dateParameters.InDate.Value.AddDays(int.Parse(numberNights));
                dateParameters.NumberPeople = GetNumberPeople(numberPeople);

                return dateParameters;
            }
            catch (Exception e)
            {
                throw new ParseException(DateNotValidError);
            }
        }

        /// <summary>
        /// Modifies the search parameters with date.
        /// </summary>
        /// <param name="searchParameters">The search parameters.</param>
        /// <param name="dateParameters">The date parameters.</param>
        private static void ModifySearchParametersWithDates(ISearchParameters searchParameters, DateParameters dateParameters)
        {
            if (dateParameters.InDate.HasValue)
            {
                searchParameters.CheckinDate = dateParameters.InDate.Value;
            }

            // Checkout is not written while the next segment is a flight.
            if (dateParameters.OutDate.HasValue && !searchParameters.IsNextSegmentFlight)
            {
                searchParameters.CheckoutDate = dateParameters.OutDate.Value;
            }

            // Zero means no party size was given, so the existing adult count stays.
            if (dateParameters.NumberPeople > 0)
            {
                searchParameters.NumberOfAdultsAutomaticallyGenerated = false;
                searchParameters.NumberOfAdults = dateParameters.NumberPeople;
            }
        }

        /// <summary>
        /// Gets the number of people.
        /// </summary>
        /// <param name="numberPeopleString">The number people string.</param>
        /// <returns>Number of people as int.</returns>
        private static int GetNumberPeople(string numberPeopleString)
        {
            if (!string.IsNullOrEmpty(numberPeopleString))
            {
                // The regexes allow only 1 to 99 here, so int.Parse cannot fail on this input.
                return int.Parse(numberPeopleString);
            }

            return 0;
        }

        /// <summary>
        /// Checks the date parameters.
        /// </summary>
        /// <param name="dateParameters">The date parameters.</param>
        private static void CheckDateParameters(DateParameters dateParameters)
        {
            // Local server date; the window moves at local midnight.
            var currentDate = DateTime.Now.Date;

            // A check-in more than one day in the past is taken as next year. Example: on 10 Jan,
            // "5JAN" becomes 5 Jan next year, while "9JAN" stays.
            if (dateParameters.InDate != null && dateParameters.InDate < currentDate.AddDays(-NumberOfAllowedDaysInPast).Date)
            {
                dateParameters.InDate = dateParameters.InDate.Value.AddYears(1);
            }

            // Checkout rolls a year if it is before check-in, using the already-rolled check-in,
            // or more than a day in the past. Example: 28DEC to 3JAN gives 3 Jan next year.
            if (dateParameters.OutDate != null && (dateParameters.OutDate < dateParameters.InDate || dateParameters.OutDate < currentDate.AddDays(-1).Date))
            {
                dateParameters.OutDate = dateParameters.OutDate.Value.AddYears(1);
            }

            // Checkout may be at most 363 days from today, so a roll-over that lands too far ahead
            // is refused.
            if (dateParameters.OutDate != null && dateParameters.OutDate > currentDate.AddDays(AllowedDaysTimeFrame).Date)
            {
                throw new ParseException(DatePeriodExceedError);
            }

            // Still possible after the roll-overs, for example when check-in rolled forward but
            // checkout did not; rolling is done once, not repeated.
            if (dateParameters.OutDate != null && dateParameters.InDate != null &&
                dateParameters.OutDate < dateParameters.InDate)
            {
                throw new ParseException(DateNotValidError);
            }
        }

        /// <summary>
        ///  The date parameters class.
        /// </summary>
        private class DateParameters
        {
            /// <summary>
            /// Gets or sets the check in date.
            /// </summary>
            public DateTime? InDate { get; set; }

            /// <summary>
            /// Gets or sets the check out date.
            /// </summary>
            public DateTime? OutDate { get; set; }

            /// <summary>
            /// Gets or sets the number of people.
            /// </summary>
            public int NumberPeople { get; set; }
        }
    }
}
