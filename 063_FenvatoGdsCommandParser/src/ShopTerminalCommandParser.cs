/*
 * Builds a ShopRequest from a shop terminal command. ParseTerminalCommand creates a fresh Request
 * and runs the virtual Decode, which is empty here. It then marks success only if no helper
 * recorded an error. The helpers split the command into route text, price-modifier text and
 * search-modifier text, kept in protected properties. They turn the route text into Routes and
 * apply single modifiers to Request's SearchModifiers and PriceModifiers. Most setters record a
 * "Multiple ..." error and keep the first value instead of overwriting it. All instances share the
 * static regexes, while Request is per instance, so one instance handles one command at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.GdsCommandParser.TravelTypes;

namespace Fenvato.GdsCommandParser
{
    public class ShopTerminalCommandParser : TerminalCommandParser
    {
        /// <summary>
        /// The result under construction. ParseTerminalCommand replaces it on each call, and the
        /// instance helpers read and write it.
        /// </summary>
        protected ShopRequest Request { get; set; }
        /// <summary>
        /// Route text that is left after SplitShopRequest1Gv removes the prefix, the seat count and
        /// both modifier sections.
        /// </summary>
        protected string UnbookedShopString { get; set; }
        /// <summary>
        /// Text after the first "||" delimiter, or "//" for 1V.
        /// </summary>
        protected string SearchModifierString { get; set; }
        /// <summary>
        /// Text of the pricing modifiers, placed between the route text and the search-modifier
        /// delimiter.
        /// </summary>
        protected string PriceModifierString { get; set; }

        /// <summary>
        /// Decode fills Request and adds any problems to Errors. An empty error list means success.
        /// </summary>
        public override TravelType ParseTerminalCommand(string command)
        {
            // Errors starts as an empty list so that every helper can call Add without a null
            // check.
            Request = new ShopRequest { Errors = new List<string>() };

            Decode(command);

            if (!Request.Errors.Any())
            {
                Request.Success = true;
                // On success callers get a null Errors list rather than an empty one. On failure
                // the collected messages stay.
                Request.Errors = null;
            }

            return Request;
        }

        /// <summary>
        /// Does nothing here. A derived parser overrides it to drive the helpers below. Without an
        /// override, every command yields Success true and no data.
        /// </summary>
        protected virtual void Decode(string command)
        {

        }

        /// <summary>
        /// True for a bare "FS" or "FS" followed by a non-alphanumeric character, e.g. "FS//".
        /// False when FS is followed by a digit or by a route-like token such as "LON10".
        /// </summary>
        protected bool IsBookedShopEntry(string command)
        {
            return BookedShopIdentifierRegex.Match(command).Success;
        }

        protected void SetSearchPriceModifierString(string command)
        {
            // The command must have at least two characters, or Substring throws.
            var cmd = command.Substring(2);

            // The prefix tests run on cmd, which already lacks the two-character command prefix.
            if (cmd.StartsWith("ALL"))
            {
                Request.IncludeWaitListAndUnconfirmed = true;
                cmd = cmd.Substring(3);
            }
            else if (cmd.StartsWith("A"))
            {
                Request.IgnoreAvailability = true;
                cmd = cmd.Substring(1);
            }

            // If only the prefix and option letters were present, neither modifier string is
            // touched.
            if (cmd.Length > 0)
            {
                // Example: "FSA|PADT||D10" becomes "|PADT||D10" after the prefix and "A" are
                // removed. The split gives ["|PADT", "D10"], so the search modifiers are "D10".
                // Any third piece is ignored.
                var temp = cmd.Split(new[] { "||", "//" }, StringSplitOptions.None);
                if (temp.Length > 1)
                    SearchModifierString = temp[1];

                PriceModifierString = temp[0];

                // The first piece keeps the "|" that separated it from the option letters.
                // Stripping it leaves "PADT".
                if (PriceModifierString.StartsWith("|"))
                    PriceModifierString = PriceModifierString.Substring(1);
            }
        }

        /// <summary>
        /// Checks the command and then cuts it into UnbookedShopString, PriceModifierString and
        /// SearchModifierString. Example: "fs2lonpar10jan|padt||d10" is uppercased, the seat count
        /// 2 is recorded and the prefix and seat digits are removed. That leaves
        /// "LONPAR10JAN|PADT||D10", which yields route "LONPAR10JAN", price "PADT" and search
        /// "D10". It returns false after adding an error for empty input, a missing FS prefix, or a
        /// trailing delimiter.
        /// </summary>
        protected bool SplitShopRequest1Gv(string terminalCommand, bool is1V = false)
        {
            var delimiter = "||";
            var delimiter2 = "|";

            if (is1V)
              delimiter = "//";

            if (string.IsNullOrWhiteSpace(terminalCommand))
            {
                Request.Errors.Add("Terminal Command is Null or Empty");
                return false;
            }
            // All later regexes expect upper case, so matching is not case-sensitive for callers.
            terminalCommand = terminalCommand.ToUpper();

            var match = ShopRegex.Match(terminalCommand);

            if (match.Success)
            {
                Request.IgnoreAvailability = match.Groups["ignoreAvail"].Success;
                // The cut skips "FSA" (3 characters) or "FS" (2 characters). The seat digits are
                // removed separately below.
                terminalCommand = terminalCommand.Substring(Request.IgnoreAvailability ? 3 : 2);

                if (match.Groups["seat"].Success)
                {
                    // At most two digits, so the conversion cannot fail and the count is 0 to 99.
                    // A "00" count leaves 0, which SetNumberOfPax later treats as unset.
                    Request.NumberOfPax = Convert.ToInt32(match.Groups["seat"].Value);
                    // Removes every digit of the seat count, so the rest starts at the first city.
                    terminalCommand = terminalCommand.Substring(match.Groups["seat"].Value.Length);
                }
            }
            else
            {
                Request.Errors.Add("Invalid Command");
                return false;
            }

            string terminalCommand2 = null, searchModifier = null;

            // The route text is split on the double delimiter before any single "|" split.
            // Otherwise the single split would break "||" apart. A limit of 2 keeps any later
            // delimiters inside the search modifiers.
            var splitCmd = terminalCommand.Split(new[] { delimiter }, 2, StringSplitOptions.None);
            var terminalCommand1 = splitCmd[0];

            if (splitCmd.Length > 1)
            {
                // Example: "LONPAR10JAN||" yields an empty second piece and is rejected.
                if (string.IsNullOrEmpty(splitCmd[1]))
                {
                    Request.Errors.Add(string.Format("Invalid Terminal Command - ends with {0}", delimiter));
                    return false;
                }
                searchModifier = splitCmd[1];
            }

            if (is1V)
            {
                // For 1V, the price section starts at the first "/" followed by one of the listed
                // indicator characters. The section keeps that slash: "LONPAR10JAN/:USD" gives
                // route "LONPAR10JAN" and price "/:USD".
                var match2 = PricingModIndicator.Match(terminalCommand1);

                if (match2.Success)
                {
                    terminalCommand2 = terminalCommand1.Substring(match2.Index);
                    terminalCommand1 = terminalCommand1.Substring(0, match2.Index);
                }
            }
            else
            {
                // For other systems, everything after the first single "|" is price-modifier text.
                var splitCmd2 = terminalCommand1.Split(new[] { delimiter2 }, 2, StringSplitOptions.None);
                terminalCommand1 = splitCmd2[0];
                if (splitCmd2.Length > 1)
                {
                    terminalCommand2 = splitCmd2[1];
                }
            }

            // Each property is assigned only when its part is non-empty. A missing part leaves the
            // property as it was.
            if (!string.IsNullOrEmpty(searchModifier))
                SearchModifierString = searchModifier;

            if (!string.IsNullOrEmpty(terminalCommand2))
                PriceModifierString = terminalCommand2;

            if (!string.IsNullOrEmpty(terminalCommand1))
                UnbookedShopString = terminalCommand1;

            return true;

        }


        /// <summary>
        /// Rebuilds Routes from the route text. Each date token ("10JAN"-like or "--") ends a
        /// segment, and the text between tokens gives the locations. Example: "LON10JANPAR" has
        /// dates ["10JAN"] and locations ["LON", "PAR"], which gives one route LON to PAR on 10JAN.
        /// Only the first route gets an origin, and a command ending in a date gives an empty
        /// destination. ValidateRoutes checks both cases.
        /// </summary>
        protected bool ParseBasicShopRequest1Gv(string shopCmd)
        {
            try
            {
                //extract and create routes
                Request.Routes = new List<Route>();

                var matchCol = DatePattern.Matches(shopCmd);

                if (matchCol.Count == 0)
                {
                    Request.Errors.Add("Invalid Command");
                    return false;
                }

                var dates = new string[matchCol.Count];
                for (var i = 0; i < matchCol.Count; i++)
                    dates[i] = matchCol[i].Value;

                // Splitting on the matched date strings themselves leaves one more location than
                // dates, so locations[i + 1] stays in range.
                var locations = shopCmd.Split(dates, StringSplitOptions.None);

                for (var i = 0; i < dates.Length; i++)
                {
                    var isSurfaceSector = false;
                    var date = dates[i];
                    // "--" marks a surface sector. Its route gets a null Date and skips the date
                    // check.
                    if (date == "--")
                        isSurfaceSector = true;
                    else
                    {
                        DateTime dt;
                        // The parse depends on the current culture. Failure replaces the whole
                        // error list with this one message, so earlier errors are dropped.
                        if (!DateTime.TryParse(date, out dt))
                        {
                            Request.Errors = new List<string> { string.Format("INVALID DATE - {0}", date) };
                            return false;
                        }
                    }

                    var orig = i == 0 ? locations[i] : null;
                    var des = locations[i + 1];

                    var route = new Route
                        {
                            Origin = orig,
                            Destination = des,
                            Date = isSurfaceSector ? null : date,
                            IsSurfaceSector = isSurfaceSector
                        };

                    Request.Routes.Add(route);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any unexpected exception becomes an error message and a false result rather than
                // propagating.
                Request.Errors.Add(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds an error naming the route text and returns false when it finds a route without
        /// origin or destination, or a route other than a surface sector without date.
        /// </summary>
        protected bool ValidateRoutes()
        {
            // Routes must have been set by ParseBasicShopRequest1Gv. Select throws on a null list.
            // An empty list passes, because All is true for no elements.
            if (
                Request.Routes.Select(
                    q => (q.IsSurfaceSector || !string.IsNullOrEmpty(q.Date)) && !string.IsNullOrEmpty(q.Origin) && !string.IsNullOrEmpty(q.Destination))
                    .All(q => q))
            {
                return true;
            }

            Request.Errors.Add(string.Format("Invalid Command - {0} ", UnbookedShopString));
            return false;
        }


        /// <summary>
        /// Zero means no seat count was given. The count then comes from the number of
        /// passenger-type overrides, or falls back to 1. Call this after the price modifiers are
        /// parsed.
        /// </summary>
        protected void SetNumberOfPax()
        {
            if (Request.NumberOfPax == 0)
            {
                if (Request.PriceModifiers?.PassengerTypeRequest?.PaxOverrides != null
                    && Request.PriceModifiers.PassengerTypeRequest.PaxOverrides.Any())
                {
                    Request.NumberOfPax = Request.PriceModifiers.PassengerTypeRequest.PaxOverrides.Count;
                }
                else
                    Request.NumberOfPax = 1;
            }
        }

        /// <summary>
        /// The first character of the match chooses departure (D), arrival (A) or journey (J) time.
        /// SearchModifiers must already exist. Any other first character changes nothing.
        /// </summary>
        protected static void SetTimePreference(Match match, ShopRequest shopRequest)
        {
            var time = match.Groups["time"].Value;
            // For departure and arrival, values above 23 are rejected. An accepted value is stored
            // re-formatted through int, so "07" is stored as "7".
            if (match.Value.StartsWith("D"))
            {
                // A second departure entry adds an error and keeps the first value.
                if (shopRequest.SearchModifiers.PreferredDepartureTime != null)
                {
                    shopRequest.Errors.Add(string.Format("Multiple Departure Time - {0} -", time));
                }
                else
                {
                    int departTime;
                    if (!int.TryParse(time, out departTime) || departTime > 23)
                    {
                        shopRequest.Errors.Add(string.Format(
                            "Invalid Avail Modifier - {0} - Departure time!", time));
                    }
                    else
                        shopRequest.SearchModifiers.PreferredDepartureTime = departTime.ToString();
                }
            }
            else if (match.Value.StartsWith("A"))
            {
                if (shopRequest.SearchModifiers.PreferredArrivalTime != null)
                {
                    shopRequest.Errors.Add(string.Format("Multiple Arrival Time - {0} -", time));
                }
                else
                {
                    int arrivalTime;
                    if (!int.TryParse(time, out arrivalTime) || arrivalTime > 23)
                    {
                        shopRequest.Errors.Add(string.Format(
                            "Invalid Avail Modifier - {0} - Arrival time!", time));
                    }
                    else
                        shopRequest.SearchModifiers.PreferredArrivalTime = arrivalTime.ToString();
                }
            }
            else if (match.Value.StartsWith("J"))
            {
                if (shopRequest.SearchModifiers.PreferredJourneyTime != null)
                {
                    shopRequest.Errors.Add(string.Format("Multiple Journey Time - {0} -", time));
                }
                else
                {
                    int journeyTime;
                    // Journey time rejects only 0 and non-numbers, with no upper limit.
                    if (!int.TryParse(time, out journeyTime) || journeyTime == 0)
                    {
                        shopRequest.Errors.Add(string.Format("Invalid Avail Modifier - {0} - Journey time!", time));
                    }
                    else
                        shopRequest.SearchModifiers.PreferredJourneyTime = journeyTime.ToString();
                }
            }
        }

        /// <summary>
        /// The days group must be numeric or Convert.ToInt32 throws. Example: "#5" sets DaysLater
        /// "5", "-3" sets DaysEarlier "3", and "#400" is rejected as over 330.
        /// </summary>
        protected static void SetWindowSearch(Match match, ShopRequest shopRequest)
        {
            var cnt = Convert.ToInt32(match.Groups["days"].Value);
            if (cnt > 330)
            {
                shopRequest.Errors.Add("Invalid Avail Modifier ; days > 330");
            }
            else if (match.Value.StartsWith("#") || match.Value.StartsWith("|"))

                if (shopRequest.SearchModifiers.DaysLater == null)
                    shopRequest.SearchModifiers.DaysLater = cnt.ToString();
                else
                    shopRequest.Errors.Add(string.Format("Multiple DaysLater Entered - {0}", match.Value));

            else
            {
                if (shopRequest.SearchModifiers.DaysEarlier == null)
                    shopRequest.SearchModifiers.DaysEarlier = cnt.ToString();
                else
                    shopRequest.Errors.Add(string.Format("Multiple DaysEarlier Entered - {0}", match.Value));
            }
        }

        /// <summary>
        /// Creates MultiAirportSearch on first use. Example: "MLGW.LHR" appends "LGW" and "LHR",
        /// while a bare "M" sets PreferAllAirports.
        /// </summary>
        protected static void SetMultiAirportPreference(Match match, ShopRequest shopRequest)
        {
            if (shopRequest.SearchModifiers.MultiAirportSearch == null)
                shopRequest.SearchModifiers.MultiAirportSearch = new MultiAirportSearch
                    {
                        AirportList = new List<string>()
                    };

            var airports = match.Groups["airports"];
            if (airports.Success)
            {
                shopRequest.SearchModifiers.MultiAirportSearch.AirportList.AddRange(
                        airports.Value.Split('.').ToList());
            }
            else
                shopRequest.SearchModifiers.MultiAirportSearch.PreferAllAirports = true;

            // Once all airports are preferred, the specific list is dropped.
            if (shopRequest.SearchModifiers.MultiAirportSearch.PreferAllAirports)
                shopRequest.SearchModifiers.MultiAirportSearch.AirportList = null;

        }

        /// <summary>
        /// "RMA" must match exactly. For RMC and ROI the four-digit time group is stored as
        /// written, e.g. "RMC0130" gives "0130". A duplicate adds an error, but a present time
        /// still overwrites the earlier one.
        /// </summary>
        protected static void SetConxRestriction(Match match, ShopRequest shopRequest)
        {
            if (match.Value == "RMA")
            {
                shopRequest.SearchModifiers.RestrictMultiAirportConx = true;

            }
            else if (match.Value.StartsWith("RMC"))
            {
                if (shopRequest.SearchModifiers.RestrictMaxConxTime != null)
                {
                    shopRequest.Errors.Add(string.Format("Multiple RestrictMaxConxTime Entered - {0}", match.Value));
                }
                var time = match.Groups["time"];
                if (time.Success)
                    shopRequest.SearchModifiers.RestrictMaxConxTime = time.Value;
                else
                {
                    shopRequest.Errors.Add("Invalid Avail Mod- RMC time not specified!");
                }

            }
            else if (match.Value.StartsWith("ROI"))
            {
                if (shopRequest.SearchModifiers.RestrictOvernightConxTime != null)
                {
                    shopRequest.Errors.Add(string.Format("Multiple RestrictOvernightConxTime Entered - {0}", match.Value));
                }

                var time = match.Groups["time"];
                if (time.Success)
                    shopRequest.SearchModifiers.RestrictOvernightConxTime = time.Value;
                else
                {
                    shopRequest.Errors.Add("Invalid Avail Mod- ROI time not specified!");
                }
            }
        }

        /// <summary>
        /// Requires "FS", an optional availability "A", an optional one- or two-digit seat count,
        /// and then at least three letters. "FSA2LON" gives ignoreAvail and seat "2".
        /// </summary>
        static readonly Regex ShopRegex = new Regex("^FS(?<ignoreAvail>A)?(?<seat>\\d{1,2})?[A-Z]{3}", RegexOptions.Compiled);

        /// <summary>
        /// A date token is one or two digits plus three letters, or the surface-sector marker "--".
        /// </summary>
        static readonly Regex DatePattern = new Regex("(\\d{1,2}[A-Z]{3}|--)", RegexOptions.Compiled);
        /// <summary>
        /// A single slash followed by a pricing indicator character. It starts the 1V price
        /// section.
        /// </summary>
        static readonly Regex PricingModIndicator = new Regex("/(:|-|T|\\*|E|P|M|N|C|A)", RegexOptions.Compiled);

        static readonly Regex BookedShopIdentifierRegex =
            new Regex("^FS(?![A-Z\\d]{3,5}\\d{1,2})(?!\\d)", RegexOptions.Compiled);


        /// <summary>
        /// One or two leading colons and a three-letter code.
        /// </summary>
        protected static readonly Regex CurrencyRegex = new Regex("^::?[A-Z]{3}$", RegexOptions.Compiled);

        protected static readonly Regex PlatingCarrierRegex = new Regex("^C\\w{2}$", RegexOptions.Compiled);

        /// <summary>
        /// Example: "-:CORP1*BA" gives accCd "CORP1" and carrier "BA", and the "-:" prefix marks it
        /// as account-code-only.
        /// </summary>
        protected static readonly Regex AcctCodeRegex =
            new Regex("^-:?(?<accCd>\\w{1,20})(\\*(?<carrier>\\w{2}))?(@@(?<ruleid>\\w{1,6}))?(\\*(?<pcc>\\w{3,4}))?$", RegexOptions.Compiled);

        protected static readonly Regex FareIndicatorRegex = new Regex("^:(P|G|A|C|N)$", RegexOptions.Compiled);
        protected static readonly Regex TicketingAgencyRegex = new Regex("^TA\\w{3,4}$", RegexOptions.Compiled);
        protected static readonly Regex PsuedoCityCodeRegex = new Regex("^-\\*\\w{3,4}$", RegexOptions.Compiled);
        protected static readonly Regex MaxDesiredFare = new Regex("^M\\d{1,9}$", RegexOptions.Compiled);
        protected static readonly Regex PenalityPercentageRegex = new Regex("^PE\\d{1,2}$", RegexOptions.Compiled);
        protected static readonly Regex FareRestrictionRegex = new Regex("^:?(NM|MM|NX|AP|NR)$", RegexOptions.Compiled);
        /// <summary>
        /// A bare "M" or "M" plus dot-separated three-letter codes.
        /// </summary>
        protected static readonly Regex MultiAirportRegex = new Regex("^M(?<airports>[A-Z]{3}(\\.[A-Z]{3})*)?$", RegexOptions.Compiled);
        protected static readonly Regex TimeReqRegex = new Regex("^\\.(M|N|E)(#|\\*)?$", RegexOptions.Compiled);
        /// <summary>
        /// Only the start is anchored, so characters after the optional time are allowed.
        /// </summary>
        protected static readonly Regex ConxRestRegex = new Regex("^R(OI|MC|MA)(?<time>\\d{4})?", RegexOptions.Compiled);
        /// <summary>
        /// "-" leads a days-earlier window. "#" and "|" lead a days-later window, with 1 to 3
        /// digits.
        /// </summary>
        protected static readonly Regex WindowSearchRegex = new Regex("^(-|#|\\|)(?<days>\\d{1,3})$", RegexOptions.Compiled);
        protected static readonly Regex ConxLegRegex = new Regex("^X-(?<code>[A-Z]{3})", RegexOptions.Compiled);

        protected static readonly Regex ChannelIdRegex = new Regex("^CI-\\w{1,4}");

        protected static readonly Regex NsccOverrideRegex = new Regex("^NSCC\\w{1,3}");
        protected static readonly Regex PromoCodeRegex = new Regex("^-PC(?<code>\\w{1,50})\\*(?<carrier>\\w{2})$", RegexOptions.Compiled);

        /// <summary>
        /// A colon-led value sets the filed currency without its first character, e.g. ":EUR" gives
        /// "EUR". Any other value sets the equivalent currency as given.
        /// </summary>
        protected static void SetCurrency(string currency, ShopRequest shopRequest)
        {
            if (currency.StartsWith(":"))
                shopRequest.PriceModifiers.FiledCurrencyOverride = currency.Substring(1);
            else
                shopRequest.PriceModifiers.EquivalentCurrencyOverride = currency;
        }


        /// <summary>
        /// The first value wins, and a repeat only adds an error. TicketingAgency, MaxDesiredFare,
        /// FareIndicator, TicketType and PlatingCarrier follow the same rule.
        /// </summary>
        protected static void SetPsuedoCityCode(string pcc, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.PsuedoCityCode == null)
                shopRequest.PriceModifiers.PsuedoCityCode = pcc;
            else
                shopRequest.Errors.Add(string.Format("Multiple PsuedoCityCode Entered - {0}", pcc));
        }


        /// <summary>
        /// With neither "taxcd" nor "cntry" matched, all taxes are exempt. Otherwise every capture
        /// of a repeated group is listed, e.g. two taxcd captures give two codes. Each present
        /// group replaces its earlier list.
        /// </summary>
        protected static void SetTaxExemptionRequest1Gv(Match match, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.ExemptTaxes == null)
                shopRequest.PriceModifiers.ExemptTaxes = new TaxExemption();

            var txCd = match.Groups["taxcd"];
            var cnCd = match.Groups["cntry"];

            shopRequest.PriceModifiers.ExemptTaxes.ExemptAllTaxes = !txCd.Success && !cnCd.Success;

            if (!shopRequest.PriceModifiers.ExemptTaxes.ExemptAllTaxes)
            {
                if (txCd.Success)
                {
                    shopRequest.PriceModifiers.ExemptTaxes.SpecificTaxesCodes = new List<string>();
                    foreach (var cap in txCd.Captures)
                        shopRequest.PriceModifiers.ExemptTaxes.SpecificTaxesCodes.Add(cap.ToString());
                }

                if (cnCd.Success)
                {
                    shopRequest.PriceModifiers.ExemptTaxes.CountryCodes = new List<string>();
                    foreach (var cap in cnCd.Captures)
                        shopRequest.PriceModifiers.ExemptTaxes.CountryCodes.Add(cap.ToString());
                }

            }
        }

        protected static void SetTicketingAgency(string city, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.TicketingAgency == null)
                shopRequest.PriceModifiers.TicketingAgency = city;
            else
                shopRequest.Errors.Add(string.Format("Multiple TicketingAgency Entered - {0}", city));
        }

        protected static void SetMaxDesiredFare(string maxFare, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.MaxDesiredFare == null)
                shopRequest.PriceModifiers.MaxDesiredFare = maxFare;
            else
                shopRequest.Errors.Add(string.Format("Multiple MaxDesiredFare Entered - {0}", maxFare));
        }

        /// <summary>
        /// Appends on every call, so repeats and duplicates build up in the list.
        /// </summary>
        protected static void SetFlightType(string type, ShopRequest shopRequest)
        {
            if (shopRequest.SearchModifiers.FlightType == null)
                shopRequest.SearchModifiers.FlightType = new List<string>();

            shopRequest.SearchModifiers.FlightType.Add(type);
        }

        protected static void SetFareIndicator(string type, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.FareIndicator == null)
                shopRequest.PriceModifiers.FareIndicator = type;
            else
                shopRequest.Errors.Add(string.Format("Multiple FareIndicator Entered - {0}", type));
        }

        protected static void SetTicketingType(string type, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.TicketType == null)
                shopRequest.PriceModifiers.TicketType = type;
            else
                shopRequest.Errors.Add(string.Format("Multiple TicketType Entered - {0}", type));
        }

        /// <summary>
        /// Appends one PromoCode per call and fills only the groups that matched.
        /// </summary>
        protected void SetPromoCode(Match match, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.PromoCodes == null)
                shopRequest.PriceModifiers.PromoCodes = new List<PromoCode>();

            var code = new PromoCode();

            if (match.Groups["code"].Success)
            {
                code.PromoCd = match.Groups["code"].Value;
            }

            if (match.Groups["carrier"].Success)
            {
                code.CarrierCode = match.Groups["carrier"].Value;
            }

            shopRequest.PriceModifiers.PromoCodes.Add(code);
        }

        protected static void SetAccountCode(Match match, ShopRequest shopRequest)
        {
            // The list is recreated on each call, so only the most recent account code remains.
            shopRequest.PriceModifiers.AccountCodes = new List<AccountCode>();

            var code = new AccountCode
            {
                IsAccountCdOnly = match.Value.StartsWith("-:"),
                AccountCd = match.Groups["accCd"].Value,
            };

            if (match.Groups["pcc"].Success)
                code.Pcc = match.Groups["pcc"].Value;

            if (match.Groups["ruleid"].Success)
                code.RuleId = match.Groups["ruleid"].Value;

            if (match.Groups["carrier"].Success)
                code.CarrierCode = match.Groups["carrier"].Value;

            shopRequest.PriceModifiers.AccountCodes.Add(code);
        }

        protected static void SetPlatingCarrier(string carrier, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.PlatingCarrier == null)
                shopRequest.PriceModifiers.PlatingCarrier = carrier;
            else
                shopRequest.Errors.Add(string.Format("Multiple PlatingCarrier Entered - {0}", carrier));
        }

        /// <summary>
        /// A duplicate adds an error, but a value of 100 or less still overwrites the first one.
        /// The text must be digits only, or Convert.ToInt32 throws here uncaught.
        /// </summary>
        protected static void SetPenalityPercentage(string percentage, ShopRequest shopRequest)
        {
            if (shopRequest.PriceModifiers.FarePenaltyPercentage != null)
            {
                shopRequest.Errors.Add(string.Format(
                    "Multiple PenalityPercentage - {0} -", percentage));
            }

            if (Convert.ToInt32(percentage) > 100)
                shopRequest.Errors.Add(string.Format(
                    "Invalid Pricing Modifier - Invalid PenalityPercentage - {0} - modfier", percentage));
            else
                shopRequest.PriceModifiers.FarePenaltyPercentage = percentage;
        }

        protected static void SetFareRestriction(string fareRestriction, ShopRequest shopRequest)
        {
            // Only the bare codes set a flag. Anything else, including a code with a leading
            // colon, is ignored.
            switch (fareRestriction)
            {
                case "NM":
                    shopRequest.PriceModifiers.ProhibitMinStayFares = true;
                    break;
                case "MM":
                    shopRequest.PriceModifiers.ProhibitMinAndMaxStayFares = true;
                    break;
                case "NX":
                    shopRequest.PriceModifiers.ProhibitMaxStayFares = true;
                    break;
                case "AP":
                    shopRequest.PriceModifiers.ProhibitAdvancePurchaseFares = true;
                    break;
                case "NR":
                    shopRequest.PriceModifiers.ProhibitRestrictedFares = true;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Splits a passenger type from a location introduced by "L".
        /// </summary>
        private static readonly Regex PaxTypeRegex = new Regex("^(?<paxType>\\w{2,5})L(?<location>[A-Z]{2,4})");

        /// <summary>
        /// Example: "ADTLUK" backtracks to paxType "ADT" and geography "UK". If the pattern does
        /// not match, the type is returned unchanged and personalGeography is null.
        /// </summary>
        protected static string SetPersonalGeography(string paxType, out string personalGeography)
        {
            personalGeography = null;
            if (paxType == null)
                return null;

            var match = PaxTypeRegex.Match(paxType);

            if (match.Success)
            {
                paxType = match.Groups["paxType"].Value;
                var location = match.Groups["location"];
                if (location.Success)
                    personalGeography = location.Value;
            }
            return paxType;
        }

        protected static void SetChannelId(string channelId, ShopRequest shopRequest)
        {
            // Only the text between the first and second "-" is used, e.g. "CI-WEB" gives "WEB".
            var cid = channelId.Split('-');

            if (cid.Length > 1)
                shopRequest.PriceModifiers.ChannelId = cid[1];
        }


        protected static void SetNsccId(string nsccId, ShopRequest shopRequest)
        {
            // Removes every "NSCC" occurrence, e.g. "NSCC12" gives "12".
            shopRequest.PriceModifiers.NsccOverride = nsccId.Replace("NSCC", "");
        }

        /// <summary>
        /// Expands a segment list into sorted, distinct numbers. For 1G, "1-3.5" gives [1, 2, 3,
        /// 5]. For 1V, "*" marks ranges and "|" separates items. It returns null for empty input,
        /// an unknown or null system, any zero, a descending range, a duplicate, or non-numeric
        /// text, since conversion exceptions are caught.
        /// </summary>
        protected static List<int> SegmentSequenceHandler(string gdsType, string sequence)
        {
            char seperator, seperator2;

            try
            {
                if (string.IsNullOrEmpty(sequence)) return null;

                var segList = new List<int>();

                if (gdsType.ToUpper() == "1G")
                {
                    seperator = '-';
                    seperator2 = '.';
                }
                else if (gdsType.ToUpper() == "1V")
                {
                    seperator = '*';
                    seperator2 = '|';
                }
                else if (gdsType.ToUpper() == "1P")
                {
                    seperator = '-';
                    seperator2 = '/';
                }
                else if (gdsType.ToUpper() == "1J")
                {
                    seperator = '-';
                    seperator2 = '/';
                }
                else
                    return null;

                var split = sequence.Split(seperator2);

                foreach (var str in split)
                {
                    var con = str.Split(seperator).Select(n => Convert.ToInt32(n)).ToArray();

                    if (con.Any(num => num == 0))
                        return null;

                    if (con.Length > 1)
                    {
                        // Every value in a chain like "1-2-4" must be ascending, but only the ends
                        // define the range, so 1 to 4 are added.
                        for (var i = 0; i < con.Length - 1; i++)
                        {
                            if (con[i] > con[i + 1])
                                return null;
                        }

                        var start = con[0];
                        var end = con[con.Length - 1];

                        while (start <= end)
                        {
                            segList.Add(start);
                            start = ++start;
                        }
                    }
                    else
                    {
                        segList.Add(Convert.ToInt32(str));
                    }
                }

                // Example: "3.1-2" gives [3, 1, 2], which sorts to [1, 2, 3]. "1-3.2" repeats 2
                // and yields null.
                if (segList.Count() == segList.Distinct().Count())
                {
                    segList.Sort();
                    return segList;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }
    }
}
