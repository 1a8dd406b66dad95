/*
 * Turns a fare-schedule display entry into a FareScheduleDisplayCrypticRequest. The prefix picks
 * the action: A@ or A¤ starts a new search, A* followed by more text updates the previous search,
 * and bare A* or A*R return with no search built. The text before the first colon goes to
 * AirAvailabilityParser. The text after it must match FareModifierPattern, and the Get* helpers
 * consume it token by token; any token left over is rejected. Errors raised while building a
 * search are stored on the request instead of being thrown.
 */
#pragma warning disable 1591

namespace Fenvato.CrypticConverter.Apollo
{
	using System;
	using System.Text.RegularExpressions;
	using Fenvato.TravelData.Search;

    /// <summary>
    /// Class for parsing cryptic Fare Schedule Display commands.
    /// </summary>
    internal class FareScheduleDisplayCommandParser
    {
        /// <summary>
        /// Separates availability cryptic from fare modifiers
        /// </summary>
        private const char FareModifierSeparator = ':';

        /// <summary>
        /// Error message for invalid or unsupported cryptic format
        /// </summary>
        private const string InvalidOrUnsupportedFormat = "INVALID OR UNSUPPORTED FORMAT: ";

        /// <summary>
        /// Regex pattern for fare modifiers
        /// </summary>
        private const string FareModifierPattern = @"(?<fare>:(?<mod>((R[0-9]{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))|(OW)|(PE\d{1,2})|(\/B)|(-[A-Z])|(NR|NM|NX)|(AP))+))$";

        /// <summary>
        /// A cryptic request object to translate into the FareScheduleDisplay
        /// </summary>
        private readonly FareScheduleDisplayCrypticRequest _crypticRequest;

        /// <summary>
        /// Initializes a new instance of the <see cref="FareScheduleDisplayCommandParser"/> class.
        /// </summary>
        internal FareScheduleDisplayCommandParser()
        {
            // There is one request object per parser instance. Every TranslateCrypticEntry call
            // writes into this same object and returns it.
            this._crypticRequest = new FareScheduleDisplayCrypticRequest();
        }

        /// <summary>
        /// Translates the cryptic entry into a command object
        /// </summary>
        /// <param name="command">the inputted cryptic entry as a string value</param>
        /// <param name="previousSearch">a previsouly existing search if needed</param>
        /// <returns>a cryptic request object</returns>
        internal FareScheduleDisplayCrypticRequest TranslateCrypticEntry(string command, FareScheduleSearch previousSearch)
        {
            // This format error is thrown directly because it happens before the try block below.
            if (!command.StartsWith("A@", StringComparison.OrdinalIgnoreCase) &&
                !command.StartsWith("A¤", StringComparison.OrdinalIgnoreCase) &&
                !command.StartsWith("A*", StringComparison.OrdinalIgnoreCase))
            {
                throw new UnsupportedCrypticEntryException(InvalidOrUnsupportedFormat + command);
            }

            this._crypticRequest.Action = GetRequestedAction(command);

            // These actions need no search, so the request returns with only Action set and Entry
            // not written.
            if (this._crypticRequest.Action == FareScheduleDisplayRequestType.MoreAvailability || 
                this._crypticRequest.Action == FareScheduleDisplayRequestType.RedisplayAvailability || 
                this._crypticRequest.Action == FareScheduleDisplayRequestType.Unknown)
            {
                return this._crypticRequest;
            }

            this._crypticRequest.Entry = command;

            // Exceptions from the search builders, including their own format errors, go into
            // EntryError. A failed parse therefore still returns the request.
            try
            {
                switch (this._crypticRequest.Action)
                {
                    case FareScheduleDisplayRequestType.AvailabilityRequest:
                        // new availability search
                        this._crypticRequest.FareScheduleSearch = GetSearchObject(command);
                        break;
                    case FareScheduleDisplayRequestType.OtherFollowOn:
                        // follow-on availability search
                        this._crypticRequest.FareScheduleSearch = this.UpdateSearchObject(command, previousSearch);
                        break;
                }
            }
            catch (Exception e)
            {
                this._crypticRequest.EntryError = e;
            }

            return this._crypticRequest;
        }

        /// <summary>
        /// Gets the search object based upon the cryptic entry
        /// </summary>
        /// <param name="command">the cryptic entry as a string value</param>
        /// <returns>a <see cref="FareScheduleSearch"/> object</returns>
        private static FareScheduleSearch GetSearchObject(string command)
        {
            FareScheduleSearch search;

            // Every part after A@ or A¤ is optional, and the pattern ends in (.*) without an end
            // anchor, so any entry with that prefix matches. The named groups are not read
            // afterwards.
            const string AvailabilityPortion = @"^A(?<fsdIdentifier>[@¤])" +
                                               @"(?<availabilityParam>(" +
                                               @"([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){0,1}" + 
                                               @"(([A-Z]{3})(\.){0,1}(?=[A-Z]{3})){0,1}" +
                                               @"([A-Z]{3}){0,1}" +
                                               @"(\.){0,1}" +
                                               @"(.*)" +
                                               @"))";

            var regexAvailability = new Regex(AvailabilityPortion, RegexOptions.IgnoreCase);
            Match availabilityMatch = regexAvailability.Match(command);

            if (availabilityMatch.Success)
            {
                // trim any fare modifiers and pass data to AirAvailabilityParser for parsing
                string newCmd = GenerateAvailabilityCommand(RemoveFareModifiers(command));

                // For example, "A@10JANSINMNL:OW" is cut at the colon to "A@10JANSINMNL" and
                // rewritten as "A10JANSINMNL" for availability parsing. The full entry, colon part
                // included, goes to ParseFareModifiers afterwards.
                AirAvailabilityParser aavail = new AirAvailabilityParser();
                AirAvailabilitySearch availabilitySearch = aavail.GetSearchObject(newCmd, null);

                search = new FareScheduleSearch
                    {
                        AirAvailability = availabilitySearch
                    };

                ParseFareModifiers(command, ref search);
            }
            else
            {
                throw new UnsupportedCrypticEntryException(InvalidOrUnsupportedFormat + command);
            }

            return search;
        }

        /// <summary>
        /// Update the search object with the cryptic entry
        /// </summary>
        /// <param name="command">the cryptic entry as a string value</param>
        /// <param name="previousSearch">a <see cref="FareScheduleSearch"/> object to be updated</param>
        /// <returns>a <see cref="FareScheduleSearch"/> object</returns>
        private FareScheduleSearch UpdateSearchObject(string command, FareScheduleSearch previousSearch)
        {
            // A follow-on with nothing to follow marks the request Unknown and leaves
            // FareScheduleSearch null instead of throwing.
            if (previousSearch == null)
            {
                this._crypticRequest.Action = FareScheduleDisplayRequestType.Unknown;
                return null;
            }

            string newCmd = RemoveFareModifiers(command);

            // The availability test runs on the entry with its colon part removed; the modifier
            // test runs on the full entry.
            var regexAvailability = new Regex(@"^A\*.+$", RegexOptions.IgnoreCase);
            var regexModifiers = new Regex(FareModifierPattern, RegexOptions.IgnoreCase);

            Match availOnlyMatch = regexAvailability.Match(newCmd);
            Match fareModifierMatch = regexModifiers.Match(command);

            // "A*O:OW" has both an availability part and a modifier and is rejected. "A*:OW"
            // leaves only "A*", which fails the .+, so only the fare modifiers of the previous
            // search change.
            if (availOnlyMatch.Success && fareModifierMatch.Success)
            {
                throw new UnsupportedCrypticEntryException(InvalidOrUnsupportedFormat + command);
            }

            // if cryptic has something other than the fare modifiers
            if (availOnlyMatch.Success)
            {
                // pass the availability part to 'AirAvailabilityParser' for parsing
                var aavail = new AirAvailabilityParser();
                // The previous search is updated in place and returned, so the object the caller
                // passed in reflects the follow-on.
                previousSearch.AirAvailability = aavail.GetSearchObject(newCmd, previousSearch.AirAvailability);
            }

            // check for availability return date request
            // 'A*O'
            // 'A*O10FEB'
            ParseOppositeAvailabilityDate(command, previousSearch);
            ParseFareModifiers(command, ref previousSearch);
            return previousSearch;
        }

        /// <summary>
        /// Matches only the whole entry A*O, with or without a day and month. For a bare A*O with a
        /// stored EndDate, that date becomes the availability departure date. In every matching
        /// case EndDate is then cleared and IsReturn set false. A date given here is not read,
        /// because the same entry already matched ^A\*.+$ and went to AirAvailabilityParser.
        /// </summary>
        private static void ParseOppositeAvailabilityDate(string command, FareScheduleSearch previousSearch)
        {
            // 'A*O'
            // 'A*O10Feb'
            const string PATTERN = @"^A\*O(?<date>\d{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))?$";

            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match orignalOppositeMatch = regex.Match(command);

            if (!orignalOppositeMatch.Success)
            {
                return;
            }

            var strRequestedDate = orignalOppositeMatch.Groups["date"].Value;
            if (String.IsNullOrEmpty(strRequestedDate))
            {
                if (previousSearch.EndDate != default(DateTime))
                {
                    previousSearch.AirAvailability.DepartureDate = previousSearch.EndDate;
                    previousSearch.EndDate = default(DateTime);
                    previousSearch.IsReturn = false;
                }
            }

            previousSearch.EndDate = default(DateTime);
            previousSearch.IsReturn = false;
        }

        /// <summary>
        /// Returns without change when there is no colon or no search. FareModifierPattern is
        /// anchored at the end, so the modifiers must run from a colon to the end of the entry and
        /// consist only of the listed tokens; otherwise the entry is rejected.
        /// </summary>
        private static void ParseFareModifiers(string command, ref FareScheduleSearch search)
        {
            if (command.IndexOf(FareModifierSeparator) <= -1)
            {
                return;
            }

            var regex = new Regex(FareModifierPattern, RegexOptions.IgnoreCase);

            if (search == null)
            {
                return;
            }

            Match match = regex.Match(command);
            if (match.Success)
            {
                // Each helper removes only the first match of its token, so a repeat is left over.
                // For example, ":OWOW" leaves "OW" after GetOneway and is rejected.
                string fareModifiers = match.Groups["mod"].Value;

                // The return date is removed first so that its month text is gone before the later
                // searches run. With ":R10APR", AP would otherwise be found inside APR.
                GetReturnDate(ref fareModifiers, search);
                GetOneway(ref fareModifiers, search);
                GetPenalty(ref fareModifiers, search);
                GetBaseFare(ref fareModifiers, search);
                GetClassQualifier(ref fareModifiers, search);
                GetRestrictions(ref fareModifiers, search);
                GetAdvancePurchase(ref fareModifiers, search);

                if (!string.IsNullOrEmpty(fareModifiers) && fareModifiers.Length > 0)
                {
                    throw new UnsupportedCrypticEntryException(InvalidOrUnsupportedFormat + command);
                }
            }
            else
            {
                // Modifier(s) not Matching against the Regex.
                throw new UnsupportedCrypticEntryException(InvalidOrUnsupportedFormat + command);
            }
        }

        /// <summary>
        /// DateTime.Parse reads the day and month with the current culture and fills in the current
        /// year. A result before today is moved a year ahead, so the date is today or the next time
        /// that day comes round.
        /// </summary>
        private static void GetReturnDate(ref string fareModifiers, FareScheduleSearch search)
        {
            const string PATTERN = @"(?<Return>R(?<ReturnDate>[0-9]{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)))";
            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(fareModifiers);

            if (!match.Success)
            {
                return;
            }

            var retDate = DateTime.Parse(match.Groups["ReturnDate"].Value);

            // needed to set to the next year if searched date has passed.
            if (retDate.Date < DateTime.Today)
            {
                retDate = retDate.AddYears(1);
            }

            search.IsReturn = true;
            search.EndDate = retDate;
            fareModifiers = fareModifiers.Remove(match.Index, match.Length);
        }

        private static void GetOneway(ref string fareModifiers, FareScheduleSearch search)
        {
            const string PATTERN = @"(OW)";
            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(fareModifiers);

            if (!match.Success)
            {
                return;
            }

            search.IsOneWay = true;
            fareModifiers = fareModifiers.Remove(match.Index, match.Length);
        }

        /// <summary>
        /// One or two digits always parse, so ":PE25" sets PenaltyAmount to 25 and
        /// IsPenaltySpecified to true. The token is removed either way.
        /// </summary>
        private static void GetPenalty(ref string fareModifiers, FareScheduleSearch search)
        {
            const string PATTERN = @"(PE(?<Penalty>\d{1,2}))";
            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(fareModifiers);

            if (match.Success)
            {
                int penalty;
                if (Int32.TryParse(match.Groups["Penalty"].Value, out penalty))
                {
                    search.PenaltyAmount = penalty;
                    search.IsPenaltySpecified = true;
                }

                fareModifiers = fareModifiers.Remove(match.Index, match.Length);
            }
        }

        private static void GetBaseFare(ref string fareModifiers, FareScheduleSearch search)
        {
            const string PATTERN = @"\/B";
            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(fareModifiers);

            if (!match.Success)
            {
                return;
            }

            search.BaseFareOnly = true;
            fareModifiers = fareModifiers.Remove(match.Index, match.Length);
        }

        /// <summary>
        /// A hyphen and one letter, such as ":-Y", sets BookingCode to that letter as typed. Only
        /// the first such pair is used and removed.
        /// </summary>
        private static void GetClassQualifier(ref string fareModifiers, FareScheduleSearch search)
        {
            const string PATTERN = @"-(?<class>[A-Z])";
            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(fareModifiers);

            if (match.Success)
            {
                search.BookingCode = match.Groups["class"].Value;
                fareModifiers = fareModifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// The + lets one match take a run of codes, so ":NRNX" sets NoRestriction and
        /// IsMaximumStay true and IsMinimumStay false in one step. All three flags are written
        /// whenever any code matches.
        /// </summary>
        private static void GetRestrictions(ref string fareModifiers, FareScheduleSearch search)
        {
            const string PATTERN = @"((?<NoRestriction>(NR))|(?<NoMinimum>(NM))|(?<NoMaximum>(NX)))+";
            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(fareModifiers);

            if (match.Success)
            {
                bool noRestriction = !string.IsNullOrEmpty(match.Groups["NoRestriction"].Value);
                bool noMinimum = !string.IsNullOrEmpty(match.Groups["NoMinimum"].Value);
                bool noMaximum = !string.IsNullOrEmpty(match.Groups["NoMaximum"].Value);

                search.NoRestriction = noRestriction;
                search.IsMinimumStay = noMinimum;
                search.IsMaximumStay = noMaximum;
                fareModifiers = fareModifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Unlike the other helpers, this one always writes its flag. When modifiers without AP are
        /// parsed on a follow-on, IsAdvancePurchase becomes false even if the previous search had
        /// it set.
        /// </summary>
        private static void GetAdvancePurchase(ref string fareModifiers, FareScheduleSearch search)
        {
            const string PATTERN = @"AP";
            var regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(fareModifiers);

            search.IsAdvancePurchase = match.Success;
            if (match.Success)
            {
                fareModifiers = fareModifiers.Remove(match.Index, match.Length);
            }
        }

        /// <summary>
        /// Cuts the entry at its first colon, so "A@SINMNL:OW" becomes "A@SINMNL". An entry with no
        /// colon comes back unchanged.
        /// </summary>
        private static string RemoveFareModifiers(string command)
        {
            int modIndex = command.IndexOf(FareModifierSeparator);
            return modIndex <= -1 ? command : command.Remove(command.IndexOf(FareModifierSeparator));
        }

        /// <summary>
        /// Drops the @ or ¤ after the leading A, so "A@SINMNL" becomes "ASINMNL". The pattern is
        /// case-sensitive, so an entry starting with a lowercase a is returned unchanged.
        /// </summary>
        private static string GenerateAvailabilityCommand(string command)
        {
            var regex = new Regex(@"^A[@¤]");
            Match match = regex.Match(command);

            if (!match.Success)
            {
                return command;
            }

            return string.Format("A{0}", command.Remove(match.Index, match.Length));
        }

        /// <summary>
        /// The exact forms are tested first: "A*R" is a redisplay and "A*" asks for more
        /// availability, while "A*R10" or "A*O" fall through to the follow-on test. An entry
        /// matching none of the four stays Unknown.
        /// </summary>
        private static FareScheduleDisplayRequestType GetRequestedAction(string command)
        {
            var action = FareScheduleDisplayRequestType.Unknown;
            command = command.ToUpper();

            if (Regex.Match(command, @"^A\*R$", RegexOptions.IgnoreCase).Success)
            {
                action = FareScheduleDisplayRequestType.RedisplayAvailability;
            }
            else if (Regex.Match(command, @"^A\*$", RegexOptions.IgnoreCase).Success)
            {
                action = FareScheduleDisplayRequestType.MoreAvailability;
            }
            else if (Regex.Match(command, @"^A[@¤].*$", RegexOptions.IgnoreCase).Success)
            {
                action = FareScheduleDisplayRequestType.AvailabilityRequest;
            }
            else if (Regex.Match(command, @"^A\*.*$", RegexOptions.IgnoreCase).Success)
            {
                action = FareScheduleDisplayRequestType.OtherFollowOn;
            }

            return action;
        }
    }
}
