/*
 * Builds cryptic command strings for air availability, low fare shop, fare quote, quote-and-store
 * and best buy requests from air leg and passenger models. CreateRequestedEntry picks one builder
 * by entry type. Each builder joins modifier fragments from private helpers and inherited
 * base-class helpers in a fixed order, because the position of each fragment is part of the
 * command syntax. For low fare shop, availability modifiers are split into itinerary-wide text and
 * per-leg text: a list with one string per leg is filled by BuildAvailabilityModifiers and then
 * read by BuildAirLegs, so those two calls must run in that order. The helpers here keep no state
 * between calls, and the only field is the injected booking file service.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Core.Properties;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.TravelData;
using Fenvato.Smartpanel.Core.Interfaces;

namespace Fenvato.Smartpanel.Core.Services
{
    public class ElsavanEntriesService : BaseEntriesService, IElsavanEntriesService
    {
        /// <summary>
        /// Prefix that marks a time-of-day value holding a plus/minus window around the departure
        /// time. GetTimeCrypticModifier and GetTimeWindowModifier check for it with StartsWith.
        /// </summary>
        private const string PlusMinus = "+-";
        /// <summary>
        /// Time-of-day value meaning the window is read from AirAvailabilityModifiers.TimeWindow
        /// rather than from the selected value itself.
        /// </summary>
        private const string Policy = "POLICY";
        /// <summary>
        /// OB fee exclusion codes. GetOBFeesModifier picks at most one of them, checking all fees
        /// first, then payment fees, then ticketing fees, so the first flag that is set wins.
        /// </summary>
        private const string ExcludeAllOBFeesModifier = "OBX";
        private const string ExcludeTicketingOBFeesModifier = "OBXT";
        private const string ExcludeFOPOBFeesModifier = "OBXF";
        /// <summary>
        /// Matches "+-" or "+/-" so that only the size of a policy window is kept. For example,
        /// "+/-2" becomes "2".
        /// </summary>
        private const string WindowPolicyPattern = @"\+-|\+/-";

        /// <summary>
        /// The same service is also passed to the base constructor, and this class keeps its own
        /// reference to it.
        /// </summary>
        private readonly IBookingFileService bookingFileService;

        /// <summary>
        /// Elsavan entries service created
        /// </summary>
        public ElsavanEntriesService(IBookingFileService bookingFileService) : base(bookingFileService)
        {
            this.bookingFileService = bookingFileService;
        }

        /// <summary>
        /// Creates the requested entry.
        /// </summary>
        /// <param name="typeRequested">The type requested.</param>
        /// <param name="airLegs"></param>
        /// <param name="passengers"></param>
        /// <returns></returns>
        public string CreateRequestedEntry(CrypticEntryType typeRequested, IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers)
        {
            // Stays empty for any entry type the switch does not handle, so the caller gets ""
            // rather than an exception.
            var entry = string.Empty;
            switch (typeRequested)
            {
                case CrypticEntryType.AirAvailability:
                    // Availability is built from the first leg only. First throws when the list is
                    // empty, so at least one leg is required.
                    entry = CreateAirAvailabilityEntry(airLegs.First(), passengers);
                    break;
                case CrypticEntryType.LowFareShop:
                    // false marks an unbooked search, so the seat count and the period-of-day
                    // modifiers are included and no ":BI" is added.
                    entry = CreateLowFareShopEntry(airLegs, passengers, false);
                    break;
                case CrypticEntryType.LowFareShopWithBooking:
                    // true marks a booked itinerary, so the seat count is omitted and the time
                    // window and ":BI" modifiers are appended.
                    entry = CreateLowFareShopEntry(airLegs, passengers, true);
                    break;
                case CrypticEntryType.QuoteOnly:
                    entry = CreateQuoteOnlyEntry(airLegs, passengers);
                    break;
                case CrypticEntryType.QuoteAndStore:
                    entry = CreateQuoteAndStoreEntry(airLegs, passengers);
                    break;
                case CrypticEntryType.BestBuy:
                    entry = CreateBestBuyEntry(airLegs, passengers);
                    break;
            }

            return entry;
        }

        /// <summary>
        /// Creates the air availability entry.
        /// </summary>
        /// <param name="airLeg"></param>
        /// <param name="passengers"></param>
        /// <returns></returns>
        public override string CreateAirAvailabilityEntry(IAirLegModel airLeg, IList<IBasePassengerModel> passengers)
        {
            // Example: a leg from LON to NYC departing on 5 March gives "A05MarLONNYC". It is
            // upper-cased at the end to "A05MARLONNYC".
            var availabilityEntry = string.Format(CultureInfo.InvariantCulture, "A{0}{1}{2}",
                airLeg.DepartureDate.ToString("ddMMM", CultureInfo.InvariantCulture),
                airLeg.From,
                airLeg.To);

            // Check whether carrier connection required.
            var carrierConnectionModifierReady = IsCarrierConnectionRequired(airLeg);

            //Add carrier modifier if connection is not required.
            if (!carrierConnectionModifierReady)
            {
                // Example: CarrierIncludeExclude "AA.BA" with type "E" adds "/AA-/BA-".
                availabilityEntry += GetCarrierCrypticModifiers(airLeg.AirAvailabilityModifiers);
            }


            //Add via modifier
            availabilityEntry += GetViaModifiers(airLeg);


            //Add Routing (DIRECT/CONNECTING) modifier
            availabilityEntry += GetFlightRoutingModifiers(airLeg.AirAvailabilityModifiers);


            //Add Reduce Flight Times modifier
            if (airLeg.AirAvailabilityModifiers.ReduceFlightTimesCheck && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.ReduceFlightTimesText))
            {
                availabilityEntry += string.Empty;
            }


            //Add Reduce Overnights Option modifier
            if (airLeg.AirAvailabilityModifiers.ReduceOvernightsCheck && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.ReduceOvernightsText))
            {
                availabilityEntry += string.Empty;
            }

            //Add Multiple Airpot Connections modifier
            if (airLeg.AirAvailabilityModifiers.MultipleAirportConnections)
            {
                availabilityEntry += string.Empty;
            }


            //Add Time Modifier
            availabilityEntry += GetTimeCrypticModifier(airLeg);


            //Add seat availability modifier
            var totalOfSeats = GetTotalOfSeats(passengers.OfType<IPassengerModel>().ToList());
            // With 3 seats this adds "@3". With one seat or none it adds nothing.
            availabilityEntry += GetMinimumSeatsAvailableCrypticModifier(totalOfSeats);


            //Add Fare code
            if (!string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.AirAvailabilityBooingCode))
            {
                // With several seats the "@n" is already in the entry, so the booking code follows
                // it directly, for example "@3Y". With one seat its own "@" is added, giving "@Y".
                availabilityEntry += totalOfSeats > 1 ? airLeg.AirAvailabilityModifiers.AirAvailabilityBooingCode : string.Format("@{0}", airLeg.AirAvailabilityModifiers.AirAvailabilityBooingCode);
            }

            // Add carrier modifier if connection has been made.
            if (carrierConnectionModifierReady)
            {
                // Runs after every other modifier, so the carrier connection ends up at the very
                // end of the entry.
                availabilityEntry = SetCarrierConnectionModifier(airLeg.AirAvailabilityModifiers.CarrierIncludeExclude, availabilityEntry);
            }

            //Add multi-airport modifier for expanding origin and destination airports
            availabilityEntry = availabilityEntry.Replace(airLeg.From + airLeg.To, GetMultiAirportsModifiers(airLeg));

            // Upper-casing also turns the month abbreviation from ddMMM into capitals, for example
            // "Mar" into "MAR".
            return availabilityEntry.ToUpperInvariant();
        }

        /// <summary>
        /// Creates the low fare shop entry.
        /// </summary>
        /// <param name="airLegs"></param>
        /// <param name="passengers"></param>
        /// <param name="isBookedItinerary"></param>
        /// <returns></returns>
        public override string CreateLowFareShopEntry(IList<IAirLegModel> airLegs,
            IList<IBasePassengerModel> passengers, bool isBookedItinerary)
        {
            // Returned as "" when there are no legs.
            var lowFareShopEntry = string.Empty;
            var totalSeatsCount = string.Empty;

            // Getting the seats of number of seats
            if (!isBookedItinerary)
            {
                var seatsCount = GetTotalOfSeats(passengers.OfType<IPassengerModel>().ToList());
                // A single seat adds nothing. Two seats give "FS2" followed by the rest of the
                // entry.
                totalSeatsCount = seatsCount > 1 ? seatsCount.ToString(CultureInfo.InvariantCulture) : string.Empty;
            }

            if (airLegs.Any())
            {
                // Build the pricing modifiers.
                var pricingModifier = BuildPricingModifiers(airLegs.First(), passengers, !isBookedItinerary);

                // Iterates through the air legs and build the travel routing to include in the search.
                var routingModifiers = Enumerable.Repeat(string.Empty, airLegs.Count).ToList();
                var availabilityModifiers = BuildAvailabilityModifiers(airLegs, routingModifiers, !isBookedItinerary);
                var travelItineraryModifiers = BuildAirLegs(airLegs, routingModifiers, isBookedItinerary);

                // Layout: "FS", then the seat count, then legs with their per-leg modifiers, then
                // "+pricing", then "++availability".
                lowFareShopEntry = string.Format(CultureInfo.InvariantCulture, "FS{0}{1}{2}{3}",
                    totalSeatsCount,
                    travelItineraryModifiers,
                    pricingModifier,
                    availabilityModifiers);
            }

            return lowFareShopEntry;
        }

        /// <summary>
        /// Creates the low fare shop including available itinerary search entry for FC screen
        /// </summary>
        /// <param name="airLegs"></param>
        /// <param name="passengers"></param>
        /// <returns></returns>
        public override string CreateLowFareShopWithItineraryEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers)
        {
            var pricingSegments = GetPricingSegments(airLegs);
            // An empty passenger array means the pricing part carries no passenger modifiers.
            // false selects the booked-itinerary discount form.
            var pricingModifier = BuildPricingModifiers(airLegs.First(), new IPassengerModel[0], false);
            // Passing false as the unbooked flag means the time window modifier and ":BI" are
            // appended for the first leg.
            var availabilityModifiers = BuildAvailabilityModifiers(airLegs.First(), false);

            // Unlike the plain low fare shop, this entry starts with "FS+" followed by pricing
            // segments rather than leg routings.
            return string.Format(CultureInfo.InvariantCulture, "FS+{0}{1}{2}", pricingSegments, pricingModifier, availabilityModifiers);
        }

        /// <summary>
        /// Creates the quote only entry.
        /// </summary>
        /// <param name="airLegs"></param>
        /// <param name="passengers"></param>
        /// <returns></returns>
        public override string CreateQuoteOnlyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers)
        {
            // Only passengers that implement IPassengerPricingModel take part in quoting. Other
            // passenger types are dropped.
            var requestedPassengers = passengers.OfType<IPassengerPricingModel>().ToList();

            // The discount is read from the first leg and later appended after every passenger in
            // the "P" section.
            var discountModifier = GetDiscountModifierWithBookedItinerary(airLegs.First().AirPricingModifiers);

            var pricingPassengers = GetPricingPassengersEntry(requestedPassengers, discountModifier);

            var pricingSegments = GetPricingSegments(airLegs);

            // An empty passenger list makes the passenger-type part empty. isLowFareShop false
            // means no leading "+", and ":MM" is allowed when both stays are lifted.
            string pricingModifiers = BuildQuotingPricingModifiers(airLegs.First(), new List<IPassengerModel>(), false);

            // A slash is added only in front of a part that has text. With no passengers and no
            // segments the entry is "FQA" followed directly by the modifiers.
            var segmentBar = !string.IsNullOrEmpty(pricingSegments) ? "/" : string.Empty;
            var passengersBar = !string.IsNullOrEmpty(pricingPassengers) ? "/" : string.Empty;

            return string.Format(CultureInfo.InvariantCulture, "FQA{0}{1}{2}{3}{4}", passengersBar, pricingPassengers, segmentBar, pricingSegments, pricingModifiers);
        }

        /// <summary>
        /// Creates the quote and store entry.
        /// </summary>
        /// <param name="airLegs"></param>
        /// <param name="passengers"></param>
        /// <returns></returns>
        public override string CreateQuoteAndStoreEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers)
        {
            var requestedPassengers = passengers.OfType<IPassengerPricingModel>().ToList();

            var discountModifier = GetDiscountModifierWithBookedItinerary(airLegs.First().AirPricingModifiers);

            var pricingPassengers = GetPricingPassengersEntry(requestedPassengers, discountModifier);

            var pricingSegments = GetPricingSegments(airLegs);

            string pricingModifiers = BuildQuotingPricingModifiers(airLegs.First(), new List<IPassengerModel>(), false);

            // Slashes are always written here, so empty passengers give "FQ//" followed by the
            // segments.
            return string.Format(CultureInfo.InvariantCulture, "FQ/{0}/{1}{2}", pricingPassengers, pricingSegments, pricingModifiers);
        }

        /// <summary>
        /// Creates the best buy entry.
        /// </summary>
        /// <param name="airLegs"></param>
        /// <param name="passengers"></param>
        /// <returns></returns>
        public override string CreateBestBuyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers)
        {
            var result = string.Empty;

            var requestedPassengers = passengers.OfType<IPassengerPricingModel>().ToList();

            var discountModifier = GetDiscountModifierWithBookedItinerary(airLegs.First().AirPricingModifiers);

            var pricingPassengers = GetPricingPassengersEntry(requestedPassengers, discountModifier);

            // result is still empty at this point, so the passengers section is never preceded by
            // a slash.
            result += (!string.IsNullOrEmpty(result) ? "/" : string.Empty) + pricingPassengers;

            var pricingSegments = GetPricingSegments(airLegs);

            // The segments get a leading slash only when the passengers section produced text.
            result += (!string.IsNullOrEmpty(result) ? "/" : string.Empty) + pricingSegments;

            string pricingModifiers = BuildQuotingPricingModifiers(airLegs.First(), new List<IPassengerModel>(), false);

            result += pricingModifiers;

            // noDowngrade is false, so no "#" follows the cabin code.
            var classOfService = GetClassOfServiceModifier(airLegs.First().SelectedClassServiceValue, false);

            if (classOfService.Trim() != string.Empty)
            {
                // Example: Business class appends "++-BUSNS" after the pricing modifiers.
                result += "++" + classOfService;
            }

            // The "FQBB" prefix is added last, for example "FQBBP1.2/S1/TE++-ECON" with "P1.2" as
            // passengers and "S1" as segments.
            return "FQBB" + result;
        }

        /// <summary>
        /// Builds quoting modifiers in a fixed order: passenger types, tax exempt, private account
        /// code, direct payment account and promo codes, fare inclusion, penalty tolerance,
        /// restrictions, economy exclusion, then OB fees. A leading "+" is added only for low fare
        /// shop.
        /// </summary>
        internal string BuildQuotingPricingModifiers(IAirLegModel currentAirLeg, IList<IPassengerModel> passengers, bool isLowFareShop)
        {
            var pricingModifiers = new StringBuilder();
            pricingModifiers.Append(GetCrypticPassengerTypeModifiers(passengers));
            pricingModifiers.Append(GetTaxExemptCode(currentAirLeg.AirPricingModifiers));

            // Private account codes are skipped when the leg asks for published fares only.
            if (currentAirLeg.FareType != FareType.PublishedOnly)
            {
                pricingModifiers.Append(GetPrivateFareAccountCode(currentAirLeg));
            }

            //Add Account Code modifier for DirectPayment
            pricingModifiers.Append(!string.IsNullOrEmpty(currentAirLeg.AirPricingModifiers.SelectedDirectPaymentCarrierAccountCode)
                ? string.Format(CultureInfo.InvariantCulture, "/-{0}{1}", "AC", currentAirLeg.AirPricingModifiers.SelectedDirectPaymentCarrierAccountCode)
                : string.Empty);

            //Add Promotional Code modifier for DirectPayment
            pricingModifiers.Append(!string.IsNullOrEmpty(currentAirLeg.AirPricingModifiers.SelectedDirectPaymentCarrierPromoCode)
              ? string.Format(CultureInfo.InvariantCulture, "/-{0}{1}", "PC", currentAirLeg.AirPricingModifiers.SelectedDirectPaymentCarrierPromoCode)
              : string.Empty);

            pricingModifiers.Append(GetPrivateOrPublicFareInclusionModifier(currentAirLeg));

            pricingModifiers.Append(GetFarePenaltyTolerance(currentAirLeg.AirPricingModifiers));

            // No-restrictions ":NR" replaces the advance purchase and stay modifiers, so they are
            // never combined.
            if (currentAirLeg.AirPricingModifiers.NoRestrictions)
            {
                pricingModifiers.Append(GetNoFareRestrictions(currentAirLeg.AirPricingModifiers));
            }
            else
            {
                pricingModifiers.Append(GetAdvancedPurchase(currentAirLeg.AirPricingModifiers));
                pricingModifiers.Append(GetMinimumMaximumStay(currentAirLeg.AirPricingModifiers, isLowFareShop));
            }

            pricingModifiers.Append(GetExcludeEconomyFares(currentAirLeg.AirPricingModifiers));

            // An empty first argument stops GetOBFeesModifier from adding its own delimiter, and
            // the slash is added here instead. For example, ExcludeFeesAll gives "/OBX".
            string excludeOBFees = GetOBFeesModifier(string.Empty, currentAirLeg.AirPricingModifiers);
            pricingModifiers.Append(!string.IsNullOrWhiteSpace(excludeOBFees) ? $"/{excludeOBFees}" : string.Empty);

            string result = pricingModifiers.ToString();
            if (!string.IsNullOrEmpty(result))
            {
                // The "+" that separates pricing from the rest is needed only in low fare shop
                // entries, and only when some modifier exists.
                string plusIsolated = isLowFareShop ? "+" : string.Empty;
                result = $"{plusIsolated}{result}";
            }

            return result;
        }

        private string GetCarrierCrypticModifiers(IAirAvailabilityModifiersModel airAvailabilityModifiers)
        {
            var airFilterPreferences = string.Empty;
            if (!string.IsNullOrEmpty(airAvailabilityModifiers.CarrierIncludeExclude))
            {
                // The suffix depends on the selected carrier type: "E" gives "-", "O" gives "#",
                // and any other type gives nothing.
                var includeOnlyExcludeModifier = GetCarrierInclussionExclussionSubfix(airAvailabilityModifiers.SelectedCarrierValue);

                // Carriers may be separated by dots, slashes or spaces. Each piece gets the
                // include or exclude suffix.
                var airFilterPreferencesList = airAvailabilityModifiers.CarrierIncludeExclude.Split(new[] { '.', '/', ' ' })
                    .Select(c => c + includeOnlyExcludeModifier).ToList();

                if (airFilterPreferencesList.Any(c => !string.IsNullOrEmpty(c)))
                {
                    // Example: "AA/BA" with type "O" gives "/AA#/BA#".
                    airFilterPreferences = "/" + string.Join("/", airFilterPreferencesList);
                }
            }

            return airFilterPreferences;
        }

        private string GetViaModifiers(IAirLegModel airLeg)
        {
            var viaModifiers = string.Empty;
            // A via point counts only when its checkbox is set and its location has text. Either
            // condition alone adds nothing.
            if ((airLeg.AirAvailabilityModifiers.Single && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.SingleViaLocation)) ||
                (airLeg.AirAvailabilityModifiers.Double && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.DoubleViaLocation)))
            {
                // "E" marks the via points as excluded, so "-" follows each location, as in
                // ".FRA-".
                var isExclude = airLeg.SelectedViaIncludeExcludeValue == "E" ? "-" : string.Empty;

                if (airLeg.AirAvailabilityModifiers.Single && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.SingleViaLocation))
                {
                    viaModifiers += $".{airLeg.AirAvailabilityModifiers.SingleViaLocation}{isExclude}";
                }

                if (airLeg.AirAvailabilityModifiers.Double && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.DoubleViaLocation))
                {
                    viaModifiers += $".{airLeg.AirAvailabilityModifiers.DoubleViaLocation}{isExclude}";
                }
            }

            return viaModifiers;
        }

        private string GetMultiAirportsModifiers(IAirLegModel airLeg)
        {
            var originAirport = airLeg.From;
            var destinationAirport = airLeg.To;

            // Values "M" and "Y" both request all airports of the city, marked by a trailing "#".
            if (airLeg.ExpandToAllAirportFromOrigin == "M" ||
                airLeg.ExpandToAllAirportFromOrigin == "Y")
            {
                originAirport = airLeg.From + "#";
            }

            if (airLeg.ExpandToAllAirportFromDestination == "M" ||
                airLeg.ExpandToAllAirportFromDestination == "Y")
            {
                destinationAirport = airLeg.To + "#";
            }

            // Example: origin "Y" and destination "N" for LON to NYC gives "LON#NYC".
            return originAirport + destinationAirport;
        }

        private string GetTimeCrypticModifier(IAirLegModel airLeg)
        {
            var result = string.Empty;
            var timeModifier = airLeg.SelectedTimeOfDayValue;
            // Empty or "ANY" (in any letter case) produces no time modifier.
            if (!string.IsNullOrEmpty(timeModifier) &&
                !timeModifier.Equals("ANY", StringComparison.InvariantCultureIgnoreCase))
            {
                switch (timeModifier)
                {
                    case "MORN":
                        result = ".M";
                        break;
                    case "NOON":
                        result = ".N";
                        break;
                    case "EVE":
                        result = ".E";
                        break;
                    case Policy:
                        // Policy uses the leg's TimeWindow with its "+-" or "+/-" stripped and
                        // rebuilt as ".HHMM+-n" from the departure time. An empty window adds
                        // nothing.
                        result = string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.TimeWindow)
                            ? string.Empty
                            : $".{airLeg.DepartureDate.ToHHMMFormatString()}+-{Regex.Replace(airLeg.AirAvailabilityModifiers.TimeWindow, WindowPolicyPattern, string.Empty, RegexOptions.Compiled | RegexOptions.CultureInvariant)}";
                        break;
                    default:

                        // A value already starting with "+-", such as "+-3", is put after the
                        // departure time, giving ".HHMM+-3".
                        if (timeModifier.StartsWith(PlusMinus))
                        {
                            result = $".{airLeg.DepartureDate.ToHHMMFormatString()}{timeModifier}";
                            break;
                        }
                        else
                        {
                            // Any other value is appended as is after a dot.
                            result = $".{timeModifier}";
                            break;
                        }
                }
            }

            return result;
        }

        private string GetMinimumSeatsAvailableCrypticModifier(int numberOfSeats)
        {
            var modifierResult = string.Empty;

            // One seat or fewer is the default, so no "@" modifier is written.
            if (numberOfSeats > 1)
            {
                modifierResult += "@" + numberOfSeats;
            }

            return modifierResult;
        }

        private string SetCarrierConnectionModifier(string carrierConnection, string crypticEntry)
        {
            string carrierEntry = string.Empty;

            if (!string.IsNullOrEmpty(carrierConnection))
            {
                //if it is an alliance.
                if (carrierConnection.Length == 3 &&
                    (carrierConnection.StartsWith("*") || carrierConnection.StartsWith("/")))
                {
                    carrierEntry = carrierConnection;
                }
                else
                {
                    if (carrierConnection.StartsWith("*"))
                    {
                        // A longer or shorter value starting with "*" is prefixed with "//".
                        carrierEntry = string.Format(CultureInfo.InvariantCulture, "//{0}", carrierConnection);
                    }
                    else
                    {
                        // Any other carrier gets "*" when Settings.Default.DefaultConnection is
                        // "DirectAccess", and "/" otherwise. For example, "AA" becomes "*AA" or
                        // "/AA".
                        carrierEntry = string.Format(CultureInfo.InvariantCulture, "{0}{1}",
                                                        Settings.Default.DefaultConnection == "DirectAccess" ? "*" : "/",
                                                        carrierConnection);
                    }
                }
            }

            // Then it added to the availability.
            crypticEntry += carrierEntry;

            return crypticEntry;
        }

        private string BuildPricingModifiers(IAirLegModel currentAirLeg, IList<IBasePassengerModel> passengers, bool isUnbookedItinerary)
        {
            var result = string.Empty;

            // The PCC is read up front but appended only at the end, and only when an account,
            // direct payment or promo code is present.
            var privateFarePcc = GetPrivateFarePcc();

            // Typed passengers that are not rail pricing passengers use the numbered "P1.2*CNN"
            // style. Otherwise, if any passenger is non-ADT or PTC-only, the pricing-passenger
            // style without a discount is used. An all-ADT list adds nothing.
            result += (passengers.Any() && passengers.First() is IPassengerModel && !(passengers.First() is IRailPricingPassengerModel)
                ? GetCrypticPassengerTypeModifiers(passengers.OfType<IPassengerModel>().ToList())
                : (passengers.Any(p => p.SelectedPassengerTypeValue != "ADT" || p.IsPtcOnlySearch))
                    ? GetPricingPassengersEntry(passengers.OfType<IPassengerPricingModel>().ToList())
                    : string.Empty);

            result += GetTaxExemptCode(currentAirLeg.AirPricingModifiers);

            var accountCode = GetAccountCode(currentAirLeg);

            var directPaymentAccountCode = GetDirectPaymentCarrierAccountCode(currentAirLeg.AirPricingModifiers);

            // Joins the regular and direct payment account codes, using whichever is non-empty, or
            // both in that order.
            result += string.IsNullOrEmpty(directPaymentAccountCode)
                ? accountCode
                : string.IsNullOrEmpty(accountCode)
                    ? directPaymentAccountCode
                    : string.Format(CultureInfo.InvariantCulture, "{0}{1}", accountCode, directPaymentAccountCode);

            var promotionalCode = GetDirectPaymentCarrierPromoCode(currentAirLeg.AirPricingModifiers);

            result += promotionalCode;

            result += GetPrivateOrPublicFareInclusionModifier(currentAirLeg);

            result += GetFarePenaltyTolerance(currentAirLeg.AirPricingModifiers);

            if (currentAirLeg.AirPricingModifiers.NoRestrictions)
            {
                result += GetNoFareRestrictions(currentAirLeg.AirPricingModifiers);
            }
            else
            {
                result += GetAdvancedPurchase(currentAirLeg.AirPricingModifiers);
                result += GetMinimumMaximumStay(currentAirLeg.AirPricingModifiers, true);
            }

            // Unbooked searches use the base-class discount form. Booked ones use the "*RP10"
            // style mapping below.
            var discountModifier = isUnbookedItinerary
                        ? GetDiscountModifier(currentAirLeg.AirPricingModifiers)
                        : GetDiscountModifierWithBookedItinerary(currentAirLeg.AirPricingModifiers);

            // Discount should be included into the pricing modifiers place before non referenced plated fare
            if (!string.IsNullOrEmpty(discountModifier))
            {
                result += discountModifier.Insert(0, "/");
            }

            result += GetExcludeEconomyFares(currentAirLeg.AirPricingModifiers);

            string currency = GetCurrency(currentAirLeg.AirPricingModifiers);

            // if currency specified after the ChannelId then Smart point (GEA crypticEntry create for searching criteria) failing to get it. So added look up before channelid added.
            result += currency;
            result += GetChannelId(currentAirLeg.AirPricingModifiers);
            // The current result is passed so that "/" is added before the OB code only when
            // something already precedes it.
            result += GetOBFeesModifier(result, currentAirLeg.AirPricingModifiers);

            // Adding the plus sign to let pricing apply
            if (!string.IsNullOrEmpty(result))
            {
                // A leading slash is dropped unless the text starts with "/PE", "/CI" or "/-". For
                // example, "/TE:NR" becomes "+TE:NR", while "/-ABC" stays as "+/-ABC".
                if (result.StartsWith("/") && // Is a pricing ruling modifier
                    !result.StartsWith("/PE") &&
                    !result.StartsWith("/CI") &&
                    !result.StartsWith("/-"))
                {
                    result = result.Remove(0, 1);
                }

                // "+" separates the pricing modifiers from the routing in the low fare shop entry.
                result = "+" + result;
            }

            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(privateFarePcc))
            {
                if (!string.IsNullOrEmpty(accountCode) ||
                    !string.IsNullOrEmpty(directPaymentAccountCode) ||
                    !string.IsNullOrEmpty(promotionalCode))
                {
                    // The PCC goes at the very end, after the OB fee code.
                    result += privateFarePcc;
                }
            }

            return result;
        }

        private string GetOBFeesModifier(string pricingModifiers, IAirPricingModifiersModel currentAirPricingModifiers)
        {
            // Precedence: all fees ("OBX"), then form of payment ("OBXF"), then ticketing
            // ("OBXT"). Only one code is ever returned.
            var excludeOBFees = currentAirPricingModifiers.ExcludeFeesAll ? ExcludeAllOBFeesModifier :
                currentAirPricingModifiers.ExcludePaymentFees ? ExcludeFOPOBFeesModifier : currentAirPricingModifiers.ExcludeTicketingFees ? ExcludeTicketingOBFeesModifier : string.Empty;

            // An empty preceding text means no delimiter, so a lone "OBX" is returned as is.
            var delimiter = string.IsNullOrEmpty(pricingModifiers) ? string.Empty : "/";

            return string.IsNullOrEmpty(excludeOBFees) ? string.Empty : $"{delimiter}{excludeOBFees}";
        }

        private string GetCrypticPassengerTypeModifiers(IList<IPassengerModel> passengers)
        {
            var passengerModifiers = string.Empty;
            // The counter runs across all passengers, so numbers keep rising from one passenger
            // group to the next.
            var paxCount = 1;
            // An all-ADT list without PTC-only flags returns "", which leaves adult-only pricing
            // implicit.
            if (passengers.Any(p => p.SelectedPassengerTypeValue != "ADT" || p.IsPtcOnlySearch))
            {
                foreach (var passenger in passengers)
                {
                    // A group with NumPassengers set to 0 adds nothing and does not advance the
                    // counter.
                    for (var paxIndex = 0; paxIndex < passenger.NumPassengers; paxIndex++)
                    {
                        // Example: 2 ADT and 1 CNN give "1.2.3*CNN", which becomes "P1.2.3*CNN"
                        // below. A PTC-only adult gives "1**ADT".
                        var delimiter = !string.IsNullOrEmpty(passengerModifiers) ? "." : string.Empty;
                        var numberPax = paxCount.ToString(CultureInfo.InvariantCulture);
                        if (passenger.SelectedPassengerTypeValue != "ADT" || passenger.IsPtcOnlySearch)
                        {
                            var sumW = passenger.IsPtcOnlySearch ? "*" : string.Empty;
                            var passengerAgeCategoryCode = passenger.SelectedPassengerTypeValue;

                            passengerModifiers +=
                                string.Format(CultureInfo.InvariantCulture, "{0}{1}*{2}{3}", delimiter, numberPax, sumW, passengerAgeCategoryCode);
                        }
                        else
                        {
                            passengerModifiers +=
                                string.Format(CultureInfo.InvariantCulture, "{0}{1}", delimiter, numberPax);
                        }
                        paxCount++;
                    }
                }

                //Now we have all the modifiers to add the P at the beginning
                if (!string.IsNullOrEmpty(passengerModifiers))
                {
                    passengerModifiers = "P" + passengerModifiers;
                }
            }

            return passengerModifiers;
        }

        private string GetTaxExemptCode(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            var taxCodes = string.Empty;

            if (currentAirPricingModifiers.TaxExempt)
            {
                taxCodes = "/TE";
            }

            return taxCodes;
        }

        private string GetDiscountModifierWithBookedItinerary(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            var result = string.Empty;

            // A discount is written only when a code value is present, its description is not
            // "None", and an amount is present.
            if (!string.IsNullOrEmpty(currentAirPricingModifiers.SelectedDiscountCode.Value) &&
                currentAirPricingModifiers.SelectedDiscountCode.Description != "None" &&
                !string.IsNullOrEmpty(currentAirPricingModifiers.DiscountCodeAmount))
            {
                var elsavanDiscount = string.Empty;
                switch (currentAirPricingModifiers.SelectedDiscountCode.Value)
                {
                    // Codes DP, DB and DT are mapped to RP, FA and FT. Any other code is used
                    // unchanged.
                    case "DP":
                        {
                            elsavanDiscount = "RP";
                            break;
                        }
                    case "DB":
                        {
                            elsavanDiscount = "FA";
                            break;
                        }
                    case "DT":
                        {
                            elsavanDiscount = "FT";
                            break;
                        }
                    default:
                        {
                            elsavanDiscount = currentAirPricingModifiers.SelectedDiscountCode.Value;
                            break;
                        }
                }

                // Example: code DP with amount 10 gives "*RP10".
                result = "*" + elsavanDiscount + currentAirPricingModifiers.DiscountCodeAmount;
            }

            return result;
        }

        private string GetPrivateFareAccountCode(IAirLegModel currentAirLeg)
        {
            // AccountCodeOnly puts ":" right after "/-".
            var accountCodeConfiguration = currentAirLeg.AirPricingModifiers.AccountCodeOnly ? ":" : string.Empty;
            var crypticAccountCode = string.Empty;

            if (!string.IsNullOrEmpty(currentAirLeg.SelectedAccountCode))
            {
                string codeOnly = currentAirLeg.SelectedAccountCode;

                if (codeOnly.Contains("/"))
                {
                    // Only the text after the last "/" is used. For example, "XYZ/ABC" becomes
                    // "ABC".
                    codeOnly = codeOnly.Split('/').Last();
                }

                var accountCodeTypePcc = string.Empty;

                // Codes without "*" get the private fare PCC appended, giving "/-ABC" followed by
                // the PCC.
                if (!codeOnly.Contains("*"))
                {
                    accountCodeTypePcc = GetPrivateFarePcc();
                }

                crypticAccountCode = string.Format(CultureInfo.InvariantCulture, "/-{0}{1}{2}", accountCodeConfiguration, codeOnly, accountCodeTypePcc);
            }

            return crypticAccountCode;
        }

        private string GetNoFareRestrictions(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            var fareRestrictionCode = string.Empty;

            if (currentAirPricingModifiers.NoRestrictions)
            {
                fareRestrictionCode = ":NR";
            }

            return fareRestrictionCode;
        }

        private string GetAdvancedPurchase(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            if (!currentAirPricingModifiers.NoAdvancedPurchase)
            {
                return string.Empty;
            }

            return ":AP";
        }

        private string GetMinimumMaximumStay(IAirPricingModifiersModel currentAirPricingModifiers, bool isLowFareShop)
        {
            var stayCode = string.Empty;

            // Both stays lifted outside low fare shop give ":MM". In low fare shop they are
            // written separately as ":NM:NX".
            if (currentAirPricingModifiers.NoMinimumStay &&
                currentAirPricingModifiers.NoMaximumStay && !isLowFareShop)
            {
                stayCode += ":MM"; // exclude both the minimum and maximum stay requirements.
            }
            else
            {
                if (currentAirPricingModifiers.NoMinimumStay)
                {
                    stayCode += ":NM"; // exclude the minimum stay requirement.
                }

                if (currentAirPricingModifiers.NoMaximumStay)
                {
                    stayCode += ":NX"; // also exclude the maximum stay requirement.
                }
            }

            return stayCode;
        }

        private string BuildAvailabilityModifiers(IAirLegModel currentLeg, bool isUnbookedItinerary)
        {
            // Wraps a single leg in a one-slot list so the multi-leg builder can be reused. The
            // per-leg slot is not returned.
            var legModifiers = Enumerable.Repeat(string.Empty, 1).ToList();
            return BuildAvailabilityModifiers(new[] { currentLeg }, legModifiers, isUnbookedItinerary);
        }

        /// <summary>
        /// The order of the steps sets the order of modifiers in the entry. Helpers either append
        /// to the shared itinerary text or push leg-specific text into legModifiers when the legs
        /// differ.
        /// </summary>
        private string BuildAvailabilityModifiers(IList<IAirLegModel> airLegs, List<string> legModifiers, bool isUnbookedItinerary)
        {
            var itineraryAvailabilityModifiers = string.Empty;

            // Adding the connection points modifiers
            CreateConnectionPoints(airLegs, legModifiers);

            // Adding the carrier and Alliance modifiers
            CreateCarrierAndAllianceModifiers(airLegs, ref itineraryAvailabilityModifiers, legModifiers);

            // Adding the maximum connection time modifiers
            itineraryAvailabilityModifiers += GetMaximumConnectionTime(airLegs.First().AirAvailabilityModifiers);

            // Adding the restricted overnight itineraries modifiers
            itineraryAvailabilityModifiers += GetRestrictOvernightItineraries(airLegs.First().AirAvailabilityModifiers);

            // Adding the multi airport inclusion modifiers
            CreateMultiAirportInclusionModifiers(airLegs, ref itineraryAvailabilityModifiers, legModifiers);

            // Adding the Remove Multi Airport Connection Modifier
            itineraryAvailabilityModifiers += GetRemoveMultiAirportConnection(airLegs.First().AirAvailabilityModifiers);

            // Adding the period of day time window modifiers
            if (airLegs.All(a => !a.SelectedTimeOfDayValue.Equals(Policy)) ||
                isUnbookedItinerary)
            {
                CreatePeriodOfDayTimeWindowModifiers(airLegs, ref itineraryAvailabilityModifiers, legModifiers);
            }

            // Adding the cabin class modifiers
            CreateCabinClassModifiers(airLegs, ref itineraryAvailabilityModifiers, legModifiers);

            // Adding the number of connections allowed
            CreateNumberOfConnectionsAllowedModifiers(airLegs, ref itineraryAvailabilityModifiers, legModifiers);

            // Adding the time window modifier
            if (!isUnbookedItinerary)
            {
                var windowTimeModifier = GetTimeWindowModifier(airLegs.First());
                if (!string.IsNullOrEmpty(windowTimeModifier))
                {
                    itineraryAvailabilityModifiers += windowTimeModifier;
                }

                // Adds the restrict return at the end of the entries, is on for all entries
                itineraryAvailabilityModifiers += ":BI";
            }

            // Adding the ++ at the beginning of the entry
            if (!string.IsNullOrEmpty(itineraryAvailabilityModifiers))
            {
                // If the itinerary modifiers start with / but with no RMA
                if (Regex.IsMatch(itineraryAvailabilityModifiers, "^/(?!RMA)", RegexOptions.Compiled | RegexOptions.IgnoreCase))
                {
                    // Remove first /
                    itineraryAvailabilityModifiers = itineraryAvailabilityModifiers.Remove(0, 1);
                }

                // If the itinerary modifiers start with an alliance
                if (itineraryAvailabilityModifiers.StartsWith("*"))
                {
                    // Replace the leading * with a trailing #
                    itineraryAvailabilityModifiers = itineraryAvailabilityModifiers.Substring(0, 3)
                        .Replace("*", string.Empty).Insert(2, "#") + itineraryAvailabilityModifiers.Substring(3);
                }

                // An empty modifier text stays empty, so no bare "++" is ever produced.
                itineraryAvailabilityModifiers = "++" + itineraryAvailabilityModifiers;
            }

            return itineraryAvailabilityModifiers;
        }

        private string GetCarrierInclussionExclussionSubfix(string carrierSearchType)
        {
            string codeChange;
            switch (carrierSearchType)
            {
                // "E" excludes a carrier with "-", and "O" asks for that carrier only with "#".
                case "E":
                    codeChange = "-";
                    break;

                case "O":
                    codeChange = "#";
                    break;

                default:
                    codeChange = string.Empty;
                    break;
            }

            return codeChange;
        }

        private string GetClassOfServiceModifier(ClassOfService classOfService, bool noDowngrade)
        {
            string textClass;

            switch (classOfService)
            {
                case ClassOfService.Economy:
                    textClass = "-ECON";
                    break;

                case ClassOfService.PremiumEconomy:
                    textClass = "-PREME";
                    break;

                case ClassOfService.Business:
                    textClass = "-BUSNS";
                    break;

                case ClassOfService.First:
                    textClass = "-FIRST";
                    break;

                case ClassOfService.PremiumFirst:
                    textClass = "-PREMF";
                    break;

                case ClassOfService.Premium:
                    textClass = "-AB";
                    break;
                case ClassOfService.Upper:
                    textClass = "-UPPER";
                    break;
                default:
                    textClass = string.Empty;
                    break;
            }

            // noDowngrade adds "#". CreateCabinClassModifiers passes CabinDowngrade here, so
            // Business with that flag set gives "-BUSNS#".
            if (!string.IsNullOrEmpty(textClass) && noDowngrade)
            {
                textClass += "#";
            }

            return textClass;
        }

        private string GetTimeWindowModifier(IAirLegModel airLeg)
        {
            var timeWindow = string.Empty;
            // Example: "+-2" gives "/DT2".
            if (airLeg.SelectedTimeOfDayValue.StartsWith(PlusMinus))
            {
                timeWindow = $"/DT{airLeg.SelectedTimeOfDayValue.Replace(PlusMinus, string.Empty)}";
            }

            var timeWindowText = airLeg.AirAvailabilityModifiers.TimeWindow;
            // Policy is checked second, so it overrides the earlier result. For example, a window
            // of "+/-3" gives "/DT3".
            if (!string.IsNullOrEmpty(timeWindowText) && airLeg.SelectedTimeOfDayValue.Equals(Policy, StringComparison.InvariantCultureIgnoreCase))
            {
                timeWindow = $"/DT{Regex.Replace(timeWindowText, WindowPolicyPattern, string.Empty, RegexOptions.Compiled | RegexOptions.CultureInvariant)}";
            }

            return timeWindow;
        }

        /// <summary>
        /// Adds the carrier and Alliance modifiers to the mix.
        /// </summary>
        /// <param name="airLegs">The air legs</param>
        /// <param name="availabilityModifiers">The modifiers</param>
        /// <param name="legModifiers">The legs cryptic</param>
        private void CreateCarrierAndAllianceModifiers(IList<IAirLegModel> airLegs,
            ref string availabilityModifiers, List<string> legModifiers)
        {
            // Collects distinct (carrier code, selection type) pairs from every leg that has
            // carrier preferences.
            var carrierPreferences = airLegs.Where(a => !string.IsNullOrEmpty(a.AirAvailabilityModifiers.CarrierIncludeExclude))
                .Select(a => a.AirAvailabilityModifiers.CarrierIncludeExclude.Split('.', '/', ' ').ToList().Select(x => new { Code = x, Type = a.AirAvailabilityModifiers.SelectedCarrierValue }))
                .SelectMany(x => x).Distinct().ToList();

            for (var i = 0; i < carrierPreferences.Count(); ++i)
            {
                // A pair that appears on every leg with the same type is written once at itinerary
                // level, for example "/AA-". The Contains check is a substring match on the raw
                // preference text.
                if (airLegs.All(p => (p.AirAvailabilityModifiers.CarrierIncludeExclude ?? string.Empty).Contains(carrierPreferences[i].Code) &&
                                    p.AirAvailabilityModifiers.SelectedCarrierValue.Equals(carrierPreferences[i].Type)))
                {
                    availabilityModifiers += "/" + carrierPreferences[i].Code + GetCarrierInclussionExclussionSubfix(carrierPreferences[i].Type);
                }
                else
                {
                    // Otherwise the pair is added only to the slots of legs that have it. IndexOf
                    // maps each leg back to its slot.
                    foreach (var airLeg in airLegs.Where(p => (p.AirAvailabilityModifiers.CarrierIncludeExclude ?? string.Empty).Contains(carrierPreferences[i].Code) &&
                                                            p.AirAvailabilityModifiers.SelectedCarrierValue.Equals(carrierPreferences[i].Type)).ToList())
                    {
                        legModifiers[airLegs.IndexOf(airLeg)] += "/" + carrierPreferences[i].Code + GetCarrierInclussionExclussionSubfix(carrierPreferences[i].Type);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Remove Multi airport connection Modifier
        /// </summary>
        /// <param name="currentAirAvailabilityModifiers">The current air availability modifier</param>
        protected string GetRemoveMultiAirportConnection(IAirAvailabilityModifiersModel currentAirAvailabilityModifiers)
        {
            var removeMultiAirportDescription = string.Empty;

            if (currentAirAvailabilityModifiers.RemoveMultipleAirportConnections)
            {
                // The modifier text comes from the resources and is added only when
                // RemoveMultipleAirportConnections is set.
                removeMultiAirportDescription = NonLocalizableResources.REMOVE_MULTI_AIRPORT;
            }

            return removeMultiAirportDescription;
        }

        /// <summary>
        /// Adds the multi airport inclusion modifiers to the mix.
        /// </summary>
        /// <param name="airLegs">The air legs</param>
        /// <param name="itineraryAvailMofifiers">The modifiers</param>
        /// <param name="legModifiers">The legs cryptic</param>
        private void CreateMultiAirportInclusionModifiers(IList<IAirLegModel> airLegs,
            ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            // One multi-airport fragment per leg slot, starting empty.
            var multiAirportModifiers = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();

            // Create the modifiers
            foreach (var airLeg in airLegs)
            {
                var airLegIndex = airLegs.IndexOf(airLeg);
                // Empty or "N" means no expansion. When both ends are expanded the leg gets "/M",
                // and the leg skips the one-sided checks below.
                if (!string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromOrigin) && !airLeg.ExpandToAllAirportFromOrigin.Equals("N") &&
                    !string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromDestination) && !airLeg.ExpandToAllAirportFromDestination.Equals("N"))
                {
                    multiAirportModifiers[airLegIndex] += "/M";
                    continue;
                }

                if (!string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromOrigin) && !airLeg.ExpandToAllAirportFromOrigin.Equals("N"))
                {
                    if (string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromDestination) || airLeg.ExpandToAllAirportFromDestination.Equals("N"))
                    {
                        // Origin-only expansion gives "/M" plus the origin, for example "/MLON".
                        // Destination-only expansion gives "/M" plus the destination.
                        multiAirportModifiers[airLegIndex] += "/M" + airLeg.From;
                    }
                }

                if (string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromOrigin) || airLeg.ExpandToAllAirportFromOrigin.Equals("N"))
                {
                    if (!string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromDestination) && !airLeg.ExpandToAllAirportFromDestination.Equals("N"))
                    {

                        multiAirportModifiers[airLegIndex] += "/M" + airLeg.To;
                    }
                }
            }

            // When every leg has the same non-empty fragment it is written once at itinerary
            // level. For example, two legs with "/M" add a single "/M".
            if (multiAirportModifiers.Distinct().Count() == 1 &&
                !string.IsNullOrEmpty(multiAirportModifiers.First()))
            {
                itineraryAvailMofifiers += multiAirportModifiers.First();
            }
            else
            {
                // Otherwise each leg with a fragment gets it in its own slot, and legs without one
                // are left unchanged.
                for (int i = 0; i < airLegs.Count; i++)
                {
                    if (!string.IsNullOrEmpty(multiAirportModifiers[i]))
                    {
                        legModifiers[i] += multiAirportModifiers[i];
                    }
                }
            }
        }

        /// <summary>
        /// Creates the cabin class modifiers.
        /// </summary>
        /// <param name="airLegs">The air legs.</param>
        /// <param name="itineraryAvailMofifiers">The itinerary modifiers.</param>
        /// <param name="legModifiers">The leg modifiers.</param>
        private void CreateCabinClassModifiers(IList<IAirLegModel> airLegs, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            var classesOfService = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();

            // Marks legs that have an active via point. Only those legs get a "/" before a per-leg
            // cabin code.
            var viaEnabled = airLegs.Select(a => a.AirAvailabilityModifiers.Single && !string.IsNullOrEmpty(a.AirAvailabilityModifiers.SingleViaLocation) ||
            a.AirAvailabilityModifiers.Double && !string.IsNullOrEmpty(a.AirAvailabilityModifiers.DoubleViaLocation)).ToList();

            foreach (var airLeg in airLegs)
            {
                var airLegIndex = airLegs.IndexOf(airLeg);

                var codeText = GetClassOfServiceModifier(airLeg.SelectedClassServiceValue, airLeg.AirPricingModifiers.CabinDowngrade);
                if (!string.IsNullOrEmpty(codeText))
                {
                    classesOfService[airLegIndex] += codeText;
                }
            }

            // When the cabins differ across legs, each leg's code goes into its slot. For example,
            // economy and business legs get "-ECON" and "-BUSNS".
            if (classesOfService.Distinct().Count() > 1)
            {
                for (int i = 0; i < classesOfService.Count; i++)
                {
                    string modifiersDelimiter = viaEnabled[i] && !string.IsNullOrEmpty(classesOfService[i]) ? "/" : string.Empty;
                    legModifiers[i] += modifiersDelimiter + classesOfService[i];
                }
            }
            else if (!string.IsNullOrEmpty(classesOfService.Distinct().Single()))
            {
                // When all legs share one non-empty cabin it is written once, for example
                // "/-ECON". When no leg has a cabin, nothing is added.
                itineraryAvailMofifiers += "/" + classesOfService.Distinct().Single();
            }
        }

        /// <summary>
        /// Builds "P" followed by dot-separated passengers, each followed by the discount. For
        /// example, two passengers with "*RP10" give "Pa*RP10.b*RP10".
        /// </summary>
        private string GetPricingPassengersEntry(IList<IPassengerPricingModel> requestedPassengers, string discountModifier = "")
        {
            var pricingPassengers = GetPricingPassengers(requestedPassengers);

            var pricingPassengersEntry = string.Empty;
            // No pricing passengers means an empty string, with no bare "P".
            if (!pricingPassengers.IsEmpty())
            {
                pricingPassengersEntry += "P";
                for (var index = 0; index < pricingPassengers.Count; index++)
                {
                    pricingPassengersEntry += pricingPassengers[index] + discountModifier;

                    // need to add delimiter only if this is not a last pax
                    if (index != pricingPassengers.Count - 1)
                    {
                        pricingPassengersEntry += ".";
                    }
                }
            }

            return pricingPassengersEntry;
        }

        private string GetExcludeEconomyFares(IAirPricingModifiersModel airPricingModifiers)
        {
            var excludeEconFaresCode = string.Empty;

            if (airPricingModifiers.ExcludeEconomyFares)
            {
                excludeEconFaresCode = "/FXD";
            }

            return excludeEconFaresCode;
        }

        private string GetCurrency(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            var currency = string.Empty;
            // The null-conditional lets a missing modifiers model produce no currency. Otherwise
            // the result is ":" plus the code, for example ":EUR".
            if (!string.IsNullOrEmpty(currentAirPricingModifiers?.Currency))
            {
                currency = ":" + currentAirPricingModifiers.Currency;
            }

            return currency;
        }
    }
}
