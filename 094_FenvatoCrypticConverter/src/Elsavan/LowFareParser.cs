namespace Fenvato.CrypticConverter.Elsavan
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Fenvato.CrypticConverter.Search;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Search;
    
    /// <summary>
    ///     Parses Low Fare Cryptic entries and converts them to eCommerce objects
    /// </summary>
    internal class LowFareParser
    {
        /// <summary>
        ///     Gets or sets CrypticCommand.
        /// </summary>
        private string CrypticCommand
        {
            get;
            set;
        }
        
        /// <summary>
        ///     Gets or sets SelectedSegments.
        /// </summary>
        private Collection<AirSegment> SelectedSegments
        {
            get;
            set;
        }

        /// <summary>
        ///     Returns a search object based on the input of a Cryptic entry string.
        /// </summary>
        /// <param name="crypticCommand">Cryptic entry to convert</param>
        /// <param name="pnr">Object containing details for an existing PNR</param>
        /// <param name="selectedSegments">Segments from the PNR that should be used to build search</param>
        /// <returns>Search object based on Cryptic input</returns>
        internal LowCostFareSearch GetSearchObject(string crypticCommand, BookingFile pnr, out Collection<AirSegment> selectedSegments)
        {
            // Set output variable defaults
            selectedSegments = new Collection<AirSegment>();

            // Check for line separator and extract content
            string command = crypticCommand.ToUpper();
            // Only the text before the first "!!" is parsed; anything after it is dropped, so a
            // second entry joined by "!!" is never converted.
            if (command.IndexOf("!!") > -1)
            {
                command = command.Substring(0, command.IndexOf("!!"));
            }

            // Set protected variables
            this.CrypticCommand = command;

            // Confirm that requested command is a Low Fare command
            if (!command.StartsWith("FS", System.StringComparison.OrdinalIgnoreCase))
            {
                // The check runs on the upper-cased text, so "fs..." passes too; any other prefix
                // is rejected before a search object is built.
                throw new ArgumentException("Conversion only possible for cryptic entries beginning with 'FS'");
            }

            LowCostFareSearch lowFareSearch = new LowCostFareSearch();
            AirHelper.SetFareSearchDefaults(lowFareSearch);

            // Build expression to parse FS command with multiple optional patterns
            string pattern = "^FS";
            /* Carrier                  */ pattern += "(A(?=[0-9]{0,1})(?=[A-Z]{3})){0,1}";
            /* Passenger Count          */ pattern += "([0-9]{1}){0,1}";
            /* Slashed Command Area     */ pattern += "([a-zA-Z0-9/\\*\\-\\.#:@]*){0,1}";
            /* Pricing / Itinerary area */ pattern += "(\\+([a-zA-Z0-9/\\*\\-\\.#:@]*)){0,1}";
            /* Availability area        */ pattern += "(\\+\\+(.*)){0,1}$";

            // The slashed area is greedy and cannot match "+", so a single "+" opens group 4/5 and
            // a doubled "++" opens group 6/7; everything after "++" is taken raw.
            Regex rx1 = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m1 = rx1.Match(command);
            if (m1.Success)
            {
                // Get number of passengers
                string numberOfPaxSpecified = m1.Groups[2].Captures.Count > 0 ? m1.Groups[2].ToString() : string.Empty;
                int numPax = 0;
                // A failed parse leaves numPax at 0, which SetNumberOfPassengers reads as "take
                // the count from the PNR or default to one adult".
                int.TryParse(numberOfPaxSpecified, out numPax);

                // Set passengers on search
                this.SetNumberOfPassengers(lowFareSearch, numPax, pnr);

                // Any specified segments will be added to this collection
                Collection<int> selectedSegmentNumbers = new Collection<int>();

                // Get pricing modifiers segment (first)
                string pricingModifiers = m1.Groups[4].Captures.Count > 0 ? m1.Groups[5].ToString() : string.Empty;
                // Pricing modifiers after "+" are consumed first, so if any of them remain, the
                // slashed area is then always read as itinerary legs.
                SetPricingModifiers(lowFareSearch, ref pricingModifiers, ref selectedSegmentNumbers, numPax);

                // Get itinerary leg or pricing modifiers segment (second)
                string secondString = string.Empty;
                // Group 3 may match an empty string, so secondString can be empty here and both
                // branches leave it empty.
                if (m1.Groups[3].Captures.Count > 0)
                {
                    secondString = m1.Groups[3].ToString();

                    // Determine if second section contains itinerary legs or pricing modifiers
                    if (!string.IsNullOrEmpty(pricingModifiers) || 
                        this.IsItineraryLegsString(secondString))
                    {
                        // Each helper strips what it recognises from the ref string; whatever is
                        // left is reported by ValidateSearch as unsupported.
                        this.SetItineraryLegs(lowFareSearch, ref secondString);
                    }
                    else
                    {
                        this.SetPricingModifiers(lowFareSearch, ref secondString, ref selectedSegmentNumbers, numPax);
                    }
                }

                // Add itinerary legs from PNR using any specified segment numbers
                if (lowFareSearch.Routing.Count == 0 && pnr != null)
                {
                    // Legs come from the PNR only when the entry gave none; with no segment
                    // numbers every PNR air segment is used.
                    selectedSegments = this.AddItineraryFromPnr(lowFareSearch, pnr, selectedSegmentNumbers);
                    this.SelectedSegments = selectedSegments;
                }

                // Get availability modifiers segment
                string availabilityModifiers = m1.Groups[6].Captures.Count > 0 ? m1.Groups[7].ToString() : string.Empty;
                // Availability modifiers run after the routing is complete because they are
                // applied to every leg in lowFareSearch.Routing; with an empty routing there is
                // nothing for them to act on.
                this.SetAvailabilityModifiers(lowFareSearch, ref availabilityModifiers);

                // Clean up itinerary objects
                this.SetCabinClassPreference(lowFareSearch);

                // Default departure times for two sector searches
                this.AdjustDefaultDepartureTimeWindows(lowFareSearch);

                // Validate resulting search
                this.ValidateSearch(pricingModifiers, secondString, availabilityModifiers, lowFareSearch);
            }
            else
            {
                // An entry that starts with "FS" but fails the full pattern, such as one holding a
                // space or other disallowed character before "+", ends here.
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", this.CrypticCommand);
            }
            
            return lowFareSearch;
        }

        /// <summary>
        /// Checks the command for an itinerary leg given as an airport code followed by a day and month.
        /// </summary>
        /// <param name="command">Actual FS Command to check.</param>
        /// <returns>True if the command contains an itinerary leg.</returns>
        internal bool IsLowFareItinerarySpecified(string command)
        {
            // This matches anywhere in the command, not only at the start, e.g. "FSLON12MAYNYC"
            // matches on "LON12MAY".
            string pattern = @"[A-Z]{3}(--[A-Z]{3}){0,1}[0-9]{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)";
            Regex rx = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = rx.Match(command);
            return m.Success;
        }

        /// <summary>
        /// Checks the command for an itinerary leg whose date does not carry a valid month.
        /// </summary>
        /// <param name="command">Actual FS Command to check.</param>
        /// <returns>True if the command contains such a leg.</returns>
        internal bool IsWrongItinerarySpecified(string command)
        {
            // The negative lookahead looks after the three letters, not at them, so the match
            // depends on what follows the month-like letters rather than on those letters
            // themselves.
            string pattern = @"[A-Z]{3}(--[A-Z]{3}){0,1}[0-9]{1,2}[A-Z]{3}(?!(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))";
            Regex rx = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = rx.Match(command);
            return m.Success;
        }

        /// <summary>
        /// Performs overall validation on issues encountered during search creation
        /// </summary>
        /// <param name="pricingModifiers">Area of command string intended to be pricing modifiers</param>
        /// <param name="legsOrPricingModifiers">Area of command string intended to be itinerary legs or pricing modifiers</param>
        /// <param name="availabilityModifiers">Area of command string intended to be availability modifiers</param>
        /// <param name="lowFareSearch">Fare search object in use for pricing proposes</param>
        private void ValidateSearch(string pricingModifiers, string legsOrPricingModifiers, string availabilityModifiers, LowCostFareSearch lowFareSearch)
        {
            // Each area must be fully consumed by the helpers; leftover text is echoed in the
            // message so the rejected part is visible.
            if (pricingModifiers.Length != 0)
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + pricingModifiers, this.CrypticCommand);
            }

            if (legsOrPricingModifiers.Length != 0)
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + legsOrPricingModifiers, this.CrypticCommand);
            }
            
            if (availabilityModifiers.Length != 0)
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + availabilityModifiers, this.CrypticCommand);
            }

            // Check that no available legs are outside of allowed booking window
            if (!this.AreRoutingDatesInsideBounds(lowFareSearch.Routing))
            {
                // This runs last, so an unsupported leftover modifier is reported before any date
                // range problem.
                throw new InvalidCrypticEntryException("DATE OUTSIDE SYSTEM RANGE");
            }
        }

        /// <summary>
        /// Confirms that routing dates are not too far in the future
        /// </summary>
        /// <param name="routes">List of routes to examine dates</param>
        /// <returns>True is all dates are allowable, else false</returns>
        private bool AreRoutingDatesInsideBounds(Collection<AirAvailabilitySearch> routes)
        {
            DateTime now = DateTime.Now;
            bool containsInvalidRoute = false;
            for (int i = 0; i < routes.Count && !containsInvalidRoute; i++)
            {
                // TimeSpan.Days truncates, so a departure 330 days and 23 hours ahead still passes
                // and one 331 days ahead fails; past dates always pass.
                containsInvalidRoute = routes[i].DepartureDate.Subtract(now).Days > 330;
            }

            return !containsInvalidRoute;
        }

        /// <summary>
        /// Sets number of passengers to search.
        /// </summary>
        /// <param name="lowFareSearch">Search object for low fare</param>
        /// <param name="numPax">Number of passenger sto search</param>
        /// <param name="pnr">Object containing details for an existing PNR</param>
        private void SetNumberOfPassengers(LowCostFareSearch lowFareSearch, int numPax, BookingFile pnr)
        {
            int paxCount = 0;
            // PNR passengers are used when no count was given or the count equals the PNR's; any
            // other explicit count builds plain adults instead.
            if (pnr != null && (numPax == 0 || numPax == pnr.Passengers.Count))
            {
                if (pnr.Passengers.Count > 0)
                {
                    // Use passenger types from PNR
                    foreach (Person p in pnr.Passengers)
                    {
                        lowFareSearch.Passengers.Add(p);
                    }
                }
                else
                {
                    // Determine all segments in PNR hsould use same number of seats
                    int pnrNumberOfPax = 0;
                    foreach (AirSegment segment in pnr.AirSegments)
                    {
                        // Make sure all segments use same number of seats
                        if (pnrNumberOfPax > 0 && pnrNumberOfPax != segment.NumberOfSeats)
                        {
                            // Mixed seat counts across segments give up on inferring a count, and
                            // the fallback below adds a single adult.
                            pnrNumberOfPax = 0;
                            break;
                        }

                        // Take number of passengers from segment
                        pnrNumberOfPax = segment.NumberOfSeats;
                    }

                    paxCount = pnrNumberOfPax;
                }
            }
            else if (numPax > 0)
            {
                // Use specified number of passengers
                paxCount = numPax;
            }

            int i;
            for (i = 0; i < paxCount; i++)
            {
                lowFareSearch.Passengers.Add(new Person() { PassengerType = PassengerType.Adult });
            }

            // The search always ends with at least one passenger, e.g. a PNR with no passengers
            // and no segments gives one adult.
            if (lowFareSearch.Passengers.Count == 0)
            {
                lowFareSearch.Passengers.Add(new Person() { PassengerType = PassengerType.Adult });
            }
        }

        /// <summary>
        /// Sets itinerary legs on low fare search
        /// </summary>
        /// <param name="lowFareSearch">Low Fare Search Object</param>
        /// <param name="flightString">String containing itinerary legs</param>
        private void SetItineraryLegs(LowCostFareSearch lowFareSearch, ref string flightString)
        {
            // More than three characters means another leg may follow; three characters are only
            // the trailing destination code left after stripping.
            while (!string.IsNullOrEmpty(flightString) && flightString.Length > 3)
            {
                AirAvailabilitySearch leg = this.GetItineraryLeg(ref flightString);
                if (leg != null)
                {
                    // Infants are not counted for seats, e.g. two adults and one infant give 2 on
                    // each leg.
                    leg.NumberOfPassengers = this.GetNonInfantPassengers(lowFareSearch.Passengers);
                    lowFareSearch.Routing.Add(leg);
                }
            }

            // A remaining three-letter code was the final destination of the last leg and counts
            // as consumed, so ValidateSearch does not reject it.
            if (flightString.Length == 3)
            {
                flightString = string.Empty;
            }
        }

        /// <summary>
        /// Sets pricing modifiers on low fare search
        /// </summary>
        /// <param name="lowFareSearch">Low Fare Search Object</param>
        /// <param name="modifiers">String containing pricing modifiers</param>
        /// <param name="segmentSelections">Segments from the PNR that should be used to build search</param>
        /// <param name="numberOfPaxSpecified">The number of passengers specified</param>
        private void SetPricingModifiers(LowCostFareSearch lowFareSearch, ref string modifiers, ref Collection<int> segmentSelections, int numberOfPaxSpecified)
        {
            if (string.IsNullOrEmpty(modifiers))
            {
                return;
            }

            // Discount Increase Amount
            AirHelper.SetDiscountOrIncreaseAmount(lowFareSearch, ref modifiers);

            // Pax Selection
            AirHelper.SetPassengerSelect(lowFareSearch, ref modifiers, numberOfPaxSpecified, this.CrypticCommand);

            // Specific Passenger Type Code
            AirHelper.SetPassengerTypeCode(lowFareSearch, ref modifiers);

            // Private / Public Fare
            AirHelper.SetPrivateOrPublicFareInclusion(lowFareSearch, ref modifiers);

            // Platting Carrier
            AirHelper.SetPlatingCarrier(lowFareSearch, ref modifiers);

            // Private Fares Account Code
            AirHelper.SetPrivateFaresAccountCode(lowFareSearch, ref modifiers);

            // Private Fares Contract Code
            AirHelper.SetPrivateFaresContractCode(lowFareSearch, ref modifiers);

            // Private Fares PCC
            AirHelper.SetPrivateFaresPCC(lowFareSearch, ref modifiers);

            // Fare Penalty Rules
            AirHelper.SetFarePenalty(lowFareSearch, ref modifiers);

            // Nonrefundable Exclusion
            AirHelper.SetNoFareRestrictions(lowFareSearch, ref modifiers);

            // Taxable / Non-taxable Inclusion
            AirHelper.SetTaxExemptCodes(lowFareSearch, ref modifiers);

            // Fare Currency
            AirHelper.SetCurrency(lowFareSearch, ref modifiers);

            // No Advance Purchase Rules Exclusion
            AirHelper.SetNoAdvancePurchase(lowFareSearch, ref modifiers);

            // Segment Selector
            if (segmentSelections == null || segmentSelections.Count == 0)
            {
                // The first collection is replaced at once; only the result of
                // GetSegmentSelections is kept.
                segmentSelections = new Collection<int>();
                segmentSelections = AirHelper.GetSegmentSelections(ref modifiers);
            }
        }

        /// <summary>
        /// Sets availability modifiers on low fare search
        /// </summary>
        /// <param name="lowFareSearch">Low Fare Search Object</param>
        /// <param name="modifiers">String containing pricing modifiers</param>
        private void SetAvailabilityModifiers(LowCostFareSearch lowFareSearch, ref string modifiers)
        {
            if (string.IsNullOrEmpty(modifiers))
            {
                return;
            }

            // Carrier
            AirHelper.SetCarriers(lowFareSearch.Routing, ref modifiers);

            // Carrier Alliances
            AirHelper.SetCarrierAlliances(lowFareSearch.Routing, ref modifiers);

            // Domestic
            AirHelper.SetMultipleConnectionTypesAllowed(lowFareSearch.Routing, ref modifiers);

            // Nonstops or Connections
            AirHelper.SetNumberOfConnectionsAllowed(lowFareSearch.Routing, ref modifiers);

            // Class
            AirHelper.SetCabinClass(lowFareSearch.Routing, ref modifiers);

            // Time Window For Segment
            AirHelper.SetPeriodOfDayTimeWindow(lowFareSearch.Routing, ref modifiers);

            // Flight Departure Time Requested
            AirHelper.SetTimeAndWindow(lowFareSearch.Routing, ref modifiers);

            // Airpot Inclusion
            AirHelper.SetMultiAirportInclusion(lowFareSearch.Routing, ref modifiers);

            // Specified Connection Time
            AirHelper.SetMaximumConnectionTime(lowFareSearch, ref modifiers);

            // Nevernight / No Overnights
            AirHelper.SetRestrictOvernightItineraries(lowFareSearch, ref modifiers);

            // Plus or Minus X Days
            if (!this.IsLowFareItinerarySpecified(this.CrypticCommand))
            {
                AirHelper.SetPlusMinusExistingTime(lowFareSearch.Routing, this.SelectedSegments, ref modifiers);
            }
        }
        
        /// <summary>
        /// Evaluates all itineraries and determines if cabin class should be in the preferred class of service, or searched for in each itinerary
        /// </summary>
        /// <param name="lowFareSearch">Low Fare Search Object</param>
        private void SetCabinClassPreference(LowCostFareSearch lowFareSearch)
        {
            if (lowFareSearch.Routing.Count == 0)
            {
                return;
            }

            // If no leg asked for a cabin, no preference is set at either the search or the sector
            // level.
            if (!lowFareSearch.Routing.Any(i => i.ClassOfService != ClassOfService.Unknown))
            {
                return;
            }

            bool consistentClasses = true;
            bool allSectorsFlexible = true;
            ClassOfService firstFlightClass = lowFareSearch.Routing[0].ClassOfService;

            // Check all routings for consistency of cabin class or flexibility of downgrade
            foreach (AirAvailabilitySearch search in lowFareSearch.Routing)
            {
                // Check for consistency of cabin class
                if (search.ClassOfService != firstFlightClass)
                {
                    consistentClasses = false;
                }

                // Check for flexibility of cabin class
                if (!search.AllowCabinDowngradeForLowCostFareSearch)
                {
                    allSectorsFlexible = false;
                }
            }

            int currentSector;
            // One shared cabin that every leg may downgrade from becomes a single search-wide
            // preference and the legs are cleared.
            if (consistentClasses && allSectorsFlexible != false)
            {
                // Set preferred cabin class and reset each search
                lowFareSearch.PreferredClassOfService = firstFlightClass;
                foreach (AirAvailabilitySearch search in lowFareSearch.Routing)
                {
                    search.ClassOfService = ClassOfService.Unknown;
                }
            }
            else
            {
                // Inconsistent cabin class.  If all sectors are flexible use their preferred class or else the first sector's class
                currentSector = 1;
                foreach (AirAvailabilitySearch search in lowFareSearch.Routing)
                {
                    // Sector numbers start at 1 and count every leg, including legs that are
                    // skipped, so sector keys match leg positions.
                    if (search.ClassOfService != ClassOfService.Unknown && search.AllowCabinDowngradeForLowCostFareSearch)
                    {
                        lowFareSearch.PreferredClassOfServicePerSector.Add(currentSector, search.ClassOfService);
                        search.ClassOfService = ClassOfService.Unknown;
                    }

                    currentSector++;
                }
            }
        }

        /// <summary>
        /// Adjusts default departure time windows of 'Earliest' and 'Latest' were an early
        /// afternoon departure is set for the second leg if outbound and return flights are on same day
        /// </summary>
        /// <param name="lowCostSearch">Search object to work with</param>
        private void AdjustDefaultDepartureTimeWindows(LowCostFareSearch lowCostSearch)
        {
            // If only two sectors and both match in date, adjust outbound window 
            if (lowCostSearch.Routing.Count == 2 &&
                lowCostSearch.Routing[0].DepartureDate == lowCostSearch.Routing[1].DepartureDate)
            {
                // This is now a domestic round trip input, default time windows
                AirAvailabilitySearch outboundRouting = lowCostSearch.Routing[0];
                AirAvailabilitySearch returnRouting = lowCostSearch.Routing[1];

                // Adjust the defaults
                if (outboundRouting.Time.Value.Hours == 0 && outboundRouting.Time.Value.Minutes == 0 &&
                    returnRouting.Time.Value.Hours == 0 && returnRouting.Time.Value.Minutes == 0)
                {
                    // Evaluation indicates no time specified on legs
                    // Set time window for departure on first leg
                    outboundRouting.TimeWindowEnd = new TimeSpan(15, 0, 0);
                    returnRouting.Time = new TimeSpan(10, 0, 0);
                    returnRouting.TimeWindowStart = new TimeSpan(10, 0, 0);
                }
            }
        }

        /// <summary>
        /// Adds passengers from PNR to search, if required
        /// </summary>
        /// <param name="lowFareSearch">Search object thats requires PNR passengers if none were added</param>
        /// <param name="numberOfPassengersSpecified">String containing the number of passengers, if any</param>
        /// <param name="pnr">PNR with information to convert</param>
        private void AddPassengersFromPnr(LowCostFareSearch lowFareSearch, string numberOfPassengersSpecified, BookingFile pnr)
        {
            // Take passenger types from PNR if no slash command or type was specified
            if (pnr != null && string.IsNullOrEmpty(numberOfPassengersSpecified))
            {
                foreach (Person p in pnr.Passengers)
                {
                    lowFareSearch.Passengers.Add(p);
                }
            }
        }

        /// <summary>
        /// Adds an itinerary to a low fare search from a PNR
        /// </summary>
        /// <param name="lowFareSearch">Low Fare Search Object</param>
        /// <param name="pnr">Object containing details for an existing PNR</param>
        /// <param name="segmentSelections">Array of segments from the PNR that should be used to build search</param>
        /// <returns>Collection of air segment objects added to search</returns>
        private Collection<AirSegment> AddItineraryFromPnr(LowCostFareSearch lowFareSearch, BookingFile pnr, Collection<int> segmentSelections)
        {
            // Get segments to go into search
            string origin = null, destination = null;
            DateTime departureDateTime = DateTime.MinValue;
            Collection<AirSegment> segments = new Collection<AirSegment>();
            if (segmentSelections.Count == 0)
            {
                // Add all segments
                pnr.AirSegments.ToList().ForEach(segments.Add);
            }
            else
            {
                foreach (int segmentNumber in segmentSelections)
                {
                    // SingleOrDefault throws if two PNR segments share a number, and a number that
                    // is not found raises the segment error below.
                    AirSegment airSegment = pnr.AirSegments.SingleOrDefault(e => e.SegmentNumber == segmentNumber);
                    if (airSegment == null)
                    {
                        throw new InvalidCrypticEntryException("SEGMENT " + segmentNumber + " DOES NOT EXIST AS A CONFIRMED AIR SEGMENT");
                    }

                    segments.Add(airSegment);
                }
            }

            // Sequentially create search leg from origin to destination.  If conecting flight, make extra leg
            foreach (AirSegment segment in segments)
            {
                // A segment continues a journey only if the segment it connects from is also
                // selected; otherwise it starts a new leg here.
                if (segment.ConnectingFromSegment == null || !segments.Contains(segment.ConnectingFromSegment))
                {
                    // If no connecting flight, or leg is not specified, set origin and departure time
                    origin = segment.Origin.Code;
                    departureDateTime = segment.StartDateTime;
                }

                if (segment.ConnectingToSegment == null || !segments.Contains(segment.ConnectingToSegment))
                {
                    // If no connecting flight, set destination
                    destination = segment.Destination.Code;
                }

                // A leg is added only once both ends are known, so a connected chain A-B, B-C
                // gives one leg A to C departing at the first segment's time.
                if (origin != null && destination != null)
                {
                    // Add the search leg
                    AirAvailabilitySearch search = new AirAvailabilitySearch(origin, destination, departureDateTime);
                    search.NumberOfPassengers = this.GetNonInfantPassengers(lowFareSearch.Passengers);
                    AirHelper.SetAvailabilityDefaults(search);
                    lowFareSearch.Routing.Add(search);

                    // Reset values
                    origin = null;
                    destination = null;
                    departureDateTime = DateTime.MinValue;
                }
            }

            // Return segment collection
            return segments;
        }

        /// <summary>
        /// Returns a regular expression for parsing itinerary legs from a string.
        /// </summary>
        /// <returns>Regular expression for parsing legs</returns>
        private Regex GetItineraryLegsRegex()
        {
            // Group 1 is the origin, 3 is the origin after "--", 4 is the day and month, 8 is the
            // X- connection point, 9 is the destination, 11 and 14 are the text of the next leg's
            // modifiers.
            string pattern = "^([A-Z]{3}){1}(--([A-Z]{3})){0,1}(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)){1}(X-([A-Z]{3})){0,1}([A-Z]{3}){1}((.*?){0,1}(--[A-Z]{3}){0,1}([0-9]{1,2}[A-Z]{3}){1}){0,1}(.*)$";
            return new Regex(pattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Confirms if a string alone matches the expected itinerary leg string pattern.
        /// </summary>
        /// <param name="stringToMatch">String to be examined</param>
        /// <returns>True if string matches, else false</returns>
        private bool IsItineraryLegsString(string stringToMatch)
        {
            Regex rx1 = this.GetItineraryLegsRegex();
            Match m1 = rx1.Match(stringToMatch);
            return m1.Success;
        }
        
        /// <summary>
        /// Evaluate string for itinerary legs to add and convert to AirAvailabilitySearch objects.
        /// Supports X for stopovers, space for outbound, or "-" for return connecting point
        /// </summary>
        /// <param name="flightString">String containing itinerary legs</param>
        /// <returns>New AirAvailabilitySearch object</returns>
        private AirAvailabilitySearch GetItineraryLeg(ref string flightString)
        {
            AirAvailabilitySearch search = null;

            Regex rx1 = this.GetItineraryLegsRegex();
            Match m1 = rx1.Match(flightString);
            if (m1.Success)
            {
                // Get origin, which could be inside parenthesis
                string originLocation = m1.Groups[1].ToString();
                if (m1.Groups[2].Captures.Count > 0)
                {
                    originLocation = m1.Groups[3].ToString();
                }

                // Get departure date
                string departureDate = m1.Groups[4].ToString();
                // Only day and month are given; the year comes from CustomConverter.ToDateTime.
                DateTime legDate = CustomConverter.ToDateTime(departureDate);

                // Get connection point
                string connectionPoint = m1.Groups[8].Captures.Count > 0 ? m1.Groups[8].ToString() : string.Empty;

                // Get destination
                string destinationLocation = m1.Groups[9].Captures[0].Value;

                // Check for additional legs and modifiers for this search
                string legModifiers = string.Empty;
                if (m1.Groups[10].Captures.Count > 0)
                {
                    // For X-leg, take first foundfix destination and build a new leg, allowing further processing to occur
                    legModifiers = m1.Groups[11].ToString();
                }
                else if (m1.Groups[14].Captures.Count > 0)
                {
                    // For - leg with following leg, take first foundfix destination and build a new leg, allowing further processing to occur
                    legModifiers = m1.Groups[14].ToString();
                }

                // Create search object
                search = new AirAvailabilitySearch(originLocation, destinationLocation, legDate);
                AirHelper.SetAvailabilityDefaults(search);

                // Expand out metropolitan areas due to potential search failure when no connections allowed
                if (search.Origin.MetroCode == search.Origin.Code)
                {
                    // Airport was found to belong to a metro
                    search.ExpandOrigin = true;
                }

                if (search.Destination.MetroCode == search.Destination.Code)
                {
                    // Airport was found to belong to a metro
                    search.ExpandDestination = true;
                }

                // Evaluate connection point
                LoadConnectionPoint(search, connectionPoint);

                // Evaluate and load options on leg
                string remainingLegModifiers = this.LoadLegModifiers(search, legModifiers);

                // If there are any remaining availability modifiers, throw an exception
                if (remainingLegModifiers != string.Empty)
                {
                    throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + remainingLegModifiers, this.CrypticCommand);
                }

                // Strip leg string
                string legToStrip = m1.Groups[1].ToString() + m1.Groups[2].ToString() + m1.Groups[4].ToString() + m1.Groups[7].ToString();
                flightString = flightString.Remove(0, legToStrip.Length);
                // Leg modifiers sit right after the kept three-letter destination and are removed
                // so the next pass starts at that destination.
                flightString = flightString.Remove(3, legModifiers.Length);
            }
            else
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", this.CrypticCommand);
            }

            return search;
        }

        /// <summary>
        /// Gets the number of non-infant passengers.
        /// </summary>
        /// <param name="passengers">The list of passengers to pull from</param>
        /// <returns>Count of non-infant passengers</returns>
        private int GetNonInfantPassengers(Collection<Person> passengers)
        {
            // Infants are excluded by either passenger type or an "INF" type code, matched without
            // regard to case.
            return passengers.Count(p => p.PassengerType != PassengerType.Infant && (string.IsNullOrEmpty(p.SpecificPassengerTypeCode) || !p.SpecificPassengerTypeCode.Equals("INF", System.StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Performs evaluation on connection point and adds to search object
        /// </summary>
        /// <param name="legSearch">Leg search object to examine</param>
        /// <param name="connectionPoint">String containing connection point to evaluate</param>
        private static void LoadConnectionPoint(AirAvailabilitySearch legSearch, string connectionPoint)
        {
            // Evaluate Connection Point
            if (string.IsNullOrEmpty(connectionPoint))
            {
                return;
            }

            ConnectionPointSearchItem connectionPointItem = new ConnectionPointSearchItem();
            connectionPointItem.Location = new IataLocation(connectionPoint, LocationType.City);
            connectionPointItem.AllowAsFirstPoint = true;
            legSearch.ConnectionPoints.Add(connectionPointItem);
            // A given connection point needs connections enabled, or the leg could only return
            // nonstop flights.
            AirHelper.SetConnectionsAllowed(legSearch, true, true, true, true, 3, false);
        }
        
        /// <summary>
        /// Performs evaluation of leg modifiers
        /// </summary>
        /// <param name="legSearch">Leg search object</param>
        /// <param name="modifiers">Leg modifier string</param>
        /// <returns>Remaining, unsued modifier string</returns>
        private string LoadLegModifiers(AirAvailabilitySearch legSearch, string modifiers)
        {
            if (string.IsNullOrEmpty(modifiers))
            {
                return string.Empty;
            }

            // Connection Point
            AirHelper.SetConnectionPoints(legSearch, ref modifiers);

            // Carrier
            AirHelper.SetCarriers(legSearch, ref modifiers);

            // Nonstops or Connections
            AirHelper.SetNumberOfConnectionsAllowed(legSearch, ref modifiers);

            // Class
            AirHelper.SetCabinClass(legSearch, ref modifiers);

            // Time Window For Segment
            AirHelper.SetPeriodOfDayTimeWindow(legSearch, ref modifiers);

            // Flight Departure Time Requested
            AirHelper.SetTimeAndWindow(legSearch, ref modifiers);

            // Carrier Alliances
            AirHelper.SetCarrierAlliances(legSearch, ref modifiers);

            // Airpot Inclusion
            AirHelper.SetMultiAirportInclusion(legSearch, ref modifiers);
            // The connection type helper takes a collection, so the single leg is wrapped to reuse
            // it.
            Collection<AirAvailabilitySearch> temporaryCollectionToEvaluateMultipleConnectionTypesAllowed = new Collection<AirAvailabilitySearch>() { legSearch };

            // Domestic
            AirHelper.SetMultipleConnectionTypesAllowed(temporaryCollectionToEvaluateMultipleConnectionTypesAllowed, ref modifiers);

            // Any text the helpers did not recognise is returned, and the caller turns it into an
            // unsupported format error.
            return modifiers;
        }
    }
}
