/*
 * Turns leg, passenger and modifier models into cryptic command strings for seat availability, low
 * fare shopping and three fare-quote styles (quote only, quote and store, best buy).
 * CreateRequestedEntry picks one builder by entry type. Each builder joins a fixed command prefix
 * with passenger, segment, pricing-modifier and availability-modifier fragments made by the
 * private helpers below and by inherited helpers. Most fragment helpers return an empty string
 * when their option is off, so their results can be appended without checks. The availability
 * helpers fill a shared per-leg modifier list in place, and the quote builders read the current
 * booking file through the injected service to turn legs into booked segment numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Core.Properties;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.Smartpanel.Core.Interfaces;

namespace Fenvato.Smartpanel.Core.Services
{
    /// <summary>
    /// Every public builder returns a plain string and keeps no state between calls apart from the
    /// injected booking file service.
    /// </summary>
    public class ApolloEntriesService : BaseEntriesService, IApolloEntriesService
    {
        /// <summary>
        /// A time-of-day value beginning with this marker asks for a window relative to the
        /// departure time. For example "+-2" becomes the departure time followed by "+-2" in
        /// availability, or "/D2" as a low fare shop time window.
        /// </summary>
        private const string PlusMinus = "+-";
        /// <summary>
        /// Regex alternation for the two spellings of a policy window marker, "+-" and "+/-".
        /// Stripping its matches turns a window such as "+/-3" into the bare "3".
        /// </summary>
        private const string WindowPolicyPattern = "\\+-|\\+/-";
        /// <summary>
        /// Time-of-day value that takes its window from AirAvailabilityModifiers.TimeWindow. The
        /// switch in GetTimeCrypticModifier and the leg check in BuildAvailabilityModifiers match
        /// it case-sensitively, while GetTimeWindowModifier ignores case.
        /// </summary>
        private const string Policy = "POLICY";

        /// <summary>
        /// Read only by GetQuotePricingSegments, which needs the current booking file to turn each
        /// leg into a booked segment number. The same instance is also handed to the base class.
        /// </summary>
        private readonly IBookingFileService bookingFileService;

        public ApolloEntriesService(IBookingFileService bookingFileService) : base(bookingFileService)
        {
            this.bookingFileService = bookingFileService;
        }

        /// <summary>
        /// Dispatches on the requested entry type, and a type with no case here returns an empty
        /// string. Availability uses only the first leg. LowFareShopWithBooking reuses
        /// CreateLowFareShopEntry with the booked flag rather than
        /// CreateLowFareShopWithItineraryEntry.
        /// </summary>
        public string CreateRequestedEntry(CrypticEntryType typeRequested, IList<IAirLegModel> airLegs,
            IList<IBasePassengerModel> passengers)
        {
            var requestedAirEntry = string.Empty;
            switch (typeRequested)
            {
                case CrypticEntryType.AirAvailability:
                    requestedAirEntry = CreateAirAvailabilityEntry(airLegs.First(), passengers);
                    break;
                case CrypticEntryType.LowFareShop:
                    requestedAirEntry = CreateLowFareShopEntry(airLegs, passengers, false);
                    break;
                case CrypticEntryType.LowFareShopWithBooking:
                    requestedAirEntry = CreateLowFareShopEntry(airLegs, passengers, true);
                    break;
                case CrypticEntryType.QuoteOnly:
                    requestedAirEntry = CreateQuoteOnlyEntry(airLegs, passengers);
                    break;
                case CrypticEntryType.QuoteAndStore:
                    requestedAirEntry = CreateQuoteAndStoreEntry(airLegs, passengers);
                    break;
                case CrypticEntryType.BestBuy:
                    requestedAirEntry = CreateBestBuyEntry(airLegs, passengers);
                    break;
            }

            return requestedAirEntry;
        }

        /// <summary>
        /// Builds a single-leg availability entry from the date and city pair, then appends
        /// modifiers in a fixed order: time, via points, either carrier codes or a carrier
        /// connection, and routing type. A booking class is inserted near the front, and the city
        /// pair is finally swapped for its multi-airport form.
        /// </summary>
        public override string CreateAirAvailabilityEntry(IAirLegModel airLeg, IList<IBasePassengerModel> passengers)
        {
            // Only IPassengerModel passengers count toward the seat total, so pricing-model
            // passengers in the list are ignored here.
            var totalOfSeats = GetTotalOfSeats(passengers.OfType<IPassengerModel>().ToList());
            var airAvailabilityEntry = totalOfSeats > 1
                ? string.Format("A/*{0}/{1}{2}{3}", totalOfSeats,
                    airLeg.DepartureDate.ToString("ddMMM", CultureInfo.InvariantCulture), airLeg.From, airLeg.To)
                : string.Format("A{0}{1}{2}", airLeg.DepartureDate.ToString("ddMMM", CultureInfo.InvariantCulture),
                    airLeg.From, airLeg.To);

            // Decided once up front because it selects exactly one of two carrier treatments.
            // Either inclusion/exclusion codes are appended just below, or
            // SetCarrierConnectionModifier runs after all other modifiers; never both.
            var isCarrierConnectionRequired = IsCarrierConnectionRequired(airLeg);

            airAvailabilityEntry += GetTimeCrypticModifier(airLeg);

            // Add a vía point
            airAvailabilityEntry += GetViaModifiers(airLeg.AirAvailabilityModifiers);

            // Add the carrier inclusion/exclusion
            if (!isCarrierConnectionRequired)
            {
                airAvailabilityEntry += GetCarrierCrypticModifiers(airLeg.AirAvailabilityModifiers);
            }

            // Add the route type SIB/CON
            airAvailabilityEntry += GetFlightRoutingModifiers(airLeg.AirAvailabilityModifiers);

            //Add the remainder availability modifiers
            if (airLeg.AirAvailabilityModifiers.ReduceFlightTimesCheck &&
                !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.ReduceFlightTimesText))
            {
                airAvailabilityEntry += string.Empty;
            }

            if (airLeg.AirAvailabilityModifiers.ReduceOvernightsCheck &&
                !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.ReduceOvernightsText))
            {
                airAvailabilityEntry += string.Empty;
            }

            if (airLeg.AirAvailabilityModifiers.MultipleAirportConnections)
            {
                airAvailabilityEntry += string.Empty;
            }

            // Applied last among the modifiers because some connection forms are prepended to the
            // whole entry rather than appended.
            if (isCarrierConnectionRequired)
            {
                airAvailabilityEntry =
                    SetCarrierConnectionModifier(airLeg.AirAvailabilityModifiers.CarrierIncludeExclude,
                        airAvailabilityEntry);
            }

            // Add the booking code modifier
            if (!string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.AirAvailabilityBooingCode))
            {
                // Recounts seats the same way as above. As with the seat count, "1" is omitted, so
                // a single passenger adds only the class code.
                int totalOfPassengers = this.GetTotalOfSeats(passengers.OfType<IPassengerModel>().ToList());
                string totalOfPassengersString = totalOfPassengers > 1 ? totalOfPassengers.ToString(CultureInfo.InvariantCulture) : string.Empty;
                // Inserting at index 1 places the class right after the first character. Example:
                // "A05MarLHRJFK" with class "Y" and one seat becomes "A/Y/05MarLHRJFK"; with two
                // seats the inserted fragment is "/Y2/".
                airAvailabilityEntry = airAvailabilityEntry.Insert(1, $"/{airLeg.AirAvailabilityModifiers.AirAvailabilityBooingCode}{totalOfPassengersString}/");
            }

            // Multi - Airports
            airAvailabilityEntry = airAvailabilityEntry.Replace($"{airLeg.From}{airLeg.To}", GetMultiAirportsModifiers(airLeg));

            // The Replace just before swaps every occurrence of the joined From and To codes for
            // the dotted multi-airport form. Upper-casing last normalises the invariant month name
            // (for example "Mar" to "MAR") and any lowercase modifier text.
            return airAvailabilityEntry.ToUpperInvariant();
        }

        /// <summary>
        /// Shopping entry built from all legs. The passenger count is included only for an unbooked
        /// itinerary, pricing modifiers come from the first leg alone, and availability modifiers
        /// are split between itinerary-wide and per-leg parts.
        /// </summary>
        public override string CreateLowFareShopEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers,
            bool isBookedItinerary)
        {
            string lowFareShopEntry = string.Empty;
            string totalOfPassengers = string.Empty;

            if (!isBookedItinerary)
            {
                // The first passenger's runtime type decides which model list is counted, so a
                // mixed list is counted from one type only. An empty list falls to the
                // pricing-model branch.
                var passengersNumber = passengers.Any() && passengers.First() is IPassengerModel
                    ? GetTotalOfSeats(passengers.OfType<IPassengerModel>().ToList())
                    : GetTotalOfSeats(passengers.OfType<IPassengerPricingModel>().ToList());
                var passengerNumberForAvailabilityModifiers = GetTotalOfSeats(passengers.OfType<IPassengerModel>().ToList());
                // A count of one or zero is left out of the entry entirely.
                totalOfPassengers = passengersNumber > 1 ? passengersNumber.ToString(CultureInfo.InvariantCulture) : string.Empty;
            }

            // Pricing options are read from the first leg only, so pricing modifiers that differ
            // between legs do not reach the entry.
            var pricingEntry = BuildPricingModifiers(airLegs.First(), passengers,
                CrypticEntryType.LowFareShop, isBookedItinerary);
            // One empty slot per leg. BuildAvailabilityModifiers writes leg-specific modifiers
            // into these slots in place, and the same list is then passed to BuildAirLegs, so the
            // two calls must keep this order.
            var emptyAvailabilityModifiers = Enumerable.Repeat(string.Empty, airLegs.Count).ToList();
            var availabilityEntry = BuildAvailabilityModifiers(airLegs, emptyAvailabilityModifiers, !isBookedItinerary);
            var airSegments = BuildAirLegs(airLegs, emptyAvailabilityModifiers, isBookedItinerary);

            // The pieces run in order: "FS", the optional passenger count, segments, pricing
            // modifiers, then availability modifiers, which begin with "//" when present.
            lowFareShopEntry =
                string.Format(CultureInfo.InvariantCulture, "FS{0}{1}{2}{3}", totalOfPassengers, airSegments, pricingEntry,
                    availabilityEntry);

            return lowFareShopEntry;
        }

        /// <summary>
        /// Itinerary variant. Segments come from GetPricingSegments and the discount sits straight
        /// after "FS". The passenger list passed to pricing is empty, so no passenger modifiers
        /// appear. Availability is built for the first leg as booked, which adds any time window
        /// and ":BI".
        /// </summary>
        public override string CreateLowFareShopWithItineraryEntry(IList<IAirLegModel> airLegs,
            IList<IBasePassengerModel> passengers)
        {
            var airSegments = GetPricingSegments(airLegs);
            var discountModifier = GetDiscountModifier(airLegs.First().AirPricingModifiers);
            var pricingEntry = BuildPricingModifiers(airLegs.First(), new List<IBasePassengerModel>(),
                CrypticEntryType.LowFareShopWithBooking, true);
            var availabilityEntry = BuildAvailabilityModifiers(airLegs.First(), false);

            var lowFareShopEntry = string.Format(CultureInfo.InvariantCulture, "FS{0}/{1}{2}{3}", discountModifier,
                airSegments, pricingEntry, availabilityEntry);

            return lowFareShopEntry;
        }

        /// <summary>
        /// Quote-only pricing. Passengers come only from IPassengerPricingModel items, with the
        /// first leg's discount attached to each one, followed by booked segment numbers and
        /// quoting modifiers.
        /// </summary>
        public override string CreateQuoteOnlyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers)
        {
            var currentPassengers = passengers.OfType<IPassengerPricingModel>().ToList();
            var discountModifier = GetDiscountModifierForApollo(airLegs.First().AirPricingModifiers);
            var passengerEntry = GetPricingPassengersEntry(currentPassengers, discountModifier);
            var pricingSegments = GetQuotePricingSegments(airLegs);
            // An empty passenger list makes the passenger-type fragment empty, so passenger data
            // appears only in passengerEntry.
            var pricingModifiers = BuildQuotingPricingModifiers(airLegs.First(), new List<IPassengerModel>(),
                CrypticEntryType.QuoteOnly);
            // Example: passengers 1-1 adult and 1-2 child type CNN on booked segments 1 and 2,
            // with no modifiers, give "$BN1-1+1-2*CNN/S1+2".
            var quoteOnlyEntry = string.Format(CultureInfo.InvariantCulture, "$B{0}/{1}{2}",
                passengerEntry, pricingSegments, pricingModifiers);

            return quoteOnlyEntry;
        }

        /// <summary>
        /// Quote-and-store differs from quote-only by its "T:" prefix and by placing the tax-exempt
        /// code directly after "$B" instead of among the trailing modifiers.
        /// </summary>
        public override string CreateQuoteAndStoreEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers)
        {
            var currentPassengers = passengers.OfType<IPassengerPricingModel>().ToList();
            var taxExemptCode = GetTaxExemptCode(airLegs.First().AirPricingModifiers,
                CrypticEntryType.QuoteAndStore);
            var discountModifier = GetDiscountModifierForApollo(airLegs.First().AirPricingModifiers);
            var passengerEntry = GetPricingPassengersEntry(currentPassengers, discountModifier);

            if (!string.IsNullOrEmpty(taxExemptCode))
            {
                // The slash separates "GTE" from the passenger list, as in "GTE/N1-1". Without a
                // tax code, the passenger list follows "$B" directly.
                passengerEntry = passengerEntry.Insert(0, "/");
            }

            var pricingSegments = GetQuotePricingSegments(airLegs);
            // Passing QuoteAndStore makes BuildQuotingPricingModifiers skip the tax code, which is
            // already placed above, so it is not repeated.
            var pricingModifiers = BuildQuotingPricingModifiers(airLegs.First(), new List<IPassengerModel>(),
                CrypticEntryType.QuoteAndStore);
            // Example: tax exempt, one adult 1-1, segment 1 gives "T:$BGTE/N1-1/S1".
            var entry = string.Format(CultureInfo.InvariantCulture, "T:$B{0}{1}/{2}{3}",
                taxExemptCode, passengerEntry, pricingSegments, pricingModifiers);

            return entry;
        }

        /// <summary>
        /// Best-buy variant of quote-only. It uses the "$BB" prefix, a fare-type indicator and an
        /// optional cabin class taken from the first leg.
        /// </summary>
        public override string CreateBestBuyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers)
        {
            var currentPassengers = passengers.OfType<IPassengerPricingModel>().ToList();
            // Default indicator written right after "$BB"; it is dropped whenever a cabin class is
            // added.
            var privateOrPublicFares = "0";
            var discountModifier = GetDiscountModifierForApollo(airLegs.First().AirPricingModifiers);
            var passengerEntry = GetPricingPassengersEntry(currentPassengers, discountModifier);
            var pricingSegments = GetQuotePricingSegments(airLegs);
            var pricingModifiers = BuildQuotingPricingModifiers(airLegs.First(), new List<IPassengerModel>(),
                CrypticEntryType.BestBuy);
            // noDowngrade is false here, so the "#" suffix never appears in a best-buy entry.
            var classOfServiceEntry = GetClassOfServiceModifier(airLegs.First().SelectedClassServiceValue, false);

            if (!string.IsNullOrEmpty(classOfServiceEntry))
            {
                // Example: Business yields "¤C", which becomes "//¤C" at the end of the entry.
                classOfServiceEntry = classOfServiceEntry.Insert(0, "//");

                //if passing a class of service, 
                //we shouldn't pass private or public fares indicator
                privateOrPublicFares = string.Empty;
            }

            // Example with one adult on segment 1: no class gives "$BB0N1-1/S1", and Business
            // gives "$BBN1-1/S1//¤C".
            var entry = string.Format(CultureInfo.InvariantCulture, "$BB{0}{1}/{2}{3}{4}",
                privateOrPublicFares, passengerEntry, pricingSegments, pricingModifiers, classOfServiceEntry);

            return entry;
        }

        /// <summary>
        /// Appends the single and then the double via location, each only when its flag is set and
        /// its text is non-empty, with no separator between them.
        /// </summary>
        private string GetViaModifiers(IAirAvailabilityModifiersModel airAvailabilityModifiers)
        {
            var viaModifiers = string.Empty;

            if (airAvailabilityModifiers.Single && !string.IsNullOrEmpty(airAvailabilityModifiers.SingleViaLocation))
            {
                viaModifiers += airAvailabilityModifiers.SingleViaLocation;
            }

            if (airAvailabilityModifiers.Double && !string.IsNullOrEmpty(airAvailabilityModifiers.DoubleViaLocation))
            {
                viaModifiers += airAvailabilityModifiers.DoubleViaLocation;
            }

            return viaModifiers;
        }

        /// <summary>
        /// Adds a trailing "." to the origin and/or destination code when its expand flag is "M" or
        /// "Y". Example: LHR flagged "M" and JFK flagged "N" give "LHR.JFK"; with no flags the
        /// plain pair is returned.
        /// </summary>
        private string GetMultiAirportsModifiers(IAirLegModel airLeg)
        {
            var origin = airLeg.From;
            if (airLeg.ExpandToAllAirportFromOrigin == "M" || airLeg.ExpandToAllAirportFromOrigin == "Y")
            {
                origin = $"{airLeg.From}.";
            }
            var destination = airLeg.To;
            if (airLeg.ExpandToAllAirportFromDestination == "M" || airLeg.ExpandToAllAirportFromDestination == "Y")
            {
                destination = $"{airLeg.To}.";
            }

            return origin + destination;
        }

        /// <summary>
        /// Maps the leg's time-of-day choice to the text placed right after the city pair. An empty
        /// value or ANY, in any case, yields nothing.
        /// </summary>
        private string GetTimeCrypticModifier(IAirLegModel airLeg)
        {
            var timeModifier = string.Empty;
            var timeOfDayModifier = airLeg.SelectedTimeOfDayValue;

            if (!string.IsNullOrEmpty(timeOfDayModifier) &&
                !timeOfDayModifier.Equals("ANY", StringComparison.InvariantCultureIgnoreCase))
            {
                switch (timeOfDayModifier)
                {
                    case "MORN":
                        timeModifier = @"0001";
                        break;

                    case "NOON":
                        timeModifier = @"1001";
                        break;

                    case "EVE":
                        timeModifier = @"1601";
                        break;

                    case Policy:
                        // Policy time needs a configured window. The departure time is followed by
                        // "+-" and the window with its own "+-" or "+/-" stripped, so "+/-2" and
                        // "2" both end in "+-2".
                        timeModifier = string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.TimeWindow)
                          ? string.Empty
                          : $"{airLeg.DepartureDate.ToHHMMFormatString()}+-{Regex.Replace(airLeg.AirAvailabilityModifiers.TimeWindow, WindowPolicyPattern, string.Empty, RegexOptions.Compiled|RegexOptions.CultureInvariant)}";
                        break;
                    default:
                        // A relative window such as "+-3" gets the departure time prefixed; any
                        // other value, such as an explicit time, is used as typed.
                        timeModifier = timeOfDayModifier.StartsWith(PlusMinus)
                          ? $"{airLeg.DepartureDate.ToHHMMFormatString()}{timeOfDayModifier}"
                          : timeOfDayModifier;

                        break;
                }
            }


            return timeModifier;
        }

        /// <summary>
        /// Builds the carrier list for availability. "E" selects "-", "O" selects "/#" and any
        /// other selection "+", followed by the codes joined with dots.
        /// </summary>
        private string GetCarrierCrypticModifiers(IAirAvailabilityModifiersModel airAvailabilityModifiers)
        {
            string carrierSearchEntry = string.Empty;
            if (!string.IsNullOrEmpty(airAvailabilityModifiers.CarrierIncludeExclude))
            {
                var searchToken = "";
                switch (airAvailabilityModifiers.SelectedCarrierValue)
                {
                    case "E":
                        searchToken = "-";
                        break;
                    case "O":
                        searchToken = "/#";
                        break;
                    default:
                        searchToken = "+";
                        break;
                }


                // Dot, slash and space all act as separators. Example: "BA/AA" with "E" gives
                // "-BA.AA". Empty pieces are kept, so two adjacent separators leave two adjacent
                // dots.
                var carrierArray = airAvailabilityModifiers.CarrierIncludeExclude.Split(new[] { '.', '/', ' ' })
                    .Select(c => c).ToList();
                // Input made only of separators produces no modifier at all.
                if (carrierArray.Any(c => !string.IsNullOrEmpty(c)))
                {
                    carrierSearchEntry = searchToken + string.Join(".", carrierArray);
                }
            }

            return carrierSearchEntry;
        }

        /// <summary>
        /// Places a carrier connection on the entry. Depending on its form it is appended or
        /// prepended, and an empty value leaves the entry unchanged.
        /// </summary>
        private string SetCarrierConnectionModifier(string carrierConnection, string crypticEntry)
        {
            string carrierConnectionCryptic = string.Empty;

            if (!string.IsNullOrEmpty(carrierConnection))
            {
                // Three characters starting with "+" are appended exactly as given, for example
                // "+BA".
                if (carrierConnection.Length == 3 && carrierConnection.StartsWith("+"))
                {
                    carrierConnectionCryptic = carrierConnection;
                    crypticEntry = crypticEntry + carrierConnectionCryptic;
                }
                else if (carrierConnection.Length == 3 && carrierConnection.StartsWith("@"))
                {
                    // A three-character "@" form becomes a prefix. Example: "@BA" when
                    // IsApolloKeyboardMode is false turns "A05MarLHRJFK" into "L@BA/A05MarLHRJFK";
                    // when it is true the "@" becomes "¤".
                    var unBoundCharacter = IsApolloKeyboardMode() ? "¤" : "@";
                    carrierConnectionCryptic = $"L{unBoundCharacter}{carrierConnection.Substring(1)}" + "/";
                    crypticEntry = carrierConnectionCryptic + crypticEntry;
                }
                else if (carrierConnection.StartsWith("*"))
                {
                    carrierConnectionCryptic = carrierConnectionCryptic + "+/" + carrierConnection;
                    crypticEntry = crypticEntry + carrierConnectionCryptic;
                }
                else if (Core.Properties.Settings.Default.DefaultConnection == "DirectAccess")
                {
                    // Other values depend on the DefaultConnection setting. "DirectAccess"
                    // prefixes "L¤code/"; otherwise "+code" is appended.
                    carrierConnectionCryptic = carrierConnectionCryptic + "L¤" + carrierConnection + "/";
                    crypticEntry = carrierConnectionCryptic + crypticEntry;
                }
                else
                {
                    carrierConnectionCryptic = carrierConnectionCryptic + "+" + carrierConnection;
                    crypticEntry = crypticEntry + carrierConnectionCryptic;
                }
            }

            return crypticEntry;
        }

        /// <summary>
        /// Builds the pricing modifiers to be included in the availability entry.
        /// </summary>
        private string BuildPricingModifiers(IAirLegModel currentAirLeg, IList<IBasePassengerModel> passengers, CrypticEntryType entryType, bool isBookedItinerary)
        {
            // Builds the shopping pricing fragment in a fixed order: passengers, account codes,
            // promo code, fare type, penalty tolerance, tax exemption, discount (LowFareShop
            // only), restrictions, economy exclusion, currency, channel, then the private fare
            // PCC.
            var pricingModifiers = string.Empty;
            var privatePccModifier = this.GetPrivateFarePcc();
            var currentPassengers = passengers.ToList();

            // The first passenger's type picks the format. IPassengerModel items give type codes
            // like "/N1-1+2-1*CNN", which is empty when all are plain adults; pricing models give
            // name numbers like "N1-1+1-2".
            pricingModifiers += (currentPassengers.Any() && currentPassengers.First() is IPassengerModel
                                  ? this.GetCrypticPassengerTypeModifiers(currentPassengers.OfType<IPassengerModel>().ToList())
                                  : this.GetPricingPassengersEntry(currentPassengers.OfType<IPassengerPricingModel>().ToList(), string.Empty));

            // Each pricing modifier MUST start with a '/' 
            if (!string.IsNullOrEmpty(pricingModifiers) && !pricingModifiers.StartsWith("/"))
            {
                // Only the name-number form lacks the slash, so "N1-1" becomes "/N1-1".
                pricingModifiers = "/" + pricingModifiers;
            }

            // Add the Account codes for private fares or direct payment fares logic (if they exist)
            var privateFareAccountCode = GetAccountCode(currentAirLeg);
            var directPaymentCarrierAccountCode =
                GetDirectPaymentCarrierAccountCode(currentAirLeg.AirPricingModifiers);
            // Whatever the mix of empty values, this yields the private fare code followed by the
            // direct payment code.
            pricingModifiers += string.IsNullOrEmpty(directPaymentCarrierAccountCode)
              ? privateFareAccountCode
              : string.IsNullOrEmpty(privateFareAccountCode)
                ? directPaymentCarrierAccountCode
                : $"{privateFareAccountCode}{directPaymentCarrierAccountCode}";

            // Add the promo code (if any) relating to the Direct payment carrier fares logic
            var directPaymentCarrierPromoCode =
                GetDirectPaymentCarrierPromoCode(currentAirLeg.AirPricingModifiers);
            pricingModifiers += directPaymentCarrierPromoCode;

            // Add the Private or Public fares, (if any)
            var privateOrPublicFareInclusionModifier = GetPrivateOrPublicFareInclusionModifier(currentAirLeg);

            if (!string.IsNullOrEmpty(privateOrPublicFareInclusionModifier))
            {
                pricingModifiers += "/" + privateOrPublicFareInclusionModifier;
            }

            // Add the fare penalty tolerance.
            pricingModifiers += GetFarePenaltyTolerance(currentAirLeg.AirPricingModifiers);

            // Add the Tax exempt modifier
            pricingModifiers += GetTaxExemptCode(currentAirLeg.AirPricingModifiers, entryType);

            // Add the Discount code (only for lowfare shopping)
            if (entryType == CrypticEntryType.LowFareShop)
            {
                string discountModifier = GetDiscountModifierForApollo(currentAirLeg.AirPricingModifiers);
                // The discount is attached after each passenger pattern already in the string.
                // When none is found, "/" plus the discount is appended instead.
                pricingModifiers = GetDiscountCodeAppendedLowfareShopEntry(pricingModifiers, discountModifier);
            }

            // Add the advanced purchase and minimum/maximum stay restrictions
            if (currentAirLeg.AirPricingModifiers.NoAdvancedPurchase
              && currentAirLeg.AirPricingModifiers.NoMaximumStay
              && currentAirLeg.AirPricingModifiers.NoMinimumStay)
            {
                // When all three restriction flags are set, the single "/:NR" replaces the
                // separate pieces. Even then it appears only if NoRestrictions is also set;
                // otherwise nothing is added.
                pricingModifiers += GetNoRestrictions(currentAirLeg.AirPricingModifiers);
            }
            else
            {
                // Otherwise each set flag adds its own piece, so NoAdvancedPurchase and
                // NoMinimumStay give "/AP/NM".
                pricingModifiers += GetAdvancedPurchase(currentAirLeg.AirPricingModifiers);
                pricingModifiers += GetMinimumMaximumStay(currentAirLeg.AirPricingModifiers);
            }

            // Add the excludeEconomyFares modifier
            pricingModifiers += GetExcludeEconomyFares(currentAirLeg.AirPricingModifiers);

            // Add Currency code
            pricingModifiers += GetCurrency(currentAirLeg.AirPricingModifiers);

            // Add the channel id
            pricingModifiers += GetChannelId(currentAirLeg.AirPricingModifiers);

            // Add the pccModifier to pricing string (if any)
            if (!string.IsNullOrEmpty(pricingModifiers) && !string.IsNullOrEmpty(privatePccModifier))
            {
                // The PCC is added only after a private fare account code, a direct payment
                // account code or a promo code, and only if some modifier text exists.
                if (!string.IsNullOrEmpty(privateFareAccountCode)
                  || !string.IsNullOrEmpty(directPaymentCarrierAccountCode)
                  || !string.IsNullOrEmpty(directPaymentCarrierPromoCode))
                {
                    pricingModifiers += privatePccModifier;
                }
            }

            return pricingModifiers;
        }

        /// <summary>
        /// Appends the discount code to a previously calculated pricing modifier inside the Low Fare Shopping entry
        /// </summary>
        private string GetDiscountCodeAppendedLowfareShopEntry(string pricingModifier, string discountModifier)
        {
            // Attaches the discount to every passenger pattern in the pricing fragment. An empty
            // discount returns the fragment unchanged.
            if (string.IsNullOrEmpty(discountModifier))
            {
                return pricingModifier;
            }

            var finalModifier = string.Empty;

            if (!string.IsNullOrEmpty(pricingModifier))
            {
                // Find the passenger pricing modifier patterns (e.g. 1-1, +1-1)
                if (pricingModifierRegex.Match(pricingModifier).Success)
                {
                    // $& reinserts the whole match before the discount. Example: "/N1-1+2-1*CNN"
                    // with "*DP10" becomes "/N1-1*DP10+2-1*CNN*DP10".
                    finalModifier = pricingModifierRegex.Replace(pricingModifier, $"$&{discountModifier}");
                }
            }

            // Supporting single or multi-passenger entries
            if (string.IsNullOrEmpty(finalModifier))
            {
                finalModifier = new StringBuilder(pricingModifier).Append("/").Append(discountModifier).ToString();
            }

            return finalModifier;
        }

        /// <summary>
        /// Quoting counterpart of BuildPricingModifiers. Direct payment codes are written as "/-AC"
        /// and "/-PC" straight from the modifiers model. No discount, currency, channel or PCC is
        /// added, and restrictions use the quoting forms.
        /// </summary>
        private string BuildQuotingPricingModifiers(IAirLegModel currentAirLeg, IList<IPassengerModel> passengers,
            CrypticEntryType entryType)
        {
            var pricingModifiers = string.Empty;

            // Add the passenger type modifiers
            pricingModifiers += GetCrypticPassengerTypeModifiers(passengers);

            // Add the Account code modifiers for DPCAs (if any)
            pricingModifiers += !string.IsNullOrEmpty(currentAirLeg.AirPricingModifiers.SelectedDirectPaymentCarrierAccountCode)
              ? $"/-{"AC"}{currentAirLeg.AirPricingModifiers.SelectedDirectPaymentCarrierAccountCode}"
              : string.Empty;

            // Add the Promo code modifiers for DPCAs (if any)
            pricingModifiers += !string.IsNullOrEmpty(currentAirLeg.AirPricingModifiers.SelectedDirectPaymentCarrierPromoCode)
              ? $"/-{"PC"}{currentAirLeg.AirPricingModifiers.SelectedDirectPaymentCarrierPromoCode}"
              : string.Empty;

            // Add the Private or Public fares, (if any)
            var privateOrPublicFareInclusionModifier = GetPrivateOrPublicFareInclusionModifier(currentAirLeg);

            if (!string.IsNullOrEmpty(privateOrPublicFareInclusionModifier))
            {
                pricingModifiers += "/" + privateOrPublicFareInclusionModifier;
            }

            // Add the fare penalty tolerance.
            pricingModifiers += GetFarePenaltyTolerance(currentAirLeg.AirPricingModifiers);

            // Tax-exempted GTE repricing modifier should change the position in the entry.
            if (entryType != CrypticEntryType.QuoteAndStore)
            {
                // Quote-and-store writes its tax code in the entry head instead, so it is skipped
                // here.
                pricingModifiers += GetTaxExemptCode(currentAirLeg.AirPricingModifiers, entryType);
            }

            // Add the advanced purchase and minimum/maximum stay restrictions
            if (currentAirLeg.AirPricingModifiers.NoAdvancedPurchase
              && currentAirLeg.AirPricingModifiers.NoMaximumStay
              && currentAirLeg.AirPricingModifiers.NoMinimumStay)
            {
                // With all three flags set, the quoting form "/NR" is used, where shopping uses
                // "/:NR". Again it appears only when NoRestrictions is set.
                pricingModifiers += GetNoFareRestrictions(currentAirLeg.AirPricingModifiers);
            }
            else
            {
                pricingModifiers += GetAdvancedPurchase(currentAirLeg.AirPricingModifiers);
                pricingModifiers += GetQuotingMinimumMaximumStay(currentAirLeg.AirPricingModifiers);
            }

            // Add the excludeEconomyFares modifier
            pricingModifiers += GetExcludeEconomyFares(currentAirLeg.AirPricingModifiers);

            return pricingModifiers;
        }

        /// <summary>
        /// Gets the currency modifier
        /// </summary>
        private string GetCurrency(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            // The modifiers object may be null here, in which case the result is empty. Example:
            // "USD" gives "/:USD".
            string currency = string.Empty;
            if (!string.IsNullOrEmpty(currentAirPricingModifiers?.Currency))
            {
                currency = $"/:{currentAirPricingModifiers.Currency}";
            }

            return currency;
        }

        private string GetExcludeEconomyFares(IAirPricingModifiersModel airPricingModifiers)
        {
            var excludeEconomyFares = string.Empty;
            if (airPricingModifiers.ExcludeEconomyFares)
            {
                excludeEconomyFares = "/FXD";
            }

            return excludeEconomyFares;
        }

        /// <summary>
        /// Numbers every passenger position and tags non-adults with their type. Example: one ADT
        /// and two CNN give "/N1-1+2-1*CNN+3-1*CNN", and a PTC-only adult gives "1-1**ADT". If
        /// everyone is a plain adult, the result is empty.
        /// </summary>
        private string GetCrypticPassengerTypeModifiers(IList<IPassengerModel> passengers)
        {
            var passengerTypeEntry = new StringBuilder(string.Empty);
            if (passengers.Any(p => p.SelectedPassengerTypeValue != "ADT" || p.IsPtcOnlySearch))
            {
                passengerTypeEntry.Append("/N");
                // Numbering runs across all passenger models, one number per seat, starting at 1.
                // A model with zero seats takes no number.
                int count = 1;
                foreach (var passenger in passengers)
                {
                    for (var i = 0; i < passenger.NumPassengers; i++)
                    {
                        if (passenger.SelectedPassengerTypeValue != "ADT" || passenger.IsPtcOnlySearch)
                        {
                            var passengerTypeValue = passenger.SelectedPassengerTypeValue;
                            var passengerPtc = passenger.IsPtcOnlySearch ? "*" : string.Empty;
                            passengerTypeEntry.Append($"{count}-1*{passengerPtc}{passengerTypeValue}");
                        }
                        else
                        {
                            passengerTypeEntry.Append($"{count}-1");
                        }
                        passengerTypeEntry.Append("+");
                        count++;
                    }
                }
            }

            if (passengerTypeEntry.ToString().EndsWith("+"))
            {
                // Drops the single trailing "+" left by the loop.
                passengerTypeEntry = new StringBuilder(passengerTypeEntry.ToString().Substring(0, passengerTypeEntry.Length - 1));
            }

            return passengerTypeEntry.ToString();
        }

        /// <summary>
        /// Builds the private fare account code. Example: "XYZ/ABC" with AccountCodeOnly gives
        /// "-:ABC" plus the PCC; with isLowFareShop, a leading "/" is added.
        /// </summary>
        private string GetPrivateFaresAccountCode(IAirLegModel currentAirLeg, bool isLowFareShop)
        {
            var isSearchOnlyAccountCode = currentAirLeg.AirPricingModifiers.AccountCodeOnly ? ":" : string.Empty;
            var privateFaresAccountCode = string.Empty;
            if (!string.IsNullOrEmpty(currentAirLeg.SelectedAccountCode))
            {
                var currentAccountCode = currentAirLeg.SelectedAccountCode;
                if (currentAccountCode.Contains("/"))
                {
                    // Only the part after the last "/" is kept.
                    currentAccountCode = currentAccountCode.Split(new[] { '/' }).Last();
                }

                privateFaresAccountCode = isLowFareShop ? "/" : string.Empty;
                privateFaresAccountCode += $"-{isSearchOnlyAccountCode}{currentAccountCode}";

                // Codes containing "*" get no PCC suffix.
                if (!currentAccountCode.Contains("*"))
                {
                    var privateFaresPccModifier = GetPrivateFarePcc();
                    privateFaresAccountCode += privateFaresPccModifier;
                }
            }

            return privateFaresAccountCode;
        }

        private string GetNoFareRestrictions(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            string noFareRestrictions = string.Empty;
            if (currentAirPricingModifiers.NoRestrictions)
            {
                noFareRestrictions = "/NR";
            }

            return noFareRestrictions;
        }

        /// <summary>
        /// Returns nothing unless tax exempt. Shopping, quote-only and best buy use "/:TE";
        /// quote-and-store uses a bare "GTE" because it sits right after "$B"; any other entry type
        /// gets nothing.
        /// </summary>
        private string GetTaxExemptCode(IAirPricingModifiersModel currentAirPricingModifiers,
            CrypticEntryType entryType)
        {
            string taxExemptModifier = string.Empty;

            if (currentAirPricingModifiers.TaxExempt)
            {
                switch (entryType)
                {
                    case CrypticEntryType.LowFareShop:
                    case CrypticEntryType.QuoteOnly:
                    case CrypticEntryType.BestBuy:
                        taxExemptModifier = "/:TE";
                        break;
                    case CrypticEntryType.QuoteAndStore:
                        taxExemptModifier = "GTE";
                        break;
                }
            }

            return taxExemptModifier;
        }

        /// <summary>
        /// A set flag means no advance purchase restriction and yields "/AP".
        /// </summary>
        private string GetAdvancedPurchase(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            if (!currentAirPricingModifiers.NoAdvancedPurchase)
            {
                return string.Empty;
            }

            return "/AP";
        }

        private string GetMinimumMaximumStay(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            string mmRestriction = string.Empty;
            if (currentAirPricingModifiers.NoMinimumStay)
            {
                mmRestriction += "/NM";
            }

            if (currentAirPricingModifiers.NoMaximumStay)
            {
                mmRestriction += "/NX";
            }

            return mmRestriction;
        }

        /// <summary>
        /// Unlike GetMinimumMaximumStay, both flags together collapse into "/MM" instead of
        /// "/NM/NX".
        /// </summary>
        private string GetQuotingMinimumMaximumStay(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            string mmRestriction = string.Empty;

            if (currentAirPricingModifiers.NoMinimumStay && currentAirPricingModifiers.NoMaximumStay)
            {
                mmRestriction += "/MM";
            }
            else if (currentAirPricingModifiers.NoMinimumStay)
            {
                mmRestriction += "/NM";
            }
            else
            {
                if (currentAirPricingModifiers.NoMaximumStay)
                {
                    mmRestriction += "/NX";
                }
            }

            return mmRestriction;
        }

        private string GetNoRestrictions(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            if (!currentAirPricingModifiers.NoRestrictions)
            {
                return string.Empty;
            }

            return "/:NR";
        }

        /// <summary>
        /// Runs the multi-leg builder on one leg with a throwaway slot list. With one leg, the
        /// carrier, multi-airport and cabin helpers always write to the itinerary string, so
        /// dropping the list loses nothing from them.
        /// </summary>
        private string BuildAvailabilityModifiers(IAirLegModel currentLeg, bool isUnbookedItinerary)
        {
            var emptyAvailabilityModifiers = Enumerable.Repeat(string.Empty, 1).ToList();
            return BuildAvailabilityModifiers(new[] { currentLeg }, emptyAvailabilityModifiers, isUnbookedItinerary);
        }

        /// <summary>
        /// Combines itinerary-wide availability modifiers into one string and writes modifiers that
        /// differ between legs into legModifiers. That list must have one slot per leg, in the same
        /// order as airLegs.
        /// </summary>
        private string BuildAvailabilityModifiers(IList<IAirLegModel> airLegs, List<string> legModifiers,
            bool isUnbookedItinerary)
        {
            string availabilityModifiers = string.Empty;

            //If all the airLegs has a Carrier modifier, we should always create the modifier in the LFS only.
            CreateConnectionPoints(airLegs, legModifiers);

            // Each helper decides per option whether all legs share it, in which case it goes to
            // the itinerary string, or not, in which case it goes to the per-leg slots.
            CreateCarrierAndAllianceModifiers(airLegs, ref availabilityModifiers, legModifiers);
            CreateMultiAirportInclusionModifiers(airLegs, ref availabilityModifiers, legModifiers);
            availabilityModifiers +=
              this.GetRemoveMultiAirportConnection(airLegs.First().AirAvailabilityModifiers);

            // Do not include itinerary time policy when not all the legs have been booked (in case Unbooked&&Booked mix leg scenario)
            if (airLegs.All(a => !a.SelectedTimeOfDayValue.Equals(Policy)) | isUnbookedItinerary)
            {
                // Time-of-day modifiers are added when no leg uses POLICY or when the itinerary is
                // unbooked. The non-short-circuit | evaluates both sides.
                CreatePeriodOfDayTimeWindowModifiers(airLegs, ref availabilityModifiers, legModifiers);
            }
            CreateCabinClassModifiers(airLegs, ref availabilityModifiers, legModifiers);

            availabilityModifiers += this.GetMaximumConnectionTime(airLegs.First().AirAvailabilityModifiers);
            availabilityModifiers +=
              this.GetRestrictOvernightItineraries(airLegs.First().AirAvailabilityModifiers);
            CreateNumberOfConnectionsAllowedModifiers(airLegs, ref availabilityModifiers, legModifiers);

            // Add the time window (e.g. D1000)
            if (!isUnbookedItinerary)
            {
                // Booked itineraries take the first leg's window, so "+-2" gives "/D2", followed
                // by ":BI".
                var timeWindow = GetTimeWindowModifier(airLegs.First());

                if (!string.IsNullOrEmpty(timeWindow))
                {
                    availabilityModifiers += timeWindow;
                }

                availabilityModifiers += ":BI";
            }

            //Now all the modifiers start with a "/" and we require "//" as a first token
            if (!string.IsNullOrEmpty(availabilityModifiers))
            {
                if (availabilityModifiers.StartsWith("/"))
                {
                    availabilityModifiers = availabilityModifiers.Remove(0, 1);
                }

                // Example: "/D2:BI" becomes "//D2:BI", and "/M/¤C" becomes "//M/¤C".
                availabilityModifiers = "//" + availabilityModifiers;
            }

            return availabilityModifiers;
        }

        /// <summary>
        /// Maps a cabin to its code after "¤". An unmapped value gives an empty string and never
        /// gets "#". Example: Business with noDowngrade gives "¤C#".
        /// </summary>
        private string GetClassOfServiceModifier(ClassOfService classOfService, bool noDowngrade)
        {
            var classOfServiceModifiers = "¤";
            switch (classOfService)
            {
                case ClassOfService.Economy:
                    classOfServiceModifiers += "Y";
                    break;
                case ClassOfService.PremiumEconomy:
                    classOfServiceModifiers += "W";
                    break;
                case ClassOfService.Business:
                    classOfServiceModifiers += "C";
                    break;
                case ClassOfService.First:
                    classOfServiceModifiers += "F";
                    break;
                case ClassOfService.PremiumBusiness:
                    classOfServiceModifiers += "P";
                    break;
                case ClassOfService.PremiumFirst:
                    classOfServiceModifiers += "AB";
                    break;
                case ClassOfService.Upper:
                    classOfServiceModifiers += "U";
                    break;
                default:
                    classOfServiceModifiers = string.Empty;
                    break;
            }
            if (!string.IsNullOrEmpty(classOfServiceModifiers) & noDowngrade)
            {
                classOfServiceModifiers += "#";
            }

            return classOfServiceModifiers;
        }

        /// <summary>
        /// Only "E" means exclusion; every other value, including "O", gets "+".
        /// </summary>
        private string GetCarrierInclussionExclussionSubfix(string carrierSearchType)
        {
            var result = carrierSearchType == "E" ? "-" : "+";
            return result;
        }

        /// <summary>
        /// Builds the booked-itinerary time window, where a POLICY value with a configured window
        /// overrides a "+-" value. Example: a policy window of "+/-3" gives "/D3".
        /// </summary>
        private string GetTimeWindowModifier(IAirLegModel airLeg)
        {
            var timeWindow = string.Empty;

            if (airLeg.SelectedTimeOfDayValue.StartsWith(PlusMinus))
            {
                timeWindow = $"/D{airLeg.SelectedTimeOfDayValue.Replace(PlusMinus, string.Empty)}";
            }

            if (!string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.TimeWindow) &&
                airLeg.SelectedTimeOfDayValue.Equals(Policy, StringComparison.InvariantCultureIgnoreCase))
            {
                timeWindow = $"/D{Regex.Replace(airLeg.AirAvailabilityModifiers.TimeWindow, WindowPolicyPattern, string.Empty, RegexOptions.Compiled|RegexOptions.CultureInvariant)}";
            }

            return timeWindow;
        }

        /// <summary>
        /// Splits carrier preferences into itinerary-wide ones, shared by every leg with the same
        /// selection type, and leg-only ones, which are appended to that leg's slot.
        /// </summary>
        private void CreateCarrierAndAllianceModifiers(IList<IAirLegModel> airLegs, ref string availabilityModifiers,
            List<string> legModifiers)
        {
            // Collects distinct code and type pairs across legs. Anonymous types compare by value,
            // so a code repeated with the same type appears once.
            var carrierPreferences = airLegs.Where(a => !string.IsNullOrEmpty(a.AirAvailabilityModifiers.CarrierIncludeExclude))
                .Select(a =>
                    a.AirAvailabilityModifiers.CarrierIncludeExclude.Split(new[] { '.', '/', ' ' })
                        .ToList()
                        .Select(c => new { Code = c, Type = a.AirAvailabilityModifiers.SelectedCarrierValue }).Select(x => x))
                .SelectMany(x => x).Distinct().ToList();

            for (int i = 0; i < carrierPreferences.Count(); i++)
            {
                // Presence is a substring test on each leg's raw carrier text, so "A" counts as
                // present in "BA". A leg with no carrier text fails the test for any non-empty
                // code.
                if (airLegs.All(p => (p.AirAvailabilityModifiers.CarrierIncludeExclude ?? string.Empty).Contains(carrierPreferences[i].Code) &&
                                     p.AirAvailabilityModifiers.SelectedCarrierValue.Equals(carrierPreferences[i].Type)))
                {
                    // The first shared code gets "/" plus "+" or "-"; later ones see the string
                    // already starting with "/" and are joined with ".". Example: BA and AA
                    // included on all legs give "/+BA.AA".
                    var inclussionExclussionSubfixAction = availabilityModifiers.StartsWith("/") ? "." : "/" + this.GetCarrierInclussionExclussionSubfix(carrierPreferences[i].Type);
                    // Type "O" codes are added as "#" plus the code, with no slash.
                    if (carrierPreferences[i].Type == "O")
                        availabilityModifiers = availabilityModifiers + "#" + carrierPreferences[i].Code;
                    else
                        availabilityModifiers = availabilityModifiers + inclussionExclussionSubfixAction + carrierPreferences[i].Code;
                }
                else
                {
                    foreach (var item in airLegs.Where(p => (p.AirAvailabilityModifiers.CarrierIncludeExclude ?? string.Empty).Contains(carrierPreferences[i].Code) &&
                                 p.AirAvailabilityModifiers.SelectedCarrierValue.Equals(carrierPreferences[i].Type)).ToList())
                    {
                        // The same joining rule is applied to the leg's own slot. For example,
                        // only the first leg excluding LH, with an empty slot, gives that slot
                        // "/-LH".
                        var inclussionExclussionSubfixAction = legModifiers[airLegs.IndexOf(item)].StartsWith("/") ? "." : "/" + this.GetCarrierInclussionExclussionSubfix(carrierPreferences[i].Type);
                        if (carrierPreferences[i].Type == "O")
                            legModifiers[airLegs.IndexOf(item)] = legModifiers[airLegs.IndexOf(item)] + "#" + carrierPreferences[i].Code;
                        else
                            legModifiers[airLegs.IndexOf(item)] = legModifiers[airLegs.IndexOf(item)] + inclussionExclussionSubfixAction + carrierPreferences[i].Code;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the resource text when RemoveMultipleAirportConnections is set, and nothing
        /// otherwise.
        /// </summary>
        protected string GetRemoveMultiAirportConnection(IAirAvailabilityModifiersModel currentAirAvailabilityModifiers)
        {
            var removeMultiAirport = string.Empty;
            if (currentAirAvailabilityModifiers.RemoveMultipleAirportConnections)
            {
                removeMultiAirport = NonLocalizableResources.REMOVE_MULTI_AIRPORT;
            }

            return removeMultiAirport;
        }

        /// <summary>
        /// Works out per-leg multi-airport modifiers. They are written once for the itinerary when
        /// every leg got the same non-empty one, and to each leg's slot otherwise.
        /// </summary>
        private void CreateMultiAirportInclusionModifiers(IList<IAirLegModel> airLegs, ref string itineraryAvailMofifiers,
            List<string> legModifiers)
        {
            // Sized from legModifiers but indexed by leg position, so both lists must have equal
            // length.
            var availabilityModifiers = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();

            foreach (var airLeg in airLegs)
            {
                var airLegIndex = airLegs.IndexOf(airLeg);
                // Any non-empty value other than "N" counts as expand. Both ends expanded gives
                // "/M"; only the origin gives "/M" plus From, as in "/MLHR"; only the destination
                // gives "/M" plus To.
                if (!string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromOrigin) &&
                    !airLeg.ExpandToAllAirportFromOrigin.Equals("N") &&
                    !string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromDestination) &&
                    !airLeg.ExpandToAllAirportFromDestination.Equals("N"))
                {
                    availabilityModifiers[airLegIndex] = availabilityModifiers[airLegIndex] + "/M";
                }
                else
                {
                    if (!string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromOrigin) &&
                        !airLeg.ExpandToAllAirportFromOrigin.Equals("N"))
                    {
                        if (string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromDestination) ||
                            airLeg.ExpandToAllAirportFromDestination.Equals("N"))
                        {
                            availabilityModifiers[airLegIndex] =
                              availabilityModifiers[airLegIndex] + "/M" +
                              airLeg.From;
                        }
                    }

                    if (string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromOrigin) ||
                        airLeg.ExpandToAllAirportFromOrigin.Equals("N"))
                    {
                        if (!string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromDestination) &&
                            !airLeg.ExpandToAllAirportFromDestination.Equals("N"))
                        {
                            availabilityModifiers[airLegIndex] =
                              availabilityModifiers[airLegIndex] + "/M" + airLeg.To;
                        }
                    }
                }
            }

            // Example: two legs both giving "/M" add "/M" once to the itinerary, while "/MLHR" and
            // "" put "/MLHR" on the first leg only.
            if (availabilityModifiers.Distinct().Count() == 1 && !string.IsNullOrEmpty(availabilityModifiers.First()))
            {
                itineraryAvailMofifiers = itineraryAvailMofifiers +
                                          availabilityModifiers.First();
            }
            else
            {
                for (int i = 0; i < airLegs.Count; i++)
                {
                    if (!string.IsNullOrEmpty(availabilityModifiers[i]))
                    {
                        legModifiers[i] = legModifiers[i] + availabilityModifiers[i];
                    }
                }
            }
        }

        /// <summary>
        /// Cabin codes go to the itinerary with a leading "/" when every leg has the same one.
        /// Otherwise each leg slot gets its own code without a slash.
        /// </summary>
        private void CreateCabinClassModifiers(IList<IAirLegModel> airLegs, ref string itineraryAvailMofifiers,
            List<string> legModifiers)
        {
            var availabilityModifiers = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();

            foreach (var airLeg in airLegs)
            {
                var airLegIndex = airLegs.IndexOf(airLeg);
                var classOServicedifier = GetClassOfServiceModifier(airLeg.SelectedClassServiceValue, airLeg.AirPricingModifiers.CabinDowngrade);

                if (!string.IsNullOrEmpty(classOServicedifier))
                {
                    availabilityModifiers[airLegIndex] += classOServicedifier;
                }
            }

            // Example: Economy and Business give slots "¤Y" and "¤C"; two Business legs give "/¤C"
            // for the itinerary; all-empty codes add nothing.
            if (availabilityModifiers.Distinct().Count() > 1)
            {
                for (int a = 0; a < availabilityModifiers.Count; a++)
                {
                    legModifiers[a] = legModifiers[a] + availabilityModifiers[a];
                }
            }
            else
            {
                itineraryAvailMofifiers = itineraryAvailMofifiers +
                                          ((!string.IsNullOrEmpty(availabilityModifiers.Distinct().Single())) ?
                                              ("/" + availabilityModifiers.Distinct().Single())
                                              : string.Empty);
            }
        }

        #region Quote only, store and best buy entries

        /// <summary>
        /// SelectedDiscountCode is dereferenced, so it must be set. A discount is produced only
        /// with a code value, a description other than "None" and an amount. Example: "DT" with
        /// amount "10" gives "*DFT10".
        /// </summary>
        protected string GetDiscountModifierForApollo(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            string discountModifier = string.Empty;
            if (!string.IsNullOrEmpty(currentAirPricingModifiers.SelectedDiscountCode.Value) &&
                (currentAirPricingModifiers.SelectedDiscountCode.Description != "None") &&
                !string.IsNullOrEmpty(currentAirPricingModifiers.DiscountCodeAmount))
            {
                string discountCode;
                if (currentAirPricingModifiers.SelectedDiscountCode.Value == "DT")
                {
                    discountCode = "DFT";
                }
                else
                {
                    discountCode = currentAirPricingModifiers.SelectedDiscountCode.Value;
                }

                discountModifier =
                  $"{"*"}{discountCode}{currentAirPricingModifiers.DiscountCodeAmount}";
            }

            return discountModifier;
        }

        /// <summary>
        /// Turns legs into booked segment numbers with the private fare account code after each.
        /// Example: legs matching segments 1 and 3 with code "-ABC" give "S1-ABC+3-ABC". Legs with
        /// no match are left out, and with no booking file the result is just "S".
        /// </summary>
        private string GetQuotePricingSegments(IList<IAirLegModel> airLegs)
        {
            var airSegments = string.Empty;
            // The account code comes from the first leg and is repeated on every segment.
            var privateFareAccountCode = GetPrivateFaresAccountCode(airLegs.First(), false);

            if (airLegs.Any())
            {
                var segments = airLegs.Select(a =>
                {
                    // The int.MinValue text marks legs with no booked segment; such entries are
                    // removed below.
                    var bookingSegment = int.MinValue.ToString(CultureInfo.InvariantCulture);
                    if (bookingFileService.CurrentBookingFile != null)
                    {
                        var currentAirSegment =
                            a.GetEquivalentAirSegment(bookingFileService.CurrentBookingFile.AirSegments);
                        if (currentAirSegment != null)
                        {
                            bookingSegment = currentAirSegment.SegmentNumber + privateFareAccountCode;
                        }
                    }

                    return bookingSegment;
                }).ToList();
                segments.RemoveAll(i => i == int.MinValue.ToString(CultureInfo.InvariantCulture));
                airSegments = $"{"S"}{string.Join("+", segments)}";
            }

            return airSegments;
        }

        /// <summary>
        /// Writes each pricing passenger as LastNameNumber-FirstNameNumber plus a type suffix,
        /// unless a plain adult, with the discount after each and "+" between. Example: adult 1-1
        /// and PTC-only child 2-1 with "*DP10" give "N1-1*DP10+2-1**CNN*DP10". An empty list gives
        /// an empty string.
        /// </summary>
        private string GetPricingPassengersEntry(IList<IPassengerPricingModel> requestedPassengers,
            string discountModifier = "")
        {
            string passengerEntry = requestedPassengers.Any() ? "N" : string.Empty;
            for (var i = 0; i < requestedPassengers.Count; i++)
            {
                var passenger = requestedPassengers[i];
                var passengerPtc = passenger.IsPtcOnlySearch ? "*" : string.Empty;
                passengerEntry += $"{passenger.LastNameNumber}-{passenger.FirstNameNumber}" + ((passenger.SelectedPassengerTypeValue == "ADT" && string.IsNullOrEmpty(passengerPtc)) ? string.Empty : passengerPtc + "*" + passenger.SelectedPassengerTypeValue);
                if (!string.IsNullOrEmpty(discountModifier))
                {
                    passengerEntry += discountModifier;
                }

                if (i != requestedPassengers.Count - 1)
                {
                    passengerEntry += "+";
                }
            }

            return passengerEntry;
        }

        /// <summary>
        /// Matches a single-digit passenger pattern such as "1-1" or "+2-1", with optional leading
        /// plus signs and any following "*XXX" three-character type codes. It is used by
        /// GetDiscountCodeAppendedLowfareShopEntry.
        /// </summary>
        private static readonly Regex pricingModifierRegex =
            new Regex(@"(\+*\d-\d)(\*+[A-Z 0-9]{3})*", RegexOptions.Compiled);
        #endregion
    }
}
