/*
 * Builds one cryptic low-fare search command from a LowCostFareSearch. The command is "FS", an
 * optional passenger count, the legs, then pricing modifiers behind "+" and availability modifiers
 * behind "++". GetCrypticEntrySearch creates a list with one empty string per routing leg, in the
 * same order as the legs. The availability builders append to it, and BuildLegs writes each entry
 * right after that leg's destination. Each availability builder adds a modifier once for the whole
 * itinerary when every leg shares it, or to each leg on its own when they differ, so availability
 * modifiers must be built before the legs.
 */
namespace Fenvato.CrypticConverter.Elsavan
{
    using System.Linq;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Search;
    using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

    /// <summary>
    /// Provides mecanism to build a Low Fare commands
    /// </summary>
    internal class LowFareCommandBuilder
    {
        /// <summary>
        /// Creates a Low Fare entry from a LowFareSearch instance
        /// </summary>
        /// <param name="search">A LowFareSearch instance</param>
        /// <returns>An Low Fare cryptic entry (e.g FSNYCATL03JUN)</returns>
        internal string GetCrypticEntrySearch(LowCostFareSearch search)
        {
            // The count is written only when there are two or more passengers. A null list, an
            // empty list or a single passenger adds no number, so three passengers give "FS3..."
            // and one gives plain "FS...".
            string passengerCount = string.Empty;

            if (search.Passengers != null && search.Passengers.Count > 1)
            {
                passengerCount = search.Passengers.Count.ToString(CultureInfo.InvariantCulture);
            }

            string pricingModifiers = this.BuildPricingModifiers(search);
             
            string availabilityModifiers = string.Empty;

            // Holds one entry per leg, matched to search.Routing by position.
            // BuildAvailabilityModifiers appends to it and BuildLegs reads it, so it must be
            // filled before BuildLegs runs.
            List<string> legModifiers = search.Routing.Select(p => string.Empty).ToList();
            this.BuildAvailabilityModifiers(search, out availabilityModifiers, legModifiers);
            
            string legs = BuildLegs(search.Routing, legModifiers);

            // Parts go in a fixed order: count, legs with their per-leg modifiers, then the "+"
            // pricing block, then the "++" itinerary-level availability block. Either block is
            // empty when it has nothing to say.
            string command = string.Format(CultureInfo.InvariantCulture, "FS{0}{1}{2}{3}", passengerCount, legs, pricingModifiers, availabilityModifiers);

            return command;
        }

        /// <summary>
        /// Each leg is written as origin, the date text from ToDDMMMFormatString, destination and
        /// that leg's modifiers. The origin is left out when it equals the previous destination.
        /// When it differs, "--" comes before it to mark the break, so NYC-ATL then ATL-MIA gives
        /// "NYC&lt;d1&gt;ATL&lt;d2&gt;MIA", while NYC-ATL then ORL-MIA gives
        /// "NYC&lt;d1&gt;ATL--ORL&lt;d2&gt;MIA". legModifiers must have at least as many entries as
        /// there are legs.
        /// </summary>
        private string BuildLegs(Collection<AirAvailabilitySearch> routing, List<string> legModifiers)
        {
            string legs = string.Empty;
            if (routing != null && routing.Any())
            {
                string previousSectorDestination = string.Empty;
                int legIndex = 0;

                foreach (AirAvailabilitySearch route in routing)
                {
                    string separator = string.Empty;
                    // The first leg always writes its origin, because there is no previous
                    // destination yet. The match uses string.Equals, so it is case-sensitive.
                    if (string.IsNullOrEmpty(previousSectorDestination) || !previousSectorDestination.Equals(route.Origin.Code))
                    {
                        if (!string.IsNullOrEmpty(previousSectorDestination))
                        {
                            separator += "--";
                        }

                        separator += route.Origin.Code;
                    }

                    legs += separator + route.DepartureDate.ToDDMMMFormatString() + route.Destination.Code + legModifiers[legIndex];
                    previousSectorDestination = route.Destination.Code;

                    legIndex++;
                }
            }

            return legs;
        }

        #region Pricing modifiers
        /// <summary>
        /// Modifiers are added in a fixed order. The private fare PCC is looked up first but only
        /// added at the end, and only when some other pricing modifier exists. A search whose only
        /// pricing setting is a PCC therefore produces no "+" block at all. For example, currency
        /// code "USD" with PCC "ABC" gives "+:USD*ABC".
        /// </summary>
        private string BuildPricingModifiers(LowCostFareSearch search)
        {
            string pricingModifiers = string.Empty;

            string privatePcc = this.GetPrivateFarePcc(search);
            pricingModifiers += this.GetCrypticPassengerTypeModifiers(search);
            pricingModifiers += this.GetTaxExemptCodes(search);
            pricingModifiers += this.GetPrivateFaresAccountCode(search);
            pricingModifiers += this.GetPrivateFareContractCode(search);
            pricingModifiers += this.GetPrivateOrPublicFareInclusionModifiers(search);
            pricingModifiers += this.GetPlatingCarrierModifier(search);
            pricingModifiers += this.GetFarePenalty(search);
            pricingModifiers += this.GetNoFareRestrictions(search);
            pricingModifiers += this.GetCurrency(search);
            pricingModifiers += this.GetDiscountModifier(search);
            pricingModifiers += this.GetAdvancedPurchase(search);

            if (!string.IsNullOrEmpty(pricingModifiers))
            {
                pricingModifiers = "+" + pricingModifiers + privatePcc;
            }

            return pricingModifiers;
        }

        /// <summary>
        /// Adds ":AP" only when DisallowAdvancePurchaseRestrictions is set, and nothing otherwise.
        /// </summary>
        private string GetAdvancedPurchase(LowCostFareSearch search)
        {
            if (!search.DisallowAdvancePurchaseRestrictions)
            {
                return string.Empty;
            }

            return ":AP";
        }

        /// <summary>
        /// Only the first passenger with both a discount code and an amount or percent is used, and
        /// later passengers are ignored. DiscountCode "X" with AmountOrPercent "10" gives "*X10".
        /// </summary>
        private string GetDiscountModifier(LowCostFareSearch search)
        {
            Person person = search.Passengers.FirstOrDefault(p => !string.IsNullOrEmpty(p.DiscountCode) && !string.IsNullOrEmpty(p.AmountOrPercent));

            if (person == null)
            {
                return string.Empty;
            }

            return "*" + person.DiscountCode + person.AmountOrPercent;
        }

        /// <summary>
        /// Adds ":" and the currency code when a currency is set, and nothing when Currency is
        /// null.
        /// </summary>
        private string GetCurrency(LowCostFareSearch search)
        {
            string currency = string.Empty;

            if (search.Currency != null)
            {
                currency = ":" + search.Currency.Code;
            }

            return currency;
        }

        /// <summary>
        /// The choices are checked in priority order: exempting all taxes beats country codes,
        /// which beat tax codes. Only the first entry of a list is used. A country code "US" gives
        /// "/TE-US*", a tax code gives "/TE-" and the code with no star, and the "/" is added only
        /// when something was chosen.
        /// </summary>
        private string GetTaxExemptCodes(LowCostFareSearch search)
        {
            string taxExemptCodes = string.Empty;
            if (search.ExemptAllTaxes)
            {
                taxExemptCodes = "TE";
            }
            else if (search.ExemptTaxCountryCodes != null && search.ExemptTaxCountryCodes.Any())
            {
                taxExemptCodes = string.Format(CultureInfo.InvariantCulture, "TE-{0}*", search.ExemptTaxCountryCodes.First());
            }
            else if (search.ExemptTaxCodes != null && search.ExemptTaxCodes.Any())
            {
                taxExemptCodes = string.Format(CultureInfo.InvariantCulture, "TE-{0}", search.ExemptTaxCodes.First());
            }

            taxExemptCodes = !string.IsNullOrEmpty(taxExemptCodes) ? "/" + taxExemptCodes : string.Empty;
            return taxExemptCodes;
        }

        /// <summary>
        /// Adds ":NR" only when DisallowFaresWithRestrictions is set.
        /// </summary>
        private string GetNoFareRestrictions(LowCostFareSearch search)
        {
            string noFareRestrictions = string.Empty;

            if (search.DisallowFaresWithRestrictions)
            {
                noFareRestrictions = ":NR";
            }

            return noFareRestrictions;
        }

        /// <summary>
        /// The percentage is left-padded with zeros to at least two characters, so 5 becomes
        /// "/PE05" and 100 stays "/PE100". No value gives an empty string.
        /// </summary>
        private string GetFarePenalty(LowCostFareSearch search)
        {
            string allowedFarePenalty = string.Empty;

            if (search != null)
            {
                if (search.AllowedFarePenaltyPercentage != null)
                {
                    allowedFarePenalty = "/PE" + search.AllowedFarePenaltyPercentage.Value.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
                }
            }

            return allowedFarePenalty;
        }

        /// <summary>
        /// Returns "*" plus the PCC. BuildPricingModifiers puts it at the very end of the pricing
        /// block.
        /// </summary>
        private string GetPrivateFarePcc(LowCostFareSearch search)
        {
            string pcc = !string.IsNullOrEmpty(search.PrivateFarePcc) ? "*" + search.PrivateFarePcc : string.Empty;
            return pcc;
        }

        /// <summary>
        /// Returns "@@" followed by the contract code, or nothing when there is no code.
        /// </summary>
        private string GetPrivateFareContractCode(LowCostFareSearch search)
        {
            string fareContractCode = !string.IsNullOrEmpty(search.PrivateFareContractCode) ? "@@" + search.PrivateFareContractCode : string.Empty;
            return fareContractCode;
        }

        /// <summary>
        /// The ":" after "/-" appears only when account-code matching is required, and only when an
        /// account code exists. Code "ACC" with matching on gives "/-:ACC", and without matching
        /// gives "/-ACC".
        /// </summary>
        private string GetPrivateFaresAccountCode(LowCostFareSearch search)
        {
            string aso = search.IncludeOnlyFaresWithAccountCodeMatch ? ":" : string.Empty;
            string privateAccountCode = !string.IsNullOrEmpty(search.PrivateFareAccountCode) ? "/-" + aso + search.PrivateFareAccountCode : string.Empty;
            return privateAccountCode;
        }

        /// <summary>
        /// Adds "/C" and the plating carrier code when a plating carrier is set.
        /// </summary>
        private string GetPlatingCarrierModifier(LowCostFareSearch search)
        {
            string restrictPlatingCarrier = search.PlatingCarrier != null ? "/C" + search.PlatingCarrier.Code : string.Empty;
            return restrictPlatingCarrier;
        }

        /// <summary>
        /// The first rule that matches wins. Published fares off with only airline private fares on
        /// gives ":A", and with only agency private fares on gives ":G". Both private kinds off
        /// gives ":N", whatever the published setting. The ":C" and ":P" rules are reached only
        /// when published fares are off and both private kinds are on, and IncludeNetFaresOnly
        /// picks ":C". Published fares on with any private kind on gives nothing.
        /// </summary>
        private string GetPrivateOrPublicFareInclusionModifiers(LowCostFareSearch search)
        {
            string privateOrPublicFareInclusionMofifierModifier = string.Empty;

            if (!search.IncludePublishedFares && search.IncludeAirlinePrivateFares && !search.IncludeAgencyPrivateFares)
            {
                privateOrPublicFareInclusionMofifierModifier = ":A";
            }
            else if (!search.IncludePublishedFares && !search.IncludeAirlinePrivateFares && search.IncludeAgencyPrivateFares)
            {
                privateOrPublicFareInclusionMofifierModifier = ":G";
            }
            else if (!search.IncludeAgencyPrivateFares && !search.IncludeAirlinePrivateFares)
            {
                privateOrPublicFareInclusionMofifierModifier = ":N";
            }
            else if (!search.IncludePublishedFares && search.IncludeNetFaresOnly)
            {
                privateOrPublicFareInclusionMofifierModifier = ":C";
            }
            else if (!search.IncludePublishedFares)
            {
                privateOrPublicFareInclusionMofifierModifier = ":P";
            }

            return privateOrPublicFareInclusionMofifierModifier;
        }

        /// <summary>
        /// The modifier is written only when at least one passenger is not an adult. Then every
        /// passenger is listed by 1-based position and separated by dots. Adults are a bare number,
        /// and other passengers are number, "*", an optional extra "*" and their type code. An
        /// adult followed by a child aged 8 gives "P1.2*C08", or "P1.2**C08" when that child has
        /// OnlyPriceThisPassengerTypeCode set.
        /// </summary>
        private string GetCrypticPassengerTypeModifiers(LowCostFareSearch search)
        {
            string passengerTypeModifier = string.Empty;

            if (search.Passengers.Any(p => p.PassengerType != PassengerType.Adult))
            {
                int counter = 1;
                foreach (Person passenger in search.Passengers)
                {
                    // The first entry gets no dot, because the accumulated string is still empty
                    // at that point.
                    string separator = !string.IsNullOrEmpty(passengerTypeModifier) ? "." : string.Empty;
                    string passengerIndex = counter.ToString(CultureInfo.InvariantCulture);

                    if (passenger.PassengerType != PassengerType.Adult)
                    {
                        string aso = passenger.OnlyPriceThisPassengerTypeCode ? "*" : string.Empty;
                        string ptc = GetPassengerTypeCode(passenger);

                        passengerTypeModifier += string.Format(CultureInfo.InvariantCulture, "{0}{1}*{2}{3}", separator, passengerIndex, aso, ptc);
                    }
                    else
                    {
                        passengerTypeModifier += string.Format(CultureInfo.InvariantCulture, "{0}{1}", separator, passengerIndex);
                    }

                    counter++;
                }

                if (!string.IsNullOrEmpty(passengerTypeModifier))
                {
                    passengerTypeModifier = "P" + passengerTypeModifier;
                }
            }

            return passengerTypeModifier;
        }

        /// <summary>
        /// A child with an age gets "C" and a two-digit age, so age 5 gives "C05", and a child
        /// without an age gets "CHD". PassengerTypeCode returns the passenger's own code unchanged,
        /// and any other type gives an empty string.
        /// </summary>
        private string GetPassengerTypeCode(Person person)
        {
            switch (person.PassengerType)
            {
                case PassengerType.Adult:
                    return "ADT";
                case PassengerType.Child:
                    if (person.Age != null)
                    {
                        return "C" + person.Age.Value.ToString("00", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        return "CHD";
                    }

                case PassengerType.Infant:
                    return "INF";
                case PassengerType.PassengerTypeCode:
                    return person.SpecificPassengerTypeCode;
                default:
                    return string.Empty;
            }
        }

        #endregion Pricing modifiers
        #region Availability Modifiers

        /// <summary>
        /// Builders run in a fixed order, and each adds either to the itinerary-level string or to
        /// the per-leg entries. Connection points only ever go to legs. The "++" prefix depends
        /// only on the itinerary-level string, so modifiers that land only on legs never add "++".
        /// </summary>
        private void BuildAvailabilityModifiers(LowCostFareSearch search, out string availabilityModifiers, List<string> legModifiers)
        {
            availabilityModifiers = string.Empty;

            BuildConnectionPoints(search, legModifiers);
            BuildCarrierAndAllianceModifiers(search, ref availabilityModifiers, legModifiers);
            availabilityModifiers += this.GetMaximumConnectionTime(search);
            availabilityModifiers += this.GetRestrictOvernightItineraries(search);

            BuildMultiAirportInclusionModifiers(search, ref availabilityModifiers, legModifiers);
            BuildPeriodOfDayTimeWindowModifiers(search, ref availabilityModifiers, legModifiers);
            BuildCabinClassModifiers(search, ref availabilityModifiers, legModifiers);

            BuildNumberOfConnectionsAllowedModifiers(search, ref availabilityModifiers, legModifiers);
            if (!string.IsNullOrEmpty(availabilityModifiers))
            {
                availabilityModifiers = "++" + availabilityModifiers;
            }
        }

        /// <summary>
        /// Builds "X-" and the leg's connection point codes, each with its own suffix, in a
        /// separate list. It then appends that list to legModifiers leg by leg. A leg through DFW
        /// and ORD with no suffixes gets "X-DFW.ORD", and legs without connection points get
        /// nothing.
        /// </summary>
        private void BuildConnectionPoints(LowCostFareSearch search, List<string> legModifiers)
        {
            List<string> modifiers = legModifiers.Select(p => string.Empty).ToList();
            foreach (var routeWithConnectionPoint in search.Routing.Where(p => p.ConnectionPoints.Any()))
            {
                modifiers[search.Routing.IndexOf(routeWithConnectionPoint)] += "X-";

                // Dots go only between points, so there is none after the last one.
                for (int index = 0; index < routeWithConnectionPoint.ConnectionPoints.Count; index++)
                {
                    modifiers[search.Routing.IndexOf(routeWithConnectionPoint)] += routeWithConnectionPoint.ConnectionPoints[index].Location.Code + getConnectionPointModifier(routeWithConnectionPoint.ConnectionPoints[index], routeWithConnectionPoint);

                    if (index != routeWithConnectionPoint.ConnectionPoints.Count - 1)
                    {
                        modifiers[search.Routing.IndexOf(routeWithConnectionPoint)] += ".";
                    }
                }
            }

            for (int index = 0; index < modifiers.Count; index++)
            {
                legModifiers[index] = legModifiers[index] + modifiers[index];
            }
        }

        /// <summary>
        /// "-" requires the point to be allowed as first, second and third point, and the leg to
        /// exclude the specified points. "#" requires the point to be allowed as first point and
        /// the leg to allow one connection, not exclude points, and route only through the
        /// specified points. Any other case adds no suffix.
        /// </summary>
        private string getConnectionPointModifier(ConnectionPointSearchItem connectionPoint, AirAvailabilitySearch leg)
        {
            if (connectionPoint.AllowAsFirstPoint && connectionPoint.AllowAsSecondPoint && connectionPoint.AllowAsThirdPoint && leg.SpecifiedConnectionPointsShouldBeExcluded)
            {
                return "-";
            }
            else if (connectionPoint.AllowAsFirstPoint && leg.AllowOneConnection && !leg.SpecifiedConnectionPointsShouldBeExcluded && leg.SpecifiedRoutingOnlyUsingConnectionPoints)
            {
                return "#";
            }

            return string.Empty;
        }

        /// <summary>
        /// The value is zero-padded to four digits, so 90 gives "/ROI0090". A null value adds
        /// nothing.
        /// </summary>
        private string GetRestrictOvernightItineraries(LowCostFareSearch search)
        {
            string restrictOvernightItineraries = string.Empty;
            if (search.RestrictOvernightConnectionTime != null)
            {
                restrictOvernightItineraries = "/ROI" + search.RestrictOvernightConnectionTime.Value.ToString("0000", CultureInfo.InvariantCulture);
            }

            return restrictOvernightItineraries;
        }

        /// <summary>
        /// Same four-digit padding as the overnight modifier, so 45 gives "/RMC0045".
        /// </summary>
        private string GetMaximumConnectionTime(LowCostFareSearch search)
        {
            string maximumConnectionLayover = string.Empty;
            if (search.RestrictConnectionTime != null)
            {
                maximumConnectionLayover = "/RMC" + search.RestrictConnectionTime.Value.ToString("0000", CultureInfo.InvariantCulture);
            }

            return maximumConnectionLayover;
        }

        /// <summary>
        /// The exact times 00:01, 10:01 and 16:01 map to ".M", ".N" and ".E". Any other
        /// non-midnight time becomes "." and HHmm, so 14:30 gives ".1430". A null time or midnight
        /// adds nothing. Because only the first matching mapping is used, the three special times
        /// never also get the numeric form.
        /// </summary>
        private void BuildPeriodOfDayTimeWindowModifiers(LowCostFareSearch search, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            getAvailabilityModifiers(
                search.Routing,
                 new Collection<KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>> {
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => ".M", p => p.Time == new TimeSpan(0, 1, 0)),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => ".N", p => p.Time == new TimeSpan(10, 1, 0)),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => ".E", p => p.Time == new TimeSpan(16, 1, 0)),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "." + p.Time.Value.Hours.ToString("00", CultureInfo.InvariantCulture) + p.Time.Value.Minutes.ToString("00", CultureInfo.InvariantCulture), p => p.Time.HasValue && p.Time != new TimeSpan(0, 0, 0))
                },
                 ref itineraryAvailMofifiers,
                 legModifiers
                );
        }

        /// <summary>
        /// A leg with only the origin flag gives "/M." and the origin code, and one with only the
        /// destination flag gives "/M." and the destination code. A leg with both flags gives a
        /// bare "/M".
        /// </summary>
        private void BuildMultiAirportInclusionModifiers(LowCostFareSearch search, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            getAvailabilityModifiers(
                search.Routing,
                 new Collection<KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>> {
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "/M." + p.Origin.Code, p => p.AllowFactoryToDetermineCityOrAirportForOrigin && !p.AllowFactoryToDetermineCityOrAirportForDestination),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "/M." + p.Destination.Code, p => !p.AllowFactoryToDetermineCityOrAirportForOrigin && p.AllowFactoryToDetermineCityOrAirportForDestination),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "/M", p => p.AllowFactoryToDetermineCityOrAirportForOrigin && p.AllowFactoryToDetermineCityOrAirportForDestination)
                },
                 ref itineraryAvailMofifiers,
                 legModifiers
                );
        }

        /// <summary>
        /// For each leg, the mappings are tested in order. Without isAcumulable only the first
        /// match's text is used, and with it every match is joined in order. When all legs end up
        /// with the same non-empty text, it is added once, with the prefix, to the itinerary
        /// string. Otherwise each leg with text gets it added to its own entry. Legs ".M" and ".M"
        /// give ".M" once, while ".M" and "" put ".M" on the first leg only.
        /// </summary>
        private void getAvailabilityModifiers(Collection<AirAvailabilitySearch> items, Collection<KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>> mappings, ref string itineraryAvailMofifiers, List<string> legModifiers, string prefix = "", bool isAcumulable = false)
        {
            List<string> perLegModifiers = new List<string>();
            items.ToList().ForEach(p => perLegModifiers.Add(string.Empty));

            foreach (var routeItem in items)
            {
                foreach (var mapping in mappings)
                {
                    if (mapping.Value(routeItem))
                    {
                        perLegModifiers[items.IndexOf(routeItem)] += mapping.Key(routeItem);

                        if (!isAcumulable)
                        {
                            break;
                        }
                    }
                }
            }

            // Distinct().Count() == 1 means every leg produced the same text. When that text is
            // empty, nothing is added anywhere.
            if (perLegModifiers.Distinct().Count() == 1 && !string.IsNullOrEmpty(perLegModifiers.First()))
            {
                itineraryAvailMofifiers += prefix + perLegModifiers.First();
            }
            else
            {
                for (int counter = 0; counter < items.Count; counter++)
                {
                    if (!string.IsNullOrEmpty(perLegModifiers[counter]))
                    {
                        legModifiers[counter] += prefix + perLegModifiers[counter];
                    }
                }
            }
        }

        /// <summary>
        /// Each leg's cabin comes from the leg's own class, else the search's preferred class, else
        /// the per-sector dictionary, whose keys are 1-based leg numbers. "#" is added when the leg
        /// allows cabin downgrade. Two Business legs give "-BUSNS" once for the whole itinerary,
        /// while Economy and Business put "-ECON" and "-BUSNS" on their own legs.
        /// </summary>
        private void BuildCabinClassModifiers(LowCostFareSearch search, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            List<string> perLegModifiers = search.Routing.Select(p => string.Empty).ToList();
            foreach (var route in search.Routing)
            {
                string cabinClassModifier = string.Empty;
                int counter = search.Routing.IndexOf(route);

                if (route.ClassOfService != ClassOfService.Unknown)
                {
                    cabinClassModifier += GetClassOfServiceModifier(route.ClassOfService);
                }
                else if (search.PreferredClassOfService != ClassOfService.Unknown)
                {
                    cabinClassModifier += GetClassOfServiceModifier(search.PreferredClassOfService);
                }
                else if (search.PreferredClassOfServicePerSector.Keys.Contains(counter + 1))
                {
                    cabinClassModifier += GetClassOfServiceModifier(search.PreferredClassOfServicePerSector[counter + 1]);
                }

                if (!string.IsNullOrEmpty(cabinClassModifier))
                {
                    perLegModifiers[counter] += cabinClassModifier + (route.AllowCabinDowngradeForLowCostFareSearch ? "#" : string.Empty);
                }
            }

            // When the legs differ, every entry is copied, including empty ones. When they are all
            // the same, the single shared value goes to the itinerary, and an empty shared value
            // adds nothing.
            if (perLegModifiers.Distinct().Count() > 1)
            {
                for (int index = 0; index < perLegModifiers.Count; index++)
                {
                    legModifiers[index] += perLegModifiers[index];
                }
            }
            else
            {
                itineraryAvailMofifiers += perLegModifiers.Distinct().Single();
            }
        }

        /// <summary>
        /// Unknown maps to an empty string, which BuildCabinClassModifiers treats as "no cabin for
        /// this leg".
        /// </summary>
        private string GetClassOfServiceModifier(ClassOfService classOfService)
        {
            switch (classOfService)
            {
                case ClassOfService.Economy:
                    return "-ECON";
                case ClassOfService.PremiumEconomy:
                    return "-PREME";
                case ClassOfService.Business:
                    return "-BUSNS";
                case ClassOfService.First:
                    return "-FIRST";
                case ClassOfService.PremiumFirst:
                    return "-PREMF";
                case ClassOfService.Unknown:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Every flag that is set adds its code, with "/.." in front. A leg allowing direct flights
        /// and one connection gives "/..D1". Results first go to aux, or to the local per-leg list,
        /// so they can be checked before they are copied.
        /// </summary>
        private void BuildNumberOfConnectionsAllowedModifiers(LowCostFareSearch search, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            List<string> perLegModifiers = search.Routing.Select(p => string.Empty).ToList();
            string aux = string.Empty;
            getAvailabilityModifiers(
                search.Routing,
                new Collection<KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>>
                {
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "D", p => p.IncludeDirectFlights),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "N", p => p.IncludeDirectNonstopFlights),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "I", p => p.IncludeInterlineConnections),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "O", p => p.IncludeOnlineConnections),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "1", p => p.AllowOneConnection),
                    new KeyValuePair<Func<AirAvailabilitySearch, string>, Func<AirAvailabilitySearch, bool>>(p => "2", p => p.AllowTwoConnections),
                },
                ref aux,
                perLegModifiers,
                "/..",
                true
                );

            // The itinerary-level text is added only when at least one of the six codes is
            // missing, so a text that contains all of D, N, O, I, 1 and 2 is dropped. The "/.."
            // prefix contains none of these characters, so it does not affect the check.
            if (!aux.Contains("D") || !aux.Contains("N") || !aux.Contains("O") || !aux.Contains("I") || !aux.Contains("1") || !aux.Contains("2"))
            {
                itineraryAvailMofifiers += aux;
            }

            for (int index = 0; index < perLegModifiers.Count; index++)
            {
                // Each leg gets the same six-code check before its text is appended. Empty entries
                // pass the check but add nothing.
                if (!perLegModifiers[index].Contains("D") || !perLegModifiers[index].Contains("N") || !perLegModifiers[index].Contains("O") || !perLegModifiers[index].Contains("I") || !perLegModifiers[index].Contains("1") || !perLegModifiers[index].Contains("2"))
                {
                    legModifiers[index] += perLegModifiers[index];
                }
            }
        }

        /// <summary>
        /// Collects each distinct pair of code and search type across all legs, using only the
        /// first carrier of each item. A pair found on every leg is added once to the itinerary,
        /// for example "/XX#". Otherwise it is appended to each leg that has it.
        /// </summary>
        private void BuildCarrierAndAllianceModifiers(LowCostFareSearch search, ref string availabilityModifiers, List<string> legModifiers)
        {
            var searchItems = search.Routing.SelectMany(route => route.CarrierSearchItems).Select(p => new { Code = p.Carriers.First().Code, Type = p.SearchType }).Distinct().ToList();

            for (int i = 0; i < searchItems.Count; i++)
            {
                // A pair counts as itinerary-wide only when every leg has an item with the same
                // search type and the same first-carrier code.
                if (search.Routing.All(p => p.CarrierSearchItems.Any(o => o.SearchType == searchItems[i].Type && o.Carriers.First().Code == searchItems[i].Code)))
                {
                    availabilityModifiers += "/" + searchItems[i].Code + getCarrierSufix(searchItems[i].Type);
                }
                else
                {
                    List<AirAvailabilitySearch> routing = search.Routing.Where(route => route.CarrierSearchItems.Any(p => p.SearchType == searchItems[i].Type && p.Carriers.First().Code == searchItems[i].Code)).ToList();

                    foreach (AirAvailabilitySearch route in routing)
                    {
                        legModifiers[search.Routing.IndexOf(route)] += "/" + searchItems[i].Code + getCarrierSufix(searchItems[i].Type);
                    }
                }
            }
        }

        /// <summary>
        /// Exclude gives "-" and Preferred gives "#". IncludeCarrier and any other value add no
        /// suffix.
        /// </summary>
        private string getCarrierSufix(CarrierSearchType carrierSearchType)
        {
            switch (carrierSearchType)
            {
                case CarrierSearchType.ExcludeCarrier:
                    return "-";
                case CarrierSearchType.Preferred:
                    return "#";
                case CarrierSearchType.IncludeCarrier:
                default:
                    return string.Empty;
            }
        }
        #endregion Availability Modifiers
    }
}
