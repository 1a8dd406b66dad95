namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Fenvato.Smartpoint.Animations;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// SmartParagraph used to display Low Fare Shopping (or Super BB) results.
    /// </summary>
    public partial class ShoppingScreen : SmartParagraph
    {
        /// <summary>
        /// Reference to the actual Low Cost Fare reponse from Elsavan to the request sent.
        /// </summary>
        private LowCostFareResponse LowCostFareResponse;
        /// <summary>
        /// Routed command used to order the displayed options.
        /// </summary>
        public static RoutedCommand Order = new RoutedCommand("Order", typeof(TEControl));

        /// <summary>
        /// Routed command used to filter the displayed options.
        /// </summary>
        public static RoutedCommand Filter = new RoutedCommand("Filter", typeof(TEControl));

        /// <summary>
        /// Routed command used to launch the show maps plugin (using the
        /// dispalyed options).
        /// </summary>
        public static RoutedCommand ShowMaps = new RoutedCommand("ShowMaps", typeof(TEControl));

        /// <summary>
        /// Class to hold the Defined Duration for an SHopping Option (if request is by duration).
        /// </summary>
        internal class FlightShopOptionDuration
        {
            /// <summary>
            /// Initializes a new instance of the FlightShopOptionDuration class.
            /// </summary>
            /// <param name="shopOption">The flight shopping Option.</param>
            /// <param name="duration">The journey duration.</param>
            public FlightShopOptionDuration(FlightShopOption shopOption, TimeSpan duration)
            {
                ShopOption = shopOption;
                Duration = duration;
            }

            /// <summary>
            /// Gets or sets the Shopping Option.
            /// </summary>
            public FlightShopOption ShopOption { get; set; }

            /// <summary>
            /// Gets or sets the Journey Duration.
            /// </summary>
            public TimeSpan Duration { get; set; }
        }

        /// <summary>
        /// Initializes a new instance of the ShoppingScreen class.
        /// </summary>
        /// <param name="shoppingSearch">The search performed for this shopping request.</param>
        /// <param name="existingPnr">The current booking file context (if there is one with booked segments).</param>
        /// <param name="selectedSegments">The selected flight options (if any).</param>
        public ShoppingScreen(LowCostFareSearch shoppingSearch, BookingFile existingPnr, Collection<AirSegment> selectedSegments, bool isUnbookedRequest)
        {
            this.InitializeComponent();
            // A ground-time search is a two-leg request whose legs depart on the same day of the
            // year. The filter must know this before LoadFilters runs. DayOfYear ignores the year,
            // so the same date in different years also matches.
            this.ShoppingFilter.IsGroundTimeSearch = (shoppingSearch.Routing.Count == 2 && shoppingSearch.Routing[0].DepartureDate.DayOfYear == shoppingSearch.Routing[1].DepartureDate.DayOfYear);
            this.ShoppingFilter.IsLCCSearch = false;
            this.ShoppingFilter.IsRailwaySearch = false;
            this.ShoppingFilter.LoadFilters();

            this.Padding = new Thickness(0, 0, 0, 0);
            this.Margin = new Thickness(0, 0, 0, 0);

            this.IsUnbookedRequest = isUnbookedRequest;
            this.DisplayScreen = true;
            this.SearchParameters = shoppingSearch;
            this.OptionControls = new Dictionary<int, ShoppingOption>();
            this.ShopOptions = new Collection<FlightShopOption>();
            this.MaximumItineraryOptions = SettingsHelper.FocalpointShoppingMaximumItineraryOptions;

            if (!this.IsUnbookedRequest)
            {
                HostContainerClass.Log("*** FS *** - Process FQBB - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                this.CheckBestFareForExistingItinerary(shoppingSearch, selectedSegments);
                HostContainerClass.Log("*** FS *** - Process FQBB - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            }

            HostContainerClass.Log("*** FS *** - Process fare shop - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            this.ProcessShoppingSearch(shoppingSearch);
            HostContainerClass.Log("*** FS *** - Process fare shop - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));

            // The Best Buy option is shown as a separate entry above the shop options, so it adds
            // one to the displayed total. It is counted even when it only carries a failure
            // message.
            int numberOfOptions = this.ShopOptions.Count;
            if (this.BestBuyOption != null)
            {
                numberOfOptions++;
            }

            this.ShopOptionsTotal.BoundText = numberOfOptions.ToString();
            this.ItinerariesTotal.BoundText = this.GetNumberOfItinOptions().ToString();
            this.AddBindings();
            this.GetAnimation(400, 20);
        }

        /// <summary>
        /// Gets a value indicating whether the request was made using the BOOK = N (Unbooked Shopping)
        /// </summary>
        public bool IsUnbookedRequest { get; private set; }

        /// <summary>
        /// Gets a read only collection containing the current itinerary options
        /// (if any is available).
        /// </summary>
        public ReadOnlyCollection<AirSegment> ExistingItinerary { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the screen is displayed or not.
        /// If set to false, the screen will not be displayed (after a result from
        /// Traveldata) and an error message will be displayed in Smartpoint instead
        /// of the screen.
        /// </summary>
        public bool DisplayScreen { get; set; }

        /// <summary>
        /// Gets or sets the parameters to the Low Fare Shopping Search operation.
        /// </summary>
        public LowCostFareSearch SearchParameters { get; set; }

        /// <summary>
        /// Gets a dictionary of Shopping Option Controls mapped to their identifier.
        /// </summary>
        public Dictionary<int, ShoppingOption> OptionControls { get; private set; }

        /// <summary>
        /// Gets or sets the Best Buy Flight Shop Option.
        /// </summary>
        public FlightShopOption BestBuyOption { get; set; }

        /// <summary>
        /// Gets or sets the collection of Flight Shop Options.
        /// </summary>
        public Collection<FlightShopOption> ShopOptions { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of itinerary options in the shopping result.
        /// </summary>
        public int MaximumItineraryOptions { get; set; }

        /// <summary>
        /// Checks that for the current active model if there is a cheapest fare for its itinerary.
        /// The fare is matched resctictively based on transit time and classes.
        /// </summary>
        /// <param name="fareSearch">The search criteria used by the end user for the Shopping.</param>
        /// <param name="selectedSegments">Selected segments for re-pricing.</param>
        internal void CheckBestFareForExistingItinerary(LowCostFareSearch fareSearch, Collection<AirSegment> selectedSegments)
        {
            ElsavanFactory comFactory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            // Pricing works on clones so that selectedSegments keep their booked classes. The
            // rebook check below compares the clones against those originals.
            Collection<AirSegment> segsToPrice = this.CloneAirSegments(selectedSegments.ToList().AsReadOnly());
            AirfareQuote airfareQuote = null;

            try
            {
                HostContainerClass.Log("*** FS *** - Get FQBB from Traveldata - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                airfareQuote = comFactory.GetLowestItineraryFare(fareSearch, segsToPrice, fareSearch.PreferredClassOfService);
                HostContainerClass.Log("*** FS *** - Get FQBB from Traveldata - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                // ExistingItinerary is set only after the fare call returns. If that call throws,
                // ExistingItinerary stays null, and the shop options built later receive null.
                this.ExistingItinerary = selectedSegments.ToList().AsReadOnly();

                // An empty fare list is thrown into the catch below, so the terminal shows "BEST
                // BUY REQUEST FAILED - NO VALID FARE FOUND".
                if (airfareQuote.Fares.Count == 0)
                {
                    throw new Exception("NO VALID FARE FOUND");
                }

                // Create a FlightShopOption object directly from the API result.
                this.BestBuyOption = new Smartpoint.Plugins.FocalpointShopping.FlightShopOption(fareSearch, airfareQuote, segsToPrice);
                this.BestBuyOption.ExistingItinerary = this.ExistingItinerary;
                this.BestBuyOption.IsBestBuyOption = true;

                // Determine if there's a REBOOK option available.
                this.BestBuyOption.AllowBook = false;
                bool allowRebook = false;
                // Segments are paired by index. segsToPrice was cloned from selectedSegments, so
                // both lists have the same count. Any single booking class that differs means a
                // cheaper rebook exists.
                for (int i = 0; i < segsToPrice.Count; i++)
                {
                    AirSegment segBestBuy = segsToPrice[i];
                    AirSegment segSelected = selectedSegments[i];

                    if (segBestBuy.BookingClass != segSelected.BookingClass)
                    {
                        allowRebook = true;
                        break;
                    }
                }

                if (allowRebook)
                {
                    this.BestBuyOption.AllowRebook = true;
                    this.BestBuyOption.Message = "LOWER FARE AVAILABLE";
                }
                else
                {
                    this.BestBuyOption.AllowRebook = false;
                    this.BestBuyOption.Message = "LOWEST FARE AVAIL IS ALREADY BOOKED";
                }
            }
            catch (Exception ex)
            {
                // Every failure still leaves a non-null BestBuyOption that holds only the message.
                // It is therefore still displayed and counted as an option.
                this.BestBuyOption = new FlightShopOption();
                this.BestBuyOption.Message = "BEST BUY REQUEST FAILED - " + ex.Message.ToUpper();
            }
        }

        /// <summary>
        /// Clones a collection of Air Segments, returning a new object with cloned instances.
        /// </summary>
        /// <param name="segments">Collection of Air Segments to be cloned.</param>
        /// <returns>A cloned Air Segments collection.</returns>
        internal Collection<AirSegment> CloneAirSegments(ReadOnlyCollection<AirSegment> segments)
        {
            Collection<AirSegment> clonedSegments = new Collection<AirSegment>();
            foreach (AirSegment seg in segments)
            {
                clonedSegments.Add((AirSegment)seg.Clone());
            }

            return clonedSegments;
        }

        /// <summary>
        /// Processes the shopping search and invokes the Low Cost Fare Search operation.
        /// </summary>
        /// <param name="search">The search object with the required parameters.</param>
        internal virtual void ProcessShoppingSearch(LowCostFareSearch search)
        {
            // This path uses the base CommunicationFactory. The Best Buy check above needs the
            // ElsavanFactory cast.
            CommunicationFactory comFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            HostContainerClass.Log("*** FS *** - Send SuperBB to Traveldata - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            LowCostFareResponse shopResponse = (LowCostFareResponse)comFactory.GetLowCostFares(search);
            HostContainerClass.Log("*** FS *** - Send SuperBB to Traveldata - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));

            // If the search did not error out, but has no options it means there's no fares for that input request.
            if (shopResponse.FareQuotes.Count == 0)
            {
                App.UIHelper.ShowMessageInTerminal("NO FARES FOUND FOR INPUT REQUEST", App.UIHelper.CurrentTEControl, true);
                this.DisplayScreen = false;
            }
            else
            {
                // The raw response is kept so it can be passed to the map plugin later.
                this.LowCostFareResponse = shopResponse;
                /// Build each Flight Shopping Option.
                this.BuildFlightShopOptions(search, shopResponse);

                /// Build item options
                this.BuildItineraries();

                // This runs after the itineraries are built and capped. Removing options here can
                // leave fewer than MaximumItineraryOptions in the end.
                this.RemoveNonChronologicalOptions();

                /// Display results.
                this.DisplayResults();

                /// Add warning messages response to terminal.
                this.AddWarningMessagesToTerminal(shopResponse);
            }
        }

        /// <summary>
        /// Builds the Flight Shopping Option object list, with parsed airfare quote response.
        /// </summary>
        /// <param name="search">The search parameters used for the search.</param>
        /// <param name="response">The low cost fare response.</param>
        internal virtual void BuildFlightShopOptions(LowCostFareSearch search, LowCostFareResponse response)
        {
            FlightShopOption shopOption;
            foreach (AirfareQuote quote in response.FareQuotes)
            {
                shopOption = new FlightShopOption(search, quote, response.BlacklistedCarriers);
                shopOption.ExistingItinerary = this.ExistingItinerary;
                this.ShopOptions.Add(shopOption);
            }
        }

        /// <summary>
        /// Builds the itineraries.
        /// </summary>
        internal void BuildItineraries()
        {
            // Capping happens in two stages. First, the possible combinations are reduced before
            // they are built, because building every combination could be large. After building,
            // the actual count is trimmed again.
            int possibleItinOptions = this.GetPossibleNumberOfItinOptions();

            if (possibleItinOptions > this.MaximumItineraryOptions)
            {
                /// If the number of possible itineraries options is greater than the maximum possible permitted
                /// reduces itinOptions for each shop option with a simpler algorithm
                this.ReducePossibleItineraryOptions(possibleItinOptions);
            }

            /// Builds the itineraries.
            foreach (FlightShopOption option in this.ShopOptions)
            {
                option.BuildItineraryOptions();
                // The target starts equal to the built count. ReduceActualItineraryOptions then
                // only lowers targets, and options that stay untouched are not trimmed.
                option.TargetNumberOfItineraryOptions = option.ItineraryOptions.Count;
            }

            int totalItinOptions = this.GetNumberOfItinOptions();
            if (totalItinOptions > this.MaximumItineraryOptions)
            {
                /// If the number of possible itineraries options is greater than the maximum possible permitted
                /// reduces the highest shopOption amount of itineraries.
                this.ReduceActualItineraryOptions(totalItinOptions);
            }
        }

        /// <summary>
        /// Removes chronologically invalid options, such as segments from the DEPARTING itinerary with departure date
        /// after the RETURN itinerary.
        /// This can happen for same day return itineraries, as one segment DEPARTING (G1) can depart after the RETURNING
        /// options such as the HVNA segment.
        /// Thi behaviour only occurs when search parameters has a two fold itinerary with same-day departure for both.
        /// This behavior also does not occur for Ground railway fares.
        /// </summary>
        internal void RemoveNonChronologicalOptions()
        {
            // This check uses exact DepartureDate equality. The ground-time checks elsewhere in
            // this class compare only DayOfYear.
            if (this.SearchParameters.Routing.Count != 2 || this.SearchParameters.Routing[0].DepartureDate != this.SearchParameters.Routing[1].DepartureDate)
            {
                return;
            }

            /// Options to be removed.
            for (int cont = 0; cont < this.ShopOptions.Count; cont++)
            {
                FlightShopOption option = this.ShopOptions[cont];
                for (int subcont = 0; subcont < option.ItineraryOptions.Count; subcont++)
                {
                    FlightGroupCollection itineraryOption = option.ItineraryOptions[subcont];

                    if (itineraryOption.Count == 2)
                    {
                        FlightGroup departOption = itineraryOption[0];
                        FlightGroup returnOption = itineraryOption[1];

                        /// Checks if the datetime from the first segment of the returning trip is earlier then the last segment
                        /// of the departing trip.
                        AirSegment depart_seg_last = departOption[departOption.Count - 1];
                        AirSegment return_seg_first = returnOption[0];
                        // The return leg must start at least one hour after the outbound leg
                        // lands. For example, landing at 14:30 with the return departing at 15:00
                        // leaves a 30-minute gap, so that combination is removed.
                        if (return_seg_first.StartDateTime.Subtract(depart_seg_last.EndDateTime) < new TimeSpan(1, 0, 0))
                        {
                            option.ItineraryOptions.RemoveAt(subcont);
                            // The index steps back after RemoveAt so the element that shifted into
                            // this slot is still checked.
                            subcont--;
                        }
                    }
                }

                // A shop option with no itineraries left is dropped entirely. The outer index
                // steps back for the same reason as above.
                if (option.ItineraryOptions.Count == 0)
                {
                    this.ShopOptions.RemoveAt(cont);
                    cont--;
                }
            }
        }

        /// <summary>
        /// Gets the total number of itinerary options for all the shop options.
        /// </summary>
        /// <returns>The total number of itinerary option for all the shop options.</returns>
        internal int GetNumberOfItinOptions()
        {
            int totalItinOptions = 0;
            foreach (FlightShopOption shopOption in this.ShopOptions)
            {
                totalItinOptions += shopOption.ItineraryOptions.Count;
            }

            return totalItinOptions;
        }

        /// <summary>
        /// Gets the total number of possible itinerary options for all the shop options.
        /// </summary>
        /// <returns>The total number of possible itinerary option for all the shop options.</returns>
        internal int GetPossibleNumberOfItinOptions()
        {
            int possibleItinOptions = 0;
            foreach (FlightShopOption shopOption in this.ShopOptions)
            {
                possibleItinOptions += shopOption.GetPossibleNumberOfItinOptions();
            }

            return possibleItinOptions;
        }

        /// <summary>
        /// Reduces the possibles itinerary options.
        /// </summary>
        /// <param name="originalPossibleItinOptions">The original possible itinerary options.</param>
        internal void ReducePossibleItineraryOptions(int originalPossibleItinOptions)
        {
            /// Obtains all possible itin options amount of each shop option.
            List<int> itinOptions = new List<int>();
            foreach (FlightShopOption shopOption in this.ShopOptions)
            {
                itinOptions.Add(shopOption.GetPossibleNumberOfItinOptions());
            }

            /// If the division of MaximunItinOptions over the amount of shop options is below 1, sets to the minimum of 1.
            int targetItineraryOptionsPerShopOption = (int)Math.Ceiling((double)this.MaximumItineraryOptions / (double)this.ShopOptions.Count);

            /// Variables for iterations below.
            int totalTargetItineraryOptions = 0;
            int sumOfReducedShopOptions = 0;
            int numOfReducedShopOptions = 0;
            int totalReducedShopOptions = 0;
            bool isFirstLoop = true;

            /// Before reducing all options, first we reduce any option that has an itinOptions amount below the target Itinoptions
            while (totalTargetItineraryOptions < this.MaximumItineraryOptions)
            {
                // On later passes, spare capacity goes to the options that still exceed the share.
                // Spare capacity is room left unused by options smaller than the share. It is
                // averaged over the over-share options and added to the share. For example, 10
                // spare across 4 options raises the share by 3.
                if (!isFirstLoop)
                {
                    targetItineraryOptionsPerShopOption = (int)Math.Ceiling((double)sumOfReducedShopOptions / (double)numOfReducedShopOptions) + targetItineraryOptionsPerShopOption;
                }

                isFirstLoop = false;
                totalTargetItineraryOptions = 0;
                sumOfReducedShopOptions = 0;
                numOfReducedShopOptions = 0;

                foreach (int amountOfItineraryOptions in itinOptions)
                {
                    /// If the current amount of shop options and itin options is below the target (allowed) amount,
                    /// Adds it to 'totalTargetItineraryOptions' but adds the difference between target value and itinOption count amounts to 'sumOfReducedShopOptions'.
                    ///
                    /// Otherwise adds the target amount to 'totalTargetItineraryOptions' and counts the option as reduced.
                    if (amountOfItineraryOptions <= targetItineraryOptionsPerShopOption)
                    {
                        totalTargetItineraryOptions += amountOfItineraryOptions;
                        sumOfReducedShopOptions += targetItineraryOptionsPerShopOption - amountOfItineraryOptions;
                    }
                    else
                    {
                        totalTargetItineraryOptions += targetItineraryOptionsPerShopOption;
                        numOfReducedShopOptions++;
                    }
                }

                for (int cont = 0; cont < this.ShopOptions.Count; cont++)
                {
                    FlightShopOption shopOption = this.ShopOptions[cont];
                    int targetItinOptionsAmount = shopOption.GetPossibleNumberOfItinOptions();

                    // Only options whose possible count exceeds the current share are reduced.
                    if (targetItineraryOptionsPerShopOption < targetItinOptionsAmount)
                    {
                        /// The difference between the Shop Option target itin options amount and
                        /// the amount of options before the shopoption had its options fully reduced (until default).
                        int subtractedItinOptions = targetItinOptionsAmount - targetItineraryOptionsPerShopOption;

                        /// In case if the [targetItinOptionsAmount] of the next shop option exceeds the amount of options difference
                        /// between the last target amount [targetItineraryOptionsPerShopOption] and the original [this.MaximumItineraryOptions],
                        /// reduces only this shop option by the remaining difference and stops.
                        if (subtractedItinOptions > originalPossibleItinOptions - this.MaximumItineraryOptions - totalReducedShopOptions)
                        {
                            targetItineraryOptionsPerShopOption = targetItinOptionsAmount - (originalPossibleItinOptions - this.MaximumItineraryOptions - totalReducedShopOptions);
                            shopOption.ReducePossibleItinOptions(targetItineraryOptionsPerShopOption);
                            return;
                        }

                        /// Tries reducing the itin options to the target.
                        int itinOptionsToBeReduced = shopOption.ReducePossibleItinOptions(targetItineraryOptionsPerShopOption);

                        /// if the options could not be reduced to the target, it means the minimum itinOptions amount was reached.
                        totalReducedShopOptions += targetItinOptionsAmount - itinOptionsToBeReduced;

                        /// The difference between the actual and the minimal allowed itinOptions.
                        int subtractedItinAmount = targetItineraryOptionsPerShopOption - itinOptionsToBeReduced;

                        /// the amount of options that is yet to be reduced in this iteration, if the ShopOptions did not satisfy
                        /// the [targetItineraryOptionsPerShopOption] (targetItinOptionsAmount).
                        int shopOptionsToBeReducedLeft = this.ShopOptions.Count - (cont + 1);

                        // Any amount this option could not shed is spread across the remaining
                        // options, which are those after index cont. Each of them gets a
                        // proportionally smaller share.
                        targetItineraryOptionsPerShopOption = (int)Math.Round((double)((targetItineraryOptionsPerShopOption * shopOptionsToBeReducedLeft) + subtractedItinAmount) / shopOptionsToBeReducedLeft);
                    }
                }
            }
        }

        /// <summary>
        /// Reduces the actual itinerary options to the allowed amount of options.
        /// </summary>
        /// <param name="totalItinOptions">The total of the itinerary options in all shopping options.</param>
        internal void ReduceActualItineraryOptions(int totalItinOptions)
        {
            // The option with the highest target is lowered one step at a time until it drops
            // below the runner-up or the total reaches the maximum. For example, targets 10, 6 and
            // 4 with a maximum of 15 give a total of 20. The first option goes from 10 to 5, and
            // the loop stops at a total of 15.
            while (totalItinOptions > this.MaximumItineraryOptions)
            {
                /// Obtains the Shopping option with the most actual options.
                IOrderedEnumerable<FlightShopOption> sortedShoppingOptions = this.ShopOptions.OrderByDescending(s => s.TargetNumberOfItineraryOptions);
                FlightShopOption mostOptionsShoppingOption = sortedShoppingOptions.ElementAt(0);
                // With a single shop option, its target becomes the maximum itself.
                if (sortedShoppingOptions.ToList().Count == 1)
                {
                    mostOptionsShoppingOption.TargetNumberOfItineraryOptions = this.MaximumItineraryOptions;
                    break;
                }

                FlightShopOption secondMostOptionsShoppingOption = sortedShoppingOptions.ElementAt(1);
                while (mostOptionsShoppingOption.TargetNumberOfItineraryOptions >= secondMostOptionsShoppingOption.TargetNumberOfItineraryOptions)
                {
                    /// Removes one itin Option of the shopping option with most options, and checks if it is below the possible amount of permitted options.
                    mostOptionsShoppingOption.TargetNumberOfItineraryOptions -= 1;
                    totalItinOptions -= 1;
                    if (totalItinOptions <= this.MaximumItineraryOptions)
                    {
                        break;
                    }
                }
            }

            /// Reduces the actual options in the ShopOptions itinerary.
            foreach (FlightShopOption shopOption in this.ShopOptions)
            {
                // Only options whose target is now below their built count are trimmed.
                if (shopOption.TargetNumberOfItineraryOptions < shopOption.ItineraryOptions.Count)
                {
                    shopOption.ReduceActualItinOptionsToTarget();
                }
            }
        }

        /// <summary>
        /// Displays the results.
        /// </summary>
        internal virtual void DisplayResults()
        {
            // Same-day two-leg requests are displayed as ground fares. This is the same DayOfYear
            // test the filter uses.
            bool isGroundFare = this.SearchParameters.Routing.Count == 2 && this.SearchParameters.Routing[0].DepartureDate.DayOfYear == this.SearchParameters.Routing[1].DepartureDate.DayOfYear;
            int iCont = 1;

            // The Best Buy option always takes key 1 and appears first. Shop options are numbered
            // after it.
            if (this.BestBuyOption != null)
            {
                ShoppingOption shoppingOptionBestbuy = new ShoppingOption(this.BestBuyOption, this.IsUnbookedRequest, false, true, 0, iCont, isGroundFare);
                this.OptionControls.Add(iCont, shoppingOptionBestbuy);
                this.OptionsSpan.Inlines.Add(shoppingOptionBestbuy);
            }

            foreach (FlightShopOption shopOption in this.ShopOptions)
            {
                // Keys come from the dictionary count, so they stay consecutive and follow display
                // order. This holds whether or not a Best Buy option exists.
                iCont = this.OptionControls.Count + 1;
                ShoppingOption shoppingOption = new ShoppingOption(shopOption, this.IsUnbookedRequest, false, false, 0, iCont, isGroundFare);
                this.OptionControls.Add(iCont, shoppingOption);
                this.OptionsSpan.Inlines.Add(shoppingOption);
            }
        }

        /// <summary>
        /// Adds the warning messages to the terminal.
        /// </summary>
        /// <param name="shopResponse">Response to the low cost fare request.</param>
        internal void AddWarningMessagesToTerminal(LowCostFareResponse shopResponse)
        {
            if (shopResponse.WarningMessage != WarningMessage.NoWarningOrError)
            {
                switch (shopResponse.WarningMessage)
                {
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the number of frames for the screen transition animation.
        /// </summary>
        /// <param name="from">The opacity for the initial animation frame.</param>
        /// <param name="to">The opactiy for the final animation frame.</param>
        internal void GetAnimation(double from, double to)
        {
            SmartAnimation animation = AnimationFactory.GetAnimation(AnimationFactory.AnimationType.GrowIn);
            this.ShoppingFilter.UpdateLayout();
            animation.From = from;
            animation.To = to;
            animation.Duration = new TimeSpan(0, 0, 0, 2, 0);
            animation.TargetElement = this.ShoppingFilter;
            // The filter is hidden only when the animation grows, meaning from is less than to.
            // The constructor passes 400 and 20, so the filter stays visible.
            animation.StoryBoard.Completed += new EventHandler((o, e) =>
            {
                if (from < to)
                {
                    this.ShoppingFilter.Visibility = System.Windows.Visibility.Hidden;
                }
            });
            animation.Begin();
        }

        /// <summary>
        /// Add CommandBindings to this object.
        /// </summary>
        public void AddBindings()
        {
            CommandBinding binding1 = new CommandBinding(Order, OrderShoppingOptions);
            CommandBinding binding2 = new CommandBinding(Filter, FilterShoppingOptions);
            CommandBinding binding3 = new CommandBinding(ShowMaps, this.DoInvokeShowMapsPlugin);
            this.CommandBindings.Add(binding1);
            this.CommandBindings.Add(binding2);
            this.CommandBindings.Add(binding3);
        }

        /// <summary>
        /// Handles the Exceuted event on the OrderShoppingOptions command.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event argument object containing the required parameters.</param>
        private void OrderShoppingOptions(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter is expected to be a string-keyed dictionary. Without an
            // "OrderBy" key, nothing changes.
            Dictionary<string, object> parameters = e.Parameter as Dictionary<string, object>;

            if (parameters.ContainsKey("OrderBy"))
            {
                string criteria = parameters["OrderBy"] as String;
                this.OrderShoppingOptionsBy(criteria);
            }
        }

        /// <summary>
        /// Handles the Exceuted event on the FilterShoppingOptions command.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event argument object containing the required parameters.</param>
        private void FilterShoppingOptions(object sender, ExecutedRoutedEventArgs e)
        {
            Dictionary<string, object> parameters = e.Parameter as Dictionary<string, object>;

            // A missing key means that filter is off. A key that is present must hold a bool.
            bool filterByG1 = parameters.ContainsKey("FilterByG1") ? (bool)parameters["FilterByG1"] : false;
            bool filterByACH = parameters.ContainsKey("FilterByACH") ? (bool)parameters["FilterByACH"] : false;
            bool filterByRCH = parameters.ContainsKey("FilterByRCH") ? (bool)parameters["FilterByRCH"] : false;
            this.FilterShoppingOptions(filterByG1, filterByACH, filterByRCH);
        }

        /// <summary>
        /// Orders the shopping options by the specified ordenation criteria.
        /// </summary>
        /// <param name="ordenationCriteria">The ordenation criteria used to order the options (i.e.: Price, Duration, etc).</param>
        internal virtual void OrderShoppingOptionsBy(string ordenationCriteria)
        {
            if (ordenationCriteria.Equals("Price"))
            {
                // Only ShopOptions are reordered. The Best Buy option keeps the top slot after
                // redisplay.
                var ordenatedOptions = this.ShopOptions.OrderBy(option => option.FareQuote.TotalFareAmount);
                Collection<FlightShopOption> orderedOptions = new Collection<FlightShopOption>(ordenatedOptions.ToList());
                this.ShopOptions = orderedOptions;
            }
            else if (ordenationCriteria.Equals("Departure Time"))
            {
                // Options are ordered by the first segment of the first flight group in the first
                // leg.
                var ordenatedOptions = this.ShopOptions.OrderBy(option => option.Legs[0][0][0].StartDateTime);
                Collection<FlightShopOption> orderedOptions = new Collection<FlightShopOption>(ordenatedOptions.ToList());
                this.ShopOptions = orderedOptions;
            }
            else if (ordenationCriteria.Equals("Journey Time"))
            {
                List<FlightShopOptionDuration> flightShopOptionDurations = new List<FlightShopOptionDuration>();

                foreach (FlightShopOption option in this.ShopOptions)
                {
                    // Journey time covers the first leg's first group only. It starts as the first
                    // segment's Duration and then becomes the time from the first segment's start
                    // to the current segment's end. lastSegment is never moved past the first
                    // segment. For example, 08:00 to 10:00 followed by a segment arriving at 14:00
                    // gives 6 hours. A first segment with zero Duration never sets lastSegment.
                    TimeSpan optionTotalTime = new TimeSpan();
                    Segment lastSegment = null;
                    foreach (AirSegment seg in option.Legs[0][0])
                    {
                        if (optionTotalTime == TimeSpan.Zero)
                        {
                            optionTotalTime = optionTotalTime.Add(seg.Duration);
                            lastSegment = seg;
                        }
                        else
                        {
                            optionTotalTime = seg.EndDateTime - lastSegment.StartDateTime;
                        }
                    }

                    flightShopOptionDurations.Add(new FlightShopOptionDuration(option, optionTotalTime));
                }

                var ordenatedOptions = flightShopOptionDurations.OrderBy(item => item.Duration);
                Collection<FlightShopOption> orderedOptions = new Collection<FlightShopOption>();
                foreach (var item in ordenatedOptions)
                {
                    orderedOptions.Add(item.ShopOption);
                }

                this.ShopOptions = orderedOptions;
            }
            else if (ordenationCriteria.Equals("Ground Time"))
            {
                // Ground time is the gap between the first itinerary's outbound arrival and its
                // return departure, with the longest gap first. Every option must have at least
                // two flight groups in its first itinerary option.
                var ordenatedOptions = this.ShopOptions.OrderByDescending(option => option.ItineraryOptions[0][1].First().StartDateTime - option.ItineraryOptions[0][0].Last().EndDateTime);
                Collection<FlightShopOption> orderedOptions = new Collection<FlightShopOption>(ordenatedOptions.ToList());
                this.ShopOptions = orderedOptions;
            }

            // Controls and inlines are cleared before redisplay, so keys restart at 1 and no
            // option appears twice.
            this.OptionControls.Clear();
            this.OptionsSpan.Inlines.Clear();
            this.DisplayResults();
        }

        /// <summary>
        /// Filters the shopping options by the criteria.
        /// </summary>
        /// <param name="filterByG1">
        /// Indicates whether the flight option must contain (or not) a G1 segment in the first leg.
        /// </param>
        /// <param name="filterByACH">
        /// Indicates whether the flight option must contain (or not) a ACH segment in the first leg.
        /// </param>
        /// <param name="filterByRCH">
        /// Indicates whether the flight option must contain (or not) a RCH segment in the first leg.
        /// </param>
        internal virtual void FilterShoppingOptions(bool filterByG1, bool filterByACH, bool filterByRCH)
        {
            /// Not implemented on the base class
        }

        /// <summary>
        /// Launches the show maps plugin on SmartPoint.
        /// </summary>
        /// <param name="sender">Sender object for the event.</param>
        /// <param name="e">Parameters to the event.</param>
        private void DoInvokeShowMapsPlugin(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var parameterDictionary = new Dictionary<string, object>();

                Collection<Collection<Collection<Collection<AirSegment>>>> itinOptions = this.BuildParameterCall();

                parameterDictionary.Add("ListItineraries", itinOptions);
                parameterDictionary.Add("LowCostFareResponse", this.LowCostFareResponse);

                App.HostContainer.InvokePluginCommand("ShowMapShoppingOptions", parameterDictionary, null);
            }
            catch (Exception ex)
            {
                // Map plugin failures are only logged. The terminal shows nothing.
                Tracing.LogError(ex, ex.ToString());
            }
        }

        /// <summary>
        /// Builds Collection of Flight options so it can be sent to the show map plugin.
        /// </summary>
        /// <returns>Collection of Flight Options.</returns>
        private Collection<Collection<Collection<Collection<AirSegment>>>> BuildParameterCall()
        {
            // The structure nests shop option, then leg, then flight group, then segments,
            // matching the shape of Legs. Each FlightGroup is added as a collection of air
            // segments.
            Collection<Collection<Collection<Collection<AirSegment>>>> itinOptions = new Collection<Collection<Collection<Collection<AirSegment>>>>();

            foreach (FlightShopOption shopOption in this.ShopOptions)
            {
                Collection<Collection<Collection<AirSegment>>> itinOption = new Collection<Collection<Collection<AirSegment>>>();
                foreach (FlightGroupCollection grpCollection in shopOption.Legs)
                {
                    Collection<Collection<AirSegment>> legCollection = new Collection<Collection<AirSegment>>();
                    foreach (FlightGroup grp in grpCollection)
                    {
                        legCollection.Add(grp);
                    }

                    itinOption.Add(legCollection);
                }

                itinOptions.Add(itinOption);
            }

            return itinOptions;
        }
    }
}
