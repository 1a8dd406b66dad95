/*
 * Turns an Apollo front-end shop command into the inherited Request, filling its routes, search
 * modifiers, price modifiers and error list. The command is first normalised so that '+' reads as
 * '|' and '¤' as '@', and is then taken down one of two paths. A booked shop only decodes its
 * search and price modifier strings. An unbooked shop must first split, parse its basic legs, take
 * leg-level modifiers and pass route validation before the same decoders run and the passenger
 * count is set. Each decoder splits its string on '/' and tries a fixed order of patterns on each
 * token, where the first match wins. Tokens that match nothing are added to Request.Errors as
 * text, and parsing goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.GdsCommandParser.TravelTypes;

namespace Fenvato.GdsCommandParser
{
    /// <summary>
    /// Parse Apollo shop terminal command
    /// </summary>
    public class ApolloShopTerminalCommandParser : ShopTerminalCommandParser
    {
        /// <summary>
        /// Matches a carrier list with a leading '|' (include) or '-' (exclude): two-character
        /// codes joined by '.', with an optional trailing '*'. For example, "|UA.AA*" gives cd =
        /// "UA.AA*". It is used both for whole-request search modifiers and for per-leg filters.
        /// </summary>
        private static readonly Regex CarrierPrefRegex = new Regex(@"^(\||-)(?<cd>\w{2}(\.\w{2})*\*?)$", RegexOptions.Compiled);

        /// <summary>
        /// Matches one or more three-letter uppercase city codes joined by '.', with a single '|'
        /// or '-' prefix, for example "-DEN.ORD". A two-character token such as "|UA" fails here,
        /// and because the carrier pattern is tried first, it is read as a carrier instead.
        /// </summary>
        private static readonly Regex InExCityRegex = new Regex(@"^(\||-)(?<city>[A-Z]{3}(\.[A-Z]{3})*)$", RegexOptions.Compiled);
        /// <summary>
        /// Needs a doubled prefix ("||" or "--") and exactly two characters drawn from uppercase
        /// letters and '*', for example "--SK". DecodeSearchModifiers rewrites "|/" and "-/" into
        /// these doubled prefixes before splitting, so that this pattern can still match.
        /// </summary>
        private static readonly Regex InExAllianceRegex = new Regex(@"^(\|\||--)(?<alliance>[\*A-Z]{2})$", RegexOptions.Compiled);

        /// <summary>
        /// Accepts only these whole tokens. "DO" matches, but "DOX" does not, because both ends are
        /// anchored.
        /// </summary>
        private static readonly Regex FlightTypeRegex = new Regex(@"^(D|SI|SO|DI|DO)$", RegexOptions.Compiled);

        private static readonly Regex CabinPrefRegex = new Regex(@"^@(Y|W|C|F|P|U)\*?$", RegexOptions.Compiled);

        /// <summary>
        /// Matches "*DP", "*DF" or "*DFT" followed by one to nine digits, for example "*DFT50".
        /// SetDiscountPricing must test "*DFT" before "*DF" because the shorter prefix also matches
        /// it.
        /// </summary>
        private static readonly Regex DiscountRegex = new Regex(@"^\*D(P|FT?)\d{1,9}$", RegexOptions.Compiled);
        /// <summary>
        /// Matches "*IP" or "*IF" followed by one to nine digits, for example "*IP10".
        /// SetIncreasePricing strips the three-character prefix to get "10".
        /// </summary>
        private static readonly Regex IncPriceRegex = new Regex(@"^\*(IF|IP)\d{1,9}$", RegexOptions.Compiled);

        /// <summary>
        /// There are two alternatives. The first is 'N' followed by '|'-separated groups, each a
        /// single digit or digit range with an optional '*' or '**' type, for example
        /// "N1-2**JCB|3*C05" with paxGrp = "1-2**JCB|3*C05". The second is a single '*' or '**'
        /// type for all passengers, for example "**ADT" with allPax = "ADT".
        /// </summary>
        private static readonly Regex PaxModifierRegex = new Regex(@"^N(?<paxGrp>(\d(-\d)?(\*\*?\w{2,10})?(\|\d(-\d)?(\*\*?\w{2,10})?)*))$|^\*\*?(?<allPax>\w{2,10})$", RegexOptions.Compiled);
        /// <summary>
        /// Matches one or two ":S" or ":T" city entries, for example ":SDEN:TORD". Each repetition
        /// is kept as a separate capture of the "city" group, and SetSellTicketingCty walks those
        /// captures.
        /// </summary>
        private static readonly Regex SellTicketCtyRegex = new Regex(@"^(:(?<city>(S|T)[A-Z]{3})){1,2}$", RegexOptions.Compiled);
        /// <summary>
        /// Matches 'D' or 'J' followed by a one- or two-digit time, for example "J12".
        /// </summary>
        private static readonly Regex TimeRegex = new Regex(@"^(D|J)(?<time>\d{1,2})$", RegexOptions.Compiled);

        /// <summary>
        /// Matches ":TE" alone, or ":TE-" followed by items that each have an optional '.' prefix.
        /// An item ending in '*' is a country, and any other item is a tax code. For example,
        /// ":TE-US*.XF" captures cntry "US" and taxcd "XF".
        /// </summary>
        private static readonly Regex ExemptionTaxRegex = new Regex(@"^:TE(-(\.?(?<cntry>\w{2})\*|\.?(?<taxcd>\w+))+)?$", RegexOptions.Compiled);
        
        /// <summary>
        /// Matches "S", "SO" or "X" followed by one- or two-digit segment numbers separated by '|'
        /// or '*', for example "SO1*3". It is only accepted on a booked shop.
        /// </summary>
        private static readonly Regex SegmentRegex = new Regex(@"^(X|SO?)(\d{1,2}((\||\*)\d{1,2})*)$");

        /// <summary>
        /// Runs once per command and writes all results into Request. The booked/unbooked flag must
        /// be set before the decoders run, because segment price modifiers and the "I" search
        /// modifier read it.
        /// </summary>
        protected override void Decode(string command)
        {
            // replace '+' by '|' coz in shop terminal command '+' stands for '|'
            // '¤' is replaced by '@' coz '@' is used to specify cabin preference
            command = command.Replace("+", "|").Replace("¤", "@");

            if (IsBookedShopEntry(command))
            {
                // booked shop entry
                Request.IsBookedShopRequest = true;

                SetSearchPriceModifierString(command);

                DecodeSearchModifiers();
                DecodePriceModifiers();
            }
            else
            {
                // unbooked shop entry
                if (SplitShopRequest1Gv(command, true))
                {
                    // Each unbooked stage runs only if the previous one returned true. If
                    // splitting, parsing or validation fails, the modifiers are left undecoded and
                    // the passenger count is not set.
                    if (ParseBasicShopRequest1Gv(UnbookedShopString))
                    {
                        // This must come before ValidateRoutes. It cuts each destination down to
                        // its three-letter code, nulls destinations that are too short, and copies
                        // origins forward from the previous leg, and the route check then sees
                        // those results.
                        SetLegLevelModifiers();

                        var isValidRoutes = ValidateRoutes();

                        if (isValidRoutes)
                        {
                            DecodeSearchModifiers();
                            DecodePriceModifiers();
                            // This runs last on the unbooked path, after the price modifiers have
                            // been decoded.
                            SetNumberOfPax();
                        }
                    }

                }
            }
        }

        #region Price Modifiers Decoding

        /// <summary>
        /// Does nothing when there is no price modifier text, and leaves Request.PriceModifiers
        /// untouched in that case. The order of the checks below decides ambiguous tokens. For
        /// example, "*DP10" would also match the all-passenger form of PaxModifierRegex (with
        /// "DP10" as the type), but the discount pattern is tried first, so it becomes a discount.
        /// "*IF25" is handled the same way by IncPriceRegex.
        /// </summary>
        private void DecodePriceModifiers()
        {
            if (string.IsNullOrEmpty(PriceModifierString))
                return;

            // Removing one leading '/' stops Split from producing an empty first token, which
            // would otherwise run through every pattern.
            if (PriceModifierString.StartsWith("/"))
                PriceModifierString = PriceModifierString.Substring(1);            

            // A fresh object is created on each call, so the setters below always write into this
            // request's modifiers.
            Request.PriceModifiers = new PriceModifiers();
            var priceModifiers = PriceModifierString.Split('/');

            foreach (var priceModifier in priceModifiers)
            {
                var currency = CurrencyRegex.Match(priceModifier);
                if (currency.Success)
                {
                    // currency Price modifier
                    SetCurrency(currency.Value.Substring(1), Request);

                }
                else
                {
                    var discountPrice = DiscountRegex.Match(priceModifier);
                    if (discountPrice.Success)
                    {
                        // discount price
                        SetDiscountPricing(discountPrice.Value, Request);
                    }
                    else
                    {
                        var incrementalPrice = IncPriceRegex.Match(priceModifier);
                        if (incrementalPrice.Success)
                        {
                            // incremental price
                            SetIncreasePricing(incrementalPrice.Value, Request);
                        }
                        else
                        {
                            var paxModifier = PaxModifierRegex.Match(priceModifier);
                            if (paxModifier.Success)
                            {
                                // price pax override modifier
                                SetPaxTypeModifier(paxModifier, Request);
                            }
                            else
                            {
                                var platingCarrier = PlatingCarrierRegex.Match(priceModifier);
                                if (platingCarrier.Success)
                                {
                                    // plating Carrier
                                    SetPlatingCarrier(platingCarrier.Value.Substring(1), Request);
                                }
                                else
                                {
                                    var promoCode = PromoCodeRegex.Match(priceModifier);
                                    if (promoCode.Success)
                                    {
                                        //promo code override
                                        SetPromoCode(promoCode, Request);
                                    }
                                    else
                                    {
                                        var acctCode = AcctCodeRegex.Match(priceModifier);
                                        if (acctCode.Success)
                                        {
                                            // account monitor code
                                            SetAccountCode(acctCode, Request);
                                        }
                                        else
                                        {
                                            var fareInd = FareIndicatorRegex.Match(priceModifier);
                                            if(fareInd.Success)
                                            {
                                                // fare indicator
                                                SetFareIndicator(fareInd.Value.Substring(1), Request);
                                            }
                                            else if(priceModifier=="ET" || priceModifier == "PT")
                                            {
                                                // specifies tkt type for PSS
                                                SetTicketingType(priceModifier, Request);
                                            }
                                            else
                                            {
                                                var exemptionTaxPattern = ExemptionTaxRegex.Match(priceModifier);
                                                if (exemptionTaxPattern.Success)
                                                {
                                                    // tax exemptions pattern
                                                    SetTaxExemptionRequest1Gv(exemptionTaxPattern, Request);
                                                }
                                                else
                                                {
                                                    var tktingAgency = TicketingAgencyRegex.Match(priceModifier);
                                                    if (tktingAgency.Success)
                                                    {
                                                        // ticketing agency code
                                                        SetTicketingAgency(tktingAgency.Value.Substring(2), Request);

                                                    }
                                                    else
                                                    {
                                                        var psuedoCity = PsuedoCityCodeRegex.Match(priceModifier);

                                                        if (psuedoCity.Success)
                                                        {
                                                            // psuedo city code
                                                            SetPsuedoCityCode(psuedoCity.Value.Substring(2), Request);
                                                        }
                                                        else
                                                        {
                                                            var pnrAcctid = PenalityPercentageRegex.Match(priceModifier);
                                                            if (pnrAcctid.Success)
                                                            {
                                                                // penality percentage
                                                                SetPenalityPercentage(pnrAcctid.Value.Substring(2), Request);
                                                            }
                                                            else
                                                            {
                                                                var fareRest = FareRestrictionRegex.Match(priceModifier);
                                                                if (fareRest.Success)
                                                                {
                                                                    // fare restriction filed day and/or period 
                                                                    SetFareRestriction(fareRest.Value, Request);
                                                                }
                                                                else
                                                                {
                                                                    var pattern = SellTicketCtyRegex.Match(priceModifier);
                                                                    if (pattern.Success)
                                                                    {
                                                                        // Sell and ticketing city override
                                                                        SetSellTicketingCty(pattern, Request);
                                                                    }
                                                                    else
                                                                    {
                                                                        var maxMatch = MaxDesiredFare.Match(priceModifier);
                                                                        if (maxMatch.Success)
                                                                        {
                                                                            // max desired fare
                                                                            SetMaxDesiredFare(maxMatch.Value.Substring(1),Request);
                                                                        }
                                                                        else
                                                                        {
                                                                            var segmentMatch = SegmentRegex.Match(priceModifier);
                                                                            if (segmentMatch.Success)
                                                                            {
                                                                                // segment selection
                                                                                if (Request.IsBookedShopRequest)
                                                                                {
                                                                                    // The prefix is removed before the list is handed
                                                                                    // on: "SO1*3" becomes "1*3", "S1|2" becomes "1|2",
                                                                                    // and "X2" becomes "2".
                                                                                    var segments = SegmentSequenceHandler("1V", segmentMatch.Value.Substring(priceModifier.StartsWith("SO") ? 2 : 1));

                                                                                    // A null result adds an error, but the checks below
                                                                                    // still run and store the null.
                                                                                    if(segments==null)
                                                                                    {
                                                                                        Request.Errors.Add(String.Format("Invalid Price Modifier - ModifierValue-{0}", priceModifier));
                                                                                    }

                                                                                    // "SO" is tested before "S" because every "SO" token
                                                                                    // also starts with 'S'.
                                                                                    if (priceModifier.StartsWith("X"))
                                                                                    {
                                                                                        Request.PriceModifiers.ConxAtSegments = segments;
                                                                                    }
                                                                                    else if (priceModifier.StartsWith("SO"))
                                                                                    {
                                                                                        Request.PriceModifiers.StopOverAtSegments = segments;
                                                                                    }
                                                                                    else if (priceModifier.StartsWith("S"))
                                                                                    {
                                                                                        Request.PriceModifiers.SegmentNumbers = segments;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Segment selection is accepted only when
                                                                                    // IsBookedShopRequest was set in Decode.
                                                                                    Request.Errors.Add(String.Format("Invalid Price Modifier with unbooked shop - ModifierValue-{0}", priceModifier));
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                var channelId = ChannelIdRegex.Match(priceModifier);
                                                                                if (channelId.Success)
                                                                                {
                                                                                    //Channel Id 
                                                                                    SetChannelId(channelId.Value, Request);
                                                                                }
                                                                                else
                                                                                {
                                                                                    var nsccContract = NsccOverrideRegex.Match(priceModifier);
                                                                                    if (nsccContract.Success)
                                                                                    {
                                                                                        //SetNsccOverride
                                                                                        SetNsccId(nsccContract.Value, Request);
                                                                                    }
                                                                                    else
                                                                                        Request.Errors.Add(String.Format("Invalid Price Modifier - ModifierValue-{0}", priceModifier));
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Search modifiers Decoding

        private void DecodeSearchModifiers()
        {
            if (string.IsNullOrEmpty(SearchModifierString))
                return;

            // The rewrite keeps a two-character alliance prefix intact across the '/' split. For
            // example, "|/SK" becomes "||SK", which is one token that InExAllianceRegex can match,
            // instead of the two tokens "|" and "SK".
            SearchModifierString = SearchModifierString.Replace("|/", "||").Replace("-/","--");
            // The object is created only when there is modifier text, and a new one replaces any
            // earlier value.
            Request.SearchModifiers = new SearchModifiers();
            var searchModifiers = SearchModifierString.Split('/');

            foreach (var searchModifier in searchModifiers)
            {
                // Empty tokens come from a leading, trailing or doubled '/'.
                if (searchModifier == "")
                {
                    //ignore, blank search modifier errors out
                    continue;
                }

                var wndPref = WindowSearchRegex.Match(searchModifier);
                if (wndPref.Success)
                {
                    // window search modifier
                    SetWindowSearch(wndPref, Request);
                }
                else
                {
                    // Carrier lists are tried before city lists. "|UA" is taken as a carrier list,
                    // while "|DEN" fails the two-character rule and falls through to
                    // InExCityRegex.
                    var carPref = CarrierPrefRegex.Match(searchModifier);
                    if (carPref.Success)
                    {
                        // carrier preferences
                        SetSearchCarriers(carPref, Request);
                    }
                    else
                    {
                        var multiAirport = MultiAirportRegex.Match(searchModifier);
                        if (multiAirport.Success)
                        {
                            // multi airport preferences
                            SetMultiAirportPreference(multiAirport, Request);
                        }
                        else
                        {
                            var connCityPref = InExCityRegex.Match(searchModifier);
                            if (connCityPref.Success)
                            {
                                // connection city preferences
                                SetCityPref(connCityPref, Request);
                            }
                            else
                            {
                                var fltType = FlightTypeRegex.Match(searchModifier);
                                if (fltType.Success)
                                {
                                    // flight type preference
                                    SetFlightType(fltType.Value, Request);
                                }
                                else
                                {
                                    var cabinPref = CabinPrefRegex.Match(searchModifier);
                                    if (cabinPref.Success)
                                    {
                                        // cabin type preference
                                        if (Request.SearchModifiers.CabinPreferences == null)
                                            Request.SearchModifiers.CabinPreferences = new List<string>();

                                        // The cabin letter is stored along with any trailing '*',
                                        // for example "C*".
                                        Request.SearchModifiers.CabinPreferences.Add(cabinPref.Value.Substring(1));
                                    }
                                    else
                                    {
                                        var timeReq = TimeReqRegex.Match(searchModifier);
                                        if (timeReq.Success)
                                        {
                                            // time of day requested
                                            Request.SearchModifiers.RequestedTimeOfDay = timeReq.Value.Substring(1);
                                        }
                                        else
                                        {
                                            var timePref = TimeRegex.Match(searchModifier);
                                            if (timePref.Success)
                                            {
                                                // time of day preference
                                                SetTimePreference(timePref, Request);
                                            }
                                            else
                                            {
                                                var allianceConx = ConxRestRegex.Match(searchModifier);
                                                if (allianceConx.Success)
                                                {
                                                    // connection restriction
                                                    SetConxRestriction(allianceConx, Request);
                                                }
                                                else
                                                {
                                                    var allianceCarrier = InExAllianceRegex.Match(searchModifier);
                                                    if (allianceCarrier.Success)
                                                    {
                                                        // carrier preferences
                                                        SetAlliancePref(allianceCarrier, Request);
                                                    }
                                                    else if (searchModifier == "I")
                                                    {
                                                        // select all itinieries containing same carriers as they travelled
                                                        if (Request.IsBookedShopRequest)
                                                        {
                                                            // This is only allowed on a booked shop. On an
                                                            // unbooked shop, "I" is reported as invalid instead.
                                                            Request.SearchModifiers.ItineraryAsBooked = true;
                                                        }
                                                        else
                                                        {
                                                            Request.Errors.Add(String.Format("Invalid Search Modifier with unbooked shop -  ModifierValue-{0}", searchModifier));
                                                        }
                                                    }
                                                    else if (searchModifier == "N")
                                                    {
                                                        // ignore travel screen preferences
                                                        Request.SearchModifiers.IgnoreTravelScreenPref = true;
                                                    }
                                                    else
                                                    {
                                                        // Any token that matches none of the patterns is
                                                        // reported, and decoding moves on to the next token.
                                                        Request.Errors.Add(String.Format("Invalid Search Modifier - ModifierValue-{0} ignored", searchModifier));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Other Support Methods

        /// <summary>
        /// Each route's Destination arrives holding the destination city followed by leg-level
        /// modifier text. This method peels off an optional connection point, keeps the first three
        /// characters as the destination, and turns the rest into carrier, flight-type, cabin and
        /// time filters on that route. A second pass then fills missing origins. Unmatched filters
        /// are recorded in Request.Errors.
        /// </summary>
        private void SetLegLevelModifiers()
        {
            // This carries the trimmed destination of the previous leg into the origin-filling
            // loop at the end.
            string prevDestination = null;

            foreach (var route in Request.Routes)
            {
                string route1Segment = route.Destination;

                var match = ConxLegRegex.Match(route1Segment);
                if (match.Success)
                {
                    // conx at specific point
                    route.ConnectionPoint = match.Groups["code"].Value;
                    // Every occurrence of the matched text is removed, so that only the city code
                    // and filters remain.
                    route1Segment = route1Segment.Replace(match.Value, "");
                }

                // This needs at least three characters to remain. A shorter leg text is cleared
                // so that the leg fails the route check.
                if (route1Segment.Length < 3)
                {
                    route.Destination = null;
                    // The origin-filling loop below still runs for this leg, so the next leg may
                    // receive a null origin from it.
                    continue;
                }
                route.Destination = route1Segment.Substring(0, 3);
                route1Segment = route1Segment.Remove(0, 3);

                // '.' before a time of day (M, N or E) starts a new filter; any other '.' joins
                // the codes of one carrier list
                // replace '|' with '/|' coz '|' specifies 'and' operator
                var filterParam = Regex.Replace(route1Segment, @"\.(?=[MNE][#*]?(\W|$))", "/.").Replace("|", "/|");

                if (string.IsNullOrEmpty(filterParam))
                {
                    continue;
                }

                // Splitting on "/" after the rewrite above keeps "|UA.AA" as one carrier filter,
                // whose dotted codes are split into separate carriers below, and turns "|UA.M"
                // into "|UA" and ".M".
                var filters = filterParam.Split('/').ToList();
                // Removing empty strings drops the blank entries left by a leading '/' or by
                // back-to-back separators.
                filters.RemoveAll(String.IsNullOrEmpty);

                foreach (var filter in filters)
                {
                    match = CarrierPrefRegex.Match(filter);
                    if (match.Success)
                    {
                        // Splitting on '.' turns "UA.AA" into ["UA", "AA"]. The carriers are added
                        // to any list already on the route, so repeated filters accumulate.
                        var carriers = match.Groups["cd"].Value.Split('.').ToList();

                        if (match.Value.StartsWith("-"))
                        {
                            // exclude carriers
                            if (route.ExcludeCarriers == null)
                                route.ExcludeCarriers = new List<string>();

                            route.ExcludeCarriers.AddRange(carriers);
                        }
                        else
                        {
                            // include carriers
                            if (route.IncludeCarriers == null)
                                route.IncludeCarriers = new List<string>();

                            route.IncludeCarriers.AddRange(carriers);
                        }
                    }
                    else
                    {
                        match = FlightTypeRegex.Match(filter);

                        if (match.Success)
                        {
                            // flight types
                            if (route.FlightTypes == null)
                                route.FlightTypes = new List<string>();

                            route.FlightTypes.Add(match.Value);
                        }
                        else
                        {
                            match = CabinPrefRegex.Match(filter);

                            if (match.Success)
                            {
                                // cabin preferences
                                if (route.CabinPreference == null)
                                    route.CabinPreference = new List<string>();

                                route.CabinPreference.Add(match.Value.Substring(1));
                            }
                            else
                            {
                                // A time filter such as ".M" reaches this check last. If it
                                // matches, its first character is removed before it is stored.
                                match = TimeReqRegex.Match(filter);
                                if (match.Success)
                                {
                                    // time of day required
                                    route.TimeOfDay = match.Value.Substring(1);
                                }
                                else
                                    Request.Errors.Add(String.Format("Invalid Leg Level Modifier - {0}", filter));
                            }
                        }
                    }
                }
            }

            // This loop runs only after every destination has been trimmed, so each origin is the
            // clean three-letter code of the leg before. A first leg with no origin stays null,
            // because prevDestination starts as null.
            foreach (var route in Request.Routes)
            {
                // fill origins if not specified by user
                if (route.Origin == null)
                    route.Origin = prevDestination;
                prevDestination = route.Destination;
            }
        }

        /// <summary>
        /// Reads every capture of the repeated "city" group. ":SDEN:TORD" sets SellCity to "DEN"
        /// and TicketingCity to "ORD". If both entries carry the same letter, the later one
        /// overwrites the earlier.
        /// </summary>
        private void SetSellTicketingCty(Match match, ShopRequest request)
        {
            foreach (var capture in match.Groups["city"].Captures)
            {
                var cityMatch = capture.ToString();
                
                if (cityMatch.StartsWith("T"))
                    request.PriceModifiers.TicketingCity = cityMatch.Substring(1);
                else
                    request.PriceModifiers.SellCity = cityMatch.Substring(1);
            }
        }

        /// <summary>
        /// Builds the passenger override from either the all-passenger form or the 'N' group form.
        /// If an override is already present, an error is added and a new one replaces it.
        /// SetPersonalGeography takes the raw type text and returns the type, with the geography
        /// part returned through the out parameter.
        /// </summary>
        private void SetPaxTypeModifier(Match match,ShopRequest shopRequest)
        {
            //can't pax request with other pax request
            if (shopRequest.PriceModifiers.PassengerTypeRequest != null)
            {
                shopRequest.Errors.Add("Invalid Price Modifier - Pax override");
            }
           
            shopRequest.PriceModifiers.PassengerTypeRequest = new PaxOverrideRequest();

            string overridePaxType = null;
            string overridePersonalGegModfier = null;
            
            if (match.Value.StartsWith("*"))
            {
                overridePaxType = SetPersonalGeography(match.Groups["allPax"].Value, out overridePersonalGegModfier);

                shopRequest.PriceModifiers.PassengerTypeRequest.OverrideAllPaxRequest = true;
                shopRequest.PriceModifiers.PassengerTypeRequest.OverridePaxType = overridePaxType;
                shopRequest.PriceModifiers.PassengerTypeRequest.PersonalGeographyModifier = overridePersonalGegModfier;
                // A double '*' prefix marks the override as PTC-only.
                shopRequest.PriceModifiers.PassengerTypeRequest.IsPtcPriceOnly = match.Value.StartsWith("**");
            }
            else
            {
                shopRequest.PriceModifiers.PassengerTypeRequest.PaxOverrides = new List<PaxTypeOverride>();
                
                // "1-2**JCB|3*C05" splits into the groups "1-2**JCB" and "3*C05".
                var paxGrps = match.Groups["paxGrp"].Value.Split('|');

                foreach (var paxGrp in paxGrps)
                {
                    // multiple '*' specifies only ptc based search

                    var ptcOnly = paxGrp.Contains("**");
                    // "**" must be split as a whole string. Splitting "1-2**JCB" on the single '*'
                    // would give ["1-2", "", "JCB"], and the type would be empty.
                    var paxGrpParts = ptcOnly ? paxGrp.Split(new[] { "**" }, StringSplitOptions.None) : paxGrp.Split('*');

                    // A group with no type falls back to "ADT".
                    overridePaxType = paxGrpParts.Length > 1 ? paxGrpParts[1] : null;

                    overridePaxType = SetPersonalGeography(overridePaxType, out overridePersonalGegModfier);

                    // The passenger number or range is kept as text, for example "1-2".
                    var pax = paxGrpParts[0];

                    shopRequest.PriceModifiers.PassengerTypeRequest.PaxOverrides.Add(new PaxTypeOverride
                    {
                        PaxOverride = overridePaxType ?? "ADT",
                        PersonalGeographyModifier = overridePersonalGegModfier,
                        IsPtcCodeOnly = ptcOnly,
                        Number = pax
                    });
                }
            }
        }

        /// <summary>
        /// Only the first increase modifier is kept. A second one adds an error and returns before
        /// anything is changed.
        /// </summary>
        private static void SetIncreasePricing(string value, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.IncreasePricing == null)
            {
                shopRequest.PriceModifiers.IncreasePricing = new IncreasePricing();
            }
            else
            {
                shopRequest.Errors.Add(String.Format("Multiple Increase price modifier - {0}", value));

                return;
            }

            // Note: A fare admin password is required to use this feature
            if (value.StartsWith("*IP"))
            {
                shopRequest.PriceModifiers.IncreasePricing.IncreasePercent = value.Substring(3);
            }
            else if (value.StartsWith("*IF"))
            {
                shopRequest.PriceModifiers.IncreasePricing.IncreaseAmount = value.Substring(3);
            }
        }

        /// <summary>
        /// Several discount tokens can be combined in one DiscountPricing object. Repeating the
        /// same kind overwrites its earlier value. For example, "*DFT50" sets DiscountAmtAfterTaxes
        /// to "50".
        /// </summary>
        private void SetDiscountPricing(string value, ShopRequest request)
        {
            if (request.PriceModifiers.DiscountPricing == null)
                request.PriceModifiers.DiscountPricing = new DiscountPricing();

            if (value.StartsWith("*DP"))
                request.PriceModifiers.DiscountPricing.DiscountPercent = value.Substring(3);
            else if (value.StartsWith("*DFT"))
                request.PriceModifiers.DiscountPricing.DiscountAmtAfterTaxes = value.Substring(4);
            else if (value.StartsWith("*DF"))
                request.PriceModifiers.DiscountPricing.DiscountAmount = value.Substring(3);
        }

        /// <summary>
        /// The two-character alliance value is appended to the include list or the exclude list,
        /// depending on whether the token started with '-'.
        /// </summary>
        private void SetAlliancePref(Match match, ShopRequest shopRequest)
        {
            // introduced in PSS 08.4
            var alliance = match.Groups["alliance"].Value;
            if (match.Value.StartsWith("-"))
            {
                // will exclude all carriers whose two-letter designator is contained 
                // in the alliance indicator specified (i.e /--SK will exclude all SkyTeam carriers).
                if (shopRequest.SearchModifiers.ExcludeAllianceCarriers == null)
                    shopRequest.SearchModifiers.ExcludeAllianceCarriers = new List<String>();

                shopRequest.SearchModifiers.ExcludeAllianceCarriers.Add(alliance);
            }
            else
            {
                // will include all carriers whose two-letter designator is contained in the 
                // alliance indicator specified (i.e /||SK will include all SkyTeam carriers).
                // This single command will always include all SkyTeam partner carriers for alliance carrier (i.e. /|DL).
                if (shopRequest.SearchModifiers.IncludeAllianceCarriers == null)
                    shopRequest.SearchModifiers.IncludeAllianceCarriers = new List<String>();

                shopRequest.SearchModifiers.IncludeAllianceCarriers.Add(alliance);
            }
        }

        /// <summary>
        /// Splits the dotted city list and appends the codes, so "-DEN.ORD" adds "DEN" and "ORD" to
        /// ExcludeConnectionCity. Repeated tokens keep extending the same lists.
        /// </summary>
        private static void SetCityPref(Match match, ShopRequest shopRequest)
        {
            // introduced in PSS 08.4
            var cities = match.Groups["city"].Value;
            if (match.Value.StartsWith("-"))
            {
                // apollo and elsavan also adjusts its pricing based on the city pairs not based on the connection city
                // city pairs of the exclude cities will also get excluded why pricing
                if (shopRequest.SearchModifiers.ExcludeConnectionCity == null)
                    shopRequest.SearchModifiers.ExcludeConnectionCity = new List<string>();

                shopRequest.SearchModifiers.ExcludeConnectionCity.AddRange(cities.Split('.').ToArray());
            }
            else
            {
                if (shopRequest.SearchModifiers.IncludeConnectionCity == null)
                    shopRequest.SearchModifiers.IncludeConnectionCity = new List<string>();

                shopRequest.SearchModifiers.IncludeConnectionCity.AddRange(cities.Split('.').ToArray());
            }
        }

        /// <summary>
        /// Chooses one of three lists. A '-' prefix sends the codes to ExcludeCarriers. A '|'
        /// prefix with a trailing '*' sends them to IncludeOnlyCarriers. A '|' prefix without the
        /// '*' sends them to IncludeCarriers.
        /// </summary>
        private static void SetSearchCarriers(Match match, ShopRequest shopRequest)
        {
            // upto ten two-letter carrier codes, Upto 20 since PSS 08.4
            var carriers = match.Groups["cd"].Value;

            if (match.Value.StartsWith("-"))
            {
                if (shopRequest.SearchModifiers.ExcludeCarriers == null)
                    shopRequest.SearchModifiers.ExcludeCarriers = new List<string>();

                shopRequest.SearchModifiers.ExcludeCarriers.AddRange(carriers.Split('.').ToArray());
            }
            else
            {
                if (carriers.EndsWith("*"))
                {
                    // only the given carriers
                    if (shopRequest.SearchModifiers.IncludeOnlyCarriers == null)
                        shopRequest.SearchModifiers.IncludeOnlyCarriers = new List<string>();
                    // Removing the trailing '*' before the split stops it from staying on the last
                    // code. For example, "UA.AA*" yields ["UA", "AA"].
                    carriers = carriers.Remove(carriers.Length - 1);
                    shopRequest.SearchModifiers.IncludeOnlyCarriers.AddRange(carriers.Split('.').ToArray());
                }
                else
                {
                    if (shopRequest.SearchModifiers.IncludeCarriers == null)
                        shopRequest.SearchModifiers.IncludeCarriers = new List<string>();

                    shopRequest.SearchModifiers.IncludeCarriers.AddRange(carriers.Split('.').ToArray());
                }
            }
        }

        #endregion
    }
}
