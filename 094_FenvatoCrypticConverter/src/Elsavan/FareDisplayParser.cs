/*
 * Turns an FD fare display entry into an AirfareSearch. GetSearchObject checks the prefix and
 * matches the entry against one regular expression whose numbered groups hold the route, the
 * dates, a validate flag and the trailing modifiers. It then runs the private setters in a fixed
 * order, and they fill the object held in the search field. Both fields are reset on every call
 * and read by the setters, so those setters only work inside that call. When the entry omits the
 * route, or starts with a D or O prefix, the parser falls back to the caller's previous search,
 * either copying its values or reusing that very object.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter.Elsavan
{
    internal class FareDisplayParser
    {
        /// <summary>
        /// Object filled during the current call; SetOrigin or SetDestination can swap it for the
        /// previous search itself.
        /// </summary>
        private AirfareSearch search;
        /// <summary>
        /// Caller's previous search for this call; when it is null, every path that falls back on
        /// it throws NO PREVIOUS OR ORIGINAL REQUEST.
        /// </summary>
        private AirfareSearch previousAirFareSearch;

        internal bool IsRedisplayRequest(string command)
        {
            // Exact, case-sensitive comparison: only a bare FD or FD* counts, so lowercase fd or
            // FD followed by anything else is not a redisplay.
            return (command == "FD") || (command == "FD*");
        }

        /// <summary>
        /// Provides <code>AirfareSearch</code> object with properties set from cryptic entry.
        /// </summary>
        internal AirfareSearch GetSearchObject(string command, AirfareSearch previousSearch, AgencyInformation agencyInformation)
        {
            // The prefix check ignores case, and so does the regex below, so an entry like
            // fdmcodfw gets this far.
            if (!command.StartsWith("FD", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Conversion only possible for cryptic entries beginning with 'FD'");
            }

            previousAirFareSearch = previousSearch;
            search = new AirfareSearch();

            #region FDO-MCO15AUGDFW*/AA

            // Group numbers used by the setters: 1-3 the D/O prefix and its code, 4-7 a date
            // before the origin, 8 origin, 9-12 a date between origin and destination, 13
            // destination, 14 V, 15-18 a date after the destination, 19-21 a second date with no
            // year, 22 the rest. The lookahead in group 1 stops an origin such as DFW in FDDFWMCO
            // being read as a D prefix. The lookahead in group 8 means a lone code, as in FDDFW,
            // becomes the destination.
            string pattern = @"^FD" + //Command
                             @"(([DO])([A-Z]{3})(?![A-Z]{2})){0,1}" + //D/O-Unconstrained Origin or Destination
                             @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}([0-9]{2}){0,1}){0,1}" + //Preferred date of departure
                             @"([A-Z]{3}(?=[A-Z]{3})){0,1}" +  //Origin airport
                             @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}([0-9]{2}){0,1}){0,1}" + //Preferred date of departure
                             @"([A-Z]{3}){0,1}" + //Destination Aiport
                             @"(V){0,1}" + //Validate
                             @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}([0-9]{2}(?![A-Z]{3})){0,1}){0,1}" + //Preferred date of Return
                             @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}){0,1}" + //Preferred return date for unconstrained origins
                             @"(.*)$"; //Modifiers

            Regex rx = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = rx.Match(command);

            // Every part after FD is optional and group 22 takes any rest, so unrecognized text
            // generally lands in the modifiers and is rejected by ValidateSearch rather than
            // failing the match.
            if (match.Success)
            {
                // Order matters. Defaults go on first so later setters override them. Origin and
                // destination come before the departure date because that setter tests whether
                // either was set. Modifiers are read last so a route-less entry can first copy the
                // previous search.
                SetDefaults();        
                SetAgencyFarePreference(agencyInformation);
                SetOrigin(match);
                SetDestination(match);
                SetDepartureDate(match);
                SetIsValidated(match);
                SetReturnDate(match);
                string modifiers = LoadModifiers(search, match);
                ValidateSearch(modifiers, command);
            }
            else
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
            }
            #endregion

            return search;
        }

        private void SetAgencyFarePreference(AgencyInformation agencyInformation)
        {
            // Without agency data the private-fare flags keep whatever SetDefaults left.
            if(agencyInformation == null || agencyInformation.AAAandAATInformation == null) { return; }
            search.IncludeAgencyPrivateFares = agencyInformation.AAAandAATInformation.AgencyPrivateFareIndicator;
            search.IncludeAirlinePrivateFares = agencyInformation.AAAandAATInformation.AirlinePrivateFare;
        }

        private void ValidateSearch(string modifiers, string command)
        {
            // LoadModifiers returns the text its helper calls left over, so anything remaining
            // means part of the entry was not understood.
            if (modifiers.Length != 0) 
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + modifiers, command);
            }
            // Counted after modifiers and any copy from the previous search, so carriers inherited
            // from the previous request count toward the limit.
            if (search.Carriers.Count > 3) 
            {
                throw new InvalidCrypticEntryException("MAXIMUM OF THREE CARRIERS ALLOWED");
            }
        }

        private void SetDefaults()
        {
            search.OneWayFaresOnly = false;
            search.ReturnFaresOnly = false;
            AirHelper.SetFareSearchDefaults(search);
            // Set after the helper call so the search starts unvalidated whatever the helper
            // assigns; only a V in the entry or a copied previous search turns it on.
            search.ValidateSearch = false;
        }

        private void SetOrigin(Match match)
        {
            // Group 8 only matches when a second code follows, so it is the origin of an entry
            // like FDMCODFW.
            if (match.Groups[8].Captures.Count > 0)
            {
                search.Origin = new IataLocation(match.Groups[8].ToString(), LocationType.Airport);
            }
            else if (match.Groups[1].Success && match.Groups[2].Value.Equals("O"))
            {
                if (previousAirFareSearch == null)
                {
                    throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
                }
                // From here search is the caller's previous object itself: later setters modify it
                // and GetSearchObject returns it, and the defaults and agency flags set on the
                // fresh object are dropped. For example, FDOMIA keeps the old destination and
                // dates and only makes MIA the origin.
                search = previousAirFareSearch;
                search.Origin = new IataLocation(match.Groups[3].ToString(), LocationType.Airport);
            }
        }

        private void SetDestination(Match match)
        {
            if (match.Groups[13].Captures.Count > 0)
            {
                search.Destination = new IataLocation(match.Groups[13].ToString(), LocationType.Airport);
            }
            else if (match.Groups[1].Success && match.Groups[2].Value.Equals("D"))
            {
                if (previousAirFareSearch == null)
                {
                    throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
                }
                // Same as the O prefix: the previous object is reused and only its destination is
                // replaced.
                search = previousAirFareSearch;             
                search.Destination = new IataLocation(match.Groups[3].ToString(), LocationType.Airport);
            }
        }

        private void SetDepartureDate(Match match)
        {
            int day = 0;
            string month = string.Empty;
            int year = 0;

            // Three positions for the outbound date are tried in order: before the origin (group
            // 4), between origin and destination (group 9), after the destination (group 15). Only
            // the first one present is used.
            if (match.Groups[4].Captures.Count > 0)
            {
                // A date with no route, as in FD20AUG, changes the date on the previous request.
                if (search.Destination == null && search.Origin == null)
                {
                    if (previousAirFareSearch == null)
                    {
                        throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
                    }                 
                    // The regex limits the day to one or two digits, 0 to 99; nothing here checks
                    // it against the month.
                    day = Convert.ToInt32(match.Groups[5].ToString());
                    month = match.Groups[6].ToString();
                    if (match.Groups[7].Captures.Count > 0)
                    {
                        year = Convert.ToInt32(match.Groups[7].ToString());
                    }                  
                    // SetLastPrevoius also copies the previous outbound date, but the date from
                    // the entry is assigned after this, so it wins.
                    SetLastPrevoius();
                }
                else
                {
                    day = Convert.ToInt32(match.Groups[5].ToString());
                    month = match.Groups[6].ToString();
                    if (match.Groups[7].Captures.Count > 0)
                    {
                        year = Convert.ToInt32(match.Groups[7].ToString());
                    }
                }
            }
            else if (match.Groups[9].Captures.Count > 0)
            {
                day = Convert.ToInt32(match.Groups[10].ToString());
                month = match.Groups[11].ToString();
                if (match.Groups[12].Captures.Count > 0)
                {
                    year = Convert.ToInt32(match.Groups[12].ToString());
                }
            }
            else if (match.Groups[15].Captures.Count > 0)
            {
                 day = Convert.ToInt32(match.Groups[16].ToString());
                 month = match.Groups[17].ToString();
                 if (match.Groups[18].Captures.Count > 0)
                 {
                     year = Convert.ToInt32(match.Groups[18].ToString());
                 }
            }

            // An empty month means no date group matched, and the outbound date keeps whatever it
            // already had.
            if (month != string.Empty)
            {
                //Control for 1 digit days. Aggregate airline converts 1JUL12 to 01JUL12
                //and 1JUL13 to 01JUL13
                string date = day.ToString() + month;
                // Example: day 1 and AUG give 1AUG, padded to 01AUG; 15AUG is already five
                // characters and stays as is.
                date = date.PadLeft(5, '0');

                if (year == 0)
                {
                    search.OutboundDate = CustomConverter.ToDateTime(date);
                }
                else
                {
                    // The year went through int, so 05 became 5 and is padded back, turning 1AUG05
                    // into 01AUG05 for the ddMMMyy parse. An impossible day such as 31FEB makes
                    // ParseExact throw FormatException.
                    date += year.ToString().PadLeft(2, '0');
                    search.OutboundDate = DateTime.ParseExact(date, "ddMMMyy", CultureInfo.InvariantCulture);
                    
                }
            }
        }

        private void SetIsValidated(Match match)
        {
            if (match.Groups[14].Captures.Count > 0)
            {
                search.ValidateSearch = true;
            }
        }

        private void SetReturnDate(Match match)
        {
            // Only group 19 is read, so the return date never has a year. For example,
            // FDMCODFW15AUG20AUG gives outbound 15AUG from group 15 and return 20AUG from group
            // 19, because the year part of group 15 cannot take 20 when AUG follows it.
            if (match.Groups[19].Captures.Count > 0) //No digits
            {
                //Control for 1 digit days. Aggregate airline converts 1JUL12 to 01JUL12
                //and 1JUL13 to 01JUL13 WITHOUT MODIFYING YEAR.
                int day = Convert.ToInt32(match.Groups[20].ToString());
                string month = match.Groups[21].ToString();
                string date = day.ToString() + month;
                date = date.PadLeft(5, '0');
                search.InboundDate = CustomConverter.ToDateTime(date);
            }
        }

        /// <summary>
        /// Copies the previous request onto the current search so a route-less entry inherits
        /// route, dates, carriers and fare options; callers run it before applying anything from
        /// the entry that should win.
        /// </summary>
        private void SetLastPrevoius()
        {
            if (previousAirFareSearch == null)
            {
                throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
            }

            // Route and dates are copied only when the previous search had them (non-null, or not
            // DateTime.MinValue); otherwise the current values stay.
            if (previousAirFareSearch.Origin != null)
            {
                search.Origin = previousAirFareSearch.Origin;
            }

            if (previousAirFareSearch.Destination != null)
            {
                search.Destination = previousAirFareSearch.Destination;
            }

            if (!previousAirFareSearch.OutboundDate.Equals(DateTime.MinValue))
            {
                search.OutboundDate = previousAirFareSearch.OutboundDate;
            }

            if (!previousAirFareSearch.InboundDate.Equals(DateTime.MinValue))
            {
                search.InboundDate = previousAirFareSearch.InboundDate;
            }

            search.ValidateSearch = previousAirFareSearch.ValidateSearch;

            // Lists are copied item by item into the current search's own lists, and only when the
            // previous list has entries; an empty previous list leaves the current entries in
            // place.
            if (previousAirFareSearch.Carriers.Count > 0)
            {
                search.Carriers.Clear();
                previousAirFareSearch.Carriers.ToList().ForEach(i => search.Carriers.Add(i));
            }

            search.OneWayFaresOnly = previousAirFareSearch.OneWayFaresOnly;
            search.ReturnFaresOnly = previousAirFareSearch.ReturnFaresOnly;
            search.SellCurrency = previousAirFareSearch.SellCurrency;
            search.RoundTheWorldSearch = previousAirFareSearch.RoundTheWorldSearch;
            search.CircleTripSearch = previousAirFareSearch.CircleTripSearch ;       

            search.FareBasis = previousAirFareSearch.FareBasis;
            search.BookingClass = previousAirFareSearch.BookingClass ;
            search.HalfRoundtripSearch = previousAirFareSearch.HalfRoundtripSearch ;
            search.DisallowAdvancePurchaseRestrictions = previousAirFareSearch.DisallowAdvancePurchaseRestrictions;
            search.AllowedFarePenaltyPercentage = previousAirFareSearch.AllowedFarePenaltyPercentage;
            // DateTime.MinValue is treated as no ticket date, as with the travel dates above.
            if (previousAirFareSearch.TicketDate != DateTime.MinValue)
            {
                search.TicketDate = previousAirFareSearch.TicketDate;
            }

            search.IncludePublishedFares = previousAirFareSearch.IncludePublishedFares;
            search.IncludeAgencyPrivateFares = previousAirFareSearch.IncludeAgencyPrivateFares;
            search.IncludeAirlinePrivateFares = previousAirFareSearch.IncludeAirlinePrivateFares;
            search.IncludePublishedFares = previousAirFareSearch.IncludePublishedFares;
            search.IncludeNetFaresOnly = previousAirFareSearch.IncludeNetFaresOnly;

            if (previousAirFareSearch.PassengerTypeCodes.Count > 0)
            {
                search.PassengerTypeCodes.Clear();
                previousAirFareSearch.PassengerTypeCodes.ToList().ForEach(i => search.PassengerTypeCodes.Add(i));
            }

            search.PrivateFarePcc = previousAirFareSearch.PrivateFarePcc;
            search.PrivateFareAccountCode = previousAirFareSearch.PrivateFareAccountCode;
            search.HighLowDisplay = previousAirFareSearch.HighLowDisplay;
            search.BaseFaresOnly = previousAirFareSearch.BaseFaresOnly;
            search.IncludeTaxes = previousAirFareSearch.IncludeTaxes;
            search.DisplayInNucs = previousAirFareSearch.DisplayInNucs;
            search.Currency = previousAirFareSearch.Currency;
            search.ValidateSearch = previousAirFareSearch.ValidateSearch;
        }

        private string LoadModifiers(AirfareSearch search, Match match)
        {
            // Upper-cased before the helpers see it, since the regex accepted any case.
            string modifiers = match.Groups[22].Captures.Count > 0 ? match.Groups[22].Captures[0].Value.ToUpper() : string.Empty;

            if (string.IsNullOrEmpty(modifiers))
            {
                return string.Empty;
            }

            // A route-less entry with modifiers changes the previous request. The previous search
            // is copied first so the modifiers override it, and SetLastPrevoius throws when there
            // is none.
            if (search.Origin == null && search.Destination == null)
            {
                SetLastPrevoius();
            }

            // Each helper takes the same string by ref, in this fixed order; the text left after
            // the last one is returned, and ValidateSearch only passes when it is empty.
            AirHelper.SetCarriers(search, ref modifiers);
            AirHelper.SetOneWayOrReturn(search, ref modifiers);
            AirHelper.SetSellCurrency(search, ref modifiers);
            AirHelper.SetRoundTheWorld(search, ref modifiers);
            AirHelper.SetCircleTrip(search, ref modifiers);
            AirHelper.SetFareType(search, ref modifiers);
            AirHelper.SetBookingCode(search, ref modifiers);
            AirHelper.SetAllIataFares(search, ref modifiers);
            AirHelper.SetHalfRoundTrip(search, ref modifiers);
            AirHelper.SetNoAdvancePurchase(search, ref modifiers);
            AirHelper.SetFarePenalty(search, ref modifiers);
            AirHelper.SetTicketDate(search, ref modifiers);
            AirHelper.SetPrivateOrPublicFareInclusion(search, ref modifiers);
            AirHelper.SetPassengerTypeCodes(search, ref modifiers);
            AirHelper.SetPrivateFaresPccAndAccountCode(search, ref modifiers);
            AirHelper.SetHiLoDisplay(search, ref modifiers);
            AirHelper.SetBaseFareOnly(search, ref modifiers);
            AirHelper.SetIncludeTaxes(search, ref modifiers);
            AirHelper.SetDisplayInNUCs(search, ref modifiers);
            AirHelper.SetCurrency(search, ref modifiers);
            return modifiers;
        }      
    }
}
