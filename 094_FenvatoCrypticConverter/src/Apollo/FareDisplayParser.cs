/*
 * Turns a $D fare display entry into a new AirfareSearch. One case-insensitive regex splits the
 * entry into numbered groups: a B or D shortcut with one city, up to four day-month dates, origin,
 * destination, a V flag and trailing modifier text. Private Set* methods then read those groups,
 * in a fixed order, into the search field. The caller's previous search, held in a second field
 * during the call, fills in what B/D shortcuts, date-only entries and modifier-only entries leave
 * out. AirHelper consumes the modifier text, and an exception follows if any text is left over or
 * more than three carriers are set.
 */
#pragma warning disable 1591

namespace Fenvato.CrypticConverter.Apollo
{
	using System;
	using System.Linq;
	using System.Globalization;
	using System.Text.RegularExpressions;
	using Fenvato.TravelData;
	using Fenvato.TravelData.Search;

    /// <summary>
    /// Fare display parser
    /// </summary>
    internal class FareDisplayParser
    {
        /// <summary>
        /// Replaced by a fresh object on every GetSearchObject call and filled in place by the Set*
        /// methods. Because this field and the next are instance state, two parses running at once
        /// on one instance would overwrite each other.
        /// </summary>
        private AirfareSearch search;
        /// <summary>
        /// The caller's earlier search, kept for one parse and possibly null. It supplies the kept
        /// city for B/D entries and the whole prior request for date-only or modifier-only entries.
        /// </summary>
        private AirfareSearch previousAirFareSearch;

        /// <summary>
        /// Gets a bool to detrmine if the request is a redisplay
        /// </summary>
        /// <param name="command">string</param>
        /// <returns>bool</returns>
        internal bool IsRedisplayRequest(string command)
        {
            // Exact, case-sensitive comparison, so "$D10JAN" or a lowercase "$d" does not count as
            // a redisplay.
            return command == "$D" || command == "*$D";
        }

        /// <summary>
        /// Get the search object
        /// </summary>
        /// <param name="command">string</param>
        /// <param name="previousSearch">AirfareSearch</param>
        /// <param name="agencyInformation">AgencyInformation for the current pcc</param>
        /// <returns>AirfareSearch</returns>
        internal AirfareSearch GetSearchObject(string command, AirfareSearch previousSearch, AgencyInformation agencyInformation)
        {
            // The prefix check ignores case, like the regex below, and rejects the entry before
            // either field is touched.
            if (!command.StartsWith("$D", StringComparison.OrdinalIgnoreCase))
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + command, command);
            }

            this.previousAirFareSearch = previousSearch;
            this.search = new AirfareSearch();
            // The trailing notes give the Groups indexes the Set* methods read. Group 1 takes B or
            // D plus one city only when two more letters do not follow, so "$DBLAX" takes it but
            // "$DBSINMNL" does not. Group 8 takes a city only when three more letters follow, so
            // "$DSINMNL" gives origin SIN (group 8) and destination MNL (group 13). Group 23 is a
            // (.*) that always takes part and holds whatever is left.
            const string PATTERN = @"^\$D" +
                                   @"(([BD])([A-Z]{3})(?![A-Z]{2})){0,1}" + // 2 and 3
                                   @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}([0-9]{2}){0,1}){0,1}" + // 4, 5, 6, 7 optional date
                                   @"([A-Z]{3}(?=[A-Z]{3})){0,1}" + // 8 optional origin
                                   @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}([0-9]{2}){0,1}){0,1}" + // 9, 10, 11, 12 optional date
                                   @"([A-Z]{3}){0,1}" + // 13 optional destination
                                   @"(V){0,1}" + // 14 optional validation 
                                   @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}([0-9]{2}(?![A-Z]{3})){0,1}){0,1}" + // 15, 16, 17, 18 optional date
                                   @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}([0-9]{2}(?![A-Z]{3})){0,1}){0,1}" + // 19, 20, 21, 22 optional date (R1FAR1FEB)
                                   @"(.*)$"; // 23 optional modifiers
            Regex regex = new Regex(PATTERN, RegexOptions.IgnoreCase);
            Match match = regex.Match(command);

            if (match.Success)
            {
                // The order matters. Defaults come first so that later values override them. The
                // cities come before the departure date, which copies the previous search when no
                // city was given. Validation and return date come after that copy, so the entry's
                // own values win.
                this.SetDefaults();
                this.SetAgencyFarePreference(agencyInformation);
                this.SetOrigin(match);
                this.SetDestination(match);
                this.SetDepartureDate(match);
                this.SetIsValidated(match);
                this.SetReturnDate(match);

                // Modifier parsing may copy the previous search as well and returns the text that
                // no helper consumed.
                string modifiers = this.LoadModifiers(this.search, match);

                // This runs after the modifiers, so any of these four conditions overrides
                // whatever the taxes modifier or a copied previous search set.
                if (this.search.RoundTheWorldSearch ||
                    this.search.CircleTripSearch ||
                    this.search.BaseFaresOnly ||
                    this.search.DisplayInNucs)
                {
                    this.search.IncludeTaxes = false;
                }

                this.ValidateSearch(modifiers, command);
            }
            else
            {
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT", command);
            }

            return this.search;
        }

        /// <summary>
        /// Copies the agency's two private-fare flags. With no agency, or no AAAandAATInformation
        /// on it, the defaults stay. A previous search copied later overwrites both flags.
        /// </summary>
        private void SetAgencyFarePreference(AgencyInformation agencyInformation)
        {
            if (agencyInformation == null || agencyInformation.AAAandAATInformation == null)
            {
                return;
            }

            this.search.IncludeAgencyPrivateFares = agencyInformation.AAAandAATInformation.AgencyPrivateFareIndicator;
            this.search.IncludeAirlinePrivateFares = agencyInformation.AAAandAATInformation.AirlinePrivateFare;
        }

        /// <summary>
        /// The carrier count includes carriers copied from a previous search as well as any set
        /// while the modifiers were processed.
        /// </summary>
        private void ValidateSearch(string modifiers, string command)
        {
            if (modifiers.Length != 0)
            {
                // 'This means that the user entered some invalid modifier in his cryptic. Eg. $DBSINMNLNMXC/MF'
                throw new UnsupportedCrypticEntryException("INVALID OR UNSUPPORTED FORMAT: " + modifiers, command);
            }

            if (this.search.Carriers.Count > 3)
            {
                throw new InvalidCrypticEntryException("MAXIMUM OF THREE CARRIERS ALLOWED");
            }
        }

        /// <summary>
        /// ValidateSearch and IncludeTaxes are set after the shared defaults, so both start false
        /// whatever SetFareSearchDefaults assigns.
        /// </summary>
        private void SetDefaults()
        {
            this.search.OneWayFaresOnly = false;
            this.search.ReturnFaresOnly = false;
            AirHelper.SetFareSearchDefaults(this.search);
            this.search.ValidateSearch = false;
            this.search.IncludeTaxes = false; 
        }

        /// <summary>
        /// An explicit origin (group 8) takes priority. Otherwise a B entry such as "$DBLAX" keeps
        /// the previous destination, makes LAX the origin and needs a previous search. The
        /// comparison with "B" is case-sensitive although the regex is not.
        /// </summary>
        private void SetOrigin(Match match)
        {
            if (match.Groups[8].Captures.Count > 0)
            {
                this.search.Origin = new IataLocation(match.Groups[8].ToString(), LocationType.Airport);
            }
            else if (match.Groups[1].Success)
            {
                if (match.Groups[2].Value.Equals("B"))
                {
                    if (this.previousAirFareSearch == null)
                    {
                        throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
                    }

                    this.search.Destination = this.previousAirFareSearch.Destination;
                    this.search.Origin = new IataLocation(match.Groups[3].ToString(), LocationType.Airport);
                }
            }
        }

        /// <summary>
        /// Mirrors SetOrigin. An explicit destination (group 13) takes priority. Otherwise a D
        /// entry such as "$DDMNL" keeps the previous origin and makes MNL the destination.
        /// </summary>
        private void SetDestination(Match match)
        {
            if (match.Groups[13].Captures.Count > 0)
            {
                this.search.Destination = new IataLocation(match.Groups[13].ToString(), LocationType.Airport);
            }
            else if (match.Groups[1].Success)
            {
                if (match.Groups[2].Value.Equals("D"))
                {
                    if (this.previousAirFareSearch == null)
                    {
                        throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
                    }

                    this.search.Origin = this.previousAirFareSearch.Origin;
                    this.search.Destination = new IataLocation(match.Groups[3].ToString(), LocationType.Airport);
                }
            }
        }

        /// <summary>
        /// Takes the first date present among groups 4, 9 and 15, in that order. OutboundDate is
        /// left as it is when none of them matched.
        /// </summary>
        private void SetDepartureDate(Match match)
        {
            int day = 0;
            string monthString = string.Empty;
            int year = 0;

            if (match.Groups[4].Captures.Count > 0)
            {
                // A date with no city, as in "$D10JAN", re-runs the previous request for a new
                // date. The previous search is required and copied in, and its outbound date is
                // then overwritten below by the parsed one.
                if (this.search.Destination == null && this.search.Origin == null)
                {
                    if (this.previousAirFareSearch == null)
                    {
                        throw new InvalidCrypticEntryException("NO PREVIOUS OR ORIGINAL REQUEST");
                    }

                    day = Convert.ToInt32(match.Groups[5].ToString());
                    monthString = match.Groups[6].ToString();

                    if (match.Groups[7].Captures.Count > 0)
                    {
                        year = Convert.ToInt32(match.Groups[7].ToString());
                    }

                    this.SetLastPrevoius();
                }
                else
                {
                    day = Convert.ToInt32(match.Groups[5].ToString());
                    monthString = match.Groups[6].ToString();

                    if (match.Groups[7].Captures.Count > 0)
                    {
                        year = Convert.ToInt32(match.Groups[7].ToString());
                    }
                }
            }
            else if (match.Groups[9].Captures.Count > 0)
            {
                day = Convert.ToInt32(match.Groups[10].ToString());
                monthString = match.Groups[11].ToString();

                if (match.Groups[12].Captures.Count > 0)
                {
                    year = Convert.ToInt32(match.Groups[12].ToString());
                }
            }
            else if (match.Groups[15].Captures.Count > 0)
            {
                day = Convert.ToInt32(match.Groups[16].ToString());
                monthString = match.Groups[17].ToString();

                if (match.Groups[18].Captures.Count > 0)
                {
                    year = Convert.ToInt32(match.Groups[18].ToString());
                }
            }

            // monthString is still empty only when no date group matched. The day went through
            // Convert.ToInt32, so day 5 with JAN gives "5JAN", which is padded to "05JAN".
            if (monthString != string.Empty)
            {
                string dateString = (day.ToString() + monthString).PadLeft(5, '0');
                // A year typed as 00 also parses to 0 and so takes this no-year path.
                if (year == 0)
                {
                    this.search.OutboundDate = CustomConverter.ToDateTime(dateString);
                }
                else
                {
                    // The year lost its leading zero too: "07" became 7 and is padded back before
                    // the exact ddMMMyy parse in the invariant culture.
                    dateString += year.ToString().PadLeft(2, '0');
                    this.search.OutboundDate = DateTime.ParseExact(dateString, "ddMMMyy", CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Without a V the current value is kept, which is false from the defaults or the value
        /// copied from a previous search.
        /// </summary>
        private void SetIsValidated(Match match)
        {
            if (match.Groups[14].Captures.Count > 0)
            {
                this.search.ValidateSearch = true;
            }
        }

        /// <summary>
        /// Only the fourth date slot (group 19) is a return date. Since group 15 is tried first, a
        /// return date needs another date before it. It is built like the outbound date.
        /// </summary>
        private void SetReturnDate(Match match)
        {
            if (match.Groups[19].Captures.Count > 0)
            {
                int day = Convert.ToInt32(match.Groups[20].ToString());
                string monthString = match.Groups[21].ToString();
                int year = 0;
                if (match.Groups[22].Captures.Count > 0)
                {
                    year = Convert.ToInt32(match.Groups[22].ToString());
                }

                string dateString = (day.ToString() + monthString).PadLeft(5, '0');
                if (year == 0)
                {
                    this.search.InboundDate = CustomConverter.ToDateTime(dateString);
                }
                else
                {
                    dateString += year.ToString().PadLeft(2, '0');
                    this.search.InboundDate = DateTime.ParseExact(dateString, "ddMMMyy", CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Locations and dates are copied only when set, and dates equal to DateTime.MinValue count
        /// as unset. Carriers and passenger types are copied only when the previous list has
        /// entries, item by item into the new list. Every other listed setting is copied as is.
        /// With no previous search nothing changes.
        /// </summary>
        private void SetLastPrevoius()
        {
            if (this.previousAirFareSearch != null)
            {
                if (this.previousAirFareSearch.Origin != null)
                {
                    this.search.Origin = this.previousAirFareSearch.Origin;
                }

                if (this.previousAirFareSearch.Destination != null)
                {
                    this.search.Destination = this.previousAirFareSearch.Destination;
                }

                if (this.previousAirFareSearch.OutboundDate != DateTime.MinValue)
                {
                    this.search.OutboundDate = this.previousAirFareSearch.OutboundDate;
                }

                if (this.previousAirFareSearch.InboundDate != DateTime.MinValue)
                {
                    this.search.InboundDate = this.previousAirFareSearch.InboundDate;
                }

                this.search.ValidateSearch = this.previousAirFareSearch.ValidateSearch;
                if (this.previousAirFareSearch.Carriers.Count > 0)
                {
                    this.search.Carriers.Clear();
                    this.previousAirFareSearch.Carriers.ToList().ForEach(i => this.search.Carriers.Add(i));
                }

                this.search.OneWayFaresOnly = this.previousAirFareSearch.OneWayFaresOnly;
                this.search.ReturnFaresOnly = this.previousAirFareSearch.ReturnFaresOnly;
                this.search.SellCurrency = this.previousAirFareSearch.SellCurrency;
                this.search.RoundTheWorldSearch = this.previousAirFareSearch.RoundTheWorldSearch;
                this.search.CircleTripSearch = this.previousAirFareSearch.CircleTripSearch;
                this.search.FareBasis = this.previousAirFareSearch.FareBasis;
                this.search.BookingClass = this.previousAirFareSearch.BookingClass;
                this.search.HalfRoundtripSearch = this.previousAirFareSearch.HalfRoundtripSearch;
                this.search.DisallowAdvancePurchaseRestrictions = this.previousAirFareSearch.DisallowAdvancePurchaseRestrictions;
                this.search.AllowedFarePenaltyPercentage = this.previousAirFareSearch.AllowedFarePenaltyPercentage;
                if (this.previousAirFareSearch.TicketDate != DateTime.MinValue)
                {
                    this.search.TicketDate = this.previousAirFareSearch.TicketDate;
                }

                this.search.IncludePublishedFares = this.previousAirFareSearch.IncludePublishedFares;
                this.search.IncludeAgencyPrivateFares = this.previousAirFareSearch.IncludeAgencyPrivateFares;
                this.search.IncludeAirlinePrivateFares = this.previousAirFareSearch.IncludeAirlinePrivateFares;
                this.search.IncludePublishedFares = this.previousAirFareSearch.IncludePublishedFares;
                this.search.IncludeNetFaresOnly = this.previousAirFareSearch.IncludeNetFaresOnly;
                if (this.previousAirFareSearch.PassengerTypeCodes.Count > 0)
                {
                    this.search.PassengerTypeCodes.Clear();
                    this.previousAirFareSearch.PassengerTypeCodes.ToList().ForEach(i => this.search.PassengerTypeCodes.Add(i));
                }

                this.search.PrivateFarePcc = this.previousAirFareSearch.PrivateFarePcc;
                this.search.PrivateFareAccountCode = this.previousAirFareSearch.PrivateFareAccountCode;

                this.search.HighLowDisplay = this.previousAirFareSearch.HighLowDisplay;
                this.search.BaseFaresOnly = this.previousAirFareSearch.BaseFaresOnly;
                this.search.IncludeTaxes = this.previousAirFareSearch.IncludeTaxes;
                this.search.DisplayInNucs = this.previousAirFareSearch.DisplayInNucs;
                this.search.Currency = this.previousAirFareSearch.Currency;
                this.search.ValidateSearch = this.previousAirFareSearch.ValidateSearch;
            }
        }

        /// <summary>
        /// Group 23 always takes part because (.*) can match empty. Empty text returns at once,
        /// before any helper runs.
        /// </summary>
        private string LoadModifiers(AirfareSearch search, Match match)
        {
            string modifiers = match.Groups[23].Captures.Count > 0 ? match.Groups[23].Captures[0].Value.ToUpper() : string.Empty;
            if (string.IsNullOrEmpty(modifiers))
            {
                return string.Empty;
            }

            // An entry with modifiers but no city applies them to the previous request, so that
            // request is copied in first. With no previous search the helpers work on the
            // defaults.
            if (this.search.Origin == null && this.search.Destination == null)
            {
                this.SetLastPrevoius();
            }

            // Each helper receives the remaining text by reference and may rewrite it. Whatever is
            // still left after the last call is returned, and ValidateSearch rejects it.
            AirHelper.SetTicketDate(search, ref modifiers);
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
            AirHelper.SetPrivateOrPublicFareInclusion(search, ref modifiers);
            AirHelper.SetPrivateFaresPccAndAccountCode(search, ref modifiers);
            AirHelper.SetPassengerTypeCodes(search, ref modifiers);
            AirHelper.SetHiLoDisplay(search, ref modifiers);
            AirHelper.SetBaseFareOnly(search, ref modifiers);
            AirHelper.SetIncludeTaxes(search, ref modifiers);
            AirHelper.SetDisplayInNUCs(search, ref modifiers);
            AirHelper.SetCurrency(search, ref modifiers);

            return modifiers;
        }
    }
}
