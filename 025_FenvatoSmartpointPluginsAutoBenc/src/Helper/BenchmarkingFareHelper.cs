/*
 * Builds the list of alternative fares shown beside a filed fare quote, and writes the remarks
 * that bracket a quote in the booking file. A caller stores the quote through
 * ShowAlternativeFareList or ShowAlternativeFareListFromTerminalEntry. These clear the option
 * list, run PopulateAlternativeFares, and open the benchmarking window only when at least one
 * option was produced. PopulateAlternativeFares reads the quoted itinerary and asks the policy
 * gateway for benchmarking rules. It then runs each rule by its CommandType: a low fare shop, a
 * fare display, an itinerary fare quote, a booked-itinerary price, a reuse of earlier shopping
 * results held in OptionsControl, or the filed fare itself. The state is static, so the current
 * quote, booking file, client and last search carry over between calls, and the quote must be
 * stored before the itinerary, passenger or population helpers run.
 */
namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Globalization;
    using global::System.Linq;
    using global::System.Text.RegularExpressions;
    using global::System.Windows;

    using global::Fenvato.Smartpoint.FocalpointShopping.Module.SharedServices;

    using global::Autofac;

    using global::Fenvato.CrypticConverter;
    using global::Fenvato.Smartpoint.Common;
    using global::Fenvato.Smartpoint.Controls;
    using global::Fenvato.Smartpoint.Enterprise.Helpers;
    using global::Fenvato.Smartpoint.Enterprise.Utilities.Enums;
    using global::Fenvato.Smartpoint.Enterprise.Utilities.Enums.PreferenceRules;
    using global::Fenvato.Smartpoint.Helpers;
    using global::Fenvato.Smartpoint.Helpers.PNR;
    using global::Fenvato.Smartpoint.Helpers.UI;
    using global::Fenvato.Smartpoint.Helpers.Core;
    using global::Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model;
    using global::Fenvato.Smartpoint.Plugins.AutoBenchmarking.View;
    using global::Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel;
    using global::Fenvato.Smartpoint.Plugins.FocalpointShopping;
    using global::Fenvato.Smartpoint.PNRBuilderCustomModel;
    using global::Fenvato.GallaDor.Business.Interfaces;
    using global::Fenvato.GallaDor.Container;
    using global::Fenvato.GallaDor.Framework.Interfaces;
    using global::Fenvato.GallaDor.Utils.Enum;
    using global::Fenvato.PolicyGateway;
    using global::Fenvato.PolicyGateway.Models;
    using global::Fenvato.PolicyGateway.Models.Preferencing;
    using global::Fenvato.PolicyProvider.PNRAssist;
    using global::Fenvato.TravelData;
    using global::Fenvato.TravelData.Domain.Common;
    using global::Fenvato.TravelData.Factory;
    using global::Fenvato.TravelData.Search;

    using Model = global::Fenvato.Smartpoint.Enterprise.Model;
    using ElsavanFactory = global::Fenvato.TravelData.Factory.ElsavanFactory;
    using Gds = global::Fenvato.TravelData.Gds;
    using global::Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties;
    using global::Fenvato.Smartpoint.Plugins.FocalpointShopping;

    /// <summary>
    /// Helper for Benchmarking
    /// </summary>
    internal static class BenchmarkingFareHelper
    {
        #region Constants and Fields

        /// <summary>
        /// "Description"
        /// </summary>
        private const string DescriptionFieldName = "Description";

        /// <summary>
        /// Apollo Exchange No Restriction Modifier.
        /// </summary>
        private static Regex ApoloNoRestrictionsModifiersRegEx = new Regex("(?<MATCH>(/?:NR)|(PE\\d\\d)|(/AP)|(/NX)|(/NM))*", RegexOptions.Compiled);

        /// <summary>
        /// Elsavan Exchange No Restriction Modifier.
        /// </summary>
        private static Regex ElsavanNoRestrictionsModifiersRegEx = new Regex("(?<MATCH>(/?:NR)|(PE\\d\\d)|(:AP)|(:NX)|(:NM))*", RegexOptions.Compiled);

        /// <summary>
        /// Used to find the number of matches expected from a prices point expression
        /// </summary>
        private static Regex pricePointRegex = new Regex(@"\w*\*\s*(?<PRICEPOINT>\d)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// The Options
        /// </summary>
        private static Collection<OptionModel> options = null;

        /// <summary>
        /// The options controlbackbone
        /// </summary>
        private static Dictionary<int, List<ShoppingOptionRegistration>> optionsControlMapping = null;

        /// <summary>
        /// Identifier for params Is Alternative Defined?
        /// </summary>
        private static string IsAlternativeDefined = "ISALTERNATIVEDEFINED";
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether [is current fare quote lowest].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is current fare quote lowest]; otherwise, <c>false</c>.
        /// </value>
        private static bool IsCurrentFareQuoteLowest { get; set; }

        /// <summary>
        /// The currentbookingfile
        /// </summary>
        private static BookingFile CurrentBookingFile { get; set; }

        /// <summary>
        /// Gets or sets the currentfarequote
        /// </summary>
        private static AirFiledFareQuote CurrentFareQuote { get; set; }

        /// <summary>
        /// Gets or sets the currentclient
        /// </summary>
        public static Model.CorporateAccount CurrentClient { get; set; }

        /// <summary>
        /// Gets or sets the current Air fare search
        /// </summary>
        private static AirfareSearchCriteria OriginalSearch { get; set; }

        /// <summary>
        /// The flow service
        /// </summary>
        private static IFlowService FlowService { get; set; }

        /// <summary>
        /// The traveldataservice
        /// </summary>
        private static ITraveldataService TraveldataService { get; set; }

        /// <summary>
        /// Gets or sets the smartpoint core service.
        /// </summary>
        /// <value>
        /// The smartpoint core service.
        /// </value>
        private static ISmartpointCoreService SmartpointCoreService { get; set; }

        /// <summary>
        /// Service for benchmarking
        /// </summary>
        private static IBenchmarkingService BenchmarkingService { get; set; }

        /// <summary>
        /// Gets the Optioncontrol
        /// </summary>
        public static Collection<OptionModel> Options
        {
            get
            {
                // Created lazily, so readers see an empty collection rather than null before any
                // population has run.
                if (options == null)
                {
                    options = new Collection<OptionModel>();
                }

                return options;
            }
        }

        /// <summary>
        /// Gets the Optioncontrol
        /// </summary>
        public static Dictionary<int, List<ShoppingOptionRegistration>> OptionsControl
        {
            get
            {
                // Created lazily, so lookups such as ContainsKey work even when nothing has
                // registered shopping options yet.
                if (optionsControlMapping == null)
                {
                    optionsControlMapping = new Dictionary<int, List<ShoppingOptionRegistration>>();
                }

                return optionsControlMapping;
            }
        }

        /// <summary>
        /// Gets or sets the FareId
        /// </summary>
        public static string FareId { get; set; }
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes static members of the <see cref="BenchmarkingFareHelper"/> class.
        /// </summary>
        static BenchmarkingFareHelper()
        {
            // Runs once, the first time any member of the class is touched, and all later calls
            // share these services. If a resolve throws here, every later use of the class fails
            // with TypeInitializationException.
            FlowService = PnrAssistContainer.Instance.Resolve<IFlowService>();
            TraveldataService = PnrAssistContainer.Instance.Resolve<ITraveldataService>();
            SmartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
            BenchmarkingService = PnrAssistContainer.Instance.Resolve<IBenchmarkingService>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the current factory.
        /// </summary>
        /// <value>
        /// The factory.
        /// </value>
        public static ElsavanDesktopFactory Factory
        {
            get
            {
                // Read on every access, so it follows whichever factory the travel data service
                // holds at that moment. The members that cast it to ElsavanFactory throw
                // InvalidCastException when it is another type.
                return TraveldataService.CurrentFactory;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        ///  Process Airfare quotes data based on Carriers.
        /// </summary>
        /// <param name="afqs">Contains Air Fare Quote</param>
        /// <param name="searchItem">Contains Search Item</param>
        /// <returns>Returns Collection of Air Fare Quote</returns>
        private static Collection<AirfareQuote> ProcessCarriers(Collection<AirfareQuote> afqs, CarrierSearchItem searchItem)
        {
            // A quote is kept when any segment of any solution, under any of its
            // origin-destinations, has a carrier equal to one of searchItem.Carriers. The two
            // breaks stop at the first hit, so each quote is added at most once and quotes keep
            // their input order.
            Collection<AirfareQuote> fareQuotes = new Collection<AirfareQuote>();
            foreach (var item in afqs)
            {
                bool isCarrierLikeAny = false;
                foreach (var originDestination in item.OriginDestinations)
                {
                    foreach (var solution in originDestination.Solutions)
                    {
                        if (searchItem.Carriers.Any(vendor => solution.Segments.Any(s => s.Carrier.Equals(vendor))))
                        {
                            fareQuotes.Add(item);
                            isCarrierLikeAny = true;
                        }

                        if (isCarrierLikeAny)
                        {
                            break;
                        }
                    }

                    if (isCarrierLikeAny)
                    {
                        break;
                    }
                }
            }

            return fareQuotes;
        }

        /// <summary>
        /// Converts the air fare search criteria to low cost fare search.
        /// </summary>
        /// <param name="searchCriteria">The air fare search.</param>
        /// <param name="segments">The segments.</param>
        /// <param name="people">The people.</param>
        /// <returns>Returns low cost fare search as output.</returns>
        internal static LowCostFareSearch ConvertToLowCostFareSearch(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, Collection<Person> people)
        {
            // Each segment becomes one routing leg from its origin code to its destination code at
            // its start time, so a two-segment itinerary yields two legs. The remaining settings
            // are copied from the criteria, and passengers come from the given people.
            LowCostFareSearch lowCostFareSearch = new LowCostFareSearch();
            foreach (var airAvailabilitySearch in segments.Select(segment => new AirAvailabilitySearch(segment.Origin.Code, segment.Destination.Code, segment.StartDateTime)))
            {
                // Every leg gets WidenSearch set, with no exception for any segment.
                airAvailabilitySearch.WidenSearch = true;
                lowCostFareSearch.Routing.Add(airAvailabilitySearch);
                // Each leg carries the total passenger count, for example 3 for three people, not
                // a count per leg.
                airAvailabilitySearch.NumberOfPassengers = people.Count;
            }

            lowCostFareSearch.IncludePublishedFares = searchCriteria.IncludePublishedFares;
            lowCostFareSearch.IncludeAgencyPrivateFares = searchCriteria.IncludeAgencyPrivateFares;
            lowCostFareSearch.IncludeAirlinePrivateFares = searchCriteria.IncludeAirlinePrivateFares;
            lowCostFareSearch.PrivateFareAccountCode = searchCriteria.PrivateFareAccountCode;
            lowCostFareSearch.PrivateFarePcc = searchCriteria.PrivateFarePcc;
            lowCostFareSearch.IncludeAllFaresInclusiveNetFares = searchCriteria.IncludeAllFaresInclusiveNetFares;

            lowCostFareSearch.IncludeOnlyFaresWithAccountCodeMatch = searchCriteria.IncludeOnlyFaresWithAccountCodeMatch;
            // Passengers are added by reference, in the order given.
            foreach (var passenger in people)
            {
                lowCostFareSearch.Passengers.Add(passenger);
            }

            lowCostFareSearch.AllowedFarePenaltyPercentage = searchCriteria.AllowedFarePenaltyPercentage;
            lowCostFareSearch.PlatingCarrier = searchCriteria.PlatingCarrier;
            lowCostFareSearch.ExemptAllTaxes = searchCriteria.ExemptAllTaxes;
            // Tax codes are appended to whatever the new search already holds, which for a freshly
            // built search is its initial collection.
            foreach (var exemptTaxCode in searchCriteria.ExemptTaxCodes)
            {
                lowCostFareSearch.ExemptTaxCodes.Add(exemptTaxCode);
            }

            lowCostFareSearch.DisallowAdvancePurchaseRestrictions = searchCriteria.DisallowAdvancePurchaseRestrictions;
            lowCostFareSearch.DisallowFaresWithRestrictions = searchCriteria.DisallowFaresWithRestrictions;

            return lowCostFareSearch;
        }

        /// <summary>
        /// Process Number of Connections
        /// </summary>
        /// <param name="afqs">Contains Air Fare Quote</param>
        /// <param name="connections">Number of Connections</param>
        /// <returns>Return Air Fare Colection</returns>
        private static Collection<AirfareQuote> ProcessNumberOfConx(Collection<AirfareQuote> afqs, int connections)
        {
            // For each quote, the origin-destinations are checked in order, and the quote is kept
            // as soon as one of them has a solution with the wanted segment count. The break stops
            // checking, so a quote is never added twice.
            Collection<AirfareQuote> fareQuotes = new Collection<AirfareQuote>();
            foreach (var item in afqs)
            {
                foreach (var originDestination in item.OriginDestinations)
                {
                    Int32 numberOfOPtions = 0;
                    // Below 3 the segment count must match exactly: 0 needs 1 segment and 2 needs
                    // 3. From 3 upward any solution with at least connections + 1 segments counts,
                    // so 3 accepts 4, 5 or more.
                    if (connections < 3)
                    {
                        numberOfOPtions = originDestination.Solutions.Where(solution => solution.Segments.Count == connections + 1).Count();
                    }
                    else
                    {
                        numberOfOPtions = originDestination.Solutions.Where(solution => solution.Segments.Count >= connections + 1).Count();
                    }

                    if (numberOfOPtions > 0)
                    {
                        fareQuotes.Add(item);
                        break;
                    }
                }
            }

            return fareQuotes;
        }

        /// <summary>
        /// Shows the window.
        /// </summary>
        private static void ShowWindow()
        {
            // Reads the options field directly, so it must run after a population has filled it.
            // The filed quote is also wrapped as its own view model, FiledFare, and is passed
            // unwrapped as CurrentFileFareObject.
            BenchmarkingViewModel viewmodel = new BenchmarkingViewModel(options, CurrentClient, SmartpointCoreService)
                                                  {
                                                      FiledFare = new OptionViewModel(new OptionModel(CurrentFareQuote, string.Empty, null, null), SmartpointCoreService),
                                                      CurrentFileFareObject = CurrentFareQuote
                                                  };
            var benchmarkingView = new BenchmarkingView { DataContext = viewmodel };
            SmartpointCoreService.CreateAndShowWindow(benchmarkingView, Resources.BenchmarkingFareHelper_Fare_Reporting, Resources.BenchmarkingFareHelper_Fare_Reporting, true, SmartpointCoreService.CurrentSmartpointWindow, ResizeMode.NoResize);
            CoreHelper.Instance.DoEvents();
        }

        /// <summary>
        /// Shows alternative fares list for quotes from terminal entry.
        /// </summary>
        /// <param name="quote">The current file quote.</param>
        /// <returns>True if there is at least one alternative fare to be shown.</returns>
        public static bool ShowAlternativeFareListFromTerminalEntry(AirFiledFareQuote quote)
        {
            // The quote must be stored before population, because GetQuotedItinerary and
            // GetPassengers both read CurrentFareQuote.
            CurrentFareQuote = quote;
            // A new collection drops the options of any earlier quote. Assigning the field
            // directly also skips the lazy getter.
            options = new Collection<OptionModel>();
            // Passing true always drops policies flagged ISALTERNATIVE, whether or not earlier
            // shopping exists for this itinerary.
            PopulateAlternativeFares(true);

            // No options means no window is shown, and the caller learns this from the false
            // result.
            if (!Options.Any())
            {
                return false;
            }

            ShowWindow();
            return true;
        }

        /// <summary>
        /// Shows the alternative fare list.
        /// </summary>
        /// <param name="quote">The current file quote.</param>
        /// <returns>True if there is at least one alternative fare to be shown.</returns>
        public static bool ShowAlternativeFareList(AirFiledFareQuote quote)
        {
            // Same sequence as the terminal-entry variant. Passing false makes the policy filter
            // depend on whether OptionsControl holds earlier shopping for this itinerary.
            CurrentFareQuote = quote;
            options = new Collection<OptionModel>();
            PopulateAlternativeFares(false);

            if (!Options.Any())
            {
                return false;
            }

            ShowWindow();
            return true;
        }

        /// <summary>
        /// Gets the passengers.
        /// </summary>
        /// <returns>Returns All passengers specified in the quote</returns>
        public static Collection<Person> GetPassengers()
        {
            // Builds one Person per entry of the quote's additional passenger information, in that
            // order. It requires CurrentFareQuote to be set, since it dereferences it.
            var returnValue = new Collection<Person>();
            foreach (var person in CurrentFareQuote.AdditionalPassengerInformation)
            {
                returnValue.Add(person.Passenger);
            }

            return returnValue;
        }

        /// <summary>
        /// Populates the alternative fares.
        /// </summary>
        public static void PopulateAlternativeFares(bool isFromTerminalEntry)
        {
            // The client is refreshed from the flow service on every population, and ShowWindow
            // later passes it to the view model.
            CurrentClient = FlowService.CurrentFlow;
            // Besides returning the quoted segments, this call refreshes CurrentBookingFile, which
            // the low fare shop branch passes on.
            var segments = GetQuotedItinerary();
            // Connected segments are collapsed into origin-to-destination pairs before they are
            // sent with the policy request and used for the shopping key.
            var airSegments = GetAirSegmentsBasedOnDestination(segments);

            // The carrier sent is the plating carrier's code, or an empty string when the quote
            // has no plating carrier.
            var request = new PnrAssistPolicyRequestModel
            {
                PrivateFarePcc = GetPrivatePCC(),
                PrivateFareAccountCode = GeneralHelper.PrivateFareAccountCode,
                AirSegments = airSegments,
                AirRequestModality = AirPreferencingModality.BenchmarkingFareQuoteModifiers,
                Carrier = CurrentFareQuote.PlatingCarrier != null ? CurrentFareQuote.PlatingCarrier.Code : string.Empty
            };

            // OfType keeps only rules of type PnrAssistAirPreferencingRuleModel and silently drops
            // any other rule type the gateway returns.
            List<PnrAssistAirPreferencingRuleModel> retrievedPolicies = PolicyGateway.Instance.GetAirPolicies(request, "PNRAssist").PreferencingRulesCollection.OfType<PnrAssistAirPreferencingRuleModel>().ToList();

            // The key stays -1 when there are no air segments, and it is still used for
            // OptionsControl lookups like any other key.
            int key = -1;
            if (airSegments.Any())
            {
                key = new ShoppingOptionKeyCalculator().CalculateKey(airSegments);
            }

            // With a terminal entry, or with earlier shopping registered for this key, rules whose
            // ISALTERNATIVE value is true are removed.
            if (isFromTerminalEntry || (OptionsControl.ContainsKey(key) && OptionsControl[key].Any()))
            {
                retrievedPolicies = retrievedPolicies.Where(p => !p.MetadataCollection.Any(m => m.FieldName.Equals("ISALTERNATIVE", StringComparison.InvariantCultureIgnoreCase) && m.FieldValue != null && (bool)m.FieldValue)).ToList();
            }
            else
            {
                // Otherwise BestBuyAsBooked rules are removed, because that command takes its
                // candidates from OptionsControl, which holds nothing for this key in this case.
                retrievedPolicies = retrievedPolicies.Where(p => !p.MetadataCollection.Any(m => m.FieldName.Equals("CommandType") && m.FieldValue.Equals(((int)eCommandType.BestBuyAsBooked)))).ToList();
            }

            foreach (var policy in retrievedPolicies)
            {
                // Single throws when a policy has no CommandType entry or more than one. The value
                // is later read with int.Parse, so it must hold an integer.
                string commandType = policy.MetadataCollection.Single(m => m.FieldName != null && m.FieldName.Equals("CommandType", StringComparison.OrdinalIgnoreCase)).FieldValue.ToString();
                // When USEPREVMODIFIERS is true, the restriction settings of the earlier search,
                // or of the last terminal entry, are copied into this rule's search before it
                // runs.
                var usePreviousModifiers = policy.MetadataCollection.SingleOrDefault(p => p.FieldName.Equals("USEPREVMODIFIERS", StringComparison.InvariantCultureIgnoreCase));
                if (usePreviousModifiers != null && usePreviousModifiers.FieldValue is bool && (bool)usePreviousModifiers.FieldValue)
                {
                    FillPenaltyModifiers(policy, commandType, key);
                }

                // finalFares and pricePoints are created for each policy, so one rule's results
                // never leak into the next.
                IsCurrentFareQuoteLowest = false;
                Collection<AirfareQuote> finalFares = new Collection<AirfareQuote>();
                List<string> pricePoints = new List<string>();
                // A command value outside the cases below raises ArgumentOutOfRangeException,
                // which ends the whole population for the remaining policies.
                switch ((eCommandType)int.Parse(commandType))
                {
                    case eCommandType.NewLowFareshop:
                        // The quote's passengers are appended to the rule's own low fare search
                        // first, so that SetDiscountModifiers writes discount fields onto them.
                        GetPassengers().ToList().ForEach(policy.LowCostFareSearch.Passengers.Add);
                        SetDiscountModifiers(policy);
                        policy.LowCostFareSearch.Gds = TraveldataService.CurrentGds;
                        // This call also sets OriginalSearch to the rule's low fare search, and it
                        // applies the time window, point of sale and price point.
                        finalFares = GetAFQFromFSBasedOnModifiers(policy, airSegments, CurrentBookingFile, pricePoints, CurrentFareQuote);

                        // In Apollo for some ITX fares Passenger type of fare quote is showing as 'NULL' in fare search response because of this issue fare quote are not getting added. Hence, for Apollo applying Fare Lookup as a fall back command                       
                        if (finalFares.Count < 1)
                        {
                            BestBuyAsBooked(policy, segments, finalFares);
                        }

                        break;

                    case eCommandType.BestBuyAsBooked:
                        // Candidates are the quotes of earlier shopping registrations for this
                        // key, skipping registrations without a quote. Without an entry for the
                        // key, finalFares stays empty and the placeholder below is added.
                        if (OptionsControl != null && OptionsControl.ContainsKey(key))
                        {
                            var previousFareQuotes = new Collection<AirfareQuote>(OptionsControl[key].Where(o => o.ViewModel.ShopOption.FareQuote != null).Select(o => o.ViewModel.ShopOption.FareQuote).GroupBy(x => new { x.TotalFareAmount, SubFareBases = x.Fares.Select(y => y.FareComponents.SelectMany(t => t.FareBasis)) }).Select(y => y.First()).ToList());

                            // No new search is made here. The earlier quotes are filtered by time
                            // of day and trimmed by the rule's price point.
                            finalFares = GetAFQForLowestFareFromFSCollection(policy, previousFareQuotes);

                            // Agrego el OriginalSearch de los resultados previos para que pueda usarse en la búsqueda de accesorios (MBUD's)
                            if (OptionsControl.ContainsKey(key) && OptionsControl[key].Any())
                            {
                                if (OptionsControl[key].First().ViewModel.ShopOption != null)
                                {
                                    OriginalSearch = OptionsControl[key].First().ViewModel.ShopOption.OriginalSearchParameters;
                                }
                            }
                        }

                        break;

                    // Prices the booked segments directly and sets OriginalSearch to the rule's
                    // criteria.
                    case eCommandType.BestBuyAsBookedForSegmentSelect:
                        BestBuyAsBooked(policy, segments, finalFares);
                        break;

                    case eCommandType.FareDisplay:
                        // The fares found are tariffs, not quotes, so each becomes its own option
                        // here and the policy needs no placeholder.
                        AirfareResponse fareDisplayResponse;
                        var fareDisplayFares = GetATFromFDBasedOnModifiers(policy, airSegments, CurrentBookingFile, pricePoints, out fareDisplayResponse);
                        fareDisplayFares.ToList().ForEach(t => options.Add(new OptionModel(t, string.Empty, OriginalSearch, policy, CurrentFareQuote, fareDisplayResponse)));
                        if (fareDisplayFares.Any())
                        {
                            continue;
                        }

                        // With no tariffs found, the break leads to the check below, which adds a
                        // placeholder option for this policy.
                        break;

                    case eCommandType.FareQuote:
                        // Passengers are cleared before refilling, so the search carries only the
                        // quote's passengers.
                        policy.AirfareSearchCriteria.Passengers.Clear();
                        GetPassengers().ToList().ForEach(policy.AirfareSearchCriteria.Passengers.Add);
                        policy.AirfareSearchCriteria.PrivateFarePcc = GetPrivatePCC();
                        policy.AirfareSearchCriteria.Gds = TraveldataService.CurrentGds;
                        // Prices the quoted segments as one itinerary, then copies the booked
                        // classes of service onto the result, and appends it to finalFares.
                        GetLowestItineraryFareAndAddToFareQuotesAndCabinClassInfo(policy, segments, finalFares);

                        // Agrego el OriginalSearch para que pueda usarse en la búsqueda de accesorios (MBUD's)
                        OriginalSearch = policy.AirfareSearchCriteria;
                        break;

                    // The filed fare is added unchanged. finalFares stays empty, and the check
                    // below exempts this command from the placeholder.
                    case eCommandType.CurrentFiledFare:
                        var option = new OptionModel(CurrentFareQuote, string.Empty, null, policy);
                        options.Add(option);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // A rule that produced no fares still gets an option with a null fare, so it stays
                // visible. CurrentFiledFare and NewLowFareshop are exempt; the latter has already
                // fallen back to BestBuyAsBooked when it found nothing.
                if (!finalFares.Any() && !commandType.Equals(((int)eCommandType.CurrentFiledFare).ToString(), StringComparison.InvariantCultureIgnoreCase) && !commandType.Equals(((int)eCommandType.NewLowFareshop).ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    options.Add(new OptionModel(null, string.Empty, OriginalSearch, policy, segments, CurrentFareQuote));
                    continue;
                }

                // fareDescriptionDB keeps the stored description. Each per-fare rewrite therefore
                // starts from the same base text rather than stacking a suffix on the previous
                // one.
                string fareDescriptionDB = string.Empty;
                if (policy.MetadataCollection.Single(m => m.FieldName.Equals(DescriptionFieldName)) != null)
                {
                    fareDescriptionDB = policy.MetadataCollection.Single(m => m.FieldName.Equals(DescriptionFieldName)).FieldValue.ToString();
                }

                // When the rule defines alternatives, its fares are first gathered in a separate
                // list. AddQuotedFareIfNecessary then merges that list with the filed fare and
                // ranks and trims the result by price point.
                if (policy.MetadataCollection.Any(m => m.FieldName.Equals(IsAlternativeDefined) && (bool)m.FieldValue))
                {
                    Collection<OptionModel> suggestedFaresForResult = new Collection<OptionModel>();
                    for (int i = 0; i < finalFares.Count; i++)
                    {
                        // The shared Description value is overwritten for each fare, so after the
                        // loop it holds the text for the last fare.
                        policy.MetadataCollection.Single(m => m.FieldName.Equals(DescriptionFieldName)).FieldValue = UpdateFareDescription(policy, finalFares, finalFares[i], fareDescriptionDB);
                        suggestedFaresForResult.Add(new OptionModel(finalFares[i], string.Empty, OriginalSearch, policy, segments, CurrentFareQuote));
                    }

                    AddQuotedFareIfNecessary(policy, suggestedFaresForResult);
                }
                else
                {
                    // Without alternatives, every fare found becomes an option directly, in the
                    // order finalFares holds them.
                    for (int i = 0; i < finalFares.Count; i++)
                    {
                        policy.MetadataCollection.Single(m => m.FieldName.Equals(DescriptionFieldName)).FieldValue = UpdateFareDescription(policy, finalFares, finalFares[i], fareDescriptionDB);
                        options.Add(new OptionModel(finalFares[i], string.Empty, OriginalSearch, policy, segments, CurrentFareQuote));
                    }
                }
            }
        }

        /// <summary>
        /// Benchmark as booked.
        /// </summary>
        /// <param name="policy">Policy model.</param>
        /// <param name="quotedSegments">Collection of air segment available.</param>
        /// <param name="fareQuotes">Collection of air fare quote.</param>
        private static void BestBuyAsBooked(PnrAssistAirPreferencingRuleModel policy, Collection<AirSegment> quotedSegments, Collection<AirfareQuote> fareQuotes)
        {
            // Fills the rule's criteria from the current session: the quote's passengers, the
            // private or current PCC, the agency country's currency and the current GDS. It then
            // prices the booked segments and appends the result to fareQuotes.
            policy.AirfareSearchCriteria.Passengers.Clear();
            GetPassengers().ToList().ForEach(policy.AirfareSearchCriteria.Passengers.Add);
            policy.AirfareSearchCriteria.PrivateFarePcc = GetPrivatePCC();
            // The currency comes from the agency's country on the current terminal connection, not
            // from the quote.
            policy.AirfareSearchCriteria.Currency = new Currency(UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.Country.Currency.Code);
            policy.AirfareSearchCriteria.Gds = TraveldataService.CurrentGds;
            GetBestBuyAsBookedAndAddToFareQuotes(policy, quotedSegments, fareQuotes);

            // Agrego el OriginalSearch para que pueda usarse en la búsqueda de accesorios (MBUD's)
            OriginalSearch = policy.AirfareSearchCriteria;
        }

        /// <summary>
        /// Sets the discount modifiers.
        /// </summary>
        /// <param name="policy">The policy.</param>
        private static void SetDiscountModifiers(PnrAssistAirPreferencingRuleModel policy)
        {
            // Both values default to empty. When the metadata is missing, null, or not a defined
            // discountCode value, every passenger's discount fields are overwritten with empty
            // strings.
            var discountType = string.Empty;
            var discountValue = string.Empty;
            var metadataDiscountType = policy.MetadataCollection.SingleOrDefault(d => d.FieldName.Equals("DiscountType"));
            var metadataDiscountValue = policy.MetadataCollection.SingleOrDefault(d => d.FieldName.Equals("Discount"));
            if (metadataDiscountType != null && metadataDiscountValue != null && metadataDiscountValue.FieldValue != null && metadataDiscountType.FieldValue != null && Enum.IsDefined(typeof(discountCode), metadataDiscountType.FieldValue))
            {
                // The enum member's name is stored, not its number. The Discount value is stored
                // as its string form.
                discountType = Enum.GetName(typeof(discountCode), metadataDiscountType.FieldValue);
                discountValue = metadataDiscountValue.FieldValue.ToString();
            }

            foreach (var person in policy.LowCostFareSearch.Passengers)
            {
                person.DiscountCode = discountType;
                person.AmountOrPercent = discountValue;
            }
        }

        /// <summary>
        /// Get alternative suggested fares based on BestBuyAsBooked key word.
        /// </summary>
        /// <param name="policy">Policy model.</param>
        /// <param name="quotedSegments">Collection of air segment available.</param>
        /// <param name="fareQuotes">Collection of air fare quote.</param>
        private static void GetBestBuyAsBookedAndAddToFareQuotes(PnrAssistAirPreferencingRuleModel policy, Collection<AirSegment> quotedSegments, Collection<AirfareQuote> fareQuotes)
        {
            // Exactly one quote is appended per call, built with the rule's own criteria.
            AirfareQuote result = GetBestBuyAsBooked(policy, quotedSegments, (AirfareSearchCriteria)policy.AirfareSearchCriteria);
            fareQuotes.Add(result);
        }

        /// <summary>
        /// Gets the lowest itinerary fare and Add to fare quotes and Cabin class info.
        /// </summary>
        /// <param name="policy">Policy model.</param>
        /// <param name="quotedSegments">Quoted segments.</param>
        /// <param name="fareQuotes">Fare quotes.</param>
        private static void GetLowestItineraryFareAndAddToFareQuotesAndCabinClassInfo(PnrAssistAirPreferencingRuleModel policy, Collection<AirSegment> quotedSegments, Collection<AirfareQuote> fareQuotes)
        {
            // Needs the current factory to be an ElsavanFactory. The request uses
            // ClassOfService.Unknown, and UpdateCabineClassInfo then writes the booked classes
            // onto the result segments.
            var response = ((ElsavanFactory)Factory).GetFareQuoteBasedOnItinerary(policy.AirfareSearchCriteria, quotedSegments, ClassOfService.Unknown);
            UpdateCabineClassInfo(response, quotedSegments);
            fareQuotes.Add(response);
        }

        /// <summary>
        /// Adds the quoted fare.
        /// </summary>
        /// <param name="policy">Policy model.</param>
        /// <param name="partialOptions">Partial options.</param>
        private static void AddQuotedFareIfNecessary(PnrAssistAirPreferencingRuleModel policy, Collection<OptionModel> partialOptions)
        {
            // Worked case: suggested fares at 250 and 400, a filed fare at 300, and price point
            // "Lowest * 2". The filed fare joins the list, the list is sorted to 250, 300, 400,
            // and the first two are added.
            var priceMetadata = policy.MetadataCollection.Find(s => s.FieldName.Equals("Price Point", StringComparison.InvariantCultureIgnoreCase));
            OptionModel option = new OptionModel(CurrentFareQuote, string.Empty, null, policy);
            int priceObejctivo = 0;
            // When the price point value is null, priceObejctivo stays 0, and the final loop adds
            // nothing from partialOptions.
            if (priceMetadata.FieldValue != null)
            {
                var value = priceMetadata.FieldValue.ToString();
                Match match = pricePointRegex.Match(value);
                if (match.Success)
                {
                    priceObejctivo = int.Parse(match.Groups["PRICEPOINT"].Value);
                }
                else
                {
                    // When the value has no "* digit" part, every suggested option is added
                    // unranked. The filed fare is added only when there were none.
                    foreach (var current in partialOptions)
                    {
                        options.Add(current);
                    }

                    if (!partialOptions.Any())
                    {
                        options.Add(option);
                    }

                    return;
                }

                // The filed fare competes with the suggestions, so it can appear among the kept
                // options or be cut by the count.
                partialOptions.Add(option);
                if (value.Contains("Lowest"))
                {
                    // The int cast truncates, so 250.90 and 250.10 tie. OrderBy is stable, so tied
                    // options keep their insertion order.
                    partialOptions = new Collection<OptionModel>(partialOptions.ToList().OrderBy(o => (int)o.TotalAmount).ToList());
                }
                else if (value.Contains("Highest"))
                {
                    partialOptions = new Collection<OptionModel>(partialOptions.ToList().OrderByDescending(o => (int)o.TotalAmount).ToList());
                }
            }

            // Take stops at the list's end, so asking for 3 from two options adds both.
            foreach (OptionModel current in partialOptions.Take(priceObejctivo))
            {
                options.Add(current);
            }
        }

        /// <summary>
        /// Updates the cabin class info.
        /// </summary>
        /// <param name="fare">The fare.</param>
        /// <param name="airSegments">The air segments.</param>
        private static void UpdateCabineClassInfo(AirfareQuote fare, Collection<AirSegment> airSegments)
        {
            // Only the first solution of the first origin-destination is updated, and it must
            // exist. Classes are copied by position: booked segment n gives its class to result
            // segment n.
            var segments = fare.OriginDestinations[0].Solutions[0].Segments;
            for (int n = 0; n < segments.Count; n++)
            {
                // When the two counts differ, the loop exits on its first pass and nothing is
                // copied.
                if (airSegments.Count != segments.Count)
                {
                    break;
                }

                // The class is set by property name, through reflection on the segment's runtime
                // type.
                segments[n].GetType().GetProperty("ClassOfService").SetValue(segments[n], airSegments[n].ClassOfService, null);
            }
        }

        /// <summary>
        /// Fill modifiers.
        /// </summary>
        /// <param name="policy">Model of policy.</param>
        /// <param name="commandType">Command Type</param>
        /// <param name="key">Segments Key</param>
        private static void FillPenaltyModifiers(PnrAssistAirPreferencingRuleModel policy, string commandType, int key)
        {
            // The restriction settings come from the first earlier shopping registration for this
            // key when one exists. Otherwise they come from the modifiers in the last terminal
            // entry.
            LowCostFareSearch lowCostFareSearch;
            if (OptionsControl.ContainsKey(key) && OptionsControl[key].Any() && OptionsControl[key].First().ViewModel.ShopOption != null)
            {
                lowCostFareSearch = OptionsControl[key].First().ViewModel.ShopOption.OriginalSearchParameters;
            }
            else
            {
                TEControl teControl = UIHelper.Instance.CurrentTEControl;
                // The conversion factory is chosen by the terminal's primary cryptic language, and
                // it later turns the rebuilt shopping command into a search object.
                ConversionFactory conversionFactory = ConversionFactory.CreateFactory(UIHelper.Instance.GetPrimaryCrypticLanguage(teControl));

                MatchCollection matchCollection;
                string slash;
                // The GDS picks both the token pattern and the separator joined after "FS".
                if (TraveldataService.CurrentGds == Gds.Apollo)
                {
                    matchCollection = ApoloNoRestrictionsModifiersRegEx.Matches(teControl.LastEntry);
                    slash = "/";
                }
                else
                {
                    matchCollection = ElsavanNoRestrictionsModifiersRegEx.Matches(teControl.LastEntry);
                    slash = "+";
                }

                // Empty matches, produced by the pattern's star at positions with no token, are
                // removed.
                List<string> modifiers = matchCollection.OfType<Match>().Where(m => !string.IsNullOrEmpty(m.Value)).Select(c => c.Value).ToList();

                // With no modifiers in the last entry, the policy is left unchanged.
                if (!modifiers.Any())
                {
                    return;
                }

                // Duplicates are removed before joining. For example, with the non-Apollo pattern,
                // an entry containing ":NRPE25" gives the one match ":NRPE25" and the command
                // "FS+:NRPE25".
                string command = "FS" + slash + modifiers.Where(c => !string.IsNullOrEmpty(c)).Distinct().Aggregate((a, b) => a + b);
                Collection<AirSegment> searched;
                // The rebuilt command is parsed against the current booking file. The segments it
                // reports are not used.
                lowCostFareSearch = conversionFactory.GetLowFareSearch(command, PnrHelper.Instance.RetrieveCurrentBookingFileInfo(), out searched);
            }

            // A command type of "1" receives the settings on its low fare search. Every other type
            // receives them on its fare search criteria.
            if (commandType.Equals(1.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                SetPenaltyModifiers(policy.LowCostFareSearch, lowCostFareSearch);
            }
            else
            {
                SetPenaltyModifiers(policy.AirfareSearchCriteria, lowCostFareSearch);
            }
        }

        /// <summary>
        ///  Sets the penalty modifiers.
        /// </summary>
        /// <param name="airfareSearchCriteria">The air fare search criteria.</param>
        /// <param name="previousSeach">The previous seach.</param>
        private static void SetPenaltyModifiers(AirfareSearchCriteria airfareSearchCriteria, LowCostFareSearch previousSeach)
        {
            // Copies the five disallow flags and the allowed penalty percentage. A
            // LowCostFareSearch is accepted wherever AirfareSearchCriteria is expected.
            airfareSearchCriteria.DisallowAdvancePurchaseRestrictions = previousSeach.DisallowAdvancePurchaseRestrictions;
            airfareSearchCriteria.DisallowFaresWithRestrictions = previousSeach.DisallowFaresWithRestrictions;
            airfareSearchCriteria.DisallowMaximumStayRestrictions = previousSeach.DisallowMaximumStayRestrictions;
            airfareSearchCriteria.DisallowMiniMaxStayRestrictions = previousSeach.DisallowMiniMaxStayRestrictions;
            airfareSearchCriteria.DisallowMinimumStayRestrictions = previousSeach.DisallowMinimumStayRestrictions;
            airfareSearchCriteria.AllowedFarePenaltyPercentage = previousSeach.AllowedFarePenaltyPercentage;
        }

        /// <summary>
        /// Policies the time window hour(s).
        /// </summary>
        /// <param name="policy">The policy to set the time window.</param>
        /// <param name="itinerarySegments">The itinerary segments.</param>
        private static void SetTimeWindow(PnrAssistAirPreferencingRuleModel policy, Collection<AirSegment> itinerarySegments)
        {
            // A null policy leaves everything unchanged.
            if (policy != null)
            {
                LowCostFareSearch lowCostSearch = policy.LowCostFareSearch;

                try
                {
                    // Collects each airport once, in first-seen order, so A→B then B→C gives [A,
                    // B, C].
                    List<string> airports = new List<string>();
                    foreach (var segment in itinerarySegments)
                    {
                        if (!airports.Contains(segment.Origin.Code))
                        {
                            airports.Add(segment.Origin.Code);
                        }

                        if (!airports.Contains(segment.Destination.Code))
                        {
                            airports.Add(segment.Destination.Code);
                        }
                    }

                    // A positive value sets a window around each leg's departure. Zero or less
                    // opens the whole day.
                    var timeWindow = BenchmarkingService.GetTimeWindow(airports);
                    if (timeWindow > 0)
                    {
                        foreach (AirAvailabilitySearch item in lowCostSearch.Routing)
                        {
                            // Worked case: departure 07:30 with a 3-hour window gives time 07:30,
                            // start 04:30 and end 10:30. Only the hour of each shifted time is
                            // kept, so the date change at midnight is lost.
                            item.Time = new TimeSpan(item.DepartureDate.Hour, item.DepartureDate.Minute, 0);
                            item.TimeWindowStart = new TimeSpan(item.DepartureDate.Subtract(new TimeSpan(timeWindow, 0, 0)).Hour, item.DepartureDate.Minute, 0);
                            item.TimeWindowEnd = new TimeSpan(item.DepartureDate.AddHours(timeWindow).Hour, item.DepartureDate.Minute, 0);
                            // Worked case: departure 22:30 with a 3-hour window gives start 19:30
                            // and end 01:30. The start is later than the end, so the end is moved
                            // to 23:59.
                            if (item.TimeWindowStart > item.TimeWindowEnd)
                            {
                                item.TimeWindowEnd = new TimeSpan(23, 59, 0);
                            }
                        }

                        // The window is recorded in the policy's list of modifiers used, one line
                        // per call.
                        policy.ModifiersUsed += Resources.PolicyHighlightingHelper_GetFareSearch_TimeWindow_Policy__ + timeWindow + Environment.NewLine;
                    }
                    else
                    {
                        // Every leg gets the full day, from 00:00 to 24:00.
                        foreach (AirAvailabilitySearch item in lowCostSearch.Routing)
                        {
                            item.TimeWindowStart = new TimeSpan(0, 0, 0);
                            item.TimeWindowEnd = new TimeSpan(24, 0, 0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and swallowed. Legs already updated keep their new
                    // times, and the search goes ahead.
                    Tracing.LogError(ex, "Error retreiving time window policies policies");
                }
            }
        }

        /// <summary>
        /// Update the fare description.
        /// </summary>
        /// <param name="policy">Policy model.</param>
        /// <param name="faresQuotesList">Fare Quote list.</param>
        /// <param name="currentFareQuote">Current Fare Quote.</param>
        /// <param name="fareDescriptionDB">The fare description.</param>
        /// <returns>Return fare description with Lowest/Highest suffix.</returns>
        private static string UpdateFareDescription(PnrAssistAirPreferencingRuleModel policy, Collection<AirfareQuote> faresQuotesList, AirfareQuote currentFareQuote, string fareDescriptionDB)
        {
            // Worked case: stored text "Best", price point "Lowest * 2", two fares, and this quote
            // at index 1. The result is "Best [LOWEST 2]".
            string fareDescription = string.Empty;
            var priceMetadata = policy.MetadataCollection.SingleOrDefault(m => m.FieldName.ToString().Equals("Price Point", StringComparison.InvariantCultureIgnoreCase));
            if (priceMetadata != null)
            {
                object fieldValue = priceMetadata.FieldValue;
                if (fieldValue != null)
                {
                    string priceObectivoString = fieldValue.ToString().ToUpper();
                    // ToUpper makes the prefix check case-insensitive, so "lowest * 2" also yields
                    // LOWEST. The Min guards against values shorter than the prefix.
                    if (priceObectivoString.Substring(0, Math.Min(priceObectivoString.Length, 6)) == "LOWEST")
                    {
                        fareDescription = "LOWEST";
                    }
                    else if (priceObectivoString.Substring(0, Math.Min(priceObectivoString.Length, 7)) == "HIGHEST")
                    {
                        fareDescription = "HIGHEST";
                    }
                }
            }

            // With a single fare, or a price point that is neither lowest nor highest, the stored
            // text is returned unchanged.
            if (faresQuotesList != null && faresQuotesList.Count > 1 && !string.IsNullOrEmpty(fareDescription))
            {
                return fareDescriptionDB + " [" + fareDescription + " " + (faresQuotesList.IndexOf(currentFareQuote) + 1) + "]";
            }

            return fareDescriptionDB;
        }

        /// <summary>
        ///  Gets the air segments.
        /// </summary>
        /// <returns>Collection of Air Segment</returns>
        internal static Collection<AirSegment> GetQuotedItinerary()
        {
            Collection<AirSegment> airSegments = new Collection<AirSegment>();
            // The refreshed booking file is used when available. Otherwise the current booking
            // file information is retrieved.
            CurrentBookingFile = PnrHelper.Instance.RefreshCurrentBookingFile();
            if (CurrentBookingFile == null)
            {
                CurrentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            }

            // Segments follow the order of the quote's segment numbers. Numbers with no matching
            // segment in the booking file are skipped.
            foreach (AirSegment airsegment in from segmentNumber in CurrentFareQuote.SegmentNumbers
                                              select CurrentBookingFile.AirSegments.ToList().Find(s => s.SegmentNumber == segmentNumber)
                                                  into airsegment where airsegment != null select airsegment)
            {
                airSegments.Add(airsegment);
            }

            return airSegments;
        }

        /// <summary>
        /// Add REM - FRSTART for quote.
        /// </summary>
        public static void AddStartingRemarks()
        {
            // FareId must be set before this call. Two FRSTART remarks carrying it are sent, and
            // the command text depends on whether the connection is Gds.Apollo.
            if (!GeneralHelper.IsApolloCurrentConnection)
            {
                CommandHelper.Instance.SendCommand("NP.FRSTART-" + FareId, true, false, true);
                CommandHelper.Instance.SendCommand("DI.FT-FRSTART-" + FareId, true, false, true);
            }
            else
            {
                CommandHelper.Instance.SendCommand("¤:5FRSTART-" + FareId, true, false, true);
                CommandHelper.Instance.SendCommand("T-FRSTART-" + FareId, true, false, true);
            }
        }

        /// <summary>
        /// Add REM - FREND for quote if necessary.
        /// </summary>
        public static void AddEndRemarksIfRequired()
        {
            // Remarks may hold the fare id with '.' replaced by '@', so both forms are searched
            // for.
            string fareIdwithArroba = FareId.Replace('.', '@');
            var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
            bool hasEndRemarkInvoice = false;
            bool hasEndRemarkReceipt = false;

            if (bookingFile != null)
            {
                // The plain form is tried first, and the '@' form is tried only when no remark
                // ends with the plain one.
                var di = bookingFile.InvoiceRemarks.FirstOrDefault(remark => !string.IsNullOrEmpty(remark.Text) && remark.Text.EndsWith(FareId))
                    ?? bookingFile.InvoiceRemarks.FirstOrDefault(remark => !string.IsNullOrEmpty(remark.Text) && remark.Text.EndsWith(fareIdwithArroba));
                // The end remark is needed only when the matching remark's Number is below the
                // remark count. With 5 invoice remarks, a match numbered 3 sets the flag, while
                // one numbered 5 does not.
                if (di != null && di.Number < bookingFile.InvoiceRemarks.Count)
                {
                    hasEndRemarkInvoice = true;
                }

                var np = bookingFile.Remarks.FirstOrDefault(remark => remark.Text.EndsWith(FareId))
                    ?? bookingFile.Remarks.FirstOrDefault(remark => remark.Text.EndsWith(fareIdwithArroba));
                // Same rule for the other remarks, using their count.
                if (np != null && np.Number < bookingFile.Remarks.Count())
                {
                    hasEndRemarkReceipt = true;
                }

                // The non-Apollo branch either sends an end remark or, when the matching FRSTART
                // remark is numbered equal to the count, sends a command built from that number.
                if (!GeneralHelper.IsApolloCurrentConnection)
                {
                    if (hasEndRemarkInvoice)
                    {
                        CommandHelper.Instance.SendCommand("DI.FT-FREND-" + FareId, true, false, true);
                    }
                    else if (di != null && di.Text != null && (di.Number == bookingFile.InvoiceRemarks.Count) && ((di.Text.EndsWith(FareId) || di.Text.EndsWith(fareIdwithArroba)) && di.Text.Contains("FRSTART")))
                    {
                        CommandHelper.Instance.SendCommand("DI." + di.Number + "@", true, false, true);
                    }

                    if (hasEndRemarkReceipt)
                    {
                        CommandHelper.Instance.SendCommand("NP.FREND-" + FareId, true, false, true);
                    }
                    else if (np != null && np.Text != null && (np.Number == bookingFile.Remarks.Count()) && (np.Text.EndsWith(FareId) || np.Text.EndsWith(fareIdwithArroba)) && np.Text.Contains("FRSTART"))
                    {
                        CommandHelper.Instance.SendCommand("NP." + np.Number + "@", true, false, true);
                    }
                }
                else
                {
                    // The Apollo branch follows the same pattern, but its fallback checks only the
                    // plain FareId ending, not the '@' form.
                    if (hasEndRemarkInvoice)
                    {
                        CommandHelper.Instance.SendCommand("T-FREND-" + FareId, true, false, true);
                    }
                    else if (di != null && di.Text != null && (di.Number == bookingFile.InvoiceRemarks.Count) && di.Text.EndsWith(FareId) && di.Text.Contains("FRSTART"))
                    {
                        CommandHelper.Instance.SendCommand("C:" + di.Number + "T-", true, false, true);
                    }

                    if (hasEndRemarkReceipt)
                    {
                        CommandHelper.Instance.SendCommand("¤:5FREND-" + FareId, true, false, true);
                    }
                    else if (np != null && np.Text != null && (np.Number == bookingFile.Remarks.Count()) && np.Text.EndsWith(FareId) && np.Text.Contains("FRSTART"))
                    {
                        CommandHelper.Instance.SendCommand("C:" + np.Number + "¤:5", true, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Get Air Segment Based on destination.
        /// </summary>
        /// <param name="fareSegments">Air Segment of the fare</param>
        /// <returns>Return Air Segment based on destination</returns>
        internal static Collection<AirSegment> GetAirSegmentsBasedOnDestination(Collection<AirSegment> fareSegments)
        {
            // Worked case: A→B connecting to B→C. The first segment sets the origin A and start
            // time, but has no destination yet, so it continues. The second segment sets
            // destination C, giving one A→C segment with the second segment's carrier, flight and
            // end time.
            IataLocation origen = null;
            IataLocation destination = null;
            DateTime arrival = DateTime.MinValue;
            Collection<AirSegment> airSegmentBasedOnDest = new Collection<AirSegment>();
            foreach (var segment in fareSegments)
            {
                // A connection to a segment outside fareSegments counts as a journey break, so the
                // quote's own edges split the journey.
                if (segment.ConnectingFromSegment == null || !fareSegments.Contains(segment.ConnectingFromSegment))
                {
                    origen = segment.Origin;
                    arrival = segment.StartDateTime;
                }

                if (segment.ConnectingToSegment == null || !fareSegments.Contains(segment.ConnectingToSegment))
                {
                    destination = segment.Destination;
                }

                // An unfinished journey, with its destination not yet reached, adds nothing for
                // this segment.
                if (origen == null || destination == null)
                {
                    continue;
                }

                // The start time comes from the journey's first segment. The carrier, flight
                // number and end time come from its last.
                AirSegment airSegment = new AirSegment(segment.Carrier, segment.FlightNumber, origen, destination, string.Empty, arrival, segment.EndDateTime);
                airSegmentBasedOnDest.Add(airSegment);
                // Reset so the next segment starts a new journey.
                origen = null;
                destination = null;
                arrival = DateTime.MinValue;
                // The booking class is taken from the journey's last segment.
                airSegment.BookingClass = segment.BookingClass;
            }

            return airSegmentBasedOnDest;
        }

        /// <summary>
        /// Applies the price point.
        /// </summary>
        /// <param name="prices">The prices.</param>
        /// <returns>Price with changes.</returns>
        private static List<double> ApplyPricePoint(List<double> prices, PnrAssistAirPreferencingRuleModel policy, List<string> pricePoints)
        {
            // An empty list is returned as is, and the policy metadata is not rewritten.
            if (!prices.Any())
            {
                return prices;
            }

            var priceMetadata = policy.MetadataCollection.Find(s => s.FieldName.Equals("Price Point", StringComparison.InvariantCultureIgnoreCase));
            if (priceMetadata != null && priceMetadata.FieldValue != null)
            {
                // Numeric codes are rewritten into text on the policy's own metadata.
                // UpdateFareDescription and AddQuotedFareIfNecessary, which run later for the same
                // policy, then see the text form. Codes not listed here stay as they are.
                switch (priceMetadata.FieldValue.ToString())
                {
                    case "0":
                        priceMetadata.FieldValue = "Lowest * 1";
                        break;
                    case "1":
                        priceMetadata.FieldValue = "Lowest * 2";
                        break;
                    case "2":
                        priceMetadata.FieldValue = "Lowest * 3";
                        break;
                    case "6":
                        priceMetadata.FieldValue = "Highest * 1";
                        break;
                    case "7":
                        priceMetadata.FieldValue = "Highest * 2";
                        break;
                    case "8":
                        priceMetadata.FieldValue = "Highest * 3";
                        break;
                }
            }

            // Any value without Lowest or Highest, including the unlisted codes, falls to the else
            // branch and keeps only the single lowest price.
            if (priceMetadata != null && priceMetadata.FieldValue != null && (priceMetadata.FieldValue.ToString().Contains("Lowest") || priceMetadata.FieldValue.ToString().Contains("Highest")))
            {
                List<string> stringPriceValues = priceMetadata.FieldValue.ToString().Split(' ').ToList();
                int numberOfOptions;
                // Worked case: "Lowest * 2" with prices 300, 200, 200, 500. Sorting gives 200,
                // 200, 300, 500, duplicates merge, and 200 and 300 are kept. When fewer prices
                // exist than requested, the list is returned whole and no labels are added.
                if (stringPriceValues.Count == 3 && int.TryParse(stringPriceValues[2], out numberOfOptions) && prices.Count >= numberOfOptions)
                {
                    // Only the first word chooses the direction. Any first word other than
                    // "Lowest" sorts descending.
                    var orderedPrices = stringPriceValues.First().Equals("Lowest", StringComparison.InvariantCultureIgnoreCase) ? prices.OrderBy(p => p) : prices.OrderByDescending(p => p);
                    prices = new List<double>();
                    // The count is checked before duplicates merge, so fewer than the requested
                    // number of prices can come back.
                    orderedPrices.ToList().GroupBy(x => x).Select(y => y.First()).Take(numberOfOptions).ToList().ForEach(prices.Add);
                    for (int i = 1; i <= numberOfOptions; i++)
                    {
                        // One label per requested position is added, for example " [Lowest * 1]"
                        // and " [Lowest * 2]".
                        pricePoints.Add(" [" + stringPriceValues.First() + " * " + i + "]");
                    }
                }
            }
            else
            {
                //Take the lowest one.
                prices = prices.OrderBy(p => p).Take(1).ToList();
            }

            return prices;
        }

        /// <summary>
        /// Applies the air availability modifiers.
        /// </summary>
        /// <param name="fareQuotes">AirFareQuotes of Shopping Factory</param>
        /// <param name="afqs">Converted AirfareQuotes</param>
        /// <param name="policy">Policy model.</param>
        private static void ApplyAirAvailabilityModifiers(Collection<AirfareQuote> fareQuotes, Collection<AirfareQuote> afqs, PnrAssistAirPreferencingRuleModel policy)
        {
            // The time-of-day step must run first, because it is the step that copies candidates
            // from fareQuotes into afqs.
            GetTimeOfDayMetaDataAndApplyAsModifier(fareQuotes, afqs, policy);
            GetIncludedCarriersMetaDataAndApplyAsModifier(afqs, policy);
            GetExcludedCarriersMetaDataAndApplyAsModifier(afqs, policy);
            GetNumberOfConxMetaDataAndApplyAsModifier(afqs, policy);
        }

        /// <summary>
        /// Gets the number of conx meta data and apply as modifier.
        /// </summary>
        /// <param name="afqs">The AirFareQuote</param>
        /// <param name="policy">The policy.</param>
        private static void GetNumberOfConxMetaDataAndApplyAsModifier(Collection<AirfareQuote> afqs, PnrAssistAirPreferencingRuleModel policy)
        {
            // Convert.ToInt32 accepts numeric or numeric-string values, so "1" asks for solutions
            // with exactly two segments.
            var numberOfConnexion = policy.MetadataCollection.Find(s => s.FieldName.Equals("Number of Conx", StringComparison.OrdinalIgnoreCase));
            if (numberOfConnexion == null || numberOfConnexion.FieldValue == null)
            {
                return;
            }

            ProcessNumberOfConx(afqs, Convert.ToInt32(numberOfConnexion.FieldValue));
        }

        /// <summary>
        /// Gets the excluded carriers meta data and apply as modifier.
        /// </summary>
        /// <param name="afqs">The AirFareQuote</param>
        /// <param name="policy">The policy.</param>
        private static void GetExcludedCarriersMetaDataAndApplyAsModifier(Collection<AirfareQuote> afqs, PnrAssistAirPreferencingRuleModel policy)
        {
            var excludeCarriers = policy.MetadataCollection.Find(s => s.FieldName.Equals("Exclude Carriers", StringComparison.OrdinalIgnoreCase));
            if (excludeCarriers == null)
            {
                return;
            }

            if (excludeCarriers.FieldValue == null)
            {
                return;
            }

            CarrierSearchItem item = new CarrierSearchItem();
            // A comma-separated list such as "XX, YY" becomes two carriers, XX and YY, each
            // trimmed of spaces.
            foreach (var carrier in excludeCarriers.FieldValue.ToString().Split(',').Select(carrierName => new AirVendor(carrierName.Replace(",", string.Empty).Trim())))
            {
                item.Carriers.Add(carrier);
            }

            item.SearchType = CarrierSearchType.ExcludeCarrier;
            ProcessCarriers(afqs, item);
        }

        /// <summary>
        /// Gets the included carriers meta data and apply as modifier.
        /// </summary>
        /// <param name="afqs">The AirFareQuote</param>
        /// <param name="policy">The policy.</param>
        private static void GetIncludedCarriersMetaDataAndApplyAsModifier(Collection<AirfareQuote> afqs, PnrAssistAirPreferencingRuleModel policy)
        {
            var excludeCarriers = policy.MetadataCollection.Find(s => s.FieldName.Equals("Include Carriers", StringComparison.OrdinalIgnoreCase));
            if (excludeCarriers == null)
            {
                return;
            }

            if (excludeCarriers.FieldValue == null)
            {
                return;
            }

            CarrierSearchItem item = new CarrierSearchItem();
            // Split the same way as the excluded list. Each entry is trimmed before becoming a
            // carrier.
            foreach (var carrier in excludeCarriers.FieldValue.ToString().Split(','))
            {
                item.Carriers.Add(new AirVendor(carrier.Replace(",", string.Empty).Trim()));
            }

            item.SearchType = CarrierSearchType.IncludeCarrier;
            ProcessCarriers(afqs, item);
        }

        /// <summary>
        /// Gets the time of day meta data and apply as modifier.
        /// </summary>
        /// <param name="fareQuotes">The fare quotes.</param>
        /// <param name="afqs">The airfare quotes.</param>
        /// <param name="policy">The policy.</param>
        private static void GetTimeOfDayMetaDataAndApplyAsModifier(Collection<AirfareQuote> fareQuotes, Collection<AirfareQuote> afqs, PnrAssistAirPreferencingRuleModel policy)
        {
            var timeOfDay = policy.MetadataCollection.Find(s => s.FieldName.Equals("Time of day", StringComparison.OrdinalIgnoreCase));
            if (timeOfDay != null)
            {
                var value = timeOfDay.FieldValue.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    // Each guard below skips a quote that has no first segment to read a departure
                    // hour from.
                    foreach (AirfareQuote item in fareQuotes)
                    {
                        if (item.OriginDestinations == null)
                        {
                            continue;
                        }

                        if (item.OriginDestinations.Count <= 0)
                        {
                            continue;
                        }

                        if (item.OriginDestinations[0].Solutions == null)
                        {
                            continue;
                        }

                        if (item.OriginDestinations[0].Solutions.Count <= 0)
                        {
                            continue;
                        }

                        if (item.OriginDestinations[0].Solutions[0].Segments == null)
                        {
                            continue;
                        }

                        if (item.OriginDestinations[0].Solutions[0].Segments.Count <= 0)
                        {
                            continue;
                        }

                        var startDate = item.OriginDestinations[0].Solutions[0].Segments[0].StartDateTime;
                        // Windows by first departure hour: MORNING is before 12, EVENING is 12 to
                        // 19, and NIGHT is 20 to 23. A 13:45 departure therefore counts only as
                        // EVENING.
                        if (value.Equals("MORNING", StringComparison.OrdinalIgnoreCase))
                        {
                            if (startDate.Hour < 12)
                            {
                                afqs.Add(item);
                            }
                        }
                        else if (value.Equals("EVENING", StringComparison.OrdinalIgnoreCase))
                        {
                            if (startDate.Hour < 20 && startDate.Hour >= 12)
                            {
                                afqs.Add(item);
                            }
                        }
                        else if (value.Equals("NIGHT", StringComparison.OrdinalIgnoreCase))
                        {
                            if (startDate.Hour < 24 && startDate.Hour >= 20)
                            {
                                afqs.Add(item);
                            }
                        }
                        else if (value == "ANY")
                        {
                            afqs.Add(item);
                        }
                    }
                }
            }

            // When nothing was selected, or no time-of-day rule exists, every input quote is
            // copied, so the filter never empties the candidates.
            if (afqs.Count <= 0)
            {
                fareQuotes.ToList().ForEach(afqs.Add);
            }
        }

        /// <summary>
        /// Gets the private PCC.
        /// </summary>
        /// <returns>Get either current PCC or Private Fare PCC</returns>
        internal static string GetPrivatePCC()
        {
            var profile = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings;
            // The host settings are refreshed before being read, so the PCC reflects the current
            // profile.
            profile.RefreshHmct();
            // A private fares PCC wins when set. Otherwise the current PCC is returned.
            if (!string.IsNullOrEmpty(profile.PrivateFaresPcc))
            {
                return profile.PrivateFaresPcc;
            }

            return profile.CurrentPcc;
        }

        /// <summary>
        /// Gets all fares based on modifiers.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="segments">The air segments.</param>
        /// <param name="bookingfile">The booking file.</param>
        /// <param name="pricePoints">The price points.</param>
        /// <param name="response">The fare display's answer.</param>
        /// <returns>Collection of Airfare Quote</returns>
        public static Collection<AirTariff> GetATFromFDBasedOnModifiers(PnrAssistAirPreferencingRuleModel policy, Collection<AirSegment> segments, BookingFile bookingfile, List<string> pricePoints, out AirfareResponse response)
        {
            // The policy's own fare search is modified in place. Only the first segment's origin
            // and destination are used.
            var availabilitySearch = policy.AirfareSearch;
            availabilitySearch.Origin = segments[0].Origin;
            availabilitySearch.Destination = segments[0].Destination;
            GetPassengers().ToList().ForEach(availabilitySearch.Passengers.Add);
            // OriginalSearch becomes a low fare search built from the segments and passengers, for
            // later use by the options.
            OriginalSearch = ConvertToLowCostFareSearch(availabilitySearch, segments, availabilitySearch.Passengers);

            Collection<AirTariff> fareQuotes = new Collection<AirTariff>();
            response = Factory.GetFares(availabilitySearch);
            foreach (var item in response.Tariffs)
            {
                fareQuotes.Add(item);
            }

            // Worked case: tariffs at 120, 80 and 80 with "Lowest * 2" keep prices 80 and 120.
            // Each price maps back to the first tariff with that amount.
            return new Collection<AirTariff>(ApplyPricePoint(fareQuotes.Select(t => t.FareAmount).ToList(), policy, pricePoints).Select(p => fareQuotes.First(f => f.FareAmount == p)).ToList());
        }

        /// <summary>
        /// Gets all fares based on modifiers.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="segments">The air segments.</param>
        /// <param name="bookingfile">The booking file.</param>
        /// <param name="pricePoints">The price points.</param>
        /// <returns>
        /// Collection of Airfare Quote
        /// </returns>
        public static Collection<AirfareQuote> GetAFQFromFSBasedOnModifiers(PnrAssistAirPreferencingRuleModel policy, Collection<AirSegment> segments, BookingFile bookingfile, List<string> pricePoints, AirFiledFareQuote fareQuote)
        {
            // OriginalSearch is the rule's own search object, so the changes made below also show
            // through OriginalSearch.
            LowCostFareSearch lowCostFareSearch = policy.LowCostFareSearch;
            OriginalSearch = lowCostFareSearch;
            // For an as-booked class preference, the filed quote's segments are cloned and given
            // to the factory. The search then receives a single preferred cabin.
            if (lowCostFareSearch.PreferredClassOfService == ClassOfService.AsBooked)
            {
                var cp = new Collection<AirSegment>();
                foreach (var airSegment in fareQuote.Segments.Cast<AirSegment>())
                {
                    cp.Add(airSegment.Clone() as AirSegment);
                }

                ((ElsavanFactory)Factory).GetBestPriceForBookedItinerary(lowCostFareSearch, cp, ClassOfService.AsBooked);
                SetCabinPreference(lowCostFareSearch);
            }

            // The time window is computed from the filed quote's segments, not from the collapsed
            // air segments.
            SetTimeWindow(policy, new Collection<AirSegment>(fareQuote.Segments.Cast<AirSegment>().ToList()));
            // Adds a default point of sale only when the search has none.
            GetPointOfSale(ref lowCostFareSearch);
            LowCostFareResponse fareResponse = GetFareResponse(lowCostFareSearch, Factory);
            if (fareResponse != null && fareResponse.FareQuotes != null)
            {
                // The selected prices map back to the first quote with each total. The grouping
                // keeps the first quote of each group.
                return new Collection<AirfareQuote>(ApplyPricePoint(fareResponse.FareQuotes.Select(f => f.TotalFareAmount).ToList(), policy, pricePoints).Select(p => fareResponse.FareQuotes.First(f => f.TotalFareAmount == p)).ToList().GroupBy(x => new { x.TotalFareAmount, SubFareBases = x.Fares.Select(y => y.FareComponents.SelectMany(t => t.FareBasis)) }).Select(y => y.First()).ToList());
            }

            // A failed or empty shopping call gives an empty collection, which leads the caller to
            // its fallback.
            return new Collection<AirfareQuote>();
        }

        /// <summary>
        /// Sets the cabin preference.
        /// </summary>
        /// <param name="fareSearch">The fare search.</param>
        private static void SetCabinPreference(LowCostFareSearch fareSearch)
        {
            // Max picks the highest ClassOfService value across the legs.
            List<ClassOfService> cabins = fareSearch.Routing.Select(s => s.ClassOfService).ToList();
            // With no legs, or with every leg Unknown, the search is left unchanged.
            if (cabins.Any() && cabins.Max() != ClassOfService.Unknown)
            {
                typeof(LowCostFareSearch).GetProperty("PreferredClassOfService").SetValue(fareSearch, cabins.Max(), null);
                foreach (AirAvailabilitySearch routing in fareSearch.Routing)
                {
                    // The per-leg classes are reset to Unknown, leaving only the search-level
                    // preference.
                    routing.ClassOfService = ClassOfService.Unknown;
                }
            }
        }

        /// <summary>
        /// Gets the AirfareQuote for BestBuyAsBooked.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="segments">The current segments.</param>
        /// <param name="searchCriteria">The air fare search criteria.</param>
        /// <returns>Returns the best option.</returns>
        internal static AirfareQuote GetBestBuyAsBooked(PnrAssistAirPreferencingRuleModel policy, Collection<AirSegment> segments, AirfareSearchCriteria searchCriteria)
        {
            var cabinMd = policy.MetadataCollection.Find(s => s.FieldName.Equals("PREFERREDCLASSOFSERVICE", StringComparison.InvariantCultureIgnoreCase));
            // A missing PREFERREDCLASSOFSERVICE entry means ClassOfService.Unknown. A present
            // entry must hold a ClassOfService value for the cast.
            ClassOfService cabin = cabinMd != null ? (ClassOfService)cabinMd.FieldValue : ClassOfService.Unknown;
            // The factory works on clones, not on the booking file's own segments.
            Collection<AirSegment> cp = new Collection<AirSegment>();
            foreach (var airSegment in segments)
            {
                cp.Add(airSegment.Clone() as AirSegment);
            }

            AirfareQuote response = ((ElsavanFactory)Factory).GetBestPriceForBookedItinerary(searchCriteria, cp, cabin);

            // The booked classes of the clones are then written onto the result's first solution
            // by position.
            UpdateCabineClassInfo(response, cp);
            return response;
        }

        /// <summary>
        /// Gets the air fare quotes for Lowest fare was found on the collection of lowest fare search.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="airFareQuotes">The air fare quotes.</param>
        /// <returns>Returns the best option.</returns>
        public static Collection<AirfareQuote> GetAFQForLowestFareFromFSCollection(PnrAssistAirPreferencingRuleModel policy, Collection<AirfareQuote> airFareQuotes)
        {
            // afqs starts empty and is filled by the time-of-day step, so at least all input
            // quotes survive when no filter matches.
            Collection<AirfareQuote> afqs = new Collection<AirfareQuote>();
            ApplyAirAvailabilityModifiers(airFareQuotes, afqs, policy);
            var pricePoints = new List<string>();
            // The labels collected for the price point are not returned. Each kept price maps to
            // the first quote whose total equals it.
            return new Collection<AirfareQuote>(ApplyPricePoint(afqs.Select(s => s.TotalFareAmount).ToList(), policy, pricePoints).Select(p => afqs.First(f => f.TotalFareAmount.Equals(p))).ToList());
        }

        /// <summary>
        /// Gets the fare response.
        /// </summary>
        /// <param name="fareSearch">The fare search.</param>
        /// <param name="factory">The factory.</param>
        /// <returns>Get Fare Quote Response</returns>
        private static LowCostFareResponse GetFareResponse(LowCostFareSearch fareSearch, CommunicationFactory factory)
        {
            return CallStandardShoppingModule(fareSearch);
        }

        /// <summary>
        /// Receive Fare Response from Benchmark
        /// </summary>
        /// <param name="fareSearch">Object of LowCostFareSearch</param>
        /// <returns>
        /// Object of Low Fare Search response
        /// </returns>
        private static LowCostFareResponse CallStandardShoppingModule(LowCostFareSearch fareSearch)
        {
            LowCostFareResponse aResponse = null;

            // Any exception during the search is caught, and null is returned.
            // GetAFQFromFSBasedOnModifiers turns null into an empty collection.
            try
            {
                ContentRetrieve currentSearch = new ContentRetrieve();
                (currentSearch as BaseShoppingAvail).Request = fareSearch;
                (currentSearch as BaseShoppingAvail).Search();

                aResponse = (currentSearch as BaseShoppingAvail).Response;
            }
            catch (Exception)
            {
                aResponse = null;
            }

            return aResponse;
        }

        /// <summary>
        /// The get point of sale.
        /// </summary>
        /// <param name="search">
        /// The search.
        /// </param>
        public static void GetPointOfSale(ref LowCostFareSearch search)
        {
            // Runs only when the search has no point of sale, so existing ones are never replaced.
            if (search.PointOfSales.Count == 0)
            {
                if (!string.IsNullOrEmpty(search.PrivateFarePcc))
                {
                    var pointofSale = new PointOfSale(UIHelper.Instance.GetPrimaryCrypticLanguage(UIHelper.Instance.CurrentTEControl), search.PrivateFarePcc);
                    // The count is zero here, so the key is always "1".
                    typeof(PointOfSale).GetProperty("Key").SetValue(pointofSale, (search.PointOfSales.Count + 1).ToString(CultureInfo.InvariantCulture), null);
                    search.AddPointOfSale(pointofSale);
                }
                else
                {
                    // Without a private fares PCC, the current PCC is used unless it equals an
                    // empty string, in which case the sign-on city is used.
                    var point = new PointOfSale(UIHelper.Instance.GetPrimaryCrypticLanguage(UIHelper.Instance.CurrentTEControl),
                                                    UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc != string.Empty ?
                                                        UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc :
                                                UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.SignOnCity);
                    typeof(PointOfSale).GetProperty("Key").SetValue(point, (search.PointOfSales.Count + 1).ToString(CultureInfo.InvariantCulture), null);

                    search.AddPointOfSale(point);
                }
            }
        }
        #endregion
    }
}
