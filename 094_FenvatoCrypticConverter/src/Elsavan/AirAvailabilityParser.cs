/*
 * Translates one availability cryptic entry into an AirAvailabilitySearch, wrapped in an
 * AirAvailabilityCrypticRequest. TranslateCrypticEntry classifies the entry, splits off any return
 * part after a plus sign, strips a date offset and passes the rest to GetSearchObject.
 * TranslateInboundEntry rebuilds a return part as a full command against the outbound search and
 * sends it through the same GetSearchObject. GetSearchObject peels off a one-letter code after the
 * leading A, matches the date, city codes and modifier text, and fills the search through setters
 * that can fall back on the previous search held in a field. Modifier text that no setter consumes
 * makes ValidateSearch reject the entry, and parse errors are stored on the request as EntryError
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;


namespace Fenvato.CrypticConverter.Elsavan
{
    /// <summary>
    /// Handles parsing Elsavan style cryptic availability entries into TPSearch format
    /// </summary>
    class AirAvailabilityParser
    {
        /// <summary>
        /// Previous search for the entry being parsed. GetSearchObject overwrites it on each call,
        /// and the origin, destination and date setters read it when the entry leaves a part out.
        /// It may be null, and several of those fallbacks then raise an entry exception.
        /// </summary>
        private AirAvailabilitySearch previousAirSearch;

        /// <summary>
        /// Translate availability cryptic entry into TPSearch format
        /// </summary>
        /// <param name="command">Elsavan cryptic entry</param>
        internal AirAvailabilityCrypticRequest TranslateCrypticEntry( string command, AirAvailabilitySearch previousSearch )
        {
            // The request is always returned, and how much of it is filled shows how far parsing
            // got. Text not starting with an upper-case A sets only IsAirAvailabilityEntry, and
            // cancel, redisplay and more requests set only Action.
            AirAvailabilityCrypticRequest crypticRequest = new AirAvailabilityCrypticRequest();

            crypticRequest.IsAirAvailabilityEntry = command.StartsWith( "A" );

            if ( !crypticRequest.IsAirAvailabilityEntry )
            {
                return crypticRequest;
            }

            // Everything from the first "!!" on is dropped before any other test, so "AX!!..."
            // still counts as a cancel request.
            if ( command.IndexOf( "!!" ) > -1 )
            {
                command = command.Substring( 0, command.IndexOf( "!!" ) );
            }


            crypticRequest.Action = GetRequestedAction( command );

            // The other actions are exact forms (AX, A*R, A*), so they return here with no search
            // built.
            if ( crypticRequest.Action != AirAvailabilityAction.AvailabilityRequest )
            {
                return crypticRequest;
            }

            // Splits off the return leg. For example, "A10JUNLONPAR+15JUNPARLON" leaves
            // "A10JUNLONPAR" in command and returns "15JUNPARLON"; the inbound text is only stored
            // here, not parsed.
            crypticRequest.InboundEntry = CheckForInboundEntry( ref command );
            // Entry is recorded before SetDepartureDateOffset edits the command, so it keeps
            // offset text such as "-2" that the search itself never sees.
            crypticRequest.Entry = command;

            // Must run before GetSearchObject, because it removes the offset from command and the
            // main pattern there has no place for it; an unstripped "-2" would end up in the
            // modifier text.
            SetDepartureDateOffset( ref crypticRequest, ref command );

            // A failure is stored in EntryError instead of propagating, so a failed entry still
            // returns a request, with SearchRequest left unassigned.
            try
            {
                crypticRequest.SearchRequest = GetSearchObject( command, previousSearch );
            }
            catch ( Exception ex )
            {
                crypticRequest.EntryError = ex;
            }

            
            // Computed from the outbound text even when the search failed. It is true when the
            // letter after the leading A is P, as in "AP10JUNLONPAR".
            crypticRequest.CarrierSpecificOrLastSeatAvailabilityOnly = CheckForLastSeatAvailabilityModifier( command );

            return crypticRequest;
        }

        /// <summary>
        /// Translate inbound availability cryptic entry into TPSearch format
        /// </summary>
        /// <param name="inboundEntry">Elsavan cryptic entry</param>
        internal AirAvailabilityCrypticRequest TranslateInboundEntry( string inboundEntry, AirAvailabilitySearch outboundSearch )
        {
            // Builds the return-leg request from inbound text without testing it for a leading A
            // or an action, and without stripping a date offset. The outbound search supplies the
            // base date for day-count entries and acts as the previous search for fallbacks.
            AirAvailabilityCrypticRequest crypticRequest = new AirAvailabilityCrypticRequest();

            crypticRequest.IsAirAvailabilityEntry = true;
            crypticRequest.Action = AirAvailabilityAction.AvailabilityRequest;

            crypticRequest.Entry = inboundEntry;

            string command = BuildInboundCommand( outboundSearch, crypticRequest.Entry );

            try
            {
                AirAvailabilitySearch search = GetSearchObject( command, outboundSearch );

                crypticRequest.SearchRequest = search;
                // Set after GetSearchObject, so the return leg always takes the outbound sort
                // order.
                search.SortOrder = outboundSearch.SortOrder;
            }
            catch ( Exception ex )
            {
                crypticRequest.EntryError = ex;
            }

            // The inbound text has no leading A, so a P as its first letter sets this flag, e.g.
            // "P15JUNPARLON".
            crypticRequest.CarrierSpecificOrLastSeatAvailabilityOnly = CheckForLastSeatAvailabilityModifier( inboundEntry );

            return crypticRequest;
        }

        /// <summary>
        /// Classifies by exact forms: "AX" cancels, "A*R" redisplays, "A*" asks for more, and
        /// anything else starting with A is a new availability request. Unknown is returned only
        /// for text not beginning with A.
        /// </summary>
        private AirAvailabilityAction GetRequestedAction( string command )
        {
            AirAvailabilityAction action = AirAvailabilityAction.Unknown;
            command = command.ToUpper();

            // Check for CANCEL request
            if ( Regex.Match( command, @"^AX$", RegexOptions.IgnoreCase ).Success )
            {
                action = AirAvailabilityAction.CancelPreviousRequest;
            }
            // Check for A*R request
            else if ( Regex.Match( command, @"^A\*R$", RegexOptions.IgnoreCase ).Success )
            {
                action = AirAvailabilityAction.RedisplayAvailability;
            }
            // Check for A* request
            else if ( Regex.Match( command, @"^A\*$", RegexOptions.IgnoreCase ).Success )
            {
                action = AirAvailabilityAction.MoreAvailability;
            }
            // Check for A-anything else request.
            // This will be the default format if the command doesn't match anything above
            else if ( Regex.Match( command, @"^A.*$", RegexOptions.IgnoreCase ).Success )
            {
                action = AirAvailabilityAction.AvailabilityRequest;
            }

            return action;
        }

        /// <summary>
        /// Returns the text after the first "++", or failing that after the first "+", and trims
        /// command to the text before it. The double plus is tested first so it is not split as two
        /// single ones. Parts beyond the second are dropped. Because empty parts are removed, a
        /// trailing "+" with nothing after it leaves command as it was and returns an empty string.
        /// </summary>
        private string CheckForInboundEntry( ref string command )
        {
            string inboundCommand = string.Empty;

            string[] commandParts = new string[] { };

            if ( command.IndexOf( "++" ) > -1 )
            {
                commandParts = command.Split( new string[] { "++" }, StringSplitOptions.RemoveEmptyEntries );
            }
            else if ( command.IndexOf( "+" ) > -1 )
            {
                commandParts = command.Split( new string[] { "+" }, StringSplitOptions.RemoveEmptyEntries );
            }

            if ( commandParts.Length > 1 )
            {
                command = commandParts[0];
                inboundCommand = commandParts[1];
            }

            return inboundCommand;
        }

        /// <summary>
        /// Turns inbound text into a full command. Text holding two three-letter codes, optionally
        /// after a date, only gets an A in front. Any other text becomes a return entry: "AR" plus
        /// the text, where a leading day count is replaced by a date counted from the outbound
        /// departure. Empty text yields an empty command.
        /// </summary>
        private string BuildInboundCommand( AirAvailabilitySearch outboundSearch, string inboundCommand )
        {
            string finalCommand = string.Empty;

            if ( string.IsNullOrEmpty( inboundCommand ) )
            {
                return finalCommand;
            }
            
            // The pattern has no start anchor, so two three-letter codes anywhere in the text,
            // followed by anything up to the end, count as a match.
            string pattern = @"([0-9]{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){0,1}([A-Z]{3})(#){0,1}([A-Z]{3})(#){0,1}(.*){0,1}$";

            Regex expression = new Regex( pattern, RegexOptions.IgnoreCase );
            Match match = expression.Match( inboundCommand );

            if ( match.Success )
            {
                finalCommand = "A" + inboundCommand;
            }
            else
            {
                finalCommand = "AR";
                string daysAfterDeparture = inboundCommand;

                // Only the part before the first separator is read as a day count, e.g. "3/BA"
                // gives "3". Text with no separator, or only a separator at its start, is taken
                // whole.
                string[] daysAfter = inboundCommand.Split( new char[] { '/', '.', '*', '#', '@' }, 
                    StringSplitOptions.RemoveEmptyEntries );

                if ( daysAfter.Length > 1 )
                {
                    daysAfterDeparture = daysAfter[0];
                }

                int days = 0;

                // Example: with an outbound departure of 10JUN and inbound "3/BA", 3 days are
                // added to give 13JUN, written by ToDDMMMFormatString and followed by the
                // untouched "/BA". The remainder is cut by the length of the count, so the
                // separator is kept.
                if ( int.TryParse( daysAfterDeparture, out days ) )
                {
                    finalCommand += outboundSearch.DepartureDate.AddDays( days ).ToDDMMMFormatString();
                    string remainingInboundEntry = inboundCommand.Substring( daysAfterDeparture.Length );
                    finalCommand += remainingInboundEntry;
                }
                else
                {
                    // Non-numeric text such as "/BA" becomes "AR/BA". It then carries no date, so
                    // SetDepartureDate takes the previous search's date for code R.
                    finalCommand += inboundCommand;
                }
            }

            return finalCommand;
        }

        /// <summary>
        /// Parses a command into a search. Groups read by the setters are 1 for the date (2 day, 3
        /// month), 5 for the origin with 6 its #, 7 for the destination or a lone code with 8 its
        /// #, 9 for the modifier text up to the first backslash, pipe or plus, and 10 for that
        /// separator and the rest. LoadModifiers runs after SetDepartureDate so that a # day
        /// addition moves the date already set.
        /// </summary>
        private AirAvailabilitySearch GetSearchObject( string command, AirAvailabilitySearch previousSearch )
        {
            // Stored first because the setters read the field, not a parameter.
            previousAirSearch = previousSearch;

            AirAvailabilitySearch search = new AirAvailabilitySearch();

            // Strips the leading A and any code letter from command and returns the code, so the
            // pattern below sees only the date, codes and modifiers.
            string previousSearchCode = CheckCommandType( ref command );

            //                                      groups: 1               2                  345                   6             7      89                
            string pattern = @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){0,1}" + //departuredate
                             @"(([A-Z]{3})(#){0,1}(?=[A-Z]{3})){0,1}([A-Z]{3}){0,1}(#){0,1}" + // origin, destination
                             @"([^\\|\+]*)" + // 9 = cabin codes
                             @"([\\|\+](.*)){0,1}$";  // modifiers

            // Example: "10JUNLON#PAR/BA" gives date 10JUN, origin LON marked by #, destination PAR
            // and modifier text "/BA". A lone code, as in "10JUNPAR", fails the lookahead of group
            // 4 and lands in group 7.
            Regex expression = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = expression.Match(command);

            if ( match.Success )
            {
                // Set air availability search defaults
                AirHelper.SetAvailabilityDefaults( search );
                // Both flags start true and are cleared by SetOrigin or SetDestination when a code
                // carries #, which fixes it as a city.
                search.AllowFactoryToDetermineCityOrAirportForOrigin = true;
                search.AllowFactoryToDetermineCityOrAirportForDestination = true;

                SetOrigin( search, match, previousSearchCode, command );

                SetDestination( search, match, previousSearchCode, command );

                SetDepartureDate( search, match, previousSearchCode, command );

                SetSortOrder( search, match, previousSearchCode );

                string modifiers = LoadModifiers( search, match );

                // Anything left in the modifiers that no setter consumed is rejected here, and so
                // is the text from a separator on (group 10), which no setter reads.
                ValidateSearch( search, modifiers + match.Groups[10].Value, command );
            }
            else
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + command, command);
            }

            return search;
        }

        /// <summary>
        /// True when the command starts with P, or with A followed by P, in either case.
        /// </summary>
        private bool CheckForLastSeatAvailabilityModifier( string command )
        {
            Regex expression = new Regex( @"^(A){0,1}P", RegexOptions.IgnoreCase );
            Match match = expression.Match( command );

            return match.Success;
        }

        /// <summary>
        /// Splits a one-letter code off the command. When the A is followed by a single letter and
        /// then a digit or symbol, that letter is the code, e.g. "AR13JUN" gives R. When letters
        /// run on, the second letter is a code only if it is one of ADFNJRBOP and is followed by
        /// three or four letters, or by six or more. Five following letters mean the second letter
        /// starts a city pair.
        /// </summary>
        private string CheckCommandType( ref string command )
        {
            string statusCode = string.Empty;
            string pattern = @"^(A([ADFNJRBOP]|[a-zA-Z])+).*";

            Match match = Regex.Match( command, pattern );

            if ( match.Success )
            {
                string modifierCode = match.Groups[1].Value;

                if ( modifierCode.Length == 2 )
                {
                    statusCode = command.Substring( 1, 1 );
                }
                else
                {
                    // Examples: in "ABLON", B is followed by three letters, so B is the code and
                    // "LON" is left. In "ADUBLON", D is followed by five letters, so there is no
                    // code and "DUBLON" is left. In "ABLONPAR", six letters follow B, so B is the
                    // code again.
                    Regex firstStatusCode = new Regex( @"^A[ADFNJRBOP]{1}(?=[A-Z]{3})", RegexOptions.Compiled );
                    Regex notFirstStatusCode = new Regex( @"^A[ADFNJRBOP]{1}(?![A-Z]{5})", RegexOptions.Compiled );
                    Regex secondStatusCode = new Regex( @"^A[ADFNJRBOP]{1}(?=[A-Z]{6})", RegexOptions.Compiled );

                    bool isFirstStatusCode = firstStatusCode.Match( modifierCode ).Success;
                    bool isNotFirstStatusCode = notFirstStatusCode.Match( modifierCode ).Success;
                    bool isSecondStatusCode = secondStatusCode.Match( modifierCode ).Success;

                    if ( isSecondStatusCode || ( isFirstStatusCode && isNotFirstStatusCode ) )
                    {
                        statusCode = command.Substring( 1, 1 );
                    }
                    else
                    {
                        statusCode = string.Empty;
                    }
                }
            }

            // With no code only the A is dropped; with a code, both the A and the code are
            // dropped.
            if ( string.IsNullOrEmpty( statusCode ) )
            {
                command = command.Substring( 1 );
            }
            else
            {
                command = command.Substring( 2 );
            }
              
            return statusCode;
        }

        /// <summary>
        /// Chooses the origin. An explicit pair sets it from group 5, which codes N and R refuse.
        /// With no codes at all, the previous origin is reused. Codes R and N start from the
        /// previous destination. With a lone code, B takes that code as the new board point and O
        /// keeps the previous origin, while any other code letter leaves the origin null.
        /// </summary>
        private void SetOrigin( AirAvailabilitySearch search, Match match, string previousSearchCode, string command )
        {
            IataLocation origin = null;

            if ( match.Groups[5].Captures.Count > 0 )
            {
                if ( previousSearchCode == "N" || previousSearchCode == "R" )
                {
                    throw new InvalidCrypticEntryException( "CHECK FORMAT" );
                }

                // # fixes the origin as a city and stops the factory from choosing between city
                // and airport; without it, an explicit origin is an airport.
                if ( match.Groups[6].Value == "#" )
                {
                    origin = new IataLocation( match.Groups[5].ToString(), LocationType.City );
                    search.AllowFactoryToDetermineCityOrAirportForOrigin = false;
                }
                else
                {
                    origin = new IataLocation( match.Groups[5].ToString(), LocationType.Airport );
                }
            }
            else if ( match.Groups[7].Captures.Count == 0
                || previousSearchCode == "N" )
            {
                // N with a lone code also lands here, so in "AN" plus one code that code is not
                // the origin. The origin continues from the previous destination, and
                // SetDestination uses the code as the new destination.
                if ( previousSearchCode == "R" || previousSearchCode == "N" )
                {
                    if ( previousAirSearch == null )
                    {
                        throw new InvalidCrypticEntryException( "NO PREVIOUS OR ORIGINAL REQUEST" );
                    }

                    origin = previousAirSearch.Destination;
                }
                else if ( previousAirSearch != null )
                {
                    origin = previousAirSearch.Origin;
                }
                else
                {
                    throw new UnsupportedCrypticEntryException( "INVALID OR UNSUPPORTED FORMAT", command );
                }
            }
            else if ( match.Groups[7].Captures.Count > 0 )
            {
                switch ( previousSearchCode )
                {
                    // B with a lone code, e.g. "ABLON", makes LON the new origin while
                    // SetDestination keeps the previous destination.
                    case "B":
                        if ( match.Groups[8].Value == "#" )
                        {
                            origin = new IataLocation( match.Groups[7].ToString(), LocationType.City );
                            search.AllowFactoryToDetermineCityOrAirportForOrigin = false;
                        }
                        else
                        {
                            origin = new IataLocation( match.Groups[7].ToString(), LocationType.AirportOrCityAirportPreferred );
                        }
                        break;

                    // O keeps the previous origin, and SetDestination makes the lone code the new
                    // destination.
                    case "O":
                        origin = previousAirSearch.Origin;
                        break;
                }
            }

            search.Origin = origin;
        }

        /// <summary>
        /// Chooses the destination. A code in group 7 is used, except that code R is rejected and B
        /// without an explicit origin keeps the previous destination. With no code, R reverses the
        /// previous search by taking its origin. Otherwise the previous destination is kept,
        /// together with the previous carrier items.
        /// </summary>
        private void SetDestination( AirAvailabilitySearch search, Match match, string previousSearchCode, string command )
        {
            IataLocation destination = null;

            if ( match.Groups[7].Captures.Count > 0 )
            {
                if ( previousSearchCode == "R" )
                {
                    throw new InvalidCrypticEntryException( "CHECK FORMAT R" );
                }

                if ( previousSearchCode == "B" && !match.Groups[5].Success )
                {
                    destination = previousAirSearch.Destination;
                }
                else if ( match.Groups[8].Value == "#" )
                {
                    destination = new IataLocation( match.Groups[7].ToString(), LocationType.City );
                    search.AllowFactoryToDetermineCityOrAirportForDestination = false;
                }
                else
                {
                    destination = new IataLocation( match.Groups[7].ToString(), LocationType.AirportOrCityAirportPreferred );
                    // Only a destination written without # turns on destination expansion.
                    search.ExpandDestination = true;
                }
            }
            else if ( previousAirSearch != null )
            {
                if ( previousSearchCode == "R" )
                {
                    destination = previousAirSearch.Origin;
                }
                else
                {
                    destination = previousAirSearch.Destination;

                    // Copied through ToList, and only when both lists exist. The new list is
                    // cleared first, so the previous carriers replace anything already on the new
                    // search.
                    if ( previousAirSearch.CarrierSearchItems != null && search.CarrierSearchItems != null )
                    {
                        search.CarrierSearchItems.Clear();

                        previousAirSearch.CarrierSearchItems.ToList().ForEach( i => search.CarrierSearchItems.Add( i ) );
                    }
                }
            }
            else
            {
                throw new UnsupportedCrypticEntryException( "INVALID OR UNSUPPORTED FORMAT", command );
            }

            search.Destination = destination;
        }

        /// <summary>
        /// Sets the date from an explicit day and month. Otherwise it takes the previous search's
        /// date for codes B, O, R and N, or when the entry has no codes at all. An entry with codes
        /// but no date and no code letter keeps whatever date SetAvailabilityDefaults left on the
        /// search.
        /// </summary>
        private void SetDepartureDate( AirAvailabilitySearch search, Match match, string previousSearchCode, string command )
        {
            if ( match.Groups[1].Captures.Count > 0 )
            {
                DateTime departureDate = CustomConverter.ToDateTime( match.Groups[1].ToString() );

                // A MinValue result is treated as a failed conversion.
                if ( departureDate != DateTime.MinValue )
                {
                    search.DepartureDate = departureDate;
                }
                else
                {
                    throw new InvalidCrypticEntryException( "INVALID DATE" );
                }
            }
            else if ( previousSearchCode == "B"
                || previousSearchCode == "O" )
            {
                search.DepartureDate = previousAirSearch.DepartureDate;
            }
            else if ( previousSearchCode == "R"
                || previousSearchCode == "N" )
            {
                if ( previousAirSearch == null )
                {
                    throw new InvalidCrypticEntryException( "NO PREVIOUS OR ORIGINAL REQUEST" );
                }

                search.DepartureDate = previousAirSearch.DepartureDate;
            }
            else if ( match.Groups[5].Captures.Count == 0 && match.Groups[7].Captures.Count == 0 )
            {
                if ( previousAirSearch != null )
                {
                    search.DepartureDate = previousAirSearch.DepartureDate;
                }
                else
                {
                    throw new UnsupportedCrypticEntryException( "INVALID OR UNSUPPORTED FORMAT", command );
                }
            }
        }

        /// <summary>
        /// Removes a date offset written right after the A, the optional code letter and the
        /// optional date, and records it on the request. "-2" gives -2, "#3" gives 3, a bare # or -
        /// counts as one day, and ".SU" asks for the next Sunday. Only the offset text is cut, e.g.
        /// "A10JUN-2LONPAR" becomes "A10JUNLONPAR". An offset placed anywhere else is not matched
        /// here.
        /// </summary>
        private void SetDepartureDateOffset( ref AirAvailabilityCrypticRequest crypticRequest, ref string command )
        {
            // there are several forms of the date offset modifier:
            // -[0-9] - days before an explicitly defined date
            // #[0-9] - days after an explicitly defined date
            // .SU - next sunday
            string pattern = @"^A[ADFNJRBOP]{0,1}([0-9]{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){0,1}(((#|-)([0-9]{1,}){0,1})|(\.(SU|MO|TU|WE|TH|FR|SA))).*$";
            
            Regex expression = new Regex( pattern, RegexOptions.IgnoreCase );
            Match match = expression.Match( command );

            if ( match.Success )
            {
                // Group 4 is the signed day count and group 7 the day-of-week form. Each edit
                // splices the command around that group's index and length, so the text on both
                // sides stays in order.
                if ( match.Groups[4].Captures.Count > 0 )
                {
                    int days = 1;

                    if ( match.Groups[6].Captures.Count > 0 )
                    {
                        days = Convert.ToInt32( match.Groups[6].ToString() );
                    }

                    if ( match.Groups[5].ToString() == "#" )
                    {
                        crypticRequest.DepartureDatePlusMinus = days;
                    }
                    else
                    {
                        crypticRequest.DepartureDatePlusMinus = -days;
                    }

                    command = command.Substring( 0, match.Groups[4].Index )
                        + command.Substring( match.Groups[4].Index + match.Groups[4].Length );
                }
                else if ( match.Groups[7].Captures.Count > 0 )
                {
                    crypticRequest.DepartureDateNextDayOfWeek = GetDayOfWeek( match.Groups[8].ToString() );
                    command = command.Substring( 0, match.Groups[7].Index )
                        + command.Substring( match.Groups[7].Index + match.Groups[7].Length );
                }
            }
        }

        /// <summary>
        /// Maps the two-letter day names that SetDepartureDateOffset matches; any other text leaves
        /// the Monday start value.
        /// </summary>
        private DayOfWeek GetDayOfWeek( string day )
        {
            DayOfWeek nextDay = DayOfWeek.Monday;

            switch ( day )
            {
                case "MO":
                    nextDay = DayOfWeek.Monday;
                    break;

                case "TU":
                    nextDay = DayOfWeek.Tuesday;
                    break;

                case "WE":
                    nextDay = DayOfWeek.Wednesday;
                    break;

                case "TH":
                    nextDay = DayOfWeek.Thursday;
                    break;

                case "FR":
                    nextDay = DayOfWeek.Friday;
                    break;

                case "SA":
                    nextDay = DayOfWeek.Saturday;
                    break;

                case "SU":
                    nextDay = DayOfWeek.Sunday;
                    break;
            }

            return nextDay;
        }

        /// <summary>
        /// The code letter also chooses the sort: A for airline, D for departure time, J for
        /// journey time and F for elapsed flight time. Any other letter, such as B, O, R or N,
        /// leaves the sort order as it was.
        /// </summary>
        private void SetSortOrder( AirAvailabilitySearch search, Match match, string orderByCode )
        {
            if ( !string.IsNullOrEmpty( orderByCode ) )
            {
                switch ( orderByCode )
                {
                    case "A": //Airline
                        search.SortOrder = ResultSortOrder.AirlineMixed;
                        break;
                    case "D": //departuretime
                        search.SortOrder = ResultSortOrder.ByDepartureTime;
                        break;

                    case "J": //total journey time
                        search.SortOrder = ResultSortOrder.ByJourneyTime;
                        break;

                    case "F": //elapsed flight time
                        search.SortOrder = ResultSortOrder.ElapsedFlightTime;
                        break;
                }
            }
        }

        /// <summary>
        /// Checks run in this order and the first failure wins, so leftover text is reported before
        /// a carrier count or direct-access conflict. Leg carriers added for connection points
        /// count toward the six-carrier limit.
        /// </summary>
        private void ValidateSearch( AirAvailabilitySearch search, string modifiers, string command )
        {
            // Didn't recognize all modifiers
            if ( modifiers.Length > 0 )
            {
                throw new UnsupportedCrypticEntryException( "INVALID OR UNSUPPORTED FORMAT: " + modifiers, command );
            }
            // Only six carriers allowed
            else if ( search.CarrierSearchItems.Count > 6 )
            {
                throw new InvalidCrypticEntryException( "MAXIMUM OF SIX AIRLINES ALLOWED" );
            }
            // Can't have direct access carrier and carriers specified
            else if ( search.DirectAccessCarrier != null 
                && search.CarrierSearchItems.Count > 0 )
            {
                throw new InvalidCrypticEntryException( "ONLY ONE CARRIER FOR DIRECT LINK AVAILABILITY" );
            }
        }

        /// <summary>
        /// Reads only group 9, the text before any backslash, pipe or plus, in upper case. Each
        /// step gets the string by ref, and the steps shown here remove what they match, so later
        /// steps see only what is left. The remainder is returned for ValidateSearch.
        /// </summary>
        private string LoadModifiers( AirAvailabilitySearch search, Match match )
        {
            string command = match.Groups[9].Captures.Count > 0 ? match.Groups[9].Captures[0].Value.ToUpper() : string.Empty;

            if ( string.IsNullOrEmpty( command ) )
            {
                return string.Empty;
            }

            // Order is important because some entries may look confusing
            AirHelper.SetConnectionPreference( search, ref command ); 

            SetConnectionPoints( search, ref command );

            AirHelper.SetTimeAndWindow( search, ref command );

            AirHelper.SetCarriers( search, ref command );

            SetDirectAccess( search, ref command );

            AirHelper.SetPeriodOfDayTimeWindow( search, ref command );

            AirHelper.SetNumberOfConnectionsAllowed( search, ref command );

            SetSeatsAndClasses( search, ref command );

            // Runs after SetSeatsAndClasses, which has already removed a # that follows an @
            // class, so that # is not read as a day addition.
            SetDateAddition( search, ref command );

            AirHelper.SetCarrierAlliances( search, ref command );

            return command;
        }

        /// <summary>
        /// Reads connection cities written after a dot, e.g. ".FRA". Up to three two-character
        /// airline codes may come before or after each dot. Codes before the dot go to the leg
        /// numbered like the connection, and codes after it go to the next leg. Each match is one
        /// connection, numbered from 1, and up to three concatenated cities in it are all allowed
        /// at that position.
        /// </summary>
        private void SetConnectionPoints( AirAvailabilitySearch search, ref string modifiers )
        {
            string pattern = @"(\/([a-z0-9]{2})){0,1}(\/([a-z0-9]{2})){0,1}(\/([a-z0-9]{2})){0,1}" +
                              @"\.([a-z]{3}){1}([a-z]{3}){0,1}([a-z]{3}){0,1}" +
                              @"(\/([a-z0-9]{2})){0,1}(\/([a-z0-9]{2})){0,1}(\/([a-z0-9]{2})){0,1}(?![a-z0-9])";

            Regex expression = new Regex( pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled );
            Match match = expression.Match( modifiers );

            int currentIndex = 0;
            int connectionNumber = 0;

            // Examples: for ".FRA.MUC", FRA is allowed as first point and MUC as second.
            // "/LH.FRA/UA" makes LH the carrier for leg 1 and UA the carrier for leg 2.
            while ( match.Success )
            {
                ++connectionNumber;

                AddLegAirline( search, match.Groups[2], connectionNumber );
                AddLegAirline( search, match.Groups[4], connectionNumber );
                AddLegAirline( search, match.Groups[6], connectionNumber );

                AddConnectionCity( search, match.Groups[7], connectionNumber );
                AddConnectionCity( search, match.Groups[8], connectionNumber );
                AddConnectionCity( search, match.Groups[9], connectionNumber );

                AddLegAirline( search, match.Groups[11], connectionNumber + 1 );
                AddLegAirline( search, match.Groups[13], connectionNumber + 1 );
                AddLegAirline( search, match.Groups[15], connectionNumber + 1 );

                AirHelper.SetConnectionsAllowed( search, false, false, true, true, connectionNumber, true );

                // Matches are found in the unchanged string, so each removal shifts later
                // positions left by everything removed so far, and subtracting currentIndex
                // corrects for that. For ".FRA.MUC", the second match starts at 4 and is removed
                // at 4 - 4 = 0.
                modifiers = modifiers.Remove( match.Index - currentIndex, match.Length );

                currentIndex += match.Length;

                match = match.NextMatch();
            }

            // This is equivalent to the NSP schedule entry /G.
            if ( search.ConnectionPoints.Any( e => e.AllowAsFirstPoint ) &&
                !search.ConnectionPoints.Any( e => e.AllowAsSecondPoint || e.AllowAsThirdPoint ) )
            {
                // When there are only first-point cities, as after ".FRA" alone, each of them is
                // also allowed as second point and two connections are allowed.
                foreach ( ConnectionPointSearchItem connectionPoint in search.ConnectionPoints )
                {
                    connectionPoint.AllowAsSecondPoint = true;
                }

                search.AllowTwoConnections = true;
            }
        }

        private void AddConnectionCity( AirAvailabilitySearch search, Group cityGroup, int connectionNumber )
        {
            if ( cityGroup.Captures.Count > 0 )
            {
                ConnectionPointSearchItem connectionPoint = GetConnectionPoint( cityGroup.ToString(), connectionNumber );
                search.ConnectionPoints.Add( connectionPoint );
            }
        }

        /// <summary>
        /// Leg carriers go into the same CarrierSearchItems list as other carriers, each limited to
        /// one leg.
        /// </summary>
        private void AddLegAirline( AirAvailabilitySearch search, Group airlineGroup, int legNumber )
        {
            if ( airlineGroup.Captures.Count > 0 )
            {
                CarrierSearchItem carrier = new CarrierSearchItem( airlineGroup.ToString() );
                carrier.SearchType = CarrierSearchType.ForSpecificLeg;
                carrier.LegNumber = legNumber;
                search.CarrierSearchItems.Add( carrier );
            }
        }

        /// <summary>
        /// Only the first "*" followed by two letters or digits is taken as the direct-access
        /// carrier; ValidateSearch refuses it alongside listed carriers.
        /// </summary>
        private void SetDirectAccess( AirAvailabilitySearch search, ref string modifiers )
        {
            string pattern = @"\*([a-z0-9]{2})";
            Regex expression = new Regex( pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled );
            Match match = expression.Match( modifiers );

            if ( match.Success )
            {
                search.DirectAccessCarrier = new AirVendor( match.Groups[1].ToString() );
                modifiers = modifiers.Remove( match.Index, match.Length );
            }
        }

        private void SetSeatsAndClasses( AirAvailabilitySearch search, ref string modifiers )
        {
            string pattern = @"@([1-9]{0,1})([a-z]{0,1})(#{0,1})(?![a-z0-9])";

            Regex expression = new Regex( pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled );
            Match match = expression.Match( modifiers );

            if ( match.Success )
            {
                if ( string.IsNullOrEmpty( match.Groups[1].ToString() ) && string.IsNullOrEmpty( match.Groups[2].ToString() ) )
                {
                    return;
                }

                if ( !string.IsNullOrEmpty( match.Groups[1].ToString() ) )
                {
                    search.NumberOfPassengers = int.Parse( match.Groups[1].ToString() );
                }

                // A class given without a seat count still needs at least one seat; a count
                // already on the search is kept.
                if ( search.NumberOfPassengers == 0 )
                {
                    search.NumberOfPassengers = 1;
                }

                if ( !string.IsNullOrEmpty( match.Groups[2].ToString() ) )
                {
                    search.SpecificClass = Convert.ToChar( match.Groups[2].ToString() );
                }

                if ( !string.IsNullOrEmpty( match.Groups[3].ToString() ) )
                {
                    search.AllowSimilarClass = true;
                }

                modifiers = modifiers.Remove( match.Index, match.Length );
            }
        }

        private ConnectionPointSearchItem GetConnectionPoint( string code, int connectionNumber )
        {
            ConnectionPointSearchItem connectionPoint = new ConnectionPointSearchItem();
            // Connection cities are always created as airports. A connection number above three
            // sets no position flag.
            connectionPoint.Location = new IataLocation( code, LocationType.Airport );

            if ( connectionNumber == 1 )
            {
                connectionPoint.AllowAsFirstPoint = true;
            }
            else if ( connectionNumber == 2 )
            {
                connectionPoint.AllowAsSecondPoint = true;
            }
            else if ( connectionNumber == 3 )
            {
                connectionPoint.AllowAsThirdPoint = true;
            }

            return connectionPoint;
        }

        /// <summary>
        /// Reads # with up to three digits and adds that many days to the date that
        /// SetDepartureDate already set, or one day when no digits follow. If the text reaching
        /// this step is "#2", 13JUN becomes 15JUN. Only the first match is applied and removed.
        /// </summary>
        private void SetDateAddition( AirAvailabilitySearch search, ref string modifiers )
        {
            string pattern = @"(^|R|[0-9]{1,2][a-z]{3})#([0-9]{0,3})";

            Regex expression = new Regex( pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled );
            Match match = expression.Match( modifiers );

            if ( match.Success )
            {
                if ( match.Groups[2].Length > 0 )
                {
                    search.DepartureDate = search.DepartureDate.AddDays( Convert.ToDouble( match.Groups[2].ToString() ) );
                }
                else
                {
                    search.DepartureDate = search.DepartureDate.AddDays( 1 );
                }

                modifiers = modifiers.Remove( match.Index, match.Length );
            }
        }
    }
}
