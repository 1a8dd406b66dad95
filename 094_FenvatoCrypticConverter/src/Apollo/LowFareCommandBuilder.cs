/*
 * Builds one Apollo low-fare search entry as a single string starting with "FS", from a
 * LowCostFareSearch. GetCrypticEntrySearch chains three parts: the leg text from BuildLegs,
 * slash-led pricing modifiers from BuildPricingModifiers, and availability modifiers from
 * BuildAvailabilityModifiers. The availability builders share two outputs. One is an
 * itinerary-wide string passed by ref, and the other is a list with one modifier string per
 * routing leg, kept in leg order. A modifier that comes out the same on every leg is usually
 * written once to the itinerary string. Otherwise each leg's value is appended to that leg's slot,
 * and BuildLegs prints it right after the leg's destination.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter.Apollo
{
    internal class LowFareCommandBuilder
    {
        /// <summary>
        /// Gets the cryptic entry search.
        /// </summary>
        /// <param name="search">The search.</param>
        internal string GetCrypticEntrySearch(LowCostFareSearch search)
        {
            // The passenger count is written only when there is more than one passenger. With two
            // passengers the entry starts "FS2"; with one or none it goes straight to the legs.
            string displayCommand = string.Empty;

            if (search.Passengers != null && search.Passengers.Count > 1)
                displayCommand = search.Passengers.Count.ToString(CultureInfo.InvariantCulture);

            string pricingModifiers = BuildPricingModifiers(search);

            string availabilityModifiers = string.Empty;

            // One empty slot per routing leg, in routing order. The availability builders append
            // to slot i, and BuildLegs reads slot i for leg i, so the list must stay the same
            // length as Routing.
            List<string> legAvailabilityModifiers = search.Routing.Select(p => string.Empty).ToList();
            // This must run before BuildLegs, because it fills legAvailabilityModifiers, which
            // BuildLegs reads per leg.
            BuildAvailabilityModifiers(search, out availabilityModifiers, legAvailabilityModifiers);

            string legs = BuildLegs(search.Routing, legAvailabilityModifiers);

            // The order is fixed: count, legs, pricing modifiers, then the itinerary-wide
            // availability modifiers.
            var pricingCommand = string.Format(CultureInfo.InvariantCulture, "FS{0}{1}{2}{3}", displayCommand, legs, pricingModifiers, availabilityModifiers);

            return pricingCommand;
        }

        /// <summary>
        /// Joins legs into one string as origin, date, destination and that leg's modifiers. The
        /// origin is left out when it equals the previous leg's destination. For legs AAA-BBB,
        /// BBB-CCC, DDD-AAA the result is "AAA{d1}BBB{m1}{d2}CCC{m2}--DDD{d3}AAA{m3}". An empty or
        /// null routing gives an empty string.
        /// </summary>
        private string BuildLegs(Collection<AirAvailabilitySearch> routing, List<string> legModifiers)
        {
            string result = string.Empty;

            if (routing != null && routing.Any())
            {
                string lastDestination = string.Empty;
                int i = 0;
                foreach (AirAvailabilitySearch leg in routing)
                {
                    var legString = string.Empty;
                    
                    // The origin is printed for the first leg and whenever the trip does not
                    // continue from the last destination. Only such a break (not the first leg)
                    // gets the "--" separator.
                    if (string.IsNullOrEmpty(lastDestination) || !lastDestination.Equals(leg.Origin.Code))
                    {
                        if (!string.IsNullOrEmpty(lastDestination))
                            legString = "--" + legString;

                        legString += leg.Origin.Code;
                    }

                    // legModifiers is indexed by position, so it must hold at least as many
                    // entries as there are legs.
                    result += legString + leg.DepartureDate.ToDDMMMFormatString() + leg.Destination.Code + legModifiers[i];
                    
                    lastDestination = leg.Destination.Code;
                    i++;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the pricing modifiers.
        /// </summary>
        /// <param name="search">The search.</param>
        private string BuildPricingModifiers(LowCostFareSearch search)
        {
            // Each non-empty group is added as "/" plus the group, in the fixed order below. Empty
            // groups add nothing.
            string pricingModifiers = string.Empty;

            // The private fare PCC is fetched first but added last, after a "-".
            var privateFareCodeCommand = GetPrivateFarePcc(search);

            string modifierGroup = GetCrypticPassengerTypeModifiers(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetPrivateFaresAccountCode(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetPrivateFareContractCode(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetPrivateOrPublicFareInclusionModifiers(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;


            modifierGroup = GetPlatingCarrierModifier(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetFarePenalty(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetNoFareRestrictions(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetTaxExemptCodes(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetCurrency(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetDiscountModifier(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            modifierGroup = GetAdvancedPurchase(search);
            if (!string.IsNullOrEmpty(modifierGroup))
                pricingModifiers = pricingModifiers + "/" + modifierGroup;

            // The PCC is attached only when some other pricing modifier exists. For example,
            // passenger modifier "N1-1+1-2*INF" and PCC "ABC" give "/N1-1+1-2*INF-*ABC". A PCC on
            // its own is dropped.
            if (!string.IsNullOrEmpty(pricingModifiers) && !string.IsNullOrEmpty(privateFareCodeCommand))
                pricingModifiers = pricingModifiers + "-" + privateFareCodeCommand;

            return pricingModifiers;

        }

        /// <summary>
        /// Uses the first passenger that has both a discount code and an amount or percent, giving
        /// "*" + code + amount. Discounts on later passengers are ignored.
        /// </summary>
        private string GetDiscountModifier(LowCostFareSearch search)
        {

            Person person = search.Passengers.FirstOrDefault(p => !string.IsNullOrEmpty(p.DiscountCode) && !string.IsNullOrEmpty(p.AmountOrPercent));
            if (person != null)
            {
                return "*" + person.DiscountCode + person.AmountOrPercent;
            }

            return string.Empty;
        }

        private string GetCurrency(LowCostFareSearch search)
        {
            string modifier = string.Empty;
            if (search.Currency != null)
            {
                modifier = ":" + search.Currency.Code;
            }

            return modifier;
        }

        /// <summary>
        /// Checks run in priority order. ExemptAllTaxes gives ":TE". Otherwise the first country
        /// code gives ":TE-XX*", and otherwise the first tax code gives ":TE-XX". Only the first
        /// entry of either collection is used.
        /// </summary>
        private string GetTaxExemptCodes(LowCostFareSearch search)
        {
            string modifier = string.Empty;

            if (search.ExemptAllTaxes)
            {
                modifier = ":TE";
            }
            else
                if (search.ExemptTaxCountryCodes != null && search.ExemptTaxCountryCodes.Any())
                {
                    modifier = string.Format(CultureInfo.InvariantCulture, ":TE-{0}*", search.ExemptTaxCountryCodes.First());
                }
                else
                    if (search.ExemptTaxCodes != null && search.ExemptTaxCodes.Any())
                    {
                        modifier = string.Format(CultureInfo.InvariantCulture, ":TE-{0}", search.ExemptTaxCodes.First());
                    }

            return modifier;
        }

        private string GetNoFareRestrictions(LowCostFareSearch search)
        {
            string modifier = string.Empty;

            if (search.DisallowFaresWithRestrictions)
            {
                modifier = "NR";
            }

            return modifier;
        }

        /// <summary>
        /// Pads the percentage to at least two digits: 5 gives "PE05", 25 gives "PE25", and 100
        /// stays "PE100".
        /// </summary>
        private string GetFarePenalty(LowCostFareSearch search)
        {
            string modifier = string.Empty;

            if (search != null)
            {
                if (search.AllowedFarePenaltyPercentage.HasValue)
                {
                    modifier = "PE" + search.AllowedFarePenaltyPercentage.Value.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
                }
            }

            return modifier;
        }

        private string GetPrivateFarePcc(LowCostFareSearch search)
        {
            string privateFarePccModifier = !string.IsNullOrEmpty(search.PrivateFarePcc) ? "*" + search.PrivateFarePcc : string.Empty;
            return privateFarePccModifier;
        }

        private string GetPrivateFareContractCode(LowCostFareSearch search)
        {
            string privateFareContractCodeModifier = !string.IsNullOrEmpty(search.PrivateFareContractCode) ? "@@" + search.PrivateFareContractCode : string.Empty;
            return privateFareContractCodeModifier;
        }

        /// <summary>
        /// Builds "-" + code, with ":" inserted when only exact account-code matches are wanted.
        /// Code "ABC" gives "-:ABC", which becomes "/-:ABC" in the pricing modifiers. The match
        /// flag has no effect without a code.
        /// </summary>
        private string GetPrivateFaresAccountCode(LowCostFareSearch search)
        {
            string validate = search.IncludeOnlyFaresWithAccountCodeMatch ? ":" : string.Empty;

            string privateFareAccountModifier = !string.IsNullOrEmpty(search.PrivateFareAccountCode) ? "-" + validate + search.PrivateFareAccountCode : string.Empty;
            return privateFareAccountModifier;
        }

        private string GetPlatingCarrierModifier(LowCostFareSearch search)
        {
            string platingCarrierModifier = search.PlatingCarrier != null ? "C" + search.PlatingCarrier.Code : string.Empty;
            return platingCarrierModifier;
        }

        /// <summary>
        /// The first matching branch wins, so order matters. Airline-private only gives ":A".
        /// Agency-private only gives ":G". Neither private kind gives ":N", whatever the published
        /// flag says. Published excluded with net-only gives ":C". Any other case with published
        /// excluded gives ":P". All other combinations add nothing.
        /// </summary>
        private string GetPrivateOrPublicFareInclusionModifiers(LowCostFareSearch search)
        {
            string PrivateOrPublicFareInclusionModifiers = string.Empty;

            if (!search.IncludePublishedFares &&
              search.IncludeAirlinePrivateFares &&  !search.IncludeAgencyPrivateFares)
            {
                PrivateOrPublicFareInclusionModifiers = ":A";
            }
            else
                if (!search.IncludePublishedFares &&
                  !search.IncludeAirlinePrivateFares && search.IncludeAgencyPrivateFares)
            {
                PrivateOrPublicFareInclusionModifiers = ":G";
            }
            else
                if (!search.IncludeAgencyPrivateFares &&
                     !search.IncludeAirlinePrivateFares)
                {
                    PrivateOrPublicFareInclusionModifiers = ":N";
                }
                else  if (!search.IncludePublishedFares &&  search.IncludeNetFaresOnly)
                {
                    PrivateOrPublicFareInclusionModifiers = ":C";
                }
            else 
                    if (!search.IncludePublishedFares)
                {
                    PrivateOrPublicFareInclusionModifiers = ":P";
                }
            
            return PrivateOrPublicFareInclusionModifiers;
        }

        private string GetCrypticPassengerTypeModifiers(LowCostFareSearch search)
        {
            // A lone adult needs no passenger modifier. Otherwise each passenger is numbered as
            // "1-k" and joined with "+", and non-adults get "*" + type code. For an adult plus a
            // 5-year-old child the result is "N1-1+1-2*C05".
            if (search.Passengers.Count == 1 && search.Passengers.First().PassengerType == PassengerType.Adult)
                return string.Empty;
            else
            {
                string modifier = "N";
                for (int i = 0; i < search.Passengers.Count; i++)
                {
                    modifier += "1-" + (i + 1) + (search.Passengers[i].PassengerType == PassengerType.Adult ? string.Empty : "*" + GetPassengerTypeCode(search.Passengers[i]));
                    if (i != search.Passengers.Count - 1)
                    {
                        modifier = modifier + "+";
                    }
                }

                return modifier;
            }
        }

        private string GetPassengerTypeCode(Person person)
        {
            switch (person.PassengerType)
            {
                case PassengerType.Adult:
                    return "ADT";
                case PassengerType.Child:
                  // A child with a known age is coded "C" + the age as two digits (7 gives "C07").
                  // Without an age the code is "CHD".
                  return person.Age != null ? "C" + person.Age.Value.ToString("00", CultureInfo.InvariantCulture) : "CHD";

                case PassengerType.Infant:
                    return "INF";

                // For a passenger type code, the passenger's own type code is used as given.
                case PassengerType.PassengerTypeCode:
                    return person.SpecificPassengerTypeCode;
            }

            // Any passenger type not handled by the switch gives no code, leaving just "*" after
            // the passenger number.
            return string.Empty;
        }

        /// <summary>
        /// The call order sets the order of modifiers within each leg slot and in the itinerary
        /// string. Connection points come first, then carriers, connection counts, multi-airport,
        /// time window and cabin class, then connection-time limits.
        /// </summary>
        private void BuildAvailabilityModifiers(LowCostFareSearch search, out string availabilityModifiers, List<string> legModifiers)
        {
            availabilityModifiers = string.Empty;
            // Connection points always go to the per-leg slots, even when every leg has the same
            // points.
            BuildConnectionPoints(search, legModifiers);

            BuildCarrierAndAllianceModifiers(search, ref availabilityModifiers, legModifiers);

            BuildNumberOfConnectionsAllowedModifiers(search, ref availabilityModifiers, legModifiers);
            BuildMultiAirportInclusionModifiers(search, ref availabilityModifiers, legModifiers);
            BuildPeriodOfDayTimeWindowModifiers(search, ref availabilityModifiers, legModifiers);

            BuildCabinClassModifiers(search, ref availabilityModifiers, legModifiers);


            // The connection-time limits always apply to the whole itinerary and are never split
            // per leg.
            availabilityModifiers = availabilityModifiers + GetMaximumConnectionTime(search);
            availabilityModifiers = availabilityModifiers + GetRestrictOvernightItineraries(search);

            // A single "/" is put in front of everything gathered. Most pieces already start with
            // their own "/", so a carrier piece "/-AA" becomes "//-AA".
            if (!string.IsNullOrEmpty(availabilityModifiers))
                availabilityModifiers = "/" + availabilityModifiers;
        }

        /// <summary>
        /// Formats the value to four digits: 600 gives "/ROI0600". A null value adds nothing.
        /// </summary>
        private string GetRestrictOvernightItineraries(LowCostFareSearch search)
        {
            string result = string.Empty;

            if (search.RestrictOvernightConnectionTime != null)
                result = "/ROI" + search.RestrictOvernightConnectionTime.Value.ToString("0000", CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Formats the value to four digits: 90 gives "/RMC0090". A null value adds nothing.
        /// </summary>
        private string GetMaximumConnectionTime(LowCostFareSearch search)
        {
            string result = string.Empty;

            if (search.RestrictConnectionTime != null)
                result = "/RMC" + search.RestrictConnectionTime.Value.ToString("0000", CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Only the first matching rule is used for each leg. Exactly 00:01 gives ".M", 10:01 gives
        /// ".N" and 16:01 gives ".E". Any other non-zero time gives ".HHMM" (14:30 gives ".1430").
        /// Midnight or no time adds nothing. Because the three fixed times are checked first, they
        /// never produce ".HHMM".
        /// </summary>
        private void BuildPeriodOfDayTimeWindowModifiers(LowCostFareSearch search, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            getAvailabilityModifiers(search.Routing,
                new Collection<KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>>
            {
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => ".M", p => p.Time.Equals(new TimeSpan(0, 1, 0))),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => ".N", p => p.Time.Equals(new TimeSpan(10, 1, 0))),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => ".E", p => p.Time.Equals(new TimeSpan(16, 1, 0))),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "." + p.Time.Value.Hours.ToString("00", CultureInfo.InvariantCulture) + p.Time.Value.Minutes.ToString("00", CultureInfo.InvariantCulture), p => p.Time.HasValue && !p.Time.Equals(new TimeSpan(0, 0, 0))),
            }, ref itineraryAvailMofifiers, legModifiers);
        }

        /// <summary>
        /// Uses "/M" + origin code when only the origin may be chosen freely, "/M" + destination
        /// code when only the destination may, and a bare "/M" when both may. Neither flag adds
        /// nothing.
        /// </summary>
        private void BuildMultiAirportInclusionModifiers(LowCostFareSearch search, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            getAvailabilityModifiers(search.Routing,
                new Collection<KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>>
            {
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "/M"  + p.Origin.Code, p => p.AllowFactoryToDetermineCityOrAirportForOrigin && !p.AllowFactoryToDetermineCityOrAirportForDestination),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "/M"  + p.Destination.Code, p => !p.AllowFactoryToDetermineCityOrAirportForOrigin && p.AllowFactoryToDetermineCityOrAirportForDestination),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "/M", p => p.AllowFactoryToDetermineCityOrAirportForOrigin && p.AllowFactoryToDetermineCityOrAirportForDestination),
            }, ref itineraryAvailMofifiers, legModifiers);
        }

        /// <summary>
        /// Applies each (text, condition) pair to every leg. A leg collects the text of the first
        /// matching pair, or of every matching pair when isAcumulable is true. If every leg ends
        /// with the same non-empty string, it is appended once to the itinerary string after
        /// prefix. Otherwise each non-empty leg string is appended, after prefix, to that leg's
        /// slot in legModifiers.
        /// </summary>
        private void getAvailabilityModifiers(Collection<AirAvailabilitySearch> items, Collection<KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>> mappings,
                ref string itineraryAvailMofifiers, List<string> legModifiers, string prefix = "", bool isAcumulable = false)
        {
            List<string> perLegModifiers = new List<string>();

            // One empty entry per leg, so a leg that matches nothing still has a slot and blocks
            // the all-legs-equal case.
            items.ToList().ForEach(p => perLegModifiers.Add(string.Empty));

            foreach (AirAvailabilitySearch item in items)
            {
                foreach (var mapping in mappings)
                {

                    if (mapping.Value(item))
                    {
                        // The slot is found with IndexOf on the routing collection, which returns
                        // the first position holding this leg object.
                        perLegModifiers[items.IndexOf(item)] = perLegModifiers[items.IndexOf(item)] + mapping.Key(item);
                        if (!isAcumulable)
                            break;
                    }
                }
            }

            // An empty routing gives zero distinct values, so it takes the per-leg branch and its
            // loop does nothing.
            if (perLegModifiers.Distinct().Count() == 1 && !string.IsNullOrEmpty(perLegModifiers.First()))
            {
                itineraryAvailMofifiers = itineraryAvailMofifiers + prefix + perLegModifiers.First();
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (!string.IsNullOrEmpty(perLegModifiers[i]))
                        legModifiers[i] = legModifiers[i] + prefix + perLegModifiers[i];
                }
            }
        }

        /// <summary>
        /// Per leg, the cabin comes from the leg's own class of service if set. Otherwise it uses
        /// the search-wide preferred class, and otherwise an entry in
        /// PreferredClassOfServicePerSector, keyed by the 1-based leg number. "#" is added when the
        /// leg allows a cabin downgrade.
        /// </summary>
        private void BuildCabinClassModifiers(LowCostFareSearch search, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            List<string> perLegModifier = search.Routing.Select(p => string.Empty).ToList();
            
            foreach (AirAvailabilitySearch routing in search.Routing)
            {
                string classOfSevice = string.Empty;
                int leg = search.Routing.IndexOf(routing);
                if (routing.ClassOfService != ClassOfService.Unknown)
                {
                    classOfSevice += GetClassOfServiceModifier(routing.ClassOfService);
                }
                else
                    if (search.PreferredClassOfService!= ClassOfService.Unknown)
                    {
                        classOfSevice += GetClassOfServiceModifier(search.PreferredClassOfService);
                    }
                    else
                    if (search.PreferredClassOfServicePerSector.Keys.Contains(leg + 1))
                    {
                        classOfSevice += GetClassOfServiceModifier(search.PreferredClassOfServicePerSector[leg + 1]);
                    }
                if (!string.IsNullOrEmpty(classOfSevice)) 
                    perLegModifier[leg] += classOfSevice + (routing.AllowCabinDowngradeForLowCostFareSearch ? "#" : string.Empty);
            }

            // Cabin strings that differ between legs are appended to each leg slot without a "/".
            // When every leg has the same string, it is written once as "/" + value, or not at all
            // if empty.
            if (perLegModifier.Distinct().Count() > 1)
            {
                for (int i = 0; i < perLegModifier.Count; i++)
                {
                    legModifiers[i] = legModifiers[i] + perLegModifier[i];
                }

            }
            else
                itineraryAvailMofifiers= itineraryAvailMofifiers + (!string.IsNullOrEmpty(perLegModifier.Distinct().Single()) ?
                    "/" + perLegModifier.Distinct().Single()
                    : string.Empty);

        }

        /// <summary>
        /// Adds "AP" only when advance-purchase restrictions are disallowed.
        /// </summary>
        private string GetAdvancedPurchase(LowCostFareSearch search)
        {
            if (!search.DisallowAdvancePurchaseRestrictions)
                return string.Empty;

            return "AP";

        }

        /// <summary>
        /// Returns "¤" followed by one letter per known class. Any other class, including Unknown,
        /// gives an empty string, so the "¤" is dropped too.
        /// </summary>
        private string GetClassOfServiceModifier(ClassOfService classOfService)
        {
            string classOfServiceModifier = "¤";

            switch (classOfService)
            {
                case ClassOfService.Economy:
                    classOfServiceModifier += "Y";
                    break;
                    
                case ClassOfService.PremiumEconomy:
                    classOfServiceModifier += "W";
                    break;

                case ClassOfService.Business:
                    classOfServiceModifier += "C";
                    break;

                case ClassOfService.First:
                    classOfServiceModifier += "F";
                    break;

                case ClassOfService.PremiumFirst: 
                    classOfServiceModifier += "P";
                    break;
                
                default:
                    classOfServiceModifier = string.Empty;
                    break;
            }

            return classOfServiceModifier;
        }

        /// <summary>
        /// For each leg with connection points, writes "X-" and the point codes joined by ".", each
        /// followed by its own flag from getConnectionPointModifier. For example, "X-AAA.BBB#".
        /// Legs without points get nothing.
        /// </summary>
        private void BuildConnectionPoints(LowCostFareSearch search, List<string> legModifiers)
        {
            // Sized from legModifiers rather than Routing, so the two lists must have the same
            // length.
            List<string> connectionPointModifiers = legModifiers.Select(p => string.Empty).ToList();
            foreach (AirAvailabilitySearch item in search.Routing.Where(p => p.ConnectionPoints.Any()))
            {
                connectionPointModifiers[search.Routing.IndexOf(item)] += "X-";
                for (int i = 0; i < item.ConnectionPoints.Count; i++)
                {
                    connectionPointModifiers[search.Routing.IndexOf(item)] += item.ConnectionPoints[i].Location.Code + getConnectionPointModifier(item.ConnectionPoints[i], item);
                    if (i != item.ConnectionPoints.Count - 1)
                    {
                        connectionPointModifiers[search.Routing.IndexOf(item)] += ".";
                    }
                }
            }

            for (int i = 0; i < connectionPointModifiers.Count; i++)
            {
                legModifiers[i] = legModifiers[i] + connectionPointModifiers[i];
            }
        }

        /// <summary>
        /// "-" is returned when the point is allowed in all three positions and the leg excludes
        /// its listed points. "#" is returned when the point is allowed first, the leg allows one
        /// connection, does not exclude the points, and routes only through them. Every other case
        /// gives an empty string.
        /// </summary>
        private string getConnectionPointModifier(ConnectionPointSearchItem connectionPoint, AirAvailabilitySearch leg)
        {
            if (connectionPoint.AllowAsFirstPoint && connectionPoint.AllowAsSecondPoint && connectionPoint.AllowAsThirdPoint && leg.SpecifiedConnectionPointsShouldBeExcluded)
                return "-";
            else
                if (connectionPoint.AllowAsFirstPoint && leg.AllowOneConnection && !leg.SpecifiedConnectionPointsShouldBeExcluded && leg.SpecifiedRoutingOnlyUsingConnectionPoints)
                {
                    return "#";
                }

            return string.Empty;
        }

        /// <summary>
        /// Gathers every matching flag per leg (accumulating), each result prefixed with "/..". A
        /// leg with direct flights and one connection gives "/..D1". Results go into local lists
        /// first, so the check below can reject a full set before anything reaches the real
        /// outputs.
        /// </summary>
        private void BuildNumberOfConnectionsAllowedModifiers(LowCostFareSearch search, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            List<string> connectionsModifiers = search.Routing.Select(p => string.Empty).ToList();
            string iterenaryConnectionsModifiers = string.Empty;

            getAvailabilityModifiers(search.Routing,
                new Collection<KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>>
            {
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "D", p => p.IncludeDirectFlights),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "N", p => p.IncludeDirectNonstopFlights),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "I", p => p.IncludeInterlineConnections),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "O", p => p.IncludeOnlineConnections),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "1", p => p.AllowOneConnection),
                new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "2", p => p.AllowTwoConnections),
            }, ref iterenaryConnectionsModifiers, connectionsModifiers, "/..", true);

            // The itinerary result is added unless it contains all six flags D, N, O, I, 1 and 2
            // at once. A result with every flag is dropped, and an empty result adds nothing.
            if(!iterenaryConnectionsModifiers.Contains("D") || !iterenaryConnectionsModifiers.Contains("N") || !iterenaryConnectionsModifiers.Contains("O") || !iterenaryConnectionsModifiers.Contains("I") || !iterenaryConnectionsModifiers.Contains("1") || !iterenaryConnectionsModifiers.Contains("2"))
                itineraryAvailMofifiers = itineraryAvailMofifiers + iterenaryConnectionsModifiers;

            for (int i = 0; i < connectionsModifiers.Count; i++)
            {
                // The same all-six-flags rule is applied to each leg's result before it is added
                // to that leg's slot.
                if (!connectionsModifiers[i].Contains("D") || !connectionsModifiers[i].Contains("N") || !connectionsModifiers[i].Contains("O") || !connectionsModifiers[i].Contains("I") || !connectionsModifiers[i].Contains("1") || !connectionsModifiers[i].Contains("2"))
                    legModifiers[i] = legModifiers[i] + connectionsModifiers[i];
            }
        }

        /// <summary>
        /// For each leg, joins the first carrier code of every carrier search item with ".", and
        /// prefixes a sign taken from the first item's search type. Two items AA and BB marked
        /// Preferred give "#AA.BB".
        /// </summary>
        private void BuildCarrierAndAllianceModifiers(LowCostFareSearch search, ref string availabilityModifiers, List<string> legModifiers)
        {
            // Throws only when every leg mixes more than one carrier search type.
            if (search.Routing.All(p => p.CarrierSearchItems.Select(s=>s.SearchType).Distinct().Count() > 1))
            {
                throw new NotSupportedException("Diferent type carrier search per leg not supported");
            }

            List<string> carrierModifiers = search.Routing.Select(p => string.Empty).ToList();

            for (int i = 0; i < search.Routing.Count; i++)
            {
                for (int carrierIndex = 0; carrierIndex < search.Routing[i].CarrierSearchItems.Count; carrierIndex++)
                {
                    carrierModifiers[i] = carrierModifiers[i] + (carrierIndex == 0 ? string.Empty : ".") + search.Routing[i].CarrierSearchItems[carrierIndex].Carriers.First().Code;
                }

                if (!string.IsNullOrEmpty(carrierModifiers[i]) && search.Routing[i].CarrierSearchItems.Count > 0)
                {
                    carrierModifiers[i] = getCarrierSufix(search.Routing[i].CarrierSearchItems.First().SearchType) + carrierModifiers[i];
                }
            }

            // Identical carrier strings on all legs become one "/" entry on the itinerary, or
            // nothing when all are empty. Otherwise each non-empty leg string goes to its own slot
            // with a "/".
            if (carrierModifiers.Distinct().Count() == 1)
            {
                if (!string.IsNullOrEmpty(carrierModifiers.First()))
                    availabilityModifiers = availabilityModifiers + "/" + carrierModifiers.First();
            }
            else
            {
                for (int i = 0; i < carrierModifiers.Count; i++)
                {
                    if (!string.IsNullOrEmpty(carrierModifiers[i]))
                    {
                        legModifiers[i] = legModifiers[i] + "/" + carrierModifiers[i];
                    }
                }
            }

        }

        /// <summary>
        /// Maps the carrier search type to its prefix: only-selected gives "-", include gives "+",
        /// preferred gives "#", and any other type gives no prefix.
        /// </summary>
        private string getCarrierSufix(CarrierSearchType carrierSearchType)
        {
            switch (carrierSearchType)
            {
                case CarrierSearchType.OnlySelectedCarrier:
                    return "-";
                    
                case CarrierSearchType.IncludeCarrier:
                    return "+";

                case CarrierSearchType.Preferred:
                    return "#";
                
                default:
                    return string.Empty;
            }
        }
    }
}
