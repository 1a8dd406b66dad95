/*
 * Builds and shows low-cost shopping results. The current terminal connection's Universal API
 * credentials drive a low-cost fare search. Every returned segment is grouped by its route group,
 * and the groups are combined leg by leg into trip solutions sorted by total fare.
 * ProcessShoppingSearch runs these steps in order and fills DepartureShopOptions and
 * LccShopOptions, which the constructor's totals read. DisplayResults draws one option control per
 * distinct total fare, and OrderShoppingOptionsBy re-sorts the solutions and redraws them. On
 * same-day returns, solutions under the configured minimum ground time are left out of the display
 * and the totals.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.LowCost
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Documents;
    using Properties;
    using Fenvato.DesktopHelper;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// Represent the 'Focalpoint Shopping' screen
    /// </summary>
    public class ShoppingScreen : Plugins.FocalpointShopping.ShoppingScreen
    {
        /// <summary>
        /// Combined trip solutions, each holding one flight option per route group. Their order
        /// decides display order and which solution of a given fare is the one shown.
        /// </summary>
        public Collection<LccTripSolution> LccShopOptions { get; set; }
        /// <summary>
        /// Option controls keyed by their 1-based display position, as assigned in DisplayResults.
        /// </summary>
        public Dictionary<int, LccShoppingOption> LccOptionControls { get; internal set; }    
        /// <summary>
        /// Flight options grouped by segment route group. The sorted keys make legs combine in
        /// ascending route-group order.
        /// </summary>
        internal SortedDictionary<int, Collection<LccFlightShopOption>> DepartureShopOptions { get; set; }

        public ShoppingScreen(LowCostFareSearch shoppingSearch, Fenvato.TravelData.BookingFile existingPnr, 
            Collection<Fenvato.TravelData.AirSegment> selectedSegments, bool isUnbookedRequest) : 
            base(shoppingSearch, existingPnr, selectedSegments, isUnbookedRequest)
        {
            // Nothing in this constructor assigns DepartureShopOptions or LccShopOptions, so both
            // must be set when the base constructor returns. A same-day return is two routings
            // whose departure dates share the day of year, plus more than one route group in the
            // results. DisplayResults repeats the same test.
            if (SearchParameters.Routing.Count == 2 && SearchParameters.Routing[0].DepartureDate.DayOfYear == SearchParameters.Routing[1].DepartureDate.DayOfYear
                && this.DepartureShopOptions.Count > 1)
                this.ShoppingFilter.IsGroundTimeSearch = true;
            else
                this.ShoppingFilter.IsGroundTimeSearch = false;

            this.ShoppingFilter.IsElsavanSearch = false;
            // These LCC and rail flags read the same settings that ProcessShoppingSearch passes to
            // the fare factory.
            this.ShoppingFilter.IsLCCSearch = Settings.Default.UAPIGetACHContent;
            this.ShoppingFilter.IsRailwaySearch = Settings.Default.UAPIGetRCHContent;

            this.ShoppingFilter.LoadFilters();

            if (this.ShoppingFilter.IsGroundTimeSearch)
            {
                // The setting is in hours but solutions carry seconds, so a MinGroundTime of 2.5
                // gives 9000.
                double minGroundTime = this.GetGroundTimeFromSettings();
                double minGroundTimeSec = minGroundTime * 3600;

                // Options are counted as distinct total fares, matching DisplayResults, which
                // draws one control per fare. For example, qualifying fares 100, 100 and 120 give
                // 2 options and 3 itineraries.
                var totalSolutions = this.LccShopOptions.Where(op => op.GroundTimeSeconds >= minGroundTimeSec).Select(op => op.TotalFareAmount).Distinct().ToList();
                this.ShopOptionsTotal.BoundText = totalSolutions.Count().ToString();


                var totalItineraries = this.LccShopOptions.Where(op => op.GroundTimeSeconds >= minGroundTimeSec).Select(op => op.TotalFareAmount).ToList();
                this.ItinerariesTotal.BoundText = totalItineraries.Count().ToString();
            }
            else
            {
                var totalSolutions = this.LccShopOptions.Select(op => op.TotalFareAmount).Distinct().ToList();
                this.ShopOptionsTotal.BoundText = totalSolutions.Count().ToString();
                // Without the ground-time rule, every solution counts as an itinerary.
                this.ItinerariesTotal.BoundText = this.LccShopOptions.Count().ToString();
            }

        }

        #region methods

        internal override void ProcessShoppingSearch(LowCostFareSearch search)
        {
            // All three collections are reset, so each run starts with no solutions.
            // LoadShopOptions relies on LccShopOptions being empty to start the first leg.
            LccOptionControls = new Dictionary<int, LccShoppingOption>();

            LccShopOptions = new Collection<LccTripSolution>();
            DepartureShopOptions = new SortedDictionary<int, Collection<LccFlightShopOption>>();

            var activeteControl = App.UIHelper.CurrentTEControl;

            var universalApiUserName = activeteControl.Connection.ConnectionType.UniversalApiUsername;
            var universalApiPassword = activeteControl.Connection.ConnectionType.UniversalApiPassword;
            var universalApiUri = activeteControl.Connection.ConnectionType.UniversalApiEndpoint;

            var pcc = activeteControl.Connection.ConnectionType.BranchId;

            var getG1 = Settings.Default.UAPIGetG1Content;
            var getACH = Settings.Default.UAPIGetACHContent;
            var getRCH = Settings.Default.UAPIGetRCHContent;

            // The content flags from settings choose what the factory requests, and the branch id
            // is passed as pcc.
            var universalApiFactory = new UniversalApiFactory(universalApiUserName, universalApiPassword, new Uri(universalApiUri), pcc, getG1, getACH, getRCH);

            // Timestamped log lines with milliseconds bracket the fare call, so the log shows how
            // long it took.
            HostContainerClass.Log("*** FS *** - Send SuperBB to Traveldata - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));

            var response = universalApiFactory.GetLowCostFares(search);

            HostContainerClass.Log("*** FS *** - Send SuperBB to Traveldata - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            // With no fare quotes, the screen is flagged not to display and the collections stay
            // empty.
            if (response.FareQuotes.Count == 0)
            {
                App.UIHelper.ShowMessageInTerminal("NO FARES FOUND FOR INPUT REQUEST", App.UIHelper.CurrentTEControl, true);
                this.DisplayScreen = false;
                return;
            }
            // Order matters: segments are grouped first, then combined into trips, then drawn.
            // Warnings go to the terminal last.
            BuildFlightShopOptions(search, response);
            BuildFlightShopOptions();
            DisplayResults();
            this.AddWarningMessagesToTerminal(response);
        }

        internal override void BuildFlightShopOptions(LowCostFareSearch search, Fenvato.TravelData.LowCostFareResponse response)
        {
            // Every segment of every solution becomes its own flight option. A segment appearing
            // under several quotes therefore yields several options, each tied to its own quote.
            foreach (var fareQuote in response.FareQuotes)
            {
                foreach (var destination in fareQuote.OriginDestinations)
                {
                    foreach (var solution in destination.Solutions)
                    {
                        foreach (var segment in solution.Segments)
                        {
                            var segmentShopOption = new LccFlightShopOption(segment, fareQuote, search);
                            // Segments of the same leg across all quotes share one collection
                            // under their RouteGroup.
                            int departure = segment.RouteGroup;

                            Collection<LccFlightShopOption> options;
                            if (DepartureShopOptions.ContainsKey(departure))
                            {
                                options = DepartureShopOptions[departure];
                                options.Add(segmentShopOption);
                            }
                            else
                            {
                                options = new Collection<LccFlightShopOption>();
                                options.Add(segmentShopOption);
                                DepartureShopOptions.Add(departure, options);
                            }
                        }
                    }
                }
            }
        }
        internal override void DisplayResults()
        {
            // Keeps the first solution seen for each total fare, which is the first one in the
            // current sort order of LccShopOptions.
            Collection<LccTripSolution> displayedOptions = new Collection<LccTripSolution>();
            var isSameDayReturn = (SearchParameters.Routing.Count == 2 && SearchParameters.Routing[0].DepartureDate.DayOfYear == SearchParameters.Routing[1].DepartureDate.DayOfYear
                && DepartureShopOptions.Count > 1);
            int i = 1;

            for (int j = 0; j < this.LccShopOptions.Count; j++)
            {
                // Ground-time filtering applies only to same-day returns.
                if (!isSameDayReturn || IsValidGroundTime(this.LccShopOptions[j]))
                {
                    bool found = false;
                    for (int k = 0; k < displayedOptions.Count && found == false; k++)
                    {
                        found = displayedOptions[k].TotalFareAmount == this.LccShopOptions[j].TotalFareAmount;
                        if (found)
                        {
                            // A later solution with an already shown fare is not drawn; the kept
                            // one is flagged IsMoreDisplay instead. For example, fares 100, 100
                            // and 120 draw two controls, and the 100 control is flagged.
                            displayedOptions[k].IsMoreDisplay = true;
                        }
                    }
                    if (!found)
                    {
                        displayedOptions.Add(this.LccShopOptions[j]);
                    }
                }
            }
            foreach (var displayedOption in displayedOptions)
            {
                // Keys start at the current control count plus one. Callers must clear
                // LccOptionControls first, as OrderShoppingOptionsBy does, or the keys continue
                // after the existing ones.
                i = LccOptionControls.Count + 1;
                // Each control receives the full solution list along with its own flight options
                // and fare.
                var optionControl = new LccShoppingOption(this.LccShopOptions, displayedOption.FlightShopOptions, displayedOption.TotalFareAmount, this.IsUnbookedRequest, displayedOption.IsMoreDisplay, false, 0, i, isSameDayReturn, displayedOption.GroundTime);
                this.LccOptionControls.Add(i, optionControl);
                this.OptionsSpan.Inlines.Add(optionControl);
            }
        }

        internal override void OrderShoppingOptionsBy(string ordenationCriteria)
        {
            // The criteria must match these exact strings. Any other value keeps the current order
            // but still redraws.
            if (ordenationCriteria.Equals("Price"))
            {
                var orderedOptions = LccShopOptions.OrderBy(option => option.TotalFareAmount);
                LccShopOptions = new Collection<LccTripSolution>(orderedOptions.ToList());
            }
            else if (ordenationCriteria.Equals("Departure Time"))
            {
                // Departure time comes from the first flight option, which is the leg from the
                // lowest route group.
                var orderedOptions = LccShopOptions.OrderBy(option => option.FlightShopOptions[0].Segment.StartDateTime);
                LccShopOptions = new Collection<LccTripSolution>(orderedOptions.ToList());
            }
            else if (ordenationCriteria.Equals("Journey Time"))
            {
                var orderedOptions = LccShopOptions.OrderBy(option => option.OverallJourneyTimeMinutes);
                LccShopOptions = new Collection<LccTripSolution>(orderedOptions.ToList());
            }
            else if (ordenationCriteria.Equals("Ground Time"))
            {
                // Ground time sorts longest first, unlike the other criteria, which sort
                // ascending.
                var orderedOptions = LccShopOptions.OrderByDescending(option => option.GroundTimeSeconds);
                LccShopOptions = new Collection<LccTripSolution>(orderedOptions.ToList());
            }

            // Controls and inlines are cleared before the redraw, so display keys restart at 1.
            LccOptionControls.Clear();
            OptionsSpan.Inlines.Clear();
            DisplayResults();
        }

        #endregion

        #region private functions

        private bool IsValidGroundTime(LccTripSolution lccTripSolution)
        {
            bool isValid = false;
            double minGroundTime = this.GetGroundTimeFromSettings();

            // Seconds are truncated to whole seconds and then compared in hours. For example, 9000
            // seconds is 2.5 hours and passes a 2.5 minimum.
            TimeSpan groundTime = new TimeSpan(0, 0, 0, (int)lccTripSolution.GroundTimeSeconds);
            isValid = (minGroundTime <= groundTime.TotalHours);
            
            return isValid;
        }

        private double GetGroundTimeFromSettings()
        {
            string setting = Plugins.FocalpointShopping.Properties.FocalpointShopping.Default.MinGroundTime;
            double value = 0;

            // The en-US rules make a dot the decimal separator on any machine culture. If parsing
            // fails, value stays 0, so any non-negative ground time passes.
            double.TryParse(setting, NumberStyles.Float, CultureInfo.GetCultureInfo("en-US"), out value);

            return value;
        }

        private void BuildFlightShopOptions()
        {
            List<Collection<LccFlightShopOption>> listOfListsOptions = DepartureShopOptions.Values.ToList();
            // Groups are processed in ascending route-group order. After the first group, the loop
            // stops once no combined solution is left; otherwise LoadShopOptions would treat the
            // next group as a first leg. For example, 3 outbound and 4 return options give up to
            // 12 trips.
            for (int i = 0; i < listOfListsOptions.Count && (i == 0 || this.LccShopOptions.Count > 0); i++)
            {
                LoadShopOptions(listOfListsOptions[i]);
            }
            return;
        }
        private void LoadShopOptions(Collection<LccFlightShopOption> collection)
        {
            Collection<LccTripSolution> options = new Collection<LccTripSolution>();
            // An empty LccShopOptions means this is the first leg, so each option becomes a
            // one-leg solution without the IsValid check.
            if (this.LccShopOptions.Count > 0)
            {
                for (int i = 0; i < this.LccShopOptions.Count; i++)
                {
                    for (int j = 0; j < collection.Count; j++)
                    {
                        var option = new LccTripSolution();
                        // Each pairing copies the earlier legs into a new solution and appends
                        // this group's option. Only pairings that pass IsValid are kept.
                        this.LccShopOptions[i].FlightShopOptions.ToList().ForEach(k => option.FlightShopOptions.Add(k));
                        option.FlightShopOptions.Add(collection[j]);

                        if (option.IsValid())
                        {
                            options.Add(option);
                        }
                    }
                }
            }
            else
            {
                for (int j = 0; j < collection.Count; j++)
                {
                    var option = new LccTripSolution();
                    option.FlightShopOptions.Add(collection[j]);
                    options.Add(option);
                }
            }

            // The result replaces LccShopOptions sorted by ascending total fare. OrderBy is
            // stable, so equal fares keep their combination order.
            var orderBy = options.OrderBy(x => x.TotalFareAmount).ToList();

            this.LccShopOptions = new Collection<LccTripSolution>(orderBy);
        }

        #endregion
    }
}
