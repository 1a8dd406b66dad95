/*
 * Parses a terminal shop command into the inherited Request, filling routes, search modifiers,
 * price modifiers, passenger counts and error messages. Decode first checks for a booked shop;
 * otherwise it splits the command and parses routes through the base class, which also sets
 * UnbookedShopString, SearchModifierString and PriceModifierString. SetLegLevelModifiers then
 * strips per-leg options out of each route's destination. DecodeSearchModifiers and
 * DecodePriceModifiers each split their string on '/' and test each token against a fixed list of
 * patterns, in order; the first match wins. Anything that does not match, repeats a single-use
 * modifier or breaks a limit becomes a message in Request.Errors rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.GdsCommandParser.TravelTypes;

namespace Fenvato.GdsCommandParser
{
	public class ElsavanShopTerminalCommandParser : ShopTerminalCommandParser
	{
		/// <summary>
		/// Accepts two shapes: "P" followed by passenger numbers or ranges joined by '.', each with
		/// an optional "*" or "**" type of 2 to 10 word characters (for example "P1-2**CNN.3"),
		/// captured as paxGrp; or a bare "*" or "**" type that applies to every passenger, captured
		/// as allPax.
		/// </summary>
		private static readonly Regex PaxModifierRegex = new Regex(
				"^P(?<paxGrp>(\\d(-\\d)?(\\*\\*?\\w{2,10})?(\\.\\d(-\\d)?(\\*\\*?\\w{2,10})?)*))$|^\\*\\*?(?<allPax>\\w{2,10})$",
				RegexOptions.Compiled);
		/// <summary>
		/// "*" followed by RP, FA or FT and 1 to 9 digits; SetDiscountPricing maps the three letter
		/// codes to percent, amount and after-tax amount.
		/// </summary>
		private static readonly Regex DiscountRegex = new Regex("^\\*(RP|FA|FT)\\d{1,9}$", RegexOptions.Compiled);
		private static readonly Regex IncPriceRegex = new Regex("^\\*(IP|IF)\\d{1,9}$", RegexOptions.Compiled);
		private static readonly Regex TicketSellCityRegex = new Regex("^(\\.[A-Z]{3})|([A-Z]{6})$", RegexOptions.Compiled);

		/// <summary>
		/// A two-character carrier code in cd, optionally ending in '#' or '-'. The ending chooses
		/// the list it goes into, both here and at leg level.
		/// </summary>
		private static readonly Regex CarrierPrefRegex = new Regex("^(?<cd>\\w{2})(#|-)?$", RegexOptions.Compiled);
		/// <summary>
		/// "*" then two characters that may include '*', with an optional trailing '-' that turns
		/// inclusion into exclusion.
		/// </summary>
		private static readonly Regex InExAllianceRegex = new Regex("^\\*(?<alliance>[\\*A-Z]{2})-?$", RegexOptions.Compiled);
		private static readonly Regex TimeRegex = new Regex("^(D|A|J)T(?<time>\\d{1,2})$", RegexOptions.Compiled);
		/// <summary>
		/// A '.' and a three-letter city, with an optional '-' that excludes it instead of
		/// including it.
		/// </summary>
		private static readonly Regex InExCityRegex = new Regex("^\\.(?<city>[A-Z]{3})-?$", RegexOptions.Compiled);
		private static readonly Regex FlightTypeRegex = new Regex("^\\.(D|C|SI|SO|DI|SOX)$", RegexOptions.Compiled);
		private static readonly Regex CabinPrefRegex = new Regex("^-(FIRST|BUSNS|ECON|PREMF|PREME|UPPER)\\*?$", RegexOptions.Compiled);
		/// <summary>
		/// "TE" alone, or followed by '-' separated parts, where a part ending in '*' is captured
		/// as cntry and any other part as taxcd.
		/// </summary>
		private static readonly Regex ExemptionTaxRegex = new Regex("^TE(-(-?(?<cntry>\\w{2})\\*|-?(?<taxcd>\\w+))+)?$", RegexOptions.Compiled);

		/// <summary>
		/// X, S or SO followed by segment numbers of one or two digits, joined by '.' or '-'. Used
		/// only by booked shops.
		/// </summary>
		private static readonly Regex SegmentRegex = new Regex("^(X|SO?)(\\d{1,2}((\\.|-)\\d{1,2})*)$");
		private static readonly Regex FopRegex = new Regex("^FP\\d{6}$");

		/// <summary>
		/// The order matters: the leg level pass must run before the route check, because it moves
		/// leg options out of each Destination and fills missing origins.
		/// </summary>
		protected override void Decode(string command)
		{
			// '+' is turned into '|' before any other parsing, so the splitting code works with
			// '|' only.
			command = command.Replace("+", "|");
			if (IsBookedShopEntry(command))
			{
				Request.IsBookedShopRequest = true;
				SetSearchPriceModifierString(command);
				DecodeSearchModifiers();
				DecodePriceModifiers();
			}
			else if (SplitShopRequest1Gv(command, false))
			{
				// A failed basic parse skips all modifier decoding, but the passenger default
				// below still runs.
				if (ParseBasicShopRequest1Gv(UnbookedShopString))
				{
					SetLegLevelModifiers();
					//Validation to check for route date and origin , destination if all are empty then the function will not perform other parsing
					//activities on the request object and simply return with the error message.
					var valid = Request.Routes.Select(q => 
						!string.IsNullOrEmpty(q.Date) && !string.IsNullOrEmpty(q.Origin) && !string.IsNullOrEmpty(q.Destination)).All(q => q);
					if (valid) 
					{
						DecodeSearchModifiers();
						DecodePriceModifiers();
					}
					else
					{
						Request.Errors.Add(String.Format("Invalid Command - {0} ", UnbookedShopString));
					}
				}
				// When no count was set, the count comes from the number of per-passenger
				// overrides (P1-3 gives 3); otherwise it falls back to 1. The null-conditional
				// chain is needed because PriceModifiers stays null when there is no price string.
				if (Request.NumberOfPax == 0)
				{
					if (Request.PriceModifiers?.PassengerTypeRequest?.PaxOverrides != null
					    && Request.PriceModifiers.PassengerTypeRequest.PaxOverrides.Any())
					{
						Request.NumberOfPax = Request.PriceModifiers.PassengerTypeRequest.PaxOverrides.Count;
					}
					else Request.NumberOfPax = 1;
				}
			}
		}

		/// <summary>
		/// Each token is tested against the patterns in this order, so a token that could match
		/// more than one pattern is handled by the first. Empty or whitespace-only tokens, for
		/// example from "//", are skipped. A token that matches nothing adds an "Invalid Price
		/// Modifier" error, and the loop goes on.
		/// </summary>
		private void DecodePriceModifiers()
		{
			if (String.IsNullOrEmpty(PriceModifierString)) return;
			// A fresh PriceModifiers is created on every call, so the Set helpers below can write
			// into it without null checks.
			Request.PriceModifiers = new PriceModifiers();
			string[] priceModifiers = PriceModifierString.Split('/');
			foreach (string priceModifier in priceModifiers)
			{
				if (priceModifier.Trim() == "")
				{
					continue;
				}

				Match match = CurrencyRegex.Match(priceModifier);
				if (match.Success)
				{
					// The Substring calls in this loop drop the leading marker characters of the
					// token, one or two of them depending on the modifier, before the value is
					// stored.
					SetCurrency(match.Value.Substring(1), Request);
					continue;
				}

				match = DiscountRegex.Match(priceModifier);
				if (match.Success)
				{
					SetDiscountPricing(match.Value, Request);
					continue;
				}

				match = IncPriceRegex.Match(priceModifier);
				if (match.Success)
				{
					SetIncreasePricing(match.Value, Request);
					continue;
				}

				match = PaxModifierRegex.Match(priceModifier);
				if (match.Success)
				{
					SetPaxTypeModifier(match, Request);
					continue;
				}

				match = PlatingCarrierRegex.Match(priceModifier);
				if (match.Success)
				{
					SetPlatingCarrier(match.Value.Substring(1), Request);
					continue;
				}

				match = PromoCodeRegex.Match(priceModifier);
				if (match.Success)
				{
					SetPromoCode(match, Request);
					continue;
				}

				match = AcctCodeRegex.Match(priceModifier);
				if (match.Success)
				{
					SetAccountCode(match, Request);
					continue;
				}

				match = FareIndicatorRegex.Match(priceModifier);
				if (match.Success)
				{
					SetFareIndicator(match.Value.Substring(1), Request);
					continue;
				}

				// Exact string comparisons, so "ET" and "PT" must appear alone between slashes.
				if (priceModifier == "ET" || priceModifier == "PT")
				{
					SetTicketingType(priceModifier, Request);
					continue;
				}

				match = ExemptionTaxRegex.Match(priceModifier);
				if (match.Success)
				{
					SetTaxExemptionRequest1Gv(match, Request);
					continue;
				}

				match = TicketingAgencyRegex.Match(priceModifier);
				if (match.Success)
				{
					SetTicketingAgency(match.Value.Substring(2), Request);
					continue;
				}

				match = PsuedoCityCodeRegex.Match(priceModifier);
				if (match.Success)
				{
					SetPsuedoCityCode(match.Value.Substring(2), Request);
					continue;
				}

				match = PenalityPercentageRegex.Match(priceModifier);
				if (match.Success)
				{
					SetPenalityPercentage(match.Value.Substring(2), Request);
					continue;
				}

				match = FareRestrictionRegex.Match(priceModifier);
				if (match.Success)
				{
					SetFareRestriction(match.Value.Substring(1), Request);
					continue;
				}

				match = TicketSellCityRegex.Match(priceModifier);
				if (match.Success)
				{
					SetSellTicketingCty(match.Value, Request);
					continue;
				}

				match = MaxDesiredFare.Match(priceModifier);
				if (match.Success)
				{
					SetMaxDesiredFare(match.Value.Substring(1), Request);
					continue;
				}

				// Segment selection is only valid for a booked shop; an unbooked shop gets an
				// error for it.
				match = SegmentRegex.Match(priceModifier);
				if (match.Success)
				{
					if (Request.IsBookedShopRequest)
					{
						// An "SO" prefix is two characters and X or S is one, so "SO2.4" passes
						// "2.4" and "S1-3" passes "1-3".
						var segmentSequenceHandler = SegmentSequenceHandler("1G", match.Value.Substring(priceModifier.StartsWith("SO") ? 2 : 1));
						if (segmentSequenceHandler == null)
							Request.Errors.Add(String.Format("Invalid Price Modifier - ModifierValue-{0}", priceModifier));
						// "SO" must be tested before "S", because every "SO" token also starts
						// with "S".
						if (priceModifier.StartsWith("X")) Request.PriceModifiers.ConxAtSegments = segmentSequenceHandler;
						else if (priceModifier.StartsWith("SO")) Request.PriceModifiers.StopOverAtSegments = segmentSequenceHandler;
						else if (priceModifier.StartsWith("S")) Request.PriceModifiers.SegmentNumbers = segmentSequenceHandler;
					}
					else
						Request.Errors.Add(String.Format("Invalid Price Modifier with unbooked shop - ModifierValue-{0}", priceModifier));
					continue;
				}

				match = ChannelIdRegex.Match(priceModifier);
				if (match.Success)
				{
					SetChannelId(match.Value, Request);
					continue;
				}

				match = NsccOverrideRegex.Match(priceModifier);
				if (match.Success)
				{
					SetNsccId(match.Value, Request);
					continue;
				}

				match = FopRegex.Match(priceModifier);
				if (match.Success)
				{
					// The six digits after "FP" are stored as CreditCardNumber.
					Request.PriceModifiers.CreditCardNumber = match.Value.Substring(2);
					continue;
				}

				if (priceModifier == "OBX")
				{
					Request.PriceModifiers.ExcludeAllFees = true;
					continue;
				}

				if (priceModifier == "OBXF")
				{
					Request.PriceModifiers.ExcludeFopFees = true;
					continue;
				}

				if (priceModifier == "OBXT")
				{
					Request.PriceModifiers.ExcludeTicketingFees = true;
					continue;
				}
				Request.Errors.Add(String.Format("Invalid Price Modifier - ModifierValue-{0}", priceModifier));
			}
		}

		/// <summary>
		/// Tokens are matched in order against the search patterns. "I" (itinerary as booked) is
		/// allowed only on a booked shop, "N" sets a flag, and any other unmatched token adds an
		/// "Invalid Search Modifier" error.
		/// </summary>
		private void DecodeSearchModifiers()
		{
			if (String.IsNullOrEmpty(SearchModifierString)) return;
			Request.SearchModifiers = new SearchModifiers();
			// correct special cases.
			string replaced = SearchModifierString.Replace("/*", "**").Replace("//", "/*");
			string[] searchModifiers = replaced.Split('/');
			foreach (string searchModifier in searchModifiers)
			{
				if (searchModifier == "")
				{
					continue;
				} 

				Match match = CarrierPrefRegex.Match(searchModifier);
				if (match.Success)
				{
					SetSearchCarriers(match, Request);
					continue;
				}

				match = MultiAirportRegex.Match(searchModifier);
				if (match.Success)
				{
					SetMultiAirportPreference(match, Request);
					continue;
				}

				match = TimeRegex.Match(searchModifier);
				if (match.Success)
				{
					SetTimePreference(match, Request);
					continue;
				}

				match = InExCityRegex.Match(searchModifier);
				if (match.Success)
				{
					SetCityPref(match, Request);
					continue;
				}

				match = FlightTypeRegex.Match(searchModifier);
				if (match.Success)
				{
					SetFlightType(match.Value.Substring(1), Request);
					continue;
				}

				match = CabinPrefRegex.Match(searchModifier);
				if (match.Success)
				{
					SetCabinPreference(match.Value.Substring(1), Request);
					continue;
				}

				match = TimeReqRegex.Match(searchModifier);
				if (match.Success)
				{
					Request.SearchModifiers.RequestedTimeOfDay = match.Value.Substring(1);
					continue;
				}

				match = ConxRestRegex.Match(searchModifier);
				if (match.Success)
				{
					SetConxRestriction(match, Request);
					continue;
				}

				match = WindowSearchRegex.Match(searchModifier);
				if (match.Success)
				{
					SetWindowSearch(match, Request);
					continue;
				}

				match = InExAllianceRegex.Match(searchModifier);
				if (match.Success)
				{
					SetAlliancePref(match, Request);
					continue;
				}

				if (searchModifier == "I") {
					if (Request.IsBookedShopRequest) Request.SearchModifiers.ItineraryAsBooked = true;
					else Request.Errors.Add(String.Format("Invalid Search Modifier with unbooked shop -  ModifierValue-{0}", searchModifier));
					continue;
				}

				if (searchModifier == "N") {
					Request.SearchModifiers.IgnoreTravelScreenPref = true;
					continue;
				}
				Request.Errors.Add(String.Format("Invalid Search Modifier -  ModifierValue-{0}", searchModifier));
			}
		}

		/// <summary>
		/// Processes the leg level modifiers that follow each route's destination and sets the carrier, flight type, cabin and time of day preferences of the leg
		/// </summary>
		private void SetLegLevelModifiers()
		{
			// A route's Destination arrives with its leg options attached. For "LHRUA#.D",
			// Destination becomes "LHR", UA is added to IncludeOnlyCarriers and "D" to
			// FlightTypes.
			foreach (Route leg in Request.Routes)
			{
				string temp = leg.Destination;
				if (String.IsNullOrEmpty(temp)) continue;
				Match match = ConxLegRegex.Match(temp);
				if (match.Success)
				{
					// The matched connection text is cut out of the string before the three-letter
					// destination is read, so a connection marker does not shift the destination.
					leg.ConnectionPoint = match.Groups["code"].Value;
					temp = temp.Replace(match.Value, "");
				}
				// This needs at least three characters to remain. A shorter destination is cleared
				// so that the leg fails the route check.
				if (temp.Length < 3)
				{
					leg.Destination = null;
					continue;
				}
				leg.Destination = temp.Substring(0, 3);
				temp = temp.Remove(0, 3);
				// Flight type options start with '.', so adding a '/' before each '.' lets the
				// single split below separate them from carrier codes.
				string r = temp.Replace(".", "/.");

				//no leg level searches
				if (String.IsNullOrEmpty(r))
				{
					continue;
				}

				List<string> modifiers = r.Split('/').ToList();
				modifiers.RemoveAll(String.IsNullOrEmpty);
				foreach (string modifier in modifiers)
				{
					// A trailing '#' puts the carrier in IncludeOnlyCarriers, '-' in
					// ExcludeCarriers and no suffix in IncludeCarriers. Unlike the request-wide
					// carrier list, there is no limit and no check against mixing list types at
					// leg level.
					match = CarrierPrefRegex.Match(modifier);
					if (match.Success)
					{
						string cd = match.Groups["cd"].Value;
						if (match.Value.EndsWith("#"))
						{
							if (leg.IncludeOnlyCarriers == null) leg.IncludeOnlyCarriers = new List<string>();
							leg.IncludeOnlyCarriers.Add(cd);
						}
						else if (match.Value.EndsWith("-"))
						{
							if (leg.ExcludeCarriers == null) leg.ExcludeCarriers = new List<string>();
							leg.ExcludeCarriers.Add(cd);
						}
						else
						{
							if (leg.IncludeCarriers == null) leg.IncludeCarriers = new List<string>();
							leg.IncludeCarriers.Add(cd);
						}

					}
					else
					{
						match = FlightTypeRegex.Match(modifier);
						if (match.Success)
						{
							if (leg.FlightTypes == null) leg.FlightTypes = new List<string>();
							leg.FlightTypes.Add(match.Value.Substring(1));
						}
						else
						{
							match = CabinPrefRegex.Match(modifier);
							if (match.Success)
							{
								if (leg.CabinPreference == null) leg.CabinPreference = new List<string>();

								leg.CabinPreference.Add(match.Value.Substring(1));
							}
							else
							{
								// A leg keeps only one time of day; a later time option overwrites
								// an earlier one.
								match = TimeReqRegex.Match(modifier);
								if (match.Success)
								{
									leg.TimeOfDay = match.Value.Substring(1);
								}
								else
									Request.Errors.Add(String.Format("Invalid Leg Level Modifier - {0}", modifier));
							}
						}
					}
				}
			}
			// A leg with a null Origin takes the previous leg's Destination, so "LON-PAR" followed
			// by a leg with no origin starts from PAR. An empty string is not replaced, and a
			// first leg with no origin stays null.
			string previousLeg = null;
			foreach (var leg in Request.Routes)
			{
				if (leg.Origin == null)
					leg.Origin = previousLeg;
				previousLeg = leg.Destination;
			}
		}
		/// <summary>
		/// A trailing '-' adds the code to the excluded alliances, otherwise to the included ones;
		/// each list is created on first use.
		/// </summary>
		private static void SetAlliancePref(Match match, ShopRequest shopRequest)
		{
			string allianceCode = match.Groups["alliance"].Value;
			if (match.Value.EndsWith("-"))
			{
				if (shopRequest.SearchModifiers.ExcludeAllianceCarriers == null)
					shopRequest.SearchModifiers.ExcludeAllianceCarriers = new List<string>();
				shopRequest.SearchModifiers.ExcludeAllianceCarriers.Add(allianceCode);
			}
			else
			{
				if (shopRequest.SearchModifiers.IncludeAllianceCarriers == null)
					shopRequest.SearchModifiers.IncludeAllianceCarriers = new List<string>();
				shopRequest.SearchModifiers.IncludeAllianceCarriers.Add(allianceCode);
			}
		}

		private static void SetCabinPreference(string cabinType, ShopRequest shopRequest)
		{
			if (shopRequest.SearchModifiers.CabinPreferences == null)
				shopRequest.SearchModifiers.CabinPreferences = new List<string>();
			shopRequest.SearchModifiers.CabinPreferences.Add(cabinType);
		}

		private static void SetCityPref(Match match, ShopRequest shopRequest)
		{
			string city = match.Groups["city"].Value;
			if (match.Value.EndsWith("-"))
			{
				if (shopRequest.SearchModifiers.ExcludeConnectionCity == null)
					shopRequest.SearchModifiers.ExcludeConnectionCity = new List<string>();
				shopRequest.SearchModifiers.ExcludeConnectionCity.Add(city);
			}
			else
			{
				if (shopRequest.SearchModifiers.IncludeConnectionCity == null)
					shopRequest.SearchModifiers.IncludeConnectionCity = new List<string>();
				shopRequest.SearchModifiers.IncludeConnectionCity.Add(city);
			}
		}

		/// <summary>
		/// Only one of the three carrier lists may be used per request, and each holds at most
		/// three codes: the Count &gt; 2 check rejects the fourth. With "AA/BA/IB/LH", LH gets the
		/// maximum error. With "AA/BA-", BA gets the one-type error because IncludeCarriers already
		/// exists. When both limits are hit, only the maximum message is added.
		/// </summary>
		private static void SetSearchCarriers(Match match, ShopRequest shopRequest)
		{
			string carrierCode = match.Groups["cd"].Value;
			bool exceptionFlag = false;
			bool maxLimitFlag = false;
			if (match.Value.EndsWith("#"))
			{
				if (shopRequest.SearchModifiers.ExcludeCarriers == null && shopRequest.SearchModifiers.IncludeCarriers == null)
				{
					if (shopRequest.SearchModifiers.IncludeOnlyCarriers == null)
						shopRequest.SearchModifiers.IncludeOnlyCarriers = new List<string>();
					if (shopRequest.SearchModifiers.IncludeOnlyCarriers.Count > 2)
						maxLimitFlag = true;
					else
						shopRequest.SearchModifiers.IncludeOnlyCarriers.Add(carrierCode);
				}
				else
					exceptionFlag = true;
			}
			else if (match.Value.EndsWith("-"))
			{	
				if (shopRequest.SearchModifiers.IncludeCarriers == null && shopRequest.SearchModifiers.IncludeOnlyCarriers == null)
				{
					if (shopRequest.SearchModifiers.ExcludeCarriers == null)
						shopRequest.SearchModifiers.ExcludeCarriers = new List<string>();
					if (shopRequest.SearchModifiers.ExcludeCarriers.Count > 2)
						maxLimitFlag = true;
					else
						shopRequest.SearchModifiers.ExcludeCarriers.Add(carrierCode);
				}
				else
					exceptionFlag = true;
			}
			else
			{
				if (shopRequest.SearchModifiers.ExcludeCarriers == null && shopRequest.SearchModifiers.IncludeOnlyCarriers == null)
				{
					if (shopRequest.SearchModifiers.IncludeCarriers == null)
						shopRequest.SearchModifiers.IncludeCarriers = new List<string>();
					if (shopRequest.SearchModifiers.IncludeCarriers.Count > 2)
						maxLimitFlag = true;
					else
						shopRequest.SearchModifiers.IncludeCarriers.Add(carrierCode);
				}
				else
					exceptionFlag = true;
			}
			if (maxLimitFlag) shopRequest.Errors.Add(String.Format("Maximum of 3 carriers supported - {0}", match.Value));
			else if (exceptionFlag) shopRequest.Errors.Add(String.Format("Only one type of carrier pref supported - {0}", match.Value));
		}
		/// <summary>
		/// Only the first passenger-type modifier is used; a second one adds an error and leaves
		/// the first unchanged.
		/// </summary>
		private static void SetPaxTypeModifier(Match match, ShopRequest shopRequest)
		{
			if (shopRequest.PriceModifiers.PassengerTypeRequest == null)
				shopRequest.PriceModifiers.PassengerTypeRequest = new PaxOverrideRequest();
			else
			{
				shopRequest.Errors.Add(String.Format("Multiple Passenger type modifier - {0}", match.Value));
				return;
			}

			string passengerType = null;
			string personalGeography =null;
			// The "*" form applies one type to all passengers; "**" also sets IsPtcPriceOnly.
			if (match.Value.StartsWith("*"))
			{
				//all pax
				passengerType = SetPersonalGeography(match.Groups["allPax"].Value, out personalGeography);
				shopRequest.PriceModifiers.PassengerTypeRequest.OverrideAllPaxRequest = true;
				shopRequest.PriceModifiers.PassengerTypeRequest.OverridePaxType = passengerType;
				shopRequest.PriceModifiers.PassengerTypeRequest.PersonalGeographyModifier = personalGeography;
				shopRequest.PriceModifiers.PassengerTypeRequest.IsPtcPriceOnly = match.Value.StartsWith("**");
			}
			else
			{
				shopRequest.PriceModifiers.PassengerTypeRequest.PaxOverrides = new List<PaxTypeOverride>();
				// For paxGrp "1-2**CNN.3", the parts are "1-2**CNN" and "3". The first splits on
				// "**", giving numbers 1 and 2 with type CNN and IsPtcCodeOnly set. The second has
				// no '*', so its type comes from SetPersonalGeography(null), and a null result
				// falls back to "ADT" for number 3.
				string[] paxTypes = match.Groups["paxGrp"].Value.Split('.');
				foreach (string paxType in paxTypes)
				{
					var ptcFlag = paxType.Contains("**");
					string[] passenger = ptcFlag ? paxType.Split(new string[]{"**"}, StringSplitOptions.None) : paxType.Split('*');
					passengerType = passenger.Length > 1 ? passenger[1] : null;
					passengerType = SetPersonalGeography(passengerType, out personalGeography);
					string[] occurrence = passenger[0].Split('-');
					// The regex allows only single digits, so Convert.ToInt32 always receives a
					// digit here. A reversed range such as "3-1" adds no overrides, because the
					// while loop never runs.
					int start = Convert.ToInt32(occurrence[0]);
					if (occurrence.Length > 1)
					{
						int end = Convert.ToInt32(occurrence[1]);
						while (start <= end)
						{
							shopRequest.PriceModifiers.PassengerTypeRequest.PaxOverrides.Add(new PaxTypeOverride
							{
								PaxOverride = passengerType ?? "ADT",
								PersonalGeographyModifier = personalGeography,
							    IsPtcCodeOnly = ptcFlag,
								Number = (start).ToString()
							});
							start++;
						}
					}
					else
					{
						shopRequest.PriceModifiers.PassengerTypeRequest.PaxOverrides.Add(new PaxTypeOverride
						{
							PaxOverride = passengerType ?? "ADT",
							PersonalGeographyModifier = personalGeography,
							IsPtcCodeOnly = ptcFlag,
							Number = (start).ToString()
						});
					}
				}
			}
		}

		/// <summary>
		/// ".LON" sets both sell and ticketing city to LON; "LONPAR" sets sell city LON and
		/// ticketing city PAR.
		/// </summary>
		private static void SetSellTicketingCty(string value, ShopRequest shopRequest)
		{
			if (value.StartsWith("."))
			{
				//just one city entereed is sell city
				shopRequest.PriceModifiers.SellCity = value.Substring(1);
				shopRequest.PriceModifiers.TicketingCity = shopRequest.PriceModifiers.SellCity;
			}
			else
			{
				shopRequest.PriceModifiers.SellCity = value.Substring(0, 3);
				shopRequest.PriceModifiers.TicketingCity = value.Substring(3, 3);
			}
		}

		/// <summary>
		/// "*IP10" stores "10" as IncreasePercent and "*IF10" stores it as IncreaseAmount; the
		/// digits stay a string. A second increase modifier adds an error and is ignored.
		/// </summary>
		private static void SetIncreasePricing(string value, ShopRequest shopRequest)
		{
			if (shopRequest.PriceModifiers.IncreasePricing == null)
				shopRequest.PriceModifiers.IncreasePricing = new IncreasePricing();
			else
			{
				shopRequest.Errors.Add(String.Format("Multiple Increase price modifier - {0}", value));
				return;
			}
				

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
		/// Works like SetIncreasePricing: only one discount per request, with "*RP", "*FA" and
		/// "*FT" choosing which field gets the digits after the three-character prefix.
		/// </summary>
		private static void SetDiscountPricing(string value, ShopRequest shopRequest)
		{
			if (shopRequest.PriceModifiers.DiscountPricing == null)
				shopRequest.PriceModifiers.DiscountPricing = new DiscountPricing();
			else
			{
				shopRequest.Errors.Add(String.Format("Multiple Discount modifier - {0}", value));
				return;
			}


			if (value.StartsWith("*RP"))
			{
				shopRequest.PriceModifiers.DiscountPricing.DiscountPercent = value.Substring(3);
			}
			else if (value.StartsWith("*FA"))
			{
				shopRequest.PriceModifiers.DiscountPricing.DiscountAmount = value.Substring(3);
			}
			else if (value.StartsWith("*FT"))
			{
				shopRequest.PriceModifiers.DiscountPricing.DiscountAmtAfterTaxes = value.Substring(3);
			}
		}
	}
}
