/*
 * Runs a combined shopping search against two sources at once: the host connection's low-cost
 * fares, and a Universal API search whose results are held as LCC trip solutions. It then merges
 * both into one numbered list of option controls. ProcessShoppingSearch starts one thread per
 * source and waits for both. The LCC path groups segments by route group in DepartureShopOptions
 * and combines the groups into trip solutions in LccShopOptions. DisplayResults collapses LCC
 * solutions of equal fare, can drop those under the minimum ground time, and interleaves the two
 * lists by the last ordering criterion.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.LowCost
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Windows.Documents;
    using Fenvato.DesktopHelper;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping.Properties;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// Screen showing host and LCC shopping options together; the Show flags and
    /// LastOrdenationCriteria are read on every DisplayResults pass.
    /// </summary>
    internal class BothShoppingScreen : ShoppingScreen
    {
        /// <summary>
        /// Last criterion passed to OrderShoppingOptionsBy; null or empty is treated like "Price"
        /// when ShouldAddACH merges the two lists.
        /// </summary>
        public string LastOrdenationCriteria { get; set; }

        /// <summary>
        /// When false, LCC options are still walked in the merge but no control is created for
        /// them.
        /// </summary>
        public bool ShowACHResults
        { 
            get 
            {
                return this._showACHResults;
            }   

            set 
            {
                this._showACHResults = value;
            }
        }

        public bool ShowRCHResults
        {
            get
            {
                return this._showRCHResults;
            }

            set
            {
                this._showRCHResults = value;
            }
        }

        /// <summary>
        /// When false, host options are skipped in the same way, so the relative order of the
        /// options that are shown does not change.
        /// </summary>
        public bool ShowG1Results
        {
            get
            {
                return this._showG1Results;
            }

            set
            {
                this._showG1Results = value;
            }
        }

        /// <summary>
        /// Combined LCC trip solutions, one entry per valid mix of one segment option from each
        /// route group; the collection is replaced wholesale by each rebuild or reorder.
        /// </summary>
        public Collection<LccTripSolution> LccShopOptions { get; set; }

        /// <summary>
        /// LCC option controls keyed by their displayed option number, a numbering shared with the
        /// host controls in OptionControls.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, LccShoppingOption> LccOptionControls { get; internal set; }

        /// <summary>
        /// LCC segment options grouped by route group; the sorted key makes the groups combine in
        /// ascending route-group order.
        /// </summary>
        internal SortedDictionary<int, Collection<LccFlightShopOption>> DepartureShopOptions { get; set; }

        private bool _showACHResults = true;
        
        private bool _showRCHResults = true;

        private bool _showG1Results = true;

        public BothShoppingScreen(LowCostFareSearch shoppingSearch, BookingFile existingPnr, Collection<AirSegment> selectedSegments, bool isUnbookedRequest)
            : base(shoppingSearch, existingPnr, selectedSegments, isUnbookedRequest)
        {
            // A ground-time search is exactly two routes departing on the same day of year, unless
            // the web-service trips come from a single route group and so have no ground time; the
            // same test is repeated in DisplayResults.
            this.ShoppingFilter.IsGroundTimeSearch = SearchParameters.Routing.Count == 2 && SearchParameters.Routing[0].DepartureDate.DayOfYear == SearchParameters.Routing[1].DepartureDate.DayOfYear
                && this.DepartureShopOptions.Count != 1;
            this.ShoppingFilter.IsElsavanSearch = true;
            this.ShoppingFilter.IsLCCSearch = Settings.Default.UAPIGetACHContent;
            this.ShoppingFilter.IsRailwaySearch = Settings.Default.UAPIGetRCHContent;
            this.ShoppingFilter.LoadFilters();
            // The option total counts distinct LCC fare amounts, matching how DisplayResults
            // collapses LCC solutions with the same total; for example, fares 100, 100 and 150
            // count as two.
            var lcc = LccShopOptions.Select(op => op.TotalFareAmount).Distinct().ToList();
            this.ShopOptionsTotal.BoundText = (base.ShopOptions.Count + lcc.Count).ToString();
            // The itinerary total instead counts every LCC trip solution, duplicates included.
            this.ItinerariesTotal.BoundText = (this.GetNumberOfItinOptions() + this.LccShopOptions.Count).ToString();
        }

        internal override void ProcessShoppingSearch(LowCostFareSearch search)
        {
            // Fresh containers for each search, so results of an earlier search never mix in.
            this.LccOptionControls = new System.Collections.Generic.Dictionary<int, LccShoppingOption>();
            this.LccShopOptions = new System.Collections.ObjectModel.Collection<LccTripSolution>();
            this.DepartureShopOptions = new System.Collections.Generic.SortedDictionary<int, System.Collections.ObjectModel.Collection<LccFlightShopOption>>();
  
            App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("PROCESSING_PLUGIN").ToString());
            App.UIHelper.CurrentTEControl.GetParentWindow().ShowSpinner();

            // The two searches run in parallel and write to separate collections. Each thread
            // method logs and swallows its own exceptions, so a failing source contributes no
            // options and Join still returns.
            var fareThread = new Thread(this.GetFareShopping);
            var lccThread = new Thread(this.GetLccFareShopping);

            fareThread.Start();
            lccThread.Start();

            // Both joins must finish before the counts are read or anything is displayed.
            fareThread.Join();
            lccThread.Join();

            // Only when neither source returned anything is the screen suppressed and a terminal
            // message shown instead.
            if (ShopOptions.Count == 0 && LccShopOptions.Count == 0)
            {
                App.UIHelper.ShowMessageInTerminal("NO FARES FOUND FOR INPUT REQUEST", App.UIHelper.CurrentTEControl, true);
                this.DisplayScreen = false;
            }
            else
            {
               this.DisplayResults();
            }
        }

        internal override void OrderShoppingOptionsBy(string ordenationCriteria)
        {
            // Stored before redisplay because ShouldAddACH uses it to decide how the two sorted
            // lists are interleaved.
            this.LastOrdenationCriteria = ordenationCriteria;

            if (ordenationCriteria.Equals("Price"))
            {
                // Each criterion sorts both lists by comparable keys, so the merge in
                // DisplayResults can pick the better head at each step.
                this.LccShopOptions = new Collection<LccTripSolution>(this.LccShopOptions.OrderBy(option => option.TotalFareAmount).ToList());
                base.ShopOptions = new Collection<FlightShopOption>(base.ShopOptions.OrderBy(option => option.FareQuote.TotalFareAmount).ToList());
            }
            else if (ordenationCriteria.Equals("Departure Time"))
            {
                this.LccShopOptions = new Collection<LccTripSolution>(this.LccShopOptions.OrderBy(option => option.FlightShopOptions[0].Segment.StartDateTime).ToList());
                base.ShopOptions = new Collection<FlightShopOption>(base.ShopOptions.OrderBy(option => option.Legs[0][0][0].StartDateTime).ToList());
            }
            else if (ordenationCriteria.Equals("Journey Time"))
            {
                // OrderBy is stable, so the second sort leaves the list ordered by overall journey
                // minutes with ties kept in segment-duration order; host options keep their
                // previous order under this criterion.
                this.LccShopOptions = new Collection<LccTripSolution>(this.LccShopOptions.OrderBy(option => option.FlightShopOptions[0].Segment.Duration).ToList());
                this.LccShopOptions = new Collection<LccTripSolution>(this.LccShopOptions.OrderBy(option => option.OverallJourneyTimeMinutes).ToList());
            }
            else if (ordenationCriteria.Equals("Ground Time"))
            {
                // Ground time sorts longest first. For host options the gap is measured in the
                // first itinerary option, from the end of the last segment in the first group to
                // the start of the first segment in the second.
                this.LccShopOptions = new Collection<LccTripSolution>(this.LccShopOptions.OrderByDescending(option => option.GroundTimeSeconds).ToList());
                base.ShopOptions = new Collection<FlightShopOption>(base.ShopOptions.OrderByDescending(option => option.ItineraryOptions[0][1].First().StartDateTime - option.ItineraryOptions[0][0].Last().EndDateTime).ToList());
            }

            // Controls and inlines are cleared because DisplayResults appends and numbers options
            // from the current control counts.
            this.OptionControls.Clear();
            this.LccOptionControls.Clear();
            this.OptionsSpan.Inlines.Clear();
            this.DisplayResults();
        }

        internal override void FilterShoppingOptions(bool filterByG1, bool filterByACH, bool filterByRCH)
        {
            this.ShowG1Results = filterByG1;
            this.ShowACHResults = filterByACH;
            this.ShowRCHResults = filterByRCH;
            // Same clearing as after a reorder; the merge order is recomputed, and hidden sources
            // just produce no controls.
            this.LccOptionControls.Clear();
            this.OptionControls.Clear();
            this.OptionsSpan.Inlines.Clear();
            this.DisplayResults();
        }

        /// <summary>
        /// Host-side search over the terminal's own connection factory; the results fill the base
        /// shop options and itineraries on the worker thread.
        /// </summary>
        public void GetFareShopping()
        {
            try
            {
                CommunicationFactory cf = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                HostContainerClass.Log("*** FS *** - Send SuperBB to Traveldata - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                var response = cf.GetLowCostFares(this.SearchParameters);
                HostContainerClass.Log("*** FS *** - Send SuperBB to Traveldata - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                this.BuildFlightShopOptions(this.SearchParameters, response);
                this.BuildItineraries();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the thread ends normally and
                // ProcessShoppingSearch can continue.
                HostContainerClass.Log("GetFareShopping exception thrown" + ex.ToString());
            }
        }

        /// <summary>
        /// LCC-side search through a Universal API factory built from the connection's credentials,
        /// endpoint and branch, plus the three content settings.
        /// </summary>
        public void GetLccFareShopping()
        {
            try
            {
                var currentControl = App.UIHelper.CurrentTEControl;
                string username = currentControl.Connection.ConnectionType.UniversalApiUsername;
                string password = currentControl.Connection.ConnectionType.UniversalApiPassword;
                string endPoint = currentControl.Connection.ConnectionType.UniversalApiEndpoint;
                string branchId = currentControl.Connection.ConnectionType.BranchId;

                bool getG1Content = Settings.Default.UAPIGetG1Content;
                bool getACHContent = Settings.Default.UAPIGetACHContent;
                bool getRCHContent = Settings.Default.UAPIGetRCHContent;

                CommunicationFactory cf = new UniversalApiFactory(username, password, new Uri(endPoint), branchId, getG1Content, getACHContent, getRCHContent);
                HostContainerClass.Log("*** FS *** - Send SuperBB to Traveldata - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                var response = cf.GetLowCostFares(this.SearchParameters);
                HostContainerClass.Log("*** FS *** - Send SuperBB to Traveldata - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));

                // An empty response leaves LccShopOptions empty; ProcessShoppingSearch decides
                // whether any fares were found.
                if (response.FareQuotes.Count == 0)
                {
                    HostContainerClass.Log("GetLccFareShopping returned no fares");
                }
                else
                {
                    // First groups every returned segment by route group, then combines the groups
                    // into trip solutions.
                    this.BuildLccFlightShopOptions(this.SearchParameters, response);
                    this.BuildLccFlightShopOptions();
                }
            }
            catch (Exception ex)
            {
                HostContainerClass.Log("GetLccFareShopping exception thrown" + ex.ToString());
            }
        }

        /// <summary>
        /// Walks quote, origin-destination, solution and segment in turn, wrapping each segment
        /// with its quote and the search in an LccFlightShopOption and appending it to the
        /// collection for its route group.
        /// </summary>
        private void BuildLccFlightShopOptions(Fenvato.TravelData.Search.LowCostFareSearch search, Fenvato.TravelData.LowCostFareResponse response)
        {
            foreach (AirfareQuote airfareQuote in response.FareQuotes)
            {
                foreach (AirOriginDestination airOriginDestination in airfareQuote.OriginDestinations)
                {
                    foreach (AirOriginDestinationSolution airOriginDestinationSolution in airOriginDestination.Solutions)
                    {
                        foreach (AirSegment airSegment in airOriginDestinationSolution.Segments)
                        {
                            LccFlightShopOption option = new LccFlightShopOption(airSegment, airfareQuote, search);
                            int departure = airSegment.RouteGroup;

                            // The first segment seen for a route group creates that group's
                            // collection.
                            if (this.DepartureShopOptions.ContainsKey(departure))
                            {
                                var collection = this.DepartureShopOptions[departure];
                                collection.Add(option);
                            }
                            else
                            {
                                Collection<LccFlightShopOption> collection = new Collection<LccFlightShopOption>();
                                collection.Add(option);

                                this.DepartureShopOptions.Add(departure, collection);
                            }
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// Folds route groups into trip solutions one at a time. After the first group, the loop
        /// stops as soon as no valid combination remains, since later groups could only extend an
        /// empty list.
        /// </summary>
        private void BuildLccFlightShopOptions()
        {
            List<Collection<LccFlightShopOption>> departureCollectionList = this.DepartureShopOptions.Values.ToList();

            for (int i = 0; i < departureCollectionList.Count && (i == 0 || this.LccShopOptions.Count > 0); i++)
            {
                this.LoadShopOptions(departureCollectionList[i]);
            }
        }

        /// <summary>
        /// Extends each existing trip solution with every option in the next route group and keeps
        /// only combinations that pass IsValid. With no existing solutions, it seeds one
        /// single-option solution per entry. Example: 3 outbound and 4 return options give up to 12
        /// candidate trips.
        /// </summary>
        private void LoadShopOptions(Collection<LccFlightShopOption> collection)
        {
            Collection<LccTripSolution> aux = new Collection<LccTripSolution>();

            if (this.LccShopOptions.Count > 0)
            {
                for (int j = 0; j < this.LccShopOptions.Count; j++)
                {
                    for (int w = 0; w < collection.Count; w++)
                    {
                        LccTripSolution flightMix = new LccTripSolution();

                        // Copies the earlier options into a new solution so the existing one is
                        // not changed.
                        this.LccShopOptions[j].FlightShopOptions.ToList().ForEach(k => flightMix.FlightShopOptions.Add(k));
                        flightMix.FlightShopOptions.Add(collection[w]);
                        if (flightMix.IsValid())
                        {
                            aux.Add(flightMix);
                        }
                    }
                }
            }
            else
            {
                // Seeding step; no validity check is applied to single-option solutions.
                for (int j = 0; j < collection.Count; j++)
                {
                    LccTripSolution flightMix = new LccTripSolution();

                    flightMix.FlightShopOptions.Add(collection[j]);
                    aux.Add(flightMix);
                }
            }

            // The result is sorted by total fare and replaces LccShopOptions.
            List<LccTripSolution> lccShopOptions = aux.OrderBy(x => x.TotalFareAmount).ToList();
            this.LccShopOptions = new Collection<LccTripSolution>(lccShopOptions);
        }

        /// <summary>
        /// Builds controls by merging distinct LCC solutions with host options in the order
        /// ShouldAddACH chooses; option numbers continue from the controls already present.
        /// </summary>
        internal override void DisplayResults()
        {
            int optionCount = 1;

            Collection<LccTripSolution> distinctLccOptions = new Collection<LccTripSolution>();

            // Same ground-time test the constructor uses; when it holds, LCC solutions below the
            // minimum ground time are dropped.
            bool isGroundTimeSearch = SearchParameters.Routing.Count == 2 && SearchParameters.Routing[0].DepartureDate.DayOfYear == SearchParameters.Routing[1].DepartureDate.DayOfYear
                && this.DepartureShopOptions.Count != 1; 

            for (int i = 0; i < this.LccShopOptions.Count; i++)
            {
                // Deduplicates by total fare: the first solution with a given amount is kept, and
                // later ones only set IsMoreDisplay on it. Example: totals 120, 120 and 180 give
                // two entries, the first one flagged.
                if (isGroundTimeSearch == false 
                    || this.IsValidGroundTime(this.LccShopOptions[i]))
                {
                    bool isDistinct = false;

                    for (int j = 0; j < distinctLccOptions.Count && isDistinct == false; j++)
                    {
                        isDistinct = distinctLccOptions[j].TotalFareAmount == this.LccShopOptions[i].TotalFareAmount;

                        if (isDistinct == true)
                        {
                            distinctLccOptions[j].IsMoreDisplay = true; 
                        }
                    }

                    if (isDistinct == false)
                    {
                        distinctLccOptions.Add(this.LccShopOptions[i]);
                    }
                }
            }

            // hostCounter walks distinctLccOptions and achCounter walks base.ShopOptions; each
            // pass of the loop consumes one element from one list.
            int hostCounter = 0;
            int achCounter = 0;

            while (hostCounter < distinctLccOptions.Count || achCounter < base.ShopOptions.Count)
            {
                // Numbering counts only controls actually created, so hidden sources leave no
                // gaps.
                optionCount = this.LccOptionControls.Count + this.OptionControls.Count + 1;

                // Arguments go in as host list, LCC list, host position, LCC position. Example
                // under Price with LCC fares 100 and 250 and a host fare of 200: 100 is shown
                // first, then 200, then 250 once the host list is exhausted.
                if (this.ShouldAddACH(base.ShopOptions, distinctLccOptions, achCounter, hostCounter))
                {
                    if (this.ShowACHResults)
                    {
                        // The full LccShopOptions list is passed along with the chosen solution's
                        // options, fare, more-flag, number and ground time.
                        LccShoppingOption lccShoppingOption = new LccShoppingOption(this.LccShopOptions, distinctLccOptions[hostCounter].FlightShopOptions, distinctLccOptions[hostCounter].TotalFareAmount, this.IsUnbookedRequest, distinctLccOptions[hostCounter].IsMoreDisplay, false, 0, optionCount, isGroundTimeSearch, distinctLccOptions[hostCounter].GroundTime);

                        this.LccOptionControls.Add(optionCount, lccShoppingOption);
                        base.OptionsSpan.Inlines.Add(lccShoppingOption);
                    }

                    // Counters advance even when a source is hidden, keeping the merge position
                    // consistent.
                    hostCounter++;
                }
                else
                {
                    if (this.ShowG1Results)
                    {
                        ShoppingOption shopOption = new ShoppingOption(base.ShopOptions[achCounter], base.IsUnbookedRequest, false, false, 0, optionCount, isGroundTimeSearch);

                        base.OptionControls.Add(optionCount, shopOption);
                        base.OptionsSpan.Inlines.Add(shopOption);
                    }

                    achCounter++;
                }
            }
        }

        /// <summary>
        /// Compares the solution's ground time, converted from seconds to hours, with the
        /// configured minimum; an equal value counts as valid. Example: 5400 s is 1.5 h, which
        /// passes a minimum of "1.5".
        /// </summary>
        private bool IsValidGroundTime(LccTripSolution lccTripSolution)
        {
            bool isValidGroudTime = false;

            double minTimeGround = this.GetGroundTimeFromSettings();
            // The int cast truncates the seconds value to whole seconds.
            TimeSpan groundSpan = new TimeSpan(0, 0, 0, (int)lccTripSolution.GroundTimeSeconds);

            isValidGroudTime = minTimeGround <= groundSpan.TotalHours;

            return isValidGroudTime;
        }

        /// <summary>
        /// Reads MinGroundTime as hours in en-US number format, so the decimal separator is a
        /// point; an unparsable value leaves 0.
        /// </summary>
        private double GetGroundTimeFromSettings()
        {
            string minGroundTime = Fenvato.Smartpoint.Plugins.FocalpointShopping.Properties.FocalpointShopping.Default.MinGroundTime;
            double timeInDouble = 0;
            double.TryParse(minGroundTime, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out timeInDouble);
            return timeInDouble;
        }

        /// <summary>
        /// Returns true when the next LCC entry should be placed before the next host entry. Here
        /// HostCounter is the position in ShopOptions and ACHCounter is the position in aux.
        /// </summary>
        private bool ShouldAddACH(Collection<FlightShopOption> ShopOptions, Collection<LccTripSolution> aux, int HostCounter, int ACHCounter)
        {
            // Once the host list is exhausted, LCC entries are always taken.
            bool ShouldAddACH = ShopOptions.Count == HostCounter;

            if (!ShouldAddACH)
            {                
                // Under Price, or with no criterion, LCC wins ties: it is taken when its fare is
                // less than or equal to the host fare.
                if (string.IsNullOrEmpty(this.LastOrdenationCriteria) || this.LastOrdenationCriteria.Equals("Price"))
                {
                    ShouldAddACH = ACHCounter < aux.Count && aux[ACHCounter].TotalFareAmount <= ShopOptions[HostCounter].FareQuote.TotalFareAmount;
                }
            }

            // Departure Time compares the first LCC segment start with the first host segment
            // start, and Ground Time prefers the longer gap. Any other criterion, such as Journey
            // Time, returns false here, so all host options come first.
            if (!ShouldAddACH && !string.IsNullOrEmpty(this.LastOrdenationCriteria) && this.LastOrdenationCriteria.Equals("Departure Time"))
            {
                ShouldAddACH = ACHCounter < aux.Count && aux[ACHCounter].FlightShopOptions[0].Segment.StartDateTime <= ShopOptions[HostCounter].Legs[0][0][0].StartDateTime;
            }            

            if (!ShouldAddACH && !string.IsNullOrEmpty(this.LastOrdenationCriteria) && this.LastOrdenationCriteria.Equals("Ground Time"))
            {
                ShouldAddACH = ACHCounter < aux.Count && aux[ACHCounter].GroundTimeSeconds >= (ShopOptions[HostCounter].ItineraryOptions[0][1].First().StartDateTime - ShopOptions[HostCounter].ItineraryOptions[0][0].Last().EndDateTime).TotalSeconds;                
            }

            return ShouldAddACH;
        }
    }
}
