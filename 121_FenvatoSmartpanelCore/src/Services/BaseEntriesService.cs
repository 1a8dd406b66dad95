/*
 * Builds the modifier fragments and itinerary text that make up host command entries for air
 * availability, low-fare shopping and fare quotes, working from air-leg and passenger models.
 * Derived classes implement the abstract Create…Entry methods and assemble each entry from the
 * protected helpers here; each helper returns a fragment or an empty string. Several helpers read
 * the current terminal connection through UIHelper.Instance to get PCC settings, the GDS and the
 * keyboard mode. The booked-itinerary paths look up segments in the booking file service given to
 * the constructor. The per-leg builders take a legModifiers list indexed like airLegs, append to
 * it, and move modifiers that every leg shares into an itinerary-level ref string. BuildAirLegs
 * reads that list, so the builders must run before it for their output to appear.
 */
namespace Fenvato.Smartpanel.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using Fenvato.Smartpanel.Core.Helpers;
    using Fenvato.Smartpanel.Core.Properties;
    using Fenvato.Smartpanel.Enumerations;
    using Fenvato.Smartpanel.Interfaces.Models.Air;
    using Fenvato.Smartpanel.Interfaces.Models.Passenger;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.GallaDor.Framework.Interfaces;
    using Fenvato.TravelData;
    using CommonHelper = Fenvato.Smartpanel.Core.Helpers.CommonHelper;

    /// <summary>
    /// Entries Service class
    /// </summary>
    public abstract class BaseEntriesService
    {
        /// <summary>
        /// The booking file service
        /// </summary>
        private IBookingFileService bookingFileService;

        /// <summary>
        /// Different types of infant PTC's that are not required to have a seat
        /// </summary>
        private string[] nonSeatInfantPtcTypes = { "INF", "ITF", "API", "CNF", "ENF", "FBI", "FGI", "FIP", "FNF", "GIF", "GRI", "ICF", "INR", "INX", "JNF", "LIF", "MIF", "MNF", "NBI", "SNF", "TIF", "TNF", "VFF", "WBI", "ZEI", "IJI" };

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseEntriesService" /> class
        /// </summary>
        public BaseEntriesService(IBookingFileService bookingFileService)
        {
            // BuildAirLegs and GetPricingSegments read CurrentBookingFile through this service
            // when they match legs to booked segments.
            this.bookingFileService = bookingFileService;
        }

        /// <summary>
        /// Derived classes implement each abstract Create…Entry method and return the finished
        /// entry text, built from the protected helpers that follow.
        /// </summary>
        public abstract string CreateAirAvailabilityEntry(IAirLegModel airLeg, IList<IBasePassengerModel> passengers);

        public abstract string CreateLowFareShopEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers, bool isBookedItinerary);

        public abstract string CreateLowFareShopWithItineraryEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);

        public abstract string CreateQuoteOnlyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);

        public abstract string CreateQuoteAndStoreEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);

        public abstract string CreateBestBuyEntry(IList<IAirLegModel> airLegs, IList<IBasePassengerModel> passengers);

        /// <summary>
        /// Gets the private fare PCC
        /// </summary>
        protected string GetPrivateFarePcc()
        {
            // Precedence runs from lowest to highest: CurrentPcc is used only when PrivateFaresPcc
            // is empty, and a non-empty PrivateFaresPccList overrides both with its first item.
            string privateFarePcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.PrivateFaresPcc;
            if (string.IsNullOrEmpty(privateFarePcc))
            {
                privateFarePcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
            }

            // For example, with PrivateFaresPcc empty, CurrentPcc "1AB" and an empty list, the
            // result is "*1AB"; with a list of "2CD" and "3EF" it is "*2CD" whatever the other two
            // settings hold.
            if (UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.PrivateFaresPccList.Count > 0)
            {
                privateFarePcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.PrivateFaresPccList.First();
            }

            if (string.IsNullOrEmpty(privateFarePcc))
            {
                // When no PCC is found at all, an empty string is returned instead of a bare "*",
                // so callers can append the result without checking it.
                return string.Empty;
            }

            return "*" + privateFarePcc;
        }

        /// <summary>
        /// Checks if the Apollo / Elsavan hosts is in keyboard mode
        /// </summary>
        protected bool IsApolloKeyboardMode()
        {
            bool isApolloKeyboardMode = false;
            // Only a GdConnection carries the Apollo/Elsavan mode flag; every other connection
            // type reports false.
            if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType is GdConnection gdConnection)
            {
                isApolloKeyboardMode = gdConnection.ConnectionName.ApolloElsavanMode;
            }

            return isApolloKeyboardMode;
        }

        /// <summary>
        /// Gets the total of seats required based on the Infant PTC's
        /// </summary>
        /// <param name="passengers">The passengers to be considered</param>
        /// <returns>Total of seats required</returns>
        protected int GetTotalOfSeats(IList<IPassengerModel> passengers)
        {
            int totalOfSeats = 0;

            // An empty list returns 0 without touching the connection settings.
            if (passengers.Any())
            {
                // The non-infant list is materialised here so that Except and Sum below work on
                // the same set of instances.
                var nonInfantPassengers = this.GetNonInfantPassengers(passengers).ToList();

                // Seats are counted from NumPassengers, so one model can stand for several
                // travellers of the same type.
                int totalOfNonInfantSeats = nonInfantPassengers.Sum(p => p.NumPassengers);
                // Except uses the models' default equality and yields each distinct element only
                // once.
                int totalOfInfantSeats = passengers.Except(nonInfantPassengers).Sum(p => p.NumPassengers);

                // Each seated passenger can hold one lap infant, so only infants beyond the seated
                // count need seats of their own. For example, 2 seated and 3 infants gives 1 extra
                // seat and 3 in total; 4 seated and 1 infant gives 0 extra and 4 in total.
                int extraInfantSeats = totalOfInfantSeats < totalOfNonInfantSeats ? 0 : totalOfInfantSeats - totalOfNonInfantSeats;

                totalOfSeats = totalOfNonInfantSeats + extraInfantSeats;
            }

            return totalOfSeats;
        }

        /// <summary>
        /// Gets the total of seats required based on the Infant PTC's
        /// </summary>
        /// <param name="passengers">The passengers to be considered</param>
        /// <returns>Total of seats required</returns>
        protected int GetTotalOfSeats(IList<IPassengerPricingModel> passengers)
        {
            int totalOfSeats = 0;

            // This overload counts models rather than summing NumPassengers: each pricing model
            // counts as one traveller.
            if (passengers.Any())
            {
                int totalOfNonInfantSeats = 0;
                int totalOfInfantSeats = 0;
                // On Apollo only the "INF" type (case-insensitive) counts as a lap infant. Other
                // hosts match the whole nonSeatInfantPtcTypes list with the array's exact,
                // case-sensitive Contains.
                if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Apollo)
                {
                    var infants = passengers.Where(p => p.SelectedPassengerTypeValue.Equals("INF", StringComparison.OrdinalIgnoreCase));
                    totalOfNonInfantSeats = passengers.Except(infants).Count();
                    totalOfInfantSeats = infants.Count();
                }
                else
                {
                    var nonSeatInfants = passengers.Where(p => this.nonSeatInfantPtcTypes.Contains(p.SelectedPassengerTypeValue));
                    totalOfNonInfantSeats = passengers.Except(nonSeatInfants).Count();
                    totalOfInfantSeats = nonSeatInfants.Count();
                }

                // The lap-infant arithmetic is the same as in the other overload: for example, 1
                // seated and 2 infants gives 2 seats.
                int extraInfantSeats = totalOfInfantSeats < totalOfNonInfantSeats ? 0 : totalOfInfantSeats - totalOfNonInfantSeats;

                totalOfSeats = totalOfNonInfantSeats + extraInfantSeats;
            }

            return totalOfSeats;
        }

        /// <summary>
        /// Gets the non-infant passengers
        /// </summary>
        /// <param name="passengers">The passengers to be considered</param>
        /// <returns>A list of non-infant passengers</returns>
        private IEnumerable<IPassengerModel> GetNonInfantPassengers(IList<IPassengerModel> passengers)
        {
            // The infant test here matches the one in
            // GetTotalOfSeats(IList<IPassengerPricingModel>), so both overloads classify
            // passengers in the same way.
            if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Apollo)
            {
                return passengers.Where(p => !p.SelectedPassengerTypeValue.Equals("INF", StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                // The query is deferred, so the connection's GDS is read when the predicate runs;
                // the caller calls ToList straight away.
                return passengers.Where(p => !this.nonSeatInfantPtcTypes.Contains(p.SelectedPassengerTypeValue));
            }
        }

        /// <summary>
        /// Validates the request
        /// </summary>
        /// <param name="airLegs">air legs to be considered</param>
        /// <param name="passengers">passengers to be considered</param>
        /// <param name="validationMessages">out message containing validation messages</param>
        /// <returns>true if the request is valid</returns>
        protected virtual bool ValidateRequest(IList<IAirLegModel> airLegs, IList<IPassengerModel> passengers, out IList<string> validationMessages)
        {
            bool validated = true;
            // A new list is always assigned, even when the request is valid, so callers can read
            // the messages without a null check.
            validationMessages = new List<string>();

            // A single leg with an empty From or To adds this message once for the whole request,
            // not once per leg.
            if ((airLegs.Any(p => string.IsNullOrEmpty(p.From)) == true) || (airLegs.Any(p => string.IsNullOrEmpty(p.To)) == true))
            {
                validationMessages.Add(Resources.FROM_AND_TO_REQUIRED);
                validated = false;
            }

            // Per-leg checks add to the messages rather than stopping early, so one leg can add
            // several warnings and the method reports all of them.
            foreach (var leg in airLegs)
            {
                // A connection count (Single/Double) needs at least one carrier-mix choice
                // (Interline/Online) on the same leg.
                if (!leg.AirAvailabilityModifiers.Interline && !leg.AirAvailabilityModifiers.Online)
                {
                    if (leg.AirAvailabilityModifiers.Single)
                    {
                        validationMessages.Add(Resources.ONLY_SINGLE_SELECTED_WARNING);
                        validated = false;
                    }

                    if (leg.AirAvailabilityModifiers.Double)
                    {
                        validationMessages.Add(Resources.ONLY_DOUBLE_SELECTED_WARNING);
                        validated = false;
                    }
                }

                // The reverse rule also applies: a carrier-mix choice needs at least one
                // connection count.
                if (!leg.AirAvailabilityModifiers.Single && !leg.AirAvailabilityModifiers.Double)
                {
                    if (leg.AirAvailabilityModifiers.Interline)
                    {
                        validationMessages.Add(Resources.ONLY_INTERLINE_SELECTED_WARNING);
                        validated = false;
                    }

                    if (leg.AirAvailabilityModifiers.Online)
                    {
                        validationMessages.Add(Resources.ONLY_ONLINE_SELECTED_WARNING);
                        validated = false;
                    }
                }

                // A leg that has only a direct flag (StopDirectOnly or NoneStopDirectOnly) passes;
                // only a leg with none of the six flags is rejected here.
                if (!leg.AirAvailabilityModifiers.Single && !leg.AirAvailabilityModifiers.Double && !leg.AirAvailabilityModifiers.Online && !leg.AirAvailabilityModifiers.Interline && !leg.AirAvailabilityModifiers.NoneStopDirectOnly && !leg.AirAvailabilityModifiers.StopDirectOnly)
                {
                    validationMessages.Add(Resources.NO_CONNECTION_SELECTED_WARNING);
                    validated = false;
                }
            }

            return validated;
        }

        /// <summary>
        /// Checks if the carrier connection is required
        /// </summary>
        /// <param name="airLeg">Air leg to be considered</param>
        protected bool IsCarrierConnectionRequired(IAirLegModel airLeg)
        {
            bool cc = false;
            // The carrier text is split on '.', '/' and space, and empty tokens are dropped. "AA"
            // gives one token and qualifies; "AA.DL" gives two and does not.
            if (airLeg.AirAvailabilityModifiers.CarrierIncludeExclude.Split(new char[] { '.', '/', ' ' }).Where(s => !string.IsNullOrEmpty(s)).ToList().Count == 1)
            {
                // With a single carrier, the leg requires carrier connection when no
                // include/exclude choice is set or the choice is "I".
                if (string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.SelectedCarrierValue) || airLeg.AirAvailabilityModifiers.SelectedCarrierValue == "I")
                {
                    cc = true;
                }
            }

            return cc;
        }

        /// <summary>
        /// build the optional parameters of flight routing modifiers
        /// </summary>
        /// <param name="airAvailabilityModifiers">the airAvailabilityModifiers</param>
        /// <returns>optional parameters of flight routing modifiers</returns>
        protected string GetFlightRoutingModifiers(IAirAvailabilityModifiersModel airAvailabilityModifiers)
        {
            string routingModifier = string.Empty;
            string optionalParameters = string.Empty;

            // The condition holds unless all six flags are set, so an all-selected leg returns an
            // empty string and a leg with no flags returns "/..".
            if (!airAvailabilityModifiers.StopDirectOnly ||
                !airAvailabilityModifiers.NoneStopDirectOnly ||
                !airAvailabilityModifiers.Online ||
                !airAvailabilityModifiers.Interline ||
                !airAvailabilityModifiers.Single ||
                !airAvailabilityModifiers.Double)
            {
                // Letters are added in the fixed order D, N, I, O, 1, 2. For example, Online and
                // Single give "/..O1".
                routingModifier = "/..";

                if (airAvailabilityModifiers.StopDirectOnly)
                {
                    routingModifier += "D";
                }

                if (airAvailabilityModifiers.NoneStopDirectOnly)
                {
                    routingModifier += "N";
                }

                if (airAvailabilityModifiers.Interline)
                {
                    routingModifier += "I";
                }

                if (airAvailabilityModifiers.Online)
                {
                    routingModifier += "O";
                }

                if (airAvailabilityModifiers.Single)
                {
                    routingModifier += "1";
                }

                if (airAvailabilityModifiers.Double)
                {
                    routingModifier += "2";
                }

                optionalParameters += routingModifier;
            }

            return optionalParameters;
        }

        /// <summary>
        /// build the account code modifier
        /// </summary>
        /// <param name="currentAirLeg">the currentAirLeg</param>
        /// <returns>the account code modifier</returns>
        protected string GetAccountCode(IAirLegModel currentAirLeg)
        {
            // A ":" is placed before the code when AccountCodeOnly is set. For example, code "ABC"
            // gives "/-:ABC" with the flag and "/-ABC" without it.
            string accountCodeOnlyIndicator = currentAirLeg.AirPricingModifiers.AccountCodeOnly ? ":" : string.Empty;
            string accountCodeModifier = string.Empty;
            // With no account code selected, the result is empty even when AccountCodeOnly is set.
            if (!string.IsNullOrEmpty(currentAirLeg.SelectedAccountCode))
            {
                accountCodeModifier = string.Format("/-{0}{1}", accountCodeOnlyIndicator, currentAirLeg.SelectedAccountCode);
            }

            return accountCodeModifier;
        }

        /// <summary>
        /// build the direct payment carrier account code modifier
        /// </summary>
        /// <param name="currentAirPricingModifiers">the currentAirPricingModifiers</param>
        /// <returns>the direct payment carrier account code modifier</returns>
        protected string GetDirectPaymentCarrierAccountCode(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            string accountCodeOnlyIndicator = currentAirPricingModifiers.AccountCodeOnly ? ":" : string.Empty;
            // The indicator is computed first but used only when a direct-payment account code
            // exists; the carrier code is added after "*". For example, "ABC" with carrier "XY"
            // and the flag set gives "/-:ABC*XY".
            if (string.IsNullOrEmpty(currentAirPricingModifiers.SelectedDirectPaymentCarrierAccountCode))
            {
                return string.Empty;
            }

            return string.Format("/-{0}{1}*{2}", accountCodeOnlyIndicator, currentAirPricingModifiers.SelectedDirectPaymentCarrierAccountCode, currentAirPricingModifiers.SelectedDirectPaymentCarrierCode);
        }

        /// <summary>
        /// build the direct payment carrier promo code modifier
        /// </summary>
        /// <param name="currentAirPricingModifiers">the currentAirPricingModifiers</param>
        /// <returns>the direct payment carrier promo code modifier</returns>
        protected string GetDirectPaymentCarrierPromoCode(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            // Both the promo code and its carrier are required; if either is missing, nothing is
            // added.
            if (string.IsNullOrEmpty(currentAirPricingModifiers.SelectedDirectPaymentCarrierPromoCode) ||
                string.IsNullOrEmpty(currentAirPricingModifiers.SelectedDirectPaymentCarrierForPromoCode))
            {
                return string.Empty;
            }

            // The result has the form "/-PC<promo>*<carrier>". For example, promo "SAVE" for
            // carrier "XY" gives "/-PCSAVE*XY".
            return string.Format("/-{0}{1}*{2}", "PC", currentAirPricingModifiers.SelectedDirectPaymentCarrierPromoCode, currentAirPricingModifiers.SelectedDirectPaymentCarrierForPromoCode);
        }

        /// <summary>
        /// build the private fare include modifiers modifier
        /// </summary>
        /// <param name="currentAirLeg">the currentAirLeg</param>
        /// <returns>the private fare include modifiers modifier</returns>
        protected string GetPrivateOrPublicFareInclusionModifier(IAirLegModel currentAirLeg)
        {
            // the fareTypeInclusionModifer modifer should appear after the NET fare modifer ('¤' - negotiated fare).
            string fareTypeInclusionModifer = string.Empty;

            // PrivateOnly, PublishedAndPrivateAndNet and NetOnly count as negotiated, which blocks
            // the airline/agency shortcuts below.
            bool isNegotiated = currentAirLeg.FareType.Equals(FareType.PrivateOnly) || currentAirLeg.FareType.Equals(FareType.PublishedAndPrivateAndNet) || currentAirLeg.FareType.Equals(FareType.NetOnly);

            // The ":A" and ":G" codes apply only when exactly one of the airline/agency private
            // flags is set. With both set or neither set, the choice falls through to the fare
            // type.
            if (currentAirLeg.AirPricingModifiers.AirlinePrivateOnly && !currentAirLeg.AirPricingModifiers.AgencyPrivateOnly && !isNegotiated)
            {
                fareTypeInclusionModifer = ":A";
            }
            else if (!currentAirLeg.AirPricingModifiers.AirlinePrivateOnly && currentAirLeg.AirPricingModifiers.AgencyPrivateOnly && !isNegotiated)
            {
                fareTypeInclusionModifer = ":G";
            }
            else if (currentAirLeg.FareType.Equals(FareType.PrivateOnly))
            {
                fareTypeInclusionModifer = ":N";
            }
            else if (currentAirLeg.FareType.Equals(FareType.PublishedAndPrivate))
            {
                fareTypeInclusionModifer = ":C";
            }
            else if (currentAirLeg.FareType.Equals(FareType.PublishedOnly))
            {
                fareTypeInclusionModifer = ":P";
            }
            else if (currentAirLeg.FareType.Equals(FareType.NetOnly))
            {
                fareTypeInclusionModifer = ":E";
            }

            return fareTypeInclusionModifer;
        }

        /// <summary>
        /// build the fare penalty tolerance
        /// </summary>
        /// <param name="currentAirPricingModifiers">the currentAirPricingModifiers</param>
        /// <returns>the fare penalty tolerance</returns>
        protected string GetFarePenaltyTolerance(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            string fareTypeInclusionModifer = string.Empty;

            // A null modifiers object or an unticked PenaltyTolerance gives an empty string.
            if (currentAirPricingModifiers != null && currentAirPricingModifiers.PenaltyTolerance)
            {
                // The value is padded to at least two digits with the invariant culture: 5 gives
                // "/PE05". PadLeft never truncates, so 100 gives "/PE100".
                fareTypeInclusionModifer = string.Format("/PE{0}", currentAirPricingModifiers.SelectedPenaltyTolerance.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }

            return fareTypeInclusionModifer;
        }

        /// <summary>
        /// build the channel id
        /// </summary>
        /// <param name="currentAirPricingModifiers">the currentAirPricingModifiers</param>
        /// <returns>the channel id</returns>
        protected string GetChannelId(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            // the channelId modifier should appear as same as the discount modifier ('*' - discount code, ',' - discount amount)
            string channelId = string.Empty;

            // A null modifiers object is allowed; an empty ChannelId also gives an empty string.
            if (currentAirPricingModifiers != null && !string.IsNullOrEmpty(currentAirPricingModifiers.ChannelId))
            {
                channelId = "/CI-" + currentAirPricingModifiers.ChannelId;
            }

            return channelId;
        }

        /// <summary>
        /// build the discount modifier
        /// </summary>
        /// <param name="currentAirPricingModifiers">the currentAirPricingModifiers</param>
        /// <returns>the discount modifier</returns>
        protected string GetDiscountModifier(IAirPricingModifiersModel currentAirPricingModifiers)
        {
            string discountModifier = string.Empty;

            // All three parts must be present: a code value, a description other than "None", and
            // an amount.
            if (!string.IsNullOrEmpty(currentAirPricingModifiers.SelectedDiscountCode.Value) && currentAirPricingModifiers.SelectedDiscountCode.Description != "None" &&
                !string.IsNullOrEmpty(currentAirPricingModifiers.DiscountCodeAmount))
            {
                // No separator goes between the code and the amount. For example, code "P" with
                // amount "10" gives "*P10".
                discountModifier = "*" + currentAirPricingModifiers.SelectedDiscountCode.Value + currentAirPricingModifiers.DiscountCodeAmount;
            }

            return discountModifier;
        }

        /// <summary>
        /// build the maximum connection time modifiers
        /// </summary>
        /// <param name="currentAirAvailabilityModifiers">the currentAirAvailabilityModifiers</param>
        /// <returns>the maximum connection time modifiers</returns>
        protected string GetMaximumConnectionTime(IAirAvailabilityModifiersModel currentAirAvailabilityModifiers)
        {
            string maxConnectionTime = string.Empty;

            // Both the checkbox and a non-empty text are needed. The text is padded to four
            // characters with zeros: "90" gives "/RMC0090", and longer text is kept as it is.
            if (currentAirAvailabilityModifiers.ReduceFlightTimesCheck && !string.IsNullOrEmpty(currentAirAvailabilityModifiers.ReduceFlightTimesText))
            {
                maxConnectionTime = "/RMC" + currentAirAvailabilityModifiers.ReduceFlightTimesText.PadLeft(4, '0');
            }

            return maxConnectionTime;
        }

        /// <summary>
        /// build the restrict overnight itineraries modifiers
        /// </summary>
        /// <param name="currentAirAvailabilityModifiers">the currentAirAvailabilityModifiers</param>
        /// <returns>the restrict overnight itineraries modifiers</returns>
        protected string GetRestrictOvernightItineraries(IAirAvailabilityModifiersModel currentAirAvailabilityModifiers)
        {
            string restrictOvernightItineraries = string.Empty;

            // The same rules as GetMaximumConnectionTime apply: "8" gives "/ROI0008".
            if (currentAirAvailabilityModifiers.ReduceOvernightsCheck && !string.IsNullOrEmpty(currentAirAvailabilityModifiers.ReduceOvernightsText))
            {
                restrictOvernightItineraries = "/ROI" + currentAirAvailabilityModifiers.ReduceOvernightsText.PadLeft(4, '0');
            }

            return restrictOvernightItineraries;
        }

        /// <summary>
        /// build the connection points for the legs
        /// </summary>
        /// <param name="airLegs">the airLegs</param>
        /// <param name="legModifiers">the modifiers of every leg</param>
        protected void CreateConnectionPoints(IList<IAirLegModel> airLegs, List<string> legModifiers)
        {
            // legModifiers must have one entry per air leg, in the same order, because IndexOf on
            // airLegs is used to index both lists.
            List<string> connectionPointsModifier = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();
            // Only legs whose Single or Double flag is paired with a via location are processed;
            // all other legs keep an empty fragment.
            foreach (IAirLegModel airLeg in airLegs.Where(a => (a.AirAvailabilityModifiers.Single && !string.IsNullOrEmpty(a.AirAvailabilityModifiers.SingleViaLocation)) || (a.AirAvailabilityModifiers.Double && !string.IsNullOrEmpty(a.AirAvailabilityModifiers.DoubleViaLocation))))
            {
                // IndexOf finds the first equal leg, so two legs that compare equal would share
                // one slot.
                int legModifiersIndexOfTheCurrentLeg = airLegs.IndexOf(airLeg);

                connectionPointsModifier[legModifiersIndexOfTheCurrentLeg] += "X-";

                // The same include/exclude/stopover suffix is added after each via location on the
                // leg.
                string includeExcludeModifier = GetConnectionPointModifier(airLeg.SelectedViaIncludeExcludeValue);

                // Single
                if (airLeg.AirAvailabilityModifiers.Single && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.SingleViaLocation))
                {
                    connectionPointsModifier[legModifiersIndexOfTheCurrentLeg] += airLeg.AirAvailabilityModifiers.SingleViaLocation + includeExcludeModifier;
                }

                // Double
                if (airLeg.AirAvailabilityModifiers.Double && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.DoubleViaLocation))
                {
                    // The "." separator is added only when a single-via location was already
                    // written after "X-". For example, single "DFW" and double "ORD" with "E" give
                    // "X-DFW-.ORD-", and double "ORD" alone gives "X-ORD-".
                    if (connectionPointsModifier[legModifiersIndexOfTheCurrentLeg] != "X-")
                    {
                        connectionPointsModifier[legModifiersIndexOfTheCurrentLeg] += ".";
                    }

                    connectionPointsModifier[legModifiersIndexOfTheCurrentLeg] += airLeg.AirAvailabilityModifiers.DoubleViaLocation + includeExcludeModifier;
                }
            }

            // The connection points are appended to each leg's existing modifiers, after anything
            // written earlier.
            for (int i = 0; i < connectionPointsModifier.Count; i++)
            {
                legModifiers[i] += connectionPointsModifier[i];
            }
        }

        /// <summary>
        /// build the number of connections allowed modifiers
        /// </summary>
        /// <param name="airLegs">the airLegs</param>
        /// <param name="itineraryAvailMofifiers">the modifiers of the itinerary - when all legs contains the same modifier they should be appear in the itinerary modifiers</param>
        /// <param name="legModifiers">the modifiers of every leg</param>
        protected void CreateNumberOfConnectionsAllowedModifiers(IList<IAirLegModel> airLegs, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            // Each slot holds the "/.." routing fragment for the leg at the same index, built with
            // the same letter order as GetFlightRoutingModifiers.
            List<string> numberOfConnectionsAllowedModifiers = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();

            foreach (IAirLegModel airLeg in airLegs)
            {
                int legModifiersIndexOfTheCurrentLeg = airLegs.IndexOf(airLeg);
                // As in GetFlightRoutingModifiers, a leg with all six flags set gets no fragment.
                if (!airLeg.AirAvailabilityModifiers.StopDirectOnly ||
                    !airLeg.AirAvailabilityModifiers.NoneStopDirectOnly ||
                    !airLeg.AirAvailabilityModifiers.Online ||
                    !airLeg.AirAvailabilityModifiers.Interline ||
                    !airLeg.AirAvailabilityModifiers.Single ||
                    !airLeg.AirAvailabilityModifiers.Double)
                {
                    numberOfConnectionsAllowedModifiers[legModifiersIndexOfTheCurrentLeg] += "/..";

                    if (airLeg.AirAvailabilityModifiers.StopDirectOnly)
                    {
                        numberOfConnectionsAllowedModifiers[legModifiersIndexOfTheCurrentLeg] += "D";
                    }

                    if (airLeg.AirAvailabilityModifiers.NoneStopDirectOnly)
                    {
                        numberOfConnectionsAllowedModifiers[legModifiersIndexOfTheCurrentLeg] += "N";
                    }

                    if (airLeg.AirAvailabilityModifiers.Interline)
                    {
                        numberOfConnectionsAllowedModifiers[legModifiersIndexOfTheCurrentLeg] += "I";
                    }

                    if (airLeg.AirAvailabilityModifiers.Online)
                    {
                        numberOfConnectionsAllowedModifiers[legModifiersIndexOfTheCurrentLeg] += "O";
                    }

                    if (airLeg.AirAvailabilityModifiers.Single)
                    {
                        numberOfConnectionsAllowedModifiers[legModifiersIndexOfTheCurrentLeg] += "1";
                    }

                    if (airLeg.AirAvailabilityModifiers.Double)
                    {
                        numberOfConnectionsAllowedModifiers[legModifiersIndexOfTheCurrentLeg] += "2";
                    }
                }
            }

            // The fragment goes into the itinerary modifiers once only when every leg produced the
            // same non-empty string. For example, two legs each giving "/..O" add "/..O" to the
            // itinerary, while "/..O" and "/..I" each stay on their own leg.
            if (numberOfConnectionsAllowedModifiers.Distinct().Count() == 1 && !string.IsNullOrEmpty(numberOfConnectionsAllowedModifiers.First()))
            {
                itineraryAvailMofifiers += numberOfConnectionsAllowedModifiers.First();
            }
            else
            {
                // In the per-leg case, an empty slot leaves that leg's modifiers unchanged.
                for (int i = 0; i < airLegs.Count; i++)
                {
                    if (!string.IsNullOrEmpty(numberOfConnectionsAllowedModifiers[i]))
                    {
                        legModifiers[i] += numberOfConnectionsAllowedModifiers[i];
                    }
                }
            }
        }

        /// <summary>
        /// build the period of day and the time windows for each leg
        /// </summary>
        /// <param name="airLegs">the airLegs</param>
        /// <param name="itineraryAvailMofifiers">the itinerary of the itinerary - when all legs contains the same modifier they should be appear in the itinerary modifiers</param>
        /// <param name="legModifiers">the modifiers of every leg</param>
        protected void CreatePeriodOfDayTimeWindowModifiers(IList<IAirLegModel> airLegs, ref string itineraryAvailMofifiers, List<string> legModifiers)
        {
            // Departure-time choices go to periodOfDayModifier and all other time types go to
            // timeWindowModifier, each with one slot per leg.
            List<string> periodOfDayModifier = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();
            List<string> timeWindowModifier = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();
            string timeWindowChangingModifierBetweenLegs = string.Empty;

            // C modifiers for individual leg departure or arrival times
            List<string> legTimeWindowModifiers = Enumerable.Repeat(string.Empty, legModifiers.Count).ToList();

            // Earlier stored values are removed first so that a call that stores nothing new
            // leaves no stale arrival times from an earlier entry.
            CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.RAIL_ARRIVAL_TIMES_ITINERARY_MODIFIER);
            CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.RAIL_ARRIVAL_TIMES_LEGS_MODIFIERS);

            // Legs set to "ANY", "Policy" (both case-insensitive) or a value starting with "+-"
            // are skipped and keep empty slots.
            foreach (IAirLegModel airLeg in airLegs.Where(a => !a.SelectedTimeOfDayValue.Equals("ANY", StringComparison.InvariantCultureIgnoreCase) && !a.SelectedTimeOfDayValue.StartsWith("+-") && !a.SelectedTimeOfDayValue.Equals("Policy", StringComparison.InvariantCultureIgnoreCase)))
            {
                int legModifiersIndexOfTheCurrentLeg = airLegs.IndexOf(airLeg);
                // A time type containing "DEP" in any case counts as departure; every other type
                // is treated as an arrival time window.
                if (airLeg.SelectedTypeOfTimeValue.ToUpperInvariant().Contains("DEP"))
                {
                    switch (airLeg.SelectedTimeOfDayValue)
                    {
                        case "MORN":
                            periodOfDayModifier[legModifiersIndexOfTheCurrentLeg] += ".M";
                            break;
                        case "NOON":
                            periodOfDayModifier[legModifiersIndexOfTheCurrentLeg] += ".N";
                            break;
                        case "EVE":
                            periodOfDayModifier[legModifiersIndexOfTheCurrentLeg] += ".E";
                            break;
                        // Values other than the three named periods are passed through after a
                        // dot. For example, "0800" gives ".0800".
                        default:
                            periodOfDayModifier[legModifiersIndexOfTheCurrentLeg] += "." + airLeg.SelectedTimeOfDayValue;
                            break;
                    }
                }
                else
                {
                    switch (airLeg.SelectedTimeOfDayValue)
                    {
                        case "MORN":
                            timeWindowModifier[legModifiersIndexOfTheCurrentLeg] += ".M";
                            break;
                        case "NOON":
                            timeWindowModifier[legModifiersIndexOfTheCurrentLeg] += ".N";
                            break;
                        case "EVE":
                            timeWindowModifier[legModifiersIndexOfTheCurrentLeg] += ".E";
                            break;
                        default:
                            timeWindowModifier[legModifiersIndexOfTheCurrentLeg] += "." + airLeg.SelectedTimeOfDayValue;
                            break;
                    }
                }
            }

            // Skipped legs keep empty slots, so the itinerary form is used only when every leg has
            // the same departure period. One leg with "MORN" and one with "ANY" stay per leg.
            if (periodOfDayModifier.Distinct().Count() == 1 && !string.IsNullOrEmpty(periodOfDayModifier.First()))
            {
                itineraryAvailMofifiers += periodOfDayModifier.First();
            }
            else
            {
                for (int i = 0; i < airLegs.Count; i++)
                {
                    if (!string.IsNullOrEmpty(periodOfDayModifier[i]))
                    {
                        legModifiers[i] += periodOfDayModifier[i];
                    }
                }
            }

            // A shared arrival window loses its dots in the itinerary form (".M" becomes "M"); in
            // the per-leg form the dots are kept.
            if (timeWindowModifier.Distinct().Count() == 1 && !string.IsNullOrEmpty(timeWindowModifier.First()))
            {
                timeWindowChangingModifierBetweenLegs += timeWindowModifier.First().Replace(".", string.Empty);
            }
            else
            {
                for (int i = 0; i < airLegs.Count; i++)
                {
                    if (!string.IsNullOrEmpty(timeWindowModifier[i]))
                    {
                        legTimeWindowModifiers[i] += timeWindowModifier[i];
                    }
                }
            }

            // Arrival windows are not added to legModifiers; they are handed on through general
            // storage under the two rail arrival keys, for code that reads those keys.
            CoreHelper.Instance.StoreValueInGeneralStorage(NonLocalizableResources.RAIL_ARRIVAL_TIMES_ITINERARY_MODIFIER, timeWindowChangingModifierBetweenLegs);
            CoreHelper.Instance.StoreValueInGeneralStorage(NonLocalizableResources.RAIL_ARRIVAL_TIMES_LEGS_MODIFIERS, legTimeWindowModifiers);
        }

        /// <summary>
        /// Builds the segments in the "gapping" string format
        /// </summary>
        /// <param name="airLegs">The air legs to be considered</param>
        /// <param name="legModifiers">Build the specific entries modifiers</param>
        /// <param name="isBookedItinerary">indicates if is booked itinerary</param>
        /// <returns>Built air legs in the gapping string format</returns>
        protected string BuildAirLegs(IList<IAirLegModel> airLegs, List<string> legModifiers, bool isBookedItinerary)
        {
            string builtAirLegs = string.Empty;

            // A null or empty leg list returns an empty string.
            if (airLegs != null && airLegs.Any())
            {
                List<AirSegment> airSegments;
                Collection<AirSegment> orderedSegments;
                if (isBookedItinerary)
                {
                    // Each leg is matched to its booked segment in the current booking file, and
                    // the segments are then reordered by destination.
                    airSegments = airLegs.Select(l => l.GetEquivalentAirSegment(this.bookingFileService.CurrentBookingFile.AirSegments)).ToList();

                    var airSegmentIndexCityMap = new List<KeyValuePair<AirSegment, List<int>>>();
                    orderedSegments = ItineraryHelper.Instance.GetAirSegmentsBasedOnDestination(new Collection<AirSegment>(airSegments), airSegmentIndexCityMap);

                    // The per-leg modifiers are reordered to match the segment order, using the
                    // first segment number in each map entry to find the original leg position.
                    List<string> orderedLegModifiers = new List<string>();
                    foreach (var map in airSegmentIndexCityMap)
                    {
                        // Single throws unless exactly one segment has that segment number.
                        AirSegment correspondingSegment = airSegments.Single(s => s.SegmentNumber == map.Value.First());
                        orderedLegModifiers.Add(legModifiers[airSegments.IndexOf(correspondingSegment)]);
                    }

                    // Only the local reference is replaced; the caller's list keeps its original
                    // order.
                    legModifiers = orderedLegModifiers;
                }
                else
                {
                    // For an unbooked itinerary, temporary segments are built from From, To and
                    // DepartureDate in the order the legs are given, so no reordering happens.
                    airSegments = airLegs.Select(l =>
                    {
                        AirSegment s = new AirSegment()
                        {
                            Origin = new IataLocation(l.From, LocationType.AirportCityNotSpecified),
                            Destination = new IataLocation(l.To, LocationType.AirportCityNotSpecified),
                        };

                        s.StartDateTime = l.DepartureDate;
                        return s;
                    }).ToList();

                    orderedSegments = new Collection<AirSegment>(airSegments);
                }

                int legModifiersIndexOfTheCurrentLeg = 0;
                string currentAirport = string.Empty;

                foreach (var orderedSegment in orderedSegments)
                {
                    string tempAirLegString = string.Empty;

                    // An origin is written only for the first segment or when it differs from the
                    // previous destination. A break in continuity is marked with "--" before the
                    // new origin.
                    if (string.IsNullOrEmpty(currentAirport) || !currentAirport.Equals(orderedSegment.Origin.Code))
                    {
                        if (!string.IsNullOrEmpty(currentAirport))
                        {
                            tempAirLegString += "--";
                        }

                        tempAirLegString += orderedSegment.Origin.Code;
                    }

                    // For example, JFK-LHR, LHR-CDG and ORY-JFK give
                    // "JFK<d1>LHR<m1><d2>CDG<m2>--ORY<d3>JFK<m3>", where each date comes from
                    // ToDDMMMFormatString.
                    builtAirLegs += tempAirLegString + orderedSegment.StartDateTime.ToDDMMMFormatString() + orderedSegment.Destination.Code + legModifiers[legModifiersIndexOfTheCurrentLeg];

                    currentAirport = orderedSegment.Destination.Code;
                    // The modifier index moves forward with the ordered segments, which is why the
                    // booked path reorders legModifiers first.
                    legModifiersIndexOfTheCurrentLeg++;
                }
            }

            return builtAirLegs;
        }

        /// <summary>
        /// Gets the pricing passengers info
        /// </summary>
        /// <param name="requestedPassengers">Passengers for the request</param>
        /// <returns>Passengers info</returns>
        protected List<string> GetPricingPassengers(IList<IPassengerPricingModel> requestedPassengers)
        {
            // property OptionalSeparator indicates if the passenger is 'cb' or 'sb' to determine if we use '/' or '*' in the entry creation
            // property PtcModifier indicates if the passenger is part of the 'X' modifier AVIA or AVQ only
            return requestedPassengers.Select(r => new { r, ptcModifier = (r.SelectedPassengerTypeValue != "ADT" || r.IsPtcOnlySearch) ? r.SelectedPassengerTypeValue : string.Empty })
                                      .Select(a => new { a, separator = !string.IsNullOrEmpty(a.ptcModifier) ? "*" : string.Empty })
                                      .Select(a => new { a, ptcOnly = a.a.r.IsPtcOnlySearch ? "*" : string.Empty })
                                      .Select(a => string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}", a.a.a.r.PassengerNumber, a.a.separator, a.ptcOnly, a.a.a.ptcModifier)).ToList();
        }

        /// <summary>
        /// build the pricing segments
        /// </summary>
        /// <param name="airLegs">the airLegs</param>
        /// <returns>the pricing segments</returns>
        protected string GetPricingSegments(IList<IAirLegModel> airLegs)
        {
            string pricingSegments = string.Empty;

            // An empty leg list returns an empty string rather than a bare "S".
            if (airLegs.Any())
            {
                var segmentNumbersBuilder = airLegs.Select(a =>
                {
                    // int.MinValue marks a leg with no matching booked segment, so it can be
                    // removed below.
                    int segmentNumber = int.MinValue;
                    AirSegment s = a.GetEquivalentAirSegment(this.bookingFileService.CurrentBookingFile.AirSegments);

                    if (s != null) segmentNumber = s.SegmentNumber;

                    return segmentNumber;
                }).ToList();

                // Apollo connections join segment numbers with "+"; other connections use ".".
                string separator = CommonHelper.IsApolloConnection() ? "+" : ".";

                // Unmatched legs are dropped, so when no leg matches the result is just "S".
                segmentNumbersBuilder.RemoveAll(i => i == int.MinValue);

                // Repeated segment numbers are listed once. For example, segments 1, 2 and 2 give
                // "S1+2" on Apollo and "S1.2" elsewhere.
                pricingSegments = string.Format(CultureInfo.InvariantCulture, "S{0}", string.Join(separator, segmentNumbersBuilder.Distinct()));
            }

            return pricingSegments;
        }

        /// <summary>
        /// Gets the connections point modifier (add '-' for Exclude or '#' for Stopover)
        /// </summary>
        /// <param name="includeExcludeLocation">'E' for Exclude or 'S' for Stopover location or empty ('I') for include</param>
        private string GetConnectionPointModifier(string includeExcludeLocation)
        {
            // Any value other than "E" or "S", including null or "I", falls to the default and
            // adds no suffix.
            switch (includeExcludeLocation)
            {
                case "E":
                    return "-";
                case "S":
                    return "#";
                default:
                    return string.Empty;
            }
        }
    }
}
