using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Search;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

namespace Fenvato.CrypticConverter.Apollo
{
    internal class AirAvailabilityParser
    {
        #region Class properties

        //this object holds the previous or original search.  this will get populated and updated with appropriate values in the methods below
        private AirAvailabilitySearch previousAirSearch;
        #endregion

        #region Methods
        internal AirAvailabilityCrypticRequest TranslateCrypticEntry(string command, AirAvailabilitySearch previousSearch)
        {
            AirAvailabilityCrypticRequest request = new AirAvailabilityCrypticRequest();

            //remove the !! from the front to make pattern matching easier
            if (command.IndexOf("!!") > -1)
            {
                // Everything from the first "!!" onward is dropped, so the patterns below never
                // see it.
                command = command.Substring(0, command.IndexOf("!!"));
            }

            // Determine if air search, exclude air schedule from local nrd
            string pattern = @"^(A|L[¤@][a-z0-9]{2}/A)(?!((\*M)|(H\*)))";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            request.IsAirAvailabilityEntry = regex.Match(command).Success;

            // Not air availability...return
            if (!request.IsAirAvailabilityEntry)
            {
                return request;
            }

            // Determine the requested action...a request action is anything but an availability request (e.g. redisplay) 
            //      that will tell the agent to re-use the results from the previous cryptic
            request.Action = GetRequestedAction(command);
            // Follow-up actions carry no search; the caller reuses the previous results.
            if (request.Action != AirAvailabilityAction.AvailabilityRequest)
            {
                return request;
            }

            // See if the entry contains a request for an inbound sector
            request.InboundEntry = CheckForInboundEntry(ref command);

            // Translate instructions on what to do
            request.Entry = command;
            // Parse failures are captured on the request rather than thrown, so the caller always
            // gets a request back.
            try
            {
                request.SearchRequest = GetSearchObject(command, previousSearch);
            }
            catch (Exception ex)
            {
                request.EntryError = ex;
            }

            return request;
        }

        internal AirAvailabilityCrypticRequest TranslateInboundEntry(string inboundEntry, AirAvailabilitySearch outboundSearch)
        {
            AirAvailabilityCrypticRequest request = new AirAvailabilityCrypticRequest();
            request.IsAirAvailabilityEntry = true;
            request.Action = AirAvailabilityAction.AvailabilityRequest;
            request.Entry = inboundEntry;

            // An empty inbound entry yields an empty command, which GetSearchObject then rejects
            // as an unsupported format.
            string commandstring = BuildInboundCommand(outboundSearch, request.Entry);

            try
            {
                request.SearchRequest = GetSearchObject(commandstring, outboundSearch);
                // The return leg always inherits the outbound sort order, overriding any sort
                // order set while parsing.
                request.SearchRequest.SortOrder = outboundSearch.SortOrder;
            }
            catch (Exception ex)
            {
                request.EntryError = ex;
            }

            return request;
        }

        private AirAvailabilityAction GetRequestedAction(string command)
        {
            AirAvailabilityAction requestedAction = AirAvailabilityAction.Unknown;

            command = command.ToUpper();

            // Some redisplay entries exclude the A but include the L, some also don't specify a department date,
            //  e.g. L@HP/N*R
            bool isRedisplay = Regex.Match(command, @"^(A\*R|L[¤@][a-z0-9]{2}/A\*R)$", RegexOptions.IgnoreCase).Success;
            bool isMoreAvailability = Regex.Match(command, @"^(A\*|L@[a-z0-9]{2}/A\*)$", RegexOptions.IgnoreCase).Success;
            // The empty alternative in "A||" makes this match any command, so anything not
            // redisplay or more-availability becomes an availability request.
            bool isAvailabilityRequest = Regex.Match(command, @"^(A||L@[a-z0-9]{2}/A).*$", RegexOptions.IgnoreCase).Success;

            if (isRedisplay)
            {
                requestedAction = AirAvailabilityAction.RedisplayAvailability;
            }
            else if (isMoreAvailability)
            {
                requestedAction = AirAvailabilityAction.MoreAvailability;
            }
            else if (isAvailabilityRequest)
            {
                requestedAction = AirAvailabilityAction.AvailabilityRequest;
            }

            return requestedAction;
        }

        private string CheckForInboundEntry(ref string command)
        {
            string inboundEntry = string.Empty;
            if (command.IndexOf("++") > -1)
            {
                // Only the first two pieces are used; text after a second "++" is discarded. "A++"
                // alone leaves the command unchanged.
                string[] splitter = command.Split(new string[] { "++" }, StringSplitOptions.RemoveEmptyEntries);
                if (splitter.Length > 1)
                {
                    command = splitter[0];
                    inboundEntry = splitter[1];
                }
            }

            return inboundEntry;
        }

        private string BuildInboundCommand(AirAvailabilitySearch outboundSearch, string inboundCommand)
        {
            string build = string.Empty;
            if (string.IsNullOrEmpty(inboundCommand)) 
            {
                return build;
            }

            // See if user specifing the link prefix 
            string linkPrefix = string.Empty;

            // A link prefix typed on the return leg wins over the outbound direct-access carrier.
            Match matchLinkPrefix = Regex.Match(inboundCommand, @"^(L(¤|@)([a-z0-9]{2})/)", RegexOptions.IgnoreCase);
            if (matchLinkPrefix.Success)
            {
                linkPrefix = matchLinkPrefix.Groups[0].ToString();
                inboundCommand = inboundCommand.Remove(0, linkPrefix.Length);

            }
            else if (outboundSearch.DirectAccessCarrier != null)
            {
                // Add prefix on DA search if not specfied by the user
                linkPrefix = "L¤" + outboundSearch.DirectAccessCarrier.Code + "/";
            }

            // Group 2 is the optional A; groups 5 and 7 are the two three-letter city codes that a
            // full inbound entry must contain.
            string pattern =  @"(/[a-z]{1}[1-9]{0,1}){0,1}(A){0,1}([0-9]{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){0,1}([A-Z]{3})(\.){0,1}([A-Z]{3})(\.){0,1}(.*){0,1}$";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(inboundCommand);

            // Inbound command seems to be properly formed, so just build from it
            if (match.Success)
            {
                build += linkPrefix;

                // Force A in
                if (!match.Groups[2].Success)
                {
                    // A well-formed inbound entry without the leading A gets one so it parses as
                    // an availability command.
                    build += "A";
                }

                build += inboundCommand;
            }
            else
            {
                // "day of travel" modifier on inbound is 090' 180' 270' 360' days from outbound, if entered with A prefix
                // Replace the A#### (or A###) with just the offset
                inboundCommand = Regex.Replace(inboundCommand, @"^A([0-9]{1,})", "$1", RegexOptions.IgnoreCase);

                build = linkPrefix + "A*O"; // A*O - don't auto expand or charge for all available O+D's

                // Split off anything offset related
                string offsetString = inboundCommand;
                // The offset is the text before the first separator; with no separator the whole
                // entry is tried as the offset.
                string[] startSplit = inboundCommand.Split(new char[] { '+', '/', '.', '*', '#', '@' }, StringSplitOptions.RemoveEmptyEntries);
                if (startSplit.Length > 1)
                {
                    offsetString = startSplit[0];
                }

                // If offset convert to date and build
                int offset = 0;
                if (int.TryParse(offsetString, out offset))
                {
                    // Offset is counted from the outbound date, e.g. outbound 10JAN with offset 7
                    // gives 17JAN.
                    build += outboundSearch.DepartureDate.AddDays(offset).ToDDMMMFormatString();
                    string rest = inboundCommand.Substring(offsetString.Length);

                    build += rest;
                }
                // Else just add full original string
                else
                {
                    build += inboundCommand;
                }
            }

            // Upper-casing keeps the later upper-case comparisons, such as the A* checks, working.
            return build.ToUpper();
        }

        internal AirAvailabilitySearch GetSearchObject(string command, AirAvailabilitySearch previousSearch)
        {
            // Stored in a field so the Set* helpers can read the previous search; this makes the
            // parser unsafe to share across concurrent calls.
            previousAirSearch = previousSearch;
            
            //this object will hold the search parameters
            AirAvailabilitySearch search = new AirAvailabilitySearch();

            //this will hold anything left over in the command
            string modifiers = string.Empty;

            //this indicates if we found a match or not
            bool foundMatch = false;

            //look for and set link unique mode
            string linkPrefix = CheckForLinkPrefix(ref command);
            // With a link prefix present, ValidateSearch rejects any additional carrier list.
            if (!string.IsNullOrEmpty(linkPrefix))
            {
                search.DirectAccessCarrier = new AirVendor(linkPrefix);
            }

            //check for the use of specifc booking class only, if specified, remove it from the command
            if (CheckForSpecificClassRequest(command))
            {
                // The class block is removed before request-type detection, so A/C/JFK... is then
                // seen as an ordinary A entry.
                this.SetSeatsAndClasses(ref command, search);
            }

            //see if changing existing search request (using modifiers)
            //note: A*JFK/BOS/C30AUG would get treated as specific class request below, A*JFK/BOS/C would not
            AirAvailabilityRequestType requestType = CheckRequestType(ref command);
            
            if (requestType == AirAvailabilityRequestType.UpdateModifiers)
            {
                //throw an error if no previous search
                if (previousSearch == null)
                {
                    throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
                }

                // Modifier-only updates change the previous search object itself, not a copy,
                // because LoadModifiers writes into it.
                search = previousSearch;
                // The A* is removed, e.g. A*+1 leaves +1.
                modifiers = command.Substring(2); //strip off the A* to leave us with the modifiers
                foundMatch = true;
            }
            else
            {
                //build the regex
                string pattern = "^A(([a-z]{2,3})([1-9]{3,4})([a-z]))?(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){0,1}(([A-Z]{3})(\\.){0,1}(?=[A-Z]{3})){0,1}([A-Z]{3}){0,1}(\\.){0,1}(.*)$";
                Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                Match match = regex.Match(command);

                //determine if we have a match or not
                if (match.Success)
                {
                    //set some defaults
                    AirHelper.SetAvailabilityDefaults(search);
                    search.AllowFactoryToDetermineCityOrAirportForOrigin = true;
                    search.AllowFactoryToDetermineCityOrAirportForDestination = true;

                    //update various info from the previous search based on the request
                    this.UpdateFromPreviousSearch(search, requestType);

                    //look for and set origin information
                    this.SetOrigin(search, match, requestType, command);

                    //look for and set destination information
                    this.SetDestination(search, match, requestType, command);

                    //look for and set departure date
                    this.SetDepartureDate(search, match, requestType, command);

                    //look for specific airline and booking class
                    this.SetSpecificFlightAndClass(search, match);

                    //get any modifiers
                    modifiers = match.Groups[13].Captures.Count > 0 ? match.Groups[13].Captures[0].Value.ToUpper() : string.Empty;

                    foundMatch = true;
                }
            }

            if (!foundMatch)
            {
                // Reached only when the main pattern fails; a modifier update always counts as a
                // match.
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + command, command);
            }

            //load modifiers
            string leftOverModifiers = this.LoadModifiers(search, modifiers);

            //validate the search
            this.ValidateSearch(search, leftOverModifiers);

            return search;
        }

        internal string CheckForLinkPrefix(ref string command)
        {
            string lpString = string.Empty;
            Regex regex = new Regex(@"^L[¤@]([a-z0-9]{2})/A", RegexOptions.IgnoreCase);
            Match match = regex.Match(command);
            if (match.Success)
            {
                lpString = match.Groups[1].ToString();
                // Removes exactly five characters, which assumes the prefix is L, a symbol, two
                // characters and a slash, and keeps the following A.
                command = command.Substring(5); //strip off the L@HP/ to leave us with the modifiers
            }

            return lpString;
        }

        /// <summary>
        /// This method determines if the specific class version of availability was entered
        /// </summary>
        /// <param name="command">string - the request command</param>
        /// <returns>true if the command starts with the specific class prefix</returns>
        private bool CheckForSpecificClassRequest(string command)
        {
            return command.StartsWith("A/");
        }

        /// <summary>
        /// This method checks the command for the use of the specific seat and class mode and sets those properties accordingly
        /// </summary>
        /// <param name="command">string - the command to be evaluated</param>
        /// <param name="search">AirAvailabilitySearch - the search object to populated</param>
        private void SetSeatsAndClasses(ref string command, AirAvailabilitySearch search)
        {
            //create the regular expression pattern and create the regex object
            string pattern = "^A/(\\*){0,1}([a-z]{1})([1-9]){0,1}/";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                //if we found a match, set the number of passengers
                search.NumberOfPassengers = 1;

                //set the allowSimilerClass
                if (match.Groups[1].Captures.Count > 0)
                {
                    search.AllowSimilarClass = true;
                }

                //get the requested class
                search.SpecificClass = Convert.ToChar(match.Groups[2].ToString());

                //look for the number of offered seats and set it if found
                if (match.Groups[3].Captures.Count > 0)
                {
                    search.NumberOfPassengers = int.Parse(match.Groups[3].ToString());
                }

                //calculate the length of the string to remove
                int specificClassLength = match.Groups[1].Length + match.Groups[2].Length + match.Groups[3].Length + 2;

                //remove them from the command
                command = command.Remove(1, specificClassLength);

                //update the sort order
                search.SortOrder = ResultSortOrder.FareAccordingToClassOfServiceRequested;
            }
        }

        /// <summary>
        /// This method checks the command for the type of request air availaibility entry
        /// </summary>
        /// <param name="command">string - the command to be evaluated</param>
        private AirAvailabilityRequestType CheckRequestType(ref string command)
        {
            //this will hold our response
            AirAvailabilityRequestType requestType = AirAvailabilityRequestType.Unknown;

            //check for flight
            Regex regex = new Regex(@"^A[a-z]{2,3}[1-9]{3}[a-z]", RegexOptions.IgnoreCase);
            Match match = regex.Match(command);
            if (match.Success)
            {
                requestType = AirAvailabilityRequestType.SpecificFlight;

                //return
                return requestType;
            }

            //first make sure it starts with an A*
            if (!command.StartsWith("A*"))
            {
                return requestType;
            }

            //check to see if they are updating modifiers only
            regex = new Regex(@"^A\*([^OBD]{1}.*)$", RegexOptions.IgnoreCase);
            match = regex.Match(command);
            if (match.Success)
            {
                requestType = AirAvailabilityRequestType.UpdateModifiers;
            }

            //check for modified departure dates
            string pattern = "^A\\*([OBD]{1})([a-z]{3}){0,1}(\\*D([a-z]{3})){0,1}(.*)";
            Match mod = Regex.Match(command, pattern, RegexOptions.IgnoreCase);
            if (mod.Success)
            {
                //create search based on it
                string requestTypeString = mod.Groups[1].ToString();

                // B with *Dxxx changes both ends; the command becomes A plus the two cities, e.g.
                // A*BJFK*DBOS gives AJFKBOS.
                if (requestTypeString == "B" && mod.Groups[3].Captures.Count > 0)
                {
                    //change and charge for origin and destination only
                    requestType = AirAvailabilityRequestType.ChargeOriginAndDestination;
                    command = "A" + mod.Groups[2].ToString() + mod.Groups[4].ToString();
                }
                else if (requestTypeString == "D" && mod.Groups[2].Captures.Count == 0)
                {
                    //update modifiers
                    requestType = AirAvailabilityRequestType.UpdateModifiers;
                }
                else
                {
                    switch (requestTypeString)
                    {
                        case "O":
                            requestType = AirAvailabilityRequestType.ReverseOriginAndDestination;
                            break;

                        case "B":
                            requestType = AirAvailabilityRequestType.ChangeOrigin;
                            break;

                        case "D":
                            requestType = AirAvailabilityRequestType.ChangeDestination;
                            break;

                        default:
                            break;
                    }
                    
                    // Drops the *O, *B or *D so the main pattern sees A followed by the remaining
                    // text.
                    command = "A" + command.Substring(3);
                }
            }
            else
            {
                // A* followed by a date, e.g. A*30AUG, keeps route and modifiers from the previous
                // search but uses the new date.
                Match dep = Regex.Match(command, @"^A\*([0-9]{1,2}[a-z]{3})(.*)", RegexOptions.IgnoreCase);
                if (dep.Success)
                {
                    requestType = AirAvailabilityRequestType.ChangeDepartureDate;
                    command = "A" + dep.Groups[1].ToString() + dep.Groups[2].ToString();
                }
            }

            return requestType;
        }

        /// <summary>
        /// This method updates specific fields on the search object with values from the previous search.  The updated fields will depend on the request type
        /// </summary>
        /// <param name="search">AirAvailabilitySearch - the new object to be populated</param>
        /// <param name="requestType">AirAvailabilityRequestType - the type of request that was sent</param>
        private void UpdateFromPreviousSearch(AirAvailabilitySearch search, AirAvailabilityRequestType requestType)
        {
            //check to see if we should update any values from ther previous search
            if (requestType == AirAvailabilityRequestType.ChangeDepartureDate
                || requestType == AirAvailabilityRequestType.ChangeDestination
                || requestType == AirAvailabilityRequestType.ChangeOrigin
                || requestType == AirAvailabilityRequestType.ChargeOriginAndDestination
                || requestType == AirAvailabilityRequestType.ReverseOriginAndDestination)
            {
                // Throws if previousAirSearch is null for these request types; the carrier list is
                // copied only when both lists exist.
                if (previousAirSearch.CarrierSearchItems != null && search.CarrierSearchItems != null)
                {
                    search.CarrierSearchItems.Clear();
                    previousAirSearch.CarrierSearchItems.ToList().ForEach(i => search.CarrierSearchItems.Add(i));
                }
            }
        }

        /// <summary>
        /// This method determines the origin based on the match and request type
        /// </summary>
        /// <param name="search">AirAvailabilitySearch - the search object to populated</param>
        /// <param name="match">Match - the regex match object from the initial evaluation of the command</param>
        /// <param name="requestType">AirAvailabilityRequestType - the type of request</param>
        /// <param name="command">string - the cryptic entry</param>
        private void SetOrigin(AirAvailabilitySearch search, Match match, AirAvailabilityRequestType requestType, string command)
        {
            //will hold the origin
            IataLocation origin = null;

            // Group 8 is present only when two city codes follow, so it is the origin, and a
            // reverse request may not name one.
            if (match.Groups[8].Captures.Count > 0)
            {
                //make sure reverse origin and destination is not the request type
                if (requestType == AirAvailabilityRequestType.ReverseOriginAndDestination)
                {
                    throw new InvalidCrypticEntryException("CHECK FORMAT");
                }
                    
                //check to see if it is an expanded origin
                if (match.Groups[10].Value == ".")
                {
                    // With a dot after the origin the origin is searched as a metropolitan area
                    // and expanded.
                    origin = new IataLocation(match.Groups[9].ToString(), LocationType.City);
                    search.ExpandOrigin = true;
                }
                else
                {
                    origin = new IataLocation(match.Groups[8].ToString(), LocationType.Airport);
                }
            }
            else if (match.Groups[10].Captures.Count == 0
                || requestType == AirAvailabilityRequestType.ReverseOriginAndDestination)
            {
                //figure out what the origin should be based on the request type
                if (requestType == AirAvailabilityRequestType.ReverseOriginAndDestination)
                {
                    //make sure the previous search is not null
                    if (previousAirSearch == null)
                    {
                        throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
                    }
                    else
                    {
                        origin = previousAirSearch.Destination;
                    }
                }
                else
                {
                    //set the origin to the previous origin if the previous was not null
                    if (previousAirSearch == null)
                    {
                        throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
                    }
                    else
                    {
                        origin = previousAirSearch.Origin; //set the origin to the previous origin if the previous was not null
                    }
                }
            }
            else if (match.Groups[10].Captures.Count > 0)
            {
                switch (requestType)
                {
                    // For a change-origin entry the single city given is group 11 in the main
                    // pattern, so the groups read here depend on how CheckRequestType rewrote the
                    // command.
                    case AirAvailabilityRequestType.ChangeOrigin: //use the origin entered from the cryptic entered
                        //check to see if it is an expanded origin
                        if (match.Groups[8].Value == ".")
                        {
                            origin = new IataLocation(match.Groups[7].ToString(), LocationType.City);
                            search.AllowFactoryToDetermineCityOrAirportForOrigin = false;
                        }
                        else
                        {
                            origin = new IataLocation(match.Groups[10].ToString(), LocationType.Airport);
                        }
                        break;

                    case AirAvailabilityRequestType.ChangeDestination: //use the previous origin
                        // Throws if there is no previous search.
                        origin = previousAirSearch.Origin;
                        break;

                    default:
                        break;
                }
            }

            //set the origin on the search request
            search.Origin = origin;
        }

        /// <summary>
        /// This method determines the destination based on the match and request type
        /// </summary>
        /// <param name="search">AirAvailabilitySearch - the new object to be populated</param>
        /// <param name="match">Match - the regex match object from the initial evaluation of the command</param>
        /// <param name="requestType">AirAvailabilityRequestType - the type of request</param>
        /// <param name="command">string - the cryptic entry</param>
        private void SetDestination(AirAvailabilitySearch search, Match match, AirAvailabilityRequestType requestType, string command)
        {
            //will hold the destination
            IataLocation destination = null;

            // For a change-origin request the typed city is the new origin, so the destination
            // stays as before.
            if (match.Groups[11].Captures.Count > 0)
            {
                //make sure reverse origin and destination is not the request type
                if (requestType == AirAvailabilityRequestType.ReverseOriginAndDestination)
                {
                    throw new InvalidCrypticEntryException("CHECK FORMAT A*O");
                }

                if (requestType == AirAvailabilityRequestType.ChangeOrigin)
                {
                    destination = previousAirSearch.Destination;
                }
                else
                {
                    //check to see if they want to expand or not
                    if (match.Groups[12].Value == ".")
                    {
                        destination = new IataLocation(match.Groups[11].ToString(), LocationType.City);
                        search.ExpandDestination = true;
                    }
                    else
                    {
                        destination = new IataLocation(match.Groups[11].ToString(), LocationType.Airport);
                    }
                }
            }
            else
            {
                //make sure previous search is not null
                if (previousAirSearch == null)
                {
                    throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
                }

                // A reverse request swaps the previous origin and destination.
                if (requestType == AirAvailabilityRequestType.ReverseOriginAndDestination)
                {
                    destination = previousAirSearch.Origin;
                }
                else
                {
                    destination = previousAirSearch.Destination;
                }
            }

            search.Destination = destination;
        }

        /// <summary>
        /// This method determines the date based on the match and request type
        /// </summary>
        /// <param name="search">AirAvailabilitySearch - the new object to be populated</param>
        /// <param name="match">Match - the regex match object from the initial evaluation of the command</param>
        /// <param name="requestType">AirAvailabilityRequestType - the type of request</param>
        /// <param name="command">string - the command entered</param>
        private void SetDepartureDate(AirAvailabilitySearch search, Match match, AirAvailabilityRequestType requestType, string command)
        {
            if (match.Groups[5].Captures.Count > 0)
            {
                DateTime searchDate = CustomConverter.ToDateTime(match.Groups[5].ToString());
                // The converter returns MinValue for a date it cannot read.
                if (searchDate != System.DateTime.MinValue)
                {
                    search.DepartureDate = searchDate;
                }
                else
                {
                    throw new InvalidCrypticEntryException("INVALID DATE");
                }
            }
            else if (requestType == AirAvailabilityRequestType.ChangeOrigin
                || requestType == AirAvailabilityRequestType.ChangeDestination
                || requestType == AirAvailabilityRequestType.ChargeOriginAndDestination)
            {
                // Throws if there is no previous search.
                search.DepartureDate = previousAirSearch.DepartureDate;
            }
            else if (requestType == AirAvailabilityRequestType.ReverseOriginAndDestination
                || (match.Groups[8].Captures.Count == 0 && match.Groups[11].Captures.Count == 0))
            {
                //check to make sure previous search is not null
                if (previousAirSearch == null)
                {
                    throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
                }
                else
                {
                    search.DepartureDate = previousAirSearch.DepartureDate;
                }
            }
        }

        /// <summary>
        /// This method extracts the specific airline and booking class from the command is set and updates the search object accordingly
        /// </summary>
        /// <param name="search">AirAvailabilitySearch - the new object to be populated</param>
        /// <param name="match">Match - the regex match object from the initial evaluation of the command</param>
        private void SetSpecificFlightAndClass(AirAvailabilitySearch search, Match match)
        {
            if (match.Groups[1].Captures.Count > 0)
            {
                //get the airline code
                if (match.Groups[2].Captures.Count > 0)
                {
                    search.SpecificAirline = new AirVendor(match.Groups[2].ToString());
                }
                else
                {
                    throw new InvalidCrypticEntryException("AIRLINE CODE NOT SPECIFIED");
                }

                //get the flightnumber
                if (match.Groups[3].Captures.Count > 0)
                {
                    search.SpecificFlightNumber = Convert.ToInt32(match.Groups[3].ToString());
                }
                else
                {
                    throw new InvalidCrypticEntryException("FLIGHT NUMBER NOT SPECIFIED");
                }

                //get the class - default to 'S' - will be overridden when SpecificClass was determined above
                if (match.Groups[4].Captures.Count > 0)
                {
                    string strClass = match.Groups[4].ToString();

                    switch (strClass.ToUpper())
                    {
                        case "F":
                            search.SpecificClass = Convert.ToChar(strClass);
                            break;

                        case "C":
                            search.SpecificClass = Convert.ToChar(strClass);
                            break;

                        case "Y":
                            search.SpecificClass = Convert.ToChar(strClass);
                            break;

                        default:
                            search.SpecificClass = 'S';
                            break;
                    }
                }
                else
                {
                    throw new InvalidCrypticEntryException("CABIN CLASS NOT SPECIFIED");
                }
            }
        }

        /// <summary>
        /// This method will validate the search and handle validation errors
        /// </summary>
        /// <param name="search">AirAvailabilitySearch - the search object to evaluate</param>
        /// <param name="modifiers">string - the modifiers left over after setting the properties on the search object from the command</param>
        private void ValidateSearch(AirAvailabilitySearch search, string modifiers)
        {
            //return if anything is left over
            if (modifiers.Length != 0)
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + modifiers, modifiers);
            }

            //Limit 6 airlines for now for performance reasons
            if (search.CarrierSearchItems.Count > 6)
            {
                throw new InvalidCrypticEntryException("MAXIMUM OF SIX AIRLINES ALLOWED");
            }

            // A direct-link search cannot also name its own carrier list.
            if (search.DirectAccessCarrier != null && search.CarrierSearchItems.Count > 0)
            {
                throw new InvalidCrypticEntryException("ONLY ONE CARRIER FOR DIRECT LINK AVAILABILITY");
            }
        }

        /// <summary>
        /// This method evaluates the modifier options in the command and modifies the passed in search object - this will get called from the main process
        /// </summary>
        /// <param name="search">string - AirAvailabilitySearch - the object to be modified based on the modifiers</param>
        /// <param name="modifiers">string - the modifiers to be evaluated</param>
        private string LoadModifiers(AirAvailabilitySearch search, string modifiers)
        {
            if (string.IsNullOrEmpty(modifiers))
            {
                return string.Empty;
            }

            // Order matters because each handler removes what it used from the modifiers, and
            // later patterns run on what is left.
            SetSortOrder(search, ref modifiers);
            UpdateDepartureDateByOffset(search, ref modifiers);
            SetConnectionPoints(search, ref modifiers);
            AirHelper.SetAllCarriers(search, ref modifiers);
            AirHelper.SetCarriers(search, ref modifiers);
            AirHelper.SetTimeAndWindow(search, ref modifiers);
            AirHelper.SetNumberOfConnectionsAllowed(search, ref modifiers);
            AirHelper.SetCarrierAlliances(search, ref modifiers);

            return modifiers;
        }

        private void SetSortOrder(AirAvailabilitySearch search, ref string modifiers)
        {
            if (string.IsNullOrEmpty(modifiers))
            {
                return;
            }

            //create the regular expression pattern and create the regex object
            string pattern = "/{0,1}([J])(?![a-z0-9])";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(modifiers);

            //determine if we have a match or not
            if (match.Success)
            {
                if (match.Groups[1].ToString() == "J")
                {
                    search.SortOrder = ResultSortOrder.LowestFareInEachCarrierThenTimeOfDeparture;
                }

                modifiers = modifiers.Remove(match.Index, match.Length);
            }	
        }

        private void UpdateDepartureDateByOffset(AirAvailabilitySearch search, ref string modifiers)
        {
            if (string.IsNullOrEmpty(modifiers))
            {
                return;
            }

            //create the regular expression pattern and create the regex object
            string pattern = @"(^[\+-]{1})([0-9]{1,3})";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(modifiers);

            //determine if we have a match or not
            if (match.Success)
            {
                //increment the precise departure time by the correct number of days
                int modificationDays = Convert.ToInt32(match.Groups[2].ToString());
                if (match.Groups[1].ToString() == "+")
                {
                    search.DepartureDate = search.DepartureDate.AddDays(modificationDays);
                }
                else
                {
                    search.DepartureDate = search.DepartureDate.AddDays( -(modificationDays) );
                }

                modifiers = modifiers.Remove(match.Index, match.Length);
            }
        }

        private void SetConnectionPoints(AirAvailabilitySearch search, ref string modifiers)
        {
            //create the regular expression pattern and create the regex object
            string pattern = @"(([0-9][ap])|[0-9]{3,4})(?<exclude>-)?(?<city1>[a-z]{3})(?<otherCities>((\/|\.)(?<city2>[a-z]{3})((\/|\.)(?<city3>[a-z]{3})){0,1})|(?<city4>[a-z]{3})){0,1}";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(modifiers);

            if (match.Success)
            {
                // Stays 1 unless a directly joined fourth city is present.
                int connectionLevel = 1; //1 or 2

                //see if we are adding or excluding the connection cities
                search.SpecifiedConnectionPointsShouldBeExcluded = string.IsNullOrEmpty(match.Groups["exclude"].ToString()) ? false : true;

                //add the first connection city
                search.ConnectionPoints.Add(GetConnectionPoint(match.Groups["city1"].ToString(), 1));

                //add second connection city if present
                if (match.Groups["city2"].Captures.Count > 0)
                {
                    search.ConnectionPoints.Add(GetConnectionPoint(match.Groups["city2"].ToString(), 1));
                    connectionLevel = 1;
                }

                //add third connection city if present
                if (match.Groups["city3"].Captures.Count > 0)
                {
                    search.ConnectionPoints.Add(GetConnectionPoint(match.Groups["city3"].ToString(), 1));
                    connectionLevel = 1;
                }

                //add fourth connection city if present
                if (match.Groups["city4"].Captures.Count > 0)
                {
                    search.ConnectionPoints.Add(GetConnectionPoint(match.Groups["city4"].ToString(), 2));
                    connectionLevel = 2;
                }

                if (search.SpecifiedConnectionPointsShouldBeExcluded)
                {
                    // The connection flags differ only in the first two arguments, which depend on
                    // whether the cities are excluded.
                    AirHelper.SetConnectionsAllowed(search, true, true, true, true, connectionLevel == 1, connectionLevel == 1 || connectionLevel == 2, true);
                }
                else
                {
                    AirHelper.SetConnectionsAllowed(search, false, false, true, true, connectionLevel == 1, connectionLevel == 1 || connectionLevel == 2, true);
                }

                //we do not want any connections that have all of the specified connections as last points, so here we double check
                // to see if there are any connection points that are not only last points.  If none are found, we allow one connection point (any
                // city entered) to be non-last point to allow the search to succeed
                if (search.ConnectionPoints.Any(e => e.AllowAsFirstPoint))
                {
                    if (!search.ConnectionPoints.Any(e => (e.AllowAsSecondPoint || e.AllowAsThirdPoint)))
                    {
                        foreach (ConnectionPointSearchItem item in search.ConnectionPoints)
                        {
                            item.AllowAsSecondPoint = true;
                        }
                        search.AllowTwoConnections = true;
                    }
                }

                //remove the modifier from the command
                modifiers = modifiers.Remove(match.Groups["city1"].Index, match.Groups["city1"].Length);
                if (match.Groups["otherCities"].Captures.Count > 0)
                {
                    modifiers = modifiers.Remove(match.Groups["otherCities"].Index - match.Groups["city1"].Length, match.Groups["otherCities"].Length);
                }
                modifiers = modifiers.Remove(match.Groups["exclude"].Index, match.Groups["exclude"].Length);
            }
        }

        private ConnectionPointSearchItem GetConnectionPoint(string code, int connectionNumber)
        {
            //create the connection object
            ConnectionPointSearchItem item = new ConnectionPointSearchItem();
            item.Location = new IataLocation(code, LocationType.City);

            // Numbers other than 1, 2 or 3 leave every point flag false.
            if (connectionNumber == 1)
            {
                item.AllowAsFirstPoint = true;
            }
            else if (connectionNumber == 2)
            {
                item.AllowAsSecondPoint = true;
            }
            else if (connectionNumber == 3)
            {
                item.AllowAsThirdPoint = true;
            }

            return item;
        }
        #endregion
    }
}
