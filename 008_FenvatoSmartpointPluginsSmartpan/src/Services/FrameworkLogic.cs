/*
 * Turns the panel's air legs and passenger rows into LowCostFareSearch requests and passes each
 * one, with a terminal control, to a plugin command that shows the shopping response in that
 * terminal. SendRequest drives the flow. ValidateData gates it, then the legs of each search group
 * become AirAvailabilitySearch routing entries through SetAirAvail, which sets the time window,
 * class of service, multi-airport, carrier and connection options. SetPassengers and
 * SetPricingModifiers then fill in the travellers and fare options from the group's first leg.
 * SetPassengers must run after the routing entries exist, because it writes the seat count onto
 * each of them. The other public members match search legs to booking-file segments and show a
 * modal dialog for saving a template.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels;
using Fenvato.Smartpoint.Plugins.Smartpanel.Views;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

#endregion

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Services
{
    /// <summary>
    /// Has no fields. Each method reads only its arguments, the UI and core helper singletons, the
    /// cached booking file and static settings, so calls share no state through this object.
    /// </summary>
    public class FrameworkLogic : IFrameworkLogic
    {
        /// <summary>
        /// Returns before any UI change when validation fails. Otherwise it puts the current
        /// terminal window into processing state, sends one search per distinct search group, and
        /// then shows the ready state again.
        /// </summary>
        public void SendRequest(IList<IAirLegModel> airSearchParameters, IList<IPassengerModel> passengers, ITemplateModel currentTemplate, bool processAsOneWay)
        {
            // Only the leg list is checked here. The passenger list is first used inside
            // ValidateData.
            if (airSearchParameters == null)
            {
                throw new System.ArgumentException("Arguments can't be null");
            }

            // ValidateData has already shown the reason in a message box, so the method only needs
            // to stop here.
            if (!ValidateData(airSearchParameters, passengers))
            {
                return;
            }

            // Each searched leg is later mapped to its equivalent segment in this booking file,
            // and that segment list is sent with the search.
            var currentBookingFile = Plugin.CachedBookingFile;

            // Legs marked SearchGroupExcluded never form a group. Distinct keeps the order in
            // which groups first appear, so groups[i] below lines up with searchs[i].
            var groups = airSearchParameters.Where(g => g.SearchGroup != SearchGroup.SearchGroupExcluded).Select(p => p.SearchGroup)
                                                    .Distinct()
                                                    .ToList();

            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowProcessing();
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowSpinner();

            // Precedence: the first entry of PrivateFaresPccList wins, then the PrivateFaresPcc
            // setting, then the current PCC when that setting is empty.
            var privateFaresPcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.PrivateFaresPcc;

            if (string.IsNullOrEmpty(privateFaresPcc))
            {
                privateFaresPcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
            }

            if (UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.PrivateFaresPccList.Count > 0)
            {
                privateFaresPcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.PrivateFaresPccList.First();
            }

            // Captured once, before the loop, so tabs created below are added to this same control
            // and its item count limits them.
            var tabControl = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;

            if (groups.Count() > 1)
            {
                // if the user has selected more than one group to search perform a search per group
                var searchs = new LowCostFareSearch[groups.Count];
                // Counts the searches built. After the loop it equals groups.Count and bounds the
                // sending loop.
                var searchCounter = 0;
                foreach (var group in groups)
                {
                    searchs[searchCounter] = new LowCostFareSearch();
                    // The group's own leg list is passed to SetAirAvail, so per-sector
                    // class-of-service keys are positions inside this group and not inside the
                    // full list.
                    var groupLegs = airSearchParameters.Where(p => p.SearchGroup == group).ToList();
                    foreach (var airLeg in groupLegs)
                    {
                        SetAirAvail(airLeg, groupLegs, searchs[searchCounter]);
                    }
                    // Must follow SetAirAvail, because SetPassengers writes the seat count onto
                    // the routing entries added there. Passenger discount and pricing options come
                    // only from the group's first leg.
                    SetPassengers(passengers, searchs[searchCounter], groupLegs.First().AirPricingModifiers);
                    SetPricingModifiers(privateFaresPcc, searchs[searchCounter], groupLegs.First());

                    searchCounter++;
                }

                var counter = 0;

                // Searches go out in pairs per tab: the even index goes to the top terminal and
                // the odd index to the bottom one. For example, with five groups, searches 0 and 1
                // use the current tab, 2 and 3 a new tab, and 4 a third tab.
                while (counter < searchCounter)
                {
                    // Recomputed per group from the full list, so each search carries only the
                    // booking-file segments equivalent to its own legs.
                    var segmentsSearch = airSearchParameters.ToList()
                                                            .Where(p => p.SearchGroup == groups[counter])
                                                            .Select(s => s.GetEquivalentAirSegment(currentBookingFile.AirSegments))
                                                            .ToList();

                    // A new tab is opened before every even-numbered search except the first,
                    // which uses the tab that is already current.
                    if (counter%2 == 0 && counter != 0)
                    {
                        // Once the tab control holds nine tabs, no further tab is created and the
                        // loop ends at this point. The searches that remain are not sent.
                        if (tabControl.Items.Count >= 9)
                        {
                            break;
                        }
                        // The new tab is made the selected one and laid out before any search is
                        // sent, so the top and bottom terminals fetched below are looked up after
                        // this switch.
                        var newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(tabControl);
                        tabControl.SelectedIndex = tabControl.Items.Count - 1;
                        tabControl.SizingMethod();
                        newItem.UpdateLayout();
                        // Dispatcher.Invoke waits for the call to finish. ApplicationIdle priority
                        // runs it only after pending higher-priority work such as layout and
                        // rendering, so focus moves to the top terminal once the tab has been laid
                        // out.
                        newItem.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new System.Action(() =>
                            {
                                UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl);
                            }));
                    }
                    if (counter%2 == 0)
                    {
                        GetFocalpointShoppingSearch(searchs[counter], UIHelper.Instance.GetTopTEControl(), segmentsSearch);
                    }
                    else if (counter%2 == 1)
                    {
                        GetFocalpointShoppingSearch(searchs[counter], UIHelper.Instance.GetBottomTEControl(), segmentsSearch);
                    }
                    counter++;
                }
            }
            else
            {
                // With zero or one group, routing entries come from every leg in the list and
                // sector keys are positions in the full list. The booking-file segments and
                // first-leg modifiers come only from the first group.
                var lowCostFareSearch = new LowCostFareSearch();
                foreach (var airLeg in airSearchParameters)
                {
                    SetAirAvail(airLeg, airSearchParameters, lowCostFareSearch);
                }

                var segMentsToSearch = airSearchParameters.ToList()
                                                          .Where(p => p.SearchGroup == groups.First())
                                                          .ToList();

                var segmentsSearch = segMentsToSearch.Select(s => s.GetEquivalentAirSegment(currentBookingFile.AirSegments)).ToList();

                SetPassengers(passengers, lowCostFareSearch, segMentsToSearch.First().AirPricingModifiers);
                SetPricingModifiers(privateFaresPcc, lowCostFareSearch, segMentsToSearch.First());
                GetFocalpointShoppingSearch(lowCostFareSearch, UIHelper.Instance.GetTopTEControl(), segmentsSearch);
            }
            // Reached after a break at the tab limit as well. It is also reached when a plugin
            // command fails, because GetFocalpointShoppingSearch logs and swallows its exceptions.
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
        }

        /// <summary>
        /// Lazy iterator. For each search leg, it yields that leg's 1-based position in
        /// templateSegments once per booking-file segment with the same departure date and time,
        /// origin and destination. For example, if the second template leg matches one booked
        /// segment, 2 is yielded. A leg that is missing from templateSegments yields 0.
        /// </summary>
        public IEnumerable<int> SegmentsInBF(List<IAirLegModel> segmentsSearch, BookingFile currentBookingFile, ObservableCollection<IAirLegModel> templateSegments)
        {
            for (var i = 0; i < segmentsSearch.Count; i++)
            {
                var segment = segmentsSearch[i];
                var segmentDepartureLocation = new IataLocation(segment.From, LocationType.AirportCityNotSpecified);
                var segmentArrivalLocation = new IataLocation(segment.To, LocationType.AirportCityNotSpecified);

                foreach (var currentSegment in currentBookingFile.AirSegments)
                {
                    // The DateTime comparison is exact, so a booked segment at a different time of
                    // day on the same date does not match.
                    if (segment.DepartureDate == currentSegment.StartDateTime &&
                        currentSegment.Origin.Equals(segmentDepartureLocation) &&
                        currentSegment.Destination.Equals(segmentArrivalLocation))
                    {
                        yield return templateSegments.IndexOf(segment) + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a fixed-size, centred modal dialog around a SaveSettings view and returns the file
        /// name its view model holds once the dialog closes.
        /// </summary>
        public string ShowSaveSettings(SmartpanelControlViewModel viewModel, ITemplateManager templateManager)
        {
            var window = UIHelper.Instance.CreateNewSmartDialogWindow("ShowSaveSettings");
            window.Title = Properties.Resources.SAVE_TEMPLATE_WINDOW_TITLE;
            window.ResizeMode = ResizeMode.NoResize;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var uControl = new SaveSettings
                {
                    DataContext = new SaveSettingsViewModel(viewModel, templateManager)
                };

            window.Content = uControl;

            // Blocks until the user closes the window, so the file name read below is the final
            // one.
            window.ShowDialog();

            return ((SaveSettingsViewModel)uControl.DataContext).FileName;
        }

        /// <summary>
        /// Checks run in order, and the first failure shows its message and returns false.
        /// </summary>
        private bool ValidateData(IList<IAirLegModel> airSearchParameters, IList<IPassengerModel> passengers)
        {
            // Every leg needs both an origin and a destination. One leg missing either one rejects
            // the whole request.
            if (airSearchParameters.Any(p => string.IsNullOrEmpty(p.From)) || airSearchParameters.Any(p => string.IsNullOrEmpty(p.To)))
            {
                UIHelper.Instance.ShowMessageBox(Properties.Resources.FROM_AND_TO_REQUIRED);
                return false;
            }

            // A leg passes when at least one of Single or Double is set together with at least one
            // of Online or Interline, or when none of those four is set but a direct-flight flag
            // is. For example, Single alone triggers the single-only warning.
            foreach (var search in airSearchParameters)
            {
                if (!search.AirAvailabilityModifiers.Interline && !search.AirAvailabilityModifiers.Online)
                {
                    if (search.AirAvailabilityModifiers.Single)
                    {
                        UIHelper.Instance.ShowMessageBox(Properties.Resources.ONLY_SINGLE_SELECTED_WARNING);
                        return false;
                    }
                    if (search.AirAvailabilityModifiers.Double)
                    {
                        UIHelper.Instance.ShowMessageBox(Properties.Resources.ONLY_DOUBLE_SELECTED_WARNING);
                        return false;
                    }
                }
                if (!search.AirAvailabilityModifiers.Single && !search.AirAvailabilityModifiers.Double)
                {
                    if (search.AirAvailabilityModifiers.Interline)
                    {
                        UIHelper.Instance.ShowMessageBox(Properties.Resources.ONLY_INTERLINE_SELECTED_WARNING);
                        return false;
                    }
                    if (search.AirAvailabilityModifiers.Online)
                    {
                        UIHelper.Instance.ShowMessageBox(Properties.Resources.ONLY_ONLINE_SELECTED_WARNING);
                        return false;
                    }
                }

                // Catches legs with all six connection flags cleared. The two checks above cannot
                // reject these, because each of them requires one flag to be set.
                if (!search.AirAvailabilityModifiers.Single && !search.AirAvailabilityModifiers.Double && !search.AirAvailabilityModifiers.Online && !search.AirAvailabilityModifiers.Interline && !search.AirAvailabilityModifiers.NoneStopDirectOnly && !search.AirAvailabilityModifiers.StopDirectOnly)
                {
                    UIHelper.Instance.ShowMessageBox(Properties.Resources.NO_CONNECTION_SELECTED_WARNING);
                    return false;
                }
            }

            // The total counts every row's NumPassengers, infants included, against the configured
            // maximum.
            if (passengers.Sum(p => p.NumPassengers) > Fenvato.Smartpanel.Core.Properties.Settings.Default.MaxPassengers)
            {
                UIHelper.Instance.ShowMessageBox(string.Format(Properties.Resources.MAXIMUM_NUMBER_OF_PASSENGER, Fenvato.Smartpanel.Core.Properties.Settings.Default.MaxPassengers));
                return false;
            }

            // Rejects a request whose rows are all infants. An empty passenger list is rejected
            // here too, because All returns true for an empty sequence.
            if (passengers.All(p => p.SelectedPassengerTypeValue == "INF"))
            {
                UIHelper.Instance.ShowMessageBox(Properties.Resources.INFANT_ALONE_MESSAGE);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects the non-empty code names from the four code collections and stores them under
        /// one general-storage key, as a dictionary keyed by collection name.
        /// </summary>
        private static void SetNonHostContent(NonHostContentModifiersTabViewModel nonHostContent)
        {
            //TourCodes
            var tourCodes = nonHostContent.TourCodes.Select(c => c.CodeName).ToList();
            // Blank code rows are dropped, so a collection of empty rows is stored as an empty
            // list rather than being left out.
            tourCodes.RemoveAll(string.IsNullOrEmpty);

            //FrequentFlyer
            var frequentFlyer = nonHostContent.FrequentFlyer.Select(c => c.CodeName).ToList();
            frequentFlyer.RemoveAll(string.IsNullOrEmpty);

            //PromotionalCodes
            var promotionalCodes = nonHostContent.PromotionalCodes.Select(c => c.CodeName).ToList();
            promotionalCodes.RemoveAll(string.IsNullOrEmpty);

            //CorpDiscount
            var corpDiscount = nonHostContent.CorpDiscount.Select(c => c.CodeName).ToList();
            corpDiscount.RemoveAll(string.IsNullOrEmpty);

            var codes = new Dictionary<string, List<string>>
                {
                    {"TourCodes", tourCodes},
                    {"FrequentFlyer", frequentFlyer},
                    {"PromotionalCodes", promotionalCodes},
                    {"CorpDiscount", corpDiscount}
                };

            // Removing the entry first makes the store call replace any earlier value under this
            // key.
            CoreHelper.Instance.RemoveGeneralStorageFor("NonHostContentModifiers");
            CoreHelper.Instance.StoreValueInGeneralStorage("NonHostContentModifiers", codes);
        }

        /// <summary>
        /// Adds one Person per seat to the search, so a row with NumPassengers 3 adds three Persons
        /// with the same type code. It then writes the computed seat count onto every routing entry
        /// that already exists.
        /// </summary>
        private void SetPassengers(IList<IPassengerModel> passengers, LowCostFareSearch lowCostFareSearch, IAirPricingModifiersModel airPricingModifiers)
        {
            if (passengers == null)
            {
                throw new System.ArgumentException("Invalid argument");
            }

            foreach (var passenger in passengers)
            {
                for (var i = 0; i < passenger.NumPassengers; i++)
                {
                    var person = new Person();
                    SetPassengerTypeCode(passenger, person);
                    // The "--" value marks that no discount is selected. Any other value copies
                    // the code and its amount onto every Person.
                    if (!airPricingModifiers.SelectedDiscountCode.Value.Equals("--"))
                    {
                        person.DiscountCode = airPricingModifiers.SelectedDiscountCode.Value;
                        person.AmountOrPercent = airPricingModifiers.DiscountCodeAmount;
                    }

                    lowCostFareSearch.Passengers.Add(person);
                }
            }

            // The seat count is not the number of Persons, because infants may share seats.
            // GetNumberOfSeats works it out.
            var numberOfSeats = GetNumberOfSeats(passengers);

            // Only routing entries that exist now receive the count, so this must run after
            // SetAirAvail has filled Routing.
            foreach (var airItinerary in lowCostFareSearch.Routing)
            {
                airItinerary.NumberOfPassengers = numberOfSeats;
            }
        }

        //C01, C00, C02, C13, etc
        private static int GetNumberOfSeats(IList<IPassengerModel> passengers)
        {
            // Patterns for child codes: C plus two digits, or CNN. Both patterns are unanchored
            // and case-insensitive, so a code matches wherever the pattern appears in it.
            var notAdultRegex = new Regex("(C(\\d\\d|NN)|INF)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            var childRegex = new Regex("C(\\d\\d|NN)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            // Adults are every row whose type matches neither a child pattern nor INF. Infants are
            // counted only for the exact value "INF".
            var numberOfAdults = passengers.Where(p => !notAdultRegex.Match(p.SelectedPassengerTypeValue).Success).Sum(p => p.NumPassengers);
            var numberOfNoAdults = passengers.Where(p => p.SelectedPassengerTypeValue == "INF").Sum(p => p.NumPassengers);
            var numberOfChild = passengers.Where(p => childRegex.Match(p.SelectedPassengerTypeValue).Success).Sum(p => p.NumPassengers);
            // The result is the larger of adults plus children and infants. For example, 1 ADT and
            // 2 INF give 2 seats, while 2 ADT, 1 C05 and 1 INF give 3.
            return numberOfAdults + numberOfChild < numberOfNoAdults ? System.Math.Max(numberOfAdults + numberOfChild, numberOfNoAdults) : numberOfAdults + numberOfChild;
        }

        /// <summary>
        /// Packages the search, the target terminal and the booking-file segments into a
        /// named-argument dictionary and runs the shopping-response plugin command with it.
        /// IgnoreBookingFile defaults to true and no caller here overrides it.
        /// </summary>
        private static void GetFocalpointShoppingSearch(LowCostFareSearch search, TEControl terminalControl,
                                                        List<AirSegment> selectedSegments, bool ignoreBookingFile = true)
        {
            var dictionary = new Dictionary<string, object>
                {
                    {"LowCostFareSearch", search},
                    {"ShowInTerminal", true},
                    {"Terminal", terminalControl},
                    {"IgnoreBookingFile", ignoreBookingFile},
                    {"SelectedSegments", selectedSegments},
                };
            // Any exception from the command is logged with its stack trace and not rethrown, so
            // SendRequest goes on with the next search.
            try
            {
                CoreHelper.Instance.InvokePluginCommand("RETRIEVEFOCALPOINTSHOPPINGRESPONSESCREEN", dictionary, null);
            }
            catch (System.Exception ex)
            {
                Tracing.LogError(ex,
                                 "AN ERROR HAS OCURRED WHEN PERFORMING THE FOCALPOING SHOPPING SEARCH IN SMARTPANEL \n\r " +
                                 ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies a leg's fare-type and pricing options onto the search. The caller passes the
        /// group's first leg, so its options apply to the whole search.
        /// </summary>
        private static void SetPricingModifiers(string privateFaresPcc, LowCostFareSearch lowCostFareSearch, IAirLegModel currentAirLeg)
        {
            // Every fare type except PublishedOnly gets the private-fares PCC. The account code
            // and its match-only flag are set only when an account code is selected.
            if (currentAirLeg.FareType != FareType.PublishedOnly)
            {
                lowCostFareSearch.PrivateFarePcc = privateFaresPcc;
                if (!string.IsNullOrEmpty(currentAirLeg.SelectedAccountCode))
                {
                    lowCostFareSearch.IncludeOnlyFaresWithAccountCodeMatch = currentAirLeg.AirPricingModifiers.AccountCodeOnly;
                    lowCostFareSearch.PrivateFareAccountCode = currentAirLeg.SelectedAccountCode;
                }
            }
            switch (currentAirLeg.FareType)
            {
                case FareType.PublishedOnly:
                    lowCostFareSearch.IncludePublishedFares = true;
                    lowCostFareSearch.IncludeNetFaresOnly = false;
                    lowCostFareSearch.IncludeAgencyPrivateFares = false;
                    lowCostFareSearch.IncludeAirlinePrivateFares = false;
                    lowCostFareSearch.IncludeAllFaresInclusiveNetFares = false;
                    break;
                case FareType.PrivateOnly:
                    lowCostFareSearch.IncludePublishedFares = false;
                    lowCostFareSearch.IncludeNetFaresOnly = false;
                    lowCostFareSearch.IncludeAllFaresInclusiveNetFares = false;
                    // When the agency and airline flags are equal, whether both are set or both
                    // are cleared, both private fare kinds are included. Otherwise only the kind
                    // that is set is included.
                    if (currentAirLeg.AirPricingModifiers.AgencyPrivateOnly == currentAirLeg.AirPricingModifiers.AirlinePrivateOnly)
                    {
                        lowCostFareSearch.IncludeAgencyPrivateFares = true;
                        lowCostFareSearch.IncludeAirlinePrivateFares = true;
                    }
                    else
                    {
                        lowCostFareSearch.IncludeAgencyPrivateFares = currentAirLeg.AirPricingModifiers.AgencyPrivateOnly;
                        lowCostFareSearch.IncludeAirlinePrivateFares = currentAirLeg.AirPricingModifiers.AirlinePrivateOnly;
                    }

                    break;
                case FareType.NetOnly:
                    lowCostFareSearch.IncludePublishedFares = false;
                    lowCostFareSearch.IncludeNetFaresOnly = true;
                    lowCostFareSearch.IncludeAgencyPrivateFares = true;
                    lowCostFareSearch.IncludeAirlinePrivateFares = true;
                    lowCostFareSearch.IncludeAllFaresInclusiveNetFares = false;
                    break;

                case FareType.PublishedAndPrivate:
                    lowCostFareSearch.IncludeAgencyPrivateFares = true;
                    lowCostFareSearch.IncludeAirlinePrivateFares = true;
                    lowCostFareSearch.IncludePublishedFares = true;
                    lowCostFareSearch.IncludeAllFaresInclusiveNetFares = false;
                    lowCostFareSearch.IncludeNetFaresOnly = false;
                    break;

                // This case does not assign IncludeNetFaresOnly, so that property keeps whatever
                // value the search already has.
                case FareType.PublishedAndPrivateAndNet:
                    lowCostFareSearch.IncludePublishedFares = true;
                    lowCostFareSearch.IncludeAllFaresInclusiveNetFares = true;
                    lowCostFareSearch.IncludeAgencyPrivateFares = true;
                    lowCostFareSearch.IncludeAirlinePrivateFares = true;
                    break;
            }

            // Inverted: allowing multiple-airport connections on the leg means no restriction on
            // the search.
            lowCostFareSearch.RestrictMultipleAirportConnections = !currentAirLeg.AirAvailabilityModifiers.MultipleAirportConnections;

            // The restriction applies only when its box is checked and text is present.
            // Non-numeric text makes int.Parse throw a FormatException, which nothing in this
            // class catches.
            if (currentAirLeg.AirAvailabilityModifiers.ReduceFlightTimesCheck && !string.IsNullOrEmpty(currentAirLeg.AirAvailabilityModifiers.ReduceFlightTimesText))
            {
                lowCostFareSearch.RestrictConnectionTime = int.Parse(currentAirLeg.AirAvailabilityModifiers.ReduceFlightTimesText, CultureInfo.InvariantCulture);
            }

            if (currentAirLeg.AirAvailabilityModifiers.ReduceOvernightsCheck && !string.IsNullOrEmpty(currentAirLeg.AirAvailabilityModifiers.ReduceOvernightsText))
            {
                lowCostFareSearch.RestrictOvernightConnectionTime = int.Parse(currentAirLeg.AirAvailabilityModifiers.ReduceOvernightsText, CultureInfo.InvariantCulture);
            }

            lowCostFareSearch.DisallowAdvancePurchaseRestrictions = currentAirLeg.AirPricingModifiers.NoAdvancedPurchase;
            lowCostFareSearch.ExemptAllTaxes = currentAirLeg.AirPricingModifiers.TaxExempt;
            lowCostFareSearch.DisallowMaximumStayRestrictions = currentAirLeg.AirPricingModifiers.NoMaximumStay;
            lowCostFareSearch.DisallowMinimumStayRestrictions = currentAirLeg.AirPricingModifiers.NoMinimumStay;

            // The selected tolerance is copied only when the penalty tolerance option is on.
            // Otherwise the search keeps its current percentage.
            if (currentAirLeg.AirPricingModifiers.PenaltyTolerance)
            {
                lowCostFareSearch.AllowedFarePenaltyPercentage = currentAirLeg.AirPricingModifiers.SelectedPenaltyTolerance;
            }
        }

        /// <summary>
        /// Adds up to two connection points. The single-via location becomes a first point and the
        /// double-via location a second point, and each needs a non-empty include/exclude value.
        /// </summary>
        private static void SetConnectionsPoints(IAirLegModel airLeg, AirAvailabilitySearch airSearch)
        {
            if (!string.IsNullOrEmpty(airLeg.SelectedViaIncludeExcludeValue) && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.SingleViaLocation))
            {
                var connectionPointItem = new ConnectionPointSearchItem();
                var connectionPointLocation = new IataLocation(airLeg.AirAvailabilityModifiers.SingleViaLocation.Trim(), LocationType.AirportCityNotSpecified);
                connectionPointItem.Location = connectionPointLocation;
                // "I" allows one connection and lets this location be the first point.
                if (airLeg.SelectedViaIncludeExcludeValue.ToUpper(CultureInfo.InvariantCulture) == "I")
                {
                    airSearch.AllowOneConnection = true;
                    connectionPointItem.AllowAsFirstPoint = true;
                }
                else if (airLeg.SelectedViaIncludeExcludeValue.ToUpper(CultureInfo.InvariantCulture) == "E")
                {
                    // "E" marks the location as excluded in all three positions.
                    connectionPointItem.AllowAsFirstPoint = true;
                    connectionPointItem.AllowAsSecondPoint = true;
                    connectionPointItem.AllowAsThirdPoint = true;
                    airSearch.SpecifiedConnectionPointsShouldBeExcluded = true;
                }
                else if (airLeg.SelectedViaIncludeExcludeValue.ToUpper(CultureInfo.InvariantCulture) == "S")
                {
                    // "S" requires the routing to use only the given connection points, with this
                    // location as the first point.
                    airSearch.AllowOneConnection = true;
                    connectionPointItem.AllowAsFirstPoint = true;
                    airSearch.SpecifiedConnectionPointsShouldBeExcluded = false;
                    airSearch.SpecifiedRoutingOnlyUsingConnectionPoints = true;
                }

                // Added even when the value is none of I, E or S. In that case the item carries
                // only a location and no position flags.
                airSearch.ConnectionPoints.Add(connectionPointItem);
            }

            // Same rules as the single-via block, except that include and specified-only set
            // AllowTwoConnections and the second-point flag.
            if (!string.IsNullOrEmpty(airLeg.SelectedViaIncludeExcludeValue) && !string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.DoubleViaLocation))
            {
                var connectionPointItem = new ConnectionPointSearchItem();
                var connectionPointLocation = new IataLocation(airLeg.AirAvailabilityModifiers.DoubleViaLocation.Trim(), LocationType.AirportCityNotSpecified);
                connectionPointItem.Location = connectionPointLocation;
                if (airLeg.SelectedViaIncludeExcludeValue.ToUpper(CultureInfo.InvariantCulture) == "I")
                {
                    airSearch.AllowTwoConnections = true;
                    connectionPointItem.AllowAsSecondPoint = true;
                }
                else if (airLeg.SelectedViaIncludeExcludeValue.ToUpper(CultureInfo.InvariantCulture) == "E")
                {
                    connectionPointItem.AllowAsFirstPoint = true;
                    connectionPointItem.AllowAsSecondPoint = true;
                    connectionPointItem.AllowAsThirdPoint = true;
                    airSearch.SpecifiedConnectionPointsShouldBeExcluded = true;
                }
                else if (airLeg.SelectedViaIncludeExcludeValue.ToUpper(CultureInfo.InvariantCulture) == "S")
                {
                    airSearch.AllowTwoConnections = true;
                    connectionPointItem.AllowAsSecondPoint = true;
                    airSearch.SpecifiedConnectionPointsShouldBeExcluded = false;
                    airSearch.SpecifiedRoutingOnlyUsingConnectionPoints = true;
                }
                airSearch.ConnectionPoints.Add(connectionPointItem);
            }
        }

        /// <summary>
        /// Builds the availability entry for one leg. Its start time and search window come from
        /// the time-of-day choice, and its date is always the leg's departure date.
        /// </summary>
        private static AirAvailabilitySearch CreateAirAvailabilitySearch(IAirLegModel air)
        {
            AirAvailabilitySearch airAvail;

            // Named choices give fixed windows. Any other value is read as an hour with an
            // optional P suffix, in the default case.
            switch (air.SelectedTimeOfDayValue)
            {
                // For both departure and arrival times the window is 00:00 to 12:00.
                case "MORN":
                    // Get segments in morning only
                    if (air.SelectedTypeOfTimeValue.Contains("Dep"))
                    {
                        var departureDateSegment = new System.DateTime(air.DepartureDate.Year, air.DepartureDate.Month, air.DepartureDate.Day, 00, 00, 00);
                        airAvail = new AirAvailabilitySearch(air.From, air.To, departureDateSegment)
                        {
                            TimeWindowEnd = departureDateSegment.AddHours(12).TimeOfDay,
                            Time = departureDateSegment.TimeOfDay,
                            TimeWindowStart = departureDateSegment.TimeOfDay
                        };
                    }
                    else
                    {
                        var departureDateSegment = new System.DateTime(air.DepartureDate.Year, air.DepartureDate.Month, air.DepartureDate.Day, 00, 00, 00);
                        airAvail = new AirAvailabilitySearch(air.From, air.To, departureDateSegment)
                        {
                            TimeWindowEnd = departureDateSegment.AddHours(12).TimeOfDay,
                            Time = departureDateSegment.TimeOfDay,
                            TimeWindowStart = departureDateSegment.TimeOfDay
                        };
                    }
                    break;

                case "EVE":
                    // Evening window is 16:01 to 23:59 on the departure date.
                    var departureDateAfternoon = new System.DateTime(air.DepartureDate.Year, air.DepartureDate.Month, air.DepartureDate.Day, 16, 01, 00);
                    airAvail = new AirAvailabilitySearch(air.From, air.To, departureDateAfternoon)
                    {
                        TimeWindowEnd = new System.DateTime(departureDateAfternoon.Year, departureDateAfternoon.Month, departureDateAfternoon.Day, 23, 59, 00).TimeOfDay,
                        Time = departureDateAfternoon.TimeOfDay,
                        TimeWindowStart = departureDateAfternoon.TimeOfDay
                    };
                    break;
                case "ANY":
                    // The window ends at 23:59, since only the time of day of the parsed literal
                    // is kept. It starts at the current time when departure is today and at 00:00
                    // otherwise.
                    var anyDepartureDate = new System.DateTime(air.DepartureDate.Year, air.DepartureDate.Month, air.DepartureDate.Day, 00, 00, 00);
                    airAvail = new AirAvailabilitySearch(air.From, air.To, anyDepartureDate)
                    {
                        TimeWindowEnd = System.DateTime.Parse("9/12/1972 23:59", DateTimeFormatInfo.InvariantInfo).TimeOfDay,
                        Time = anyDepartureDate.TimeOfDay,
                        TimeWindowStart = anyDepartureDate.Date == System.DateTime.Now.Date ? System.DateTime.Now.TimeOfDay : System.DateTime.Parse("9/12/1972 00:00", DateTimeFormatInfo.InvariantInfo).TimeOfDay
                    };
                    break;
                default:
                {
                    string timeValue;
                    // The hour is the first two characters when the value is longer than two,
                    // otherwise the first character. For example, "10P" gives "10" and "8A" gives
                    // "8".
                    if (air.SelectedTimeOfDayValue.Length > 2)
                    {
                        timeValue = air.SelectedTimeOfDayValue.Substring(0, 2);
                    }
                    else
                    {
                        timeValue = air.SelectedTimeOfDayValue.Substring(0, 1);
                    }

                    var time = int.Parse(timeValue, CultureInfo.InvariantCulture);
                    
                    // A trailing P adds 12 hours, so "10P" becomes 22 and "5P" becomes 17. Any
                    // other suffix leaves the hour as parsed.
                    if (air.SelectedTimeOfDayValue.EndsWith("P", System.StringComparison.Ordinal))
                    {
                        time += 12;
                    }

                    // Keeps the hour inside the 0–23 range that the DateTime constructor accepts.
                    if (time == 24)
                    {
                        time = 0;
                    }

                    var departureDate = new System.DateTime(air.DepartureDate.Year, air.DepartureDate.Month, air.DepartureDate.Day, time, 00, 00);
                    airAvail = new AirAvailabilitySearch(air.From, air.To, departureDate);

                    // From 20:00 the window is capped at 23:59, because adding four hours would
                    // pass midnight and give an end time of day earlier than the start. Earlier
                    // hours get a four-hour window; for example, "5P" gives 17:00 to 21:00.
                    if (departureDate.Hour >= 20)
                    {
                        var endDate = new System.DateTime(departureDate.Year, departureDate.Month, departureDate.Day, 23, 59, 00);
                        airAvail.TimeWindowEnd = endDate.TimeOfDay;
                        airAvail.Time = departureDate.TimeOfDay;
                        airAvail.TimeWindowStart = departureDate.TimeOfDay;
                    }
                    else
                    {
                        airAvail.TimeWindowEnd = departureDate.AddHours(4).TimeOfDay;
                        airAvail.Time = departureDate.TimeOfDay;
                        airAvail.TimeWindowStart = departureDate.TimeOfDay;
                    }
                    
                    break;
                }
            }

            return airAvail;
        }

        /// <summary>
        /// Builds one routing entry for the leg and appends it to the search, so Routing order
        /// follows the order in which SendRequest visits the legs.
        /// </summary>
        private void SetAirAvail(IAirLegModel currentAirLeg, IList<IAirLegModel> airSearchParameters, LowCostFareSearch lowCostFareSearch)
        {
            var airAvail = CreateAirAvailabilitySearch(currentAirLeg);

            // Every routing entry built here has a widened search.
            airAvail.WidenSearch = true;

            // Without cabin downgrade, class of service goes on the fare search. With downgrade,
            // it goes on this availability entry only.
            if (!currentAirLeg.AirPricingModifiers.CabinDowngrade)
            {
                var classOfServices = airSearchParameters.Where(x => x.SearchGroup == currentAirLeg.SearchGroup).Select(p => p.SelectedClassServiceValue).Distinct();

                // When the group's legs share one class of service, it is set once for the whole
                // search. When they differ, it is set per sector, keyed by the leg's 1-based
                // position in the search's leg list. For example, the third leg becomes key 3.
                var numberOfClassOfServices = classOfServices.Count();
                if (numberOfClassOfServices == 1)
                {
                    lowCostFareSearch.PreferredClassOfService = classOfServices.Single();
                }
                else if (numberOfClassOfServices > 1)
                {
                    lowCostFareSearch.PreferredClassOfServicePerSector.Add(airSearchParameters.IndexOf(currentAirLeg) + 1, currentAirLeg.SelectedClassServiceValue);
                }

            }
            else
            {
                // Only this leg's entry is limited, and the search-wide preferred class is left
                // untouched.
                airAvail.ClassOfService = currentAirLeg.SelectedClassServiceValue;
            }

            // The multi-airport, carrier and connection settings are independent of one another
            // and all apply only to this leg's entry.
            SetMultiAirportModifier(currentAirLeg, airAvail);
            SetCarrierModifiers(airAvail, currentAirLeg);

            SetConnectionModifiers(currentAirLeg, airAvail);

            // The entry is added after all its settings are made, so SetPassengers later finds it
            // ready for the seat count.
            lowCostFareSearch.Routing.Add(airAvail);
        }

        /// <summary>
        /// Clears all seven connection flags first, so only the settings chosen below are active.
        /// AllowThreeConnectionsAndMore stays false on every path through this method.
        /// </summary>
        private void SetConnectionModifiers(IAirLegModel airLeg, AirAvailabilitySearch airSearch)
        {
            airSearch.IncludeDirectNonstopFlights = false;
            airSearch.IncludeDirectFlights = false;
            airSearch.IncludeOnlineConnections = false;
            airSearch.IncludeInterlineConnections = false;
            airSearch.AllowThreeConnectionsAndMore = false;
            airSearch.AllowTwoConnections = false;
            airSearch.AllowOneConnection = false;

            // "Y" or "D" restricts the leg to direct and nonstop flights and skips via points and
            // per-itinerary flags.
            if (airLeg.DirectFlightsOnly == "Y" || airLeg.DirectFlightsOnly == "D")
            {
                airSearch.IncludeDirectFlights = true;
                airSearch.IncludeDirectNonstopFlights = true;
            }
            else
            {
                // Via points are added first, and then the per-itinerary flags are copied from the
                // leg's availability modifiers.
                SetConnectionsPoints(airLeg, airSearch);
                SetConnectionsPerItinerary(airLeg.AirAvailabilityModifiers, airSearch);
            }
        }

        /// <summary>
        /// Copies six modifier flags one-to-one onto the search. The three-or-more-connections flag
        /// is not touched.
        /// </summary>
        private void SetConnectionsPerItinerary(IAirAvailabilityModifiersModel airModifiers, AirAvailabilitySearch airSearch)
        {
            airSearch.IncludeDirectNonstopFlights = airModifiers.NoneStopDirectOnly;
            airSearch.IncludeDirectFlights = airModifiers.StopDirectOnly;
            airSearch.AllowTwoConnections = airModifiers.Double;
            airSearch.AllowOneConnection = airModifiers.Single;
            airSearch.IncludeInterlineConnections = airModifiers.Interline;
            airSearch.IncludeOnlineConnections = airModifiers.Online;
        }

        /// <summary>
        /// An explicit per-end value wins: after trimming, "Y" or "M" enables the wider airport
        /// match and any other non-empty value disables it. An empty value falls back to the leg's
        /// MultipleAirportConnections flag.
        /// </summary>
        private void SetMultiAirportModifier(IAirLegModel airLeg, AirAvailabilitySearch airSearch)
        {
            if (!string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromDestination))
            {
                airSearch.AllowFactoryToDetermineCityOrAirportForDestination = (airLeg.ExpandToAllAirportFromDestination.Trim() == "Y" || airLeg.ExpandToAllAirportFromDestination.Trim() == "M");
            }
            else
            {
                airSearch.AllowFactoryToDetermineCityOrAirportForDestination = airLeg.AirAvailabilityModifiers.MultipleAirportConnections;
            }

            if (!string.IsNullOrEmpty(airLeg.ExpandToAllAirportFromOrigin))
            {
                airSearch.AllowFactoryToDetermineCityOrAirportForOrigin = (airLeg.ExpandToAllAirportFromOrigin.Trim() == "Y" || airLeg.ExpandToAllAirportFromOrigin.Trim() == "M");
            }
            else
            {
                airSearch.AllowFactoryToDetermineCityOrAirportForOrigin = airLeg.AirAvailabilityModifiers.MultipleAirportConnections;
            }
        }

        /// <summary>
        /// Sets the person's passenger type from the row's code. A child pattern match takes
        /// precedence over the fixed ADT and INF codes.
        /// </summary>
        private void SetPassengerTypeCode(IPassengerModel passenger, Person person)
        {
            // The AGE group captures the two digits or NN after the C.
            var regex = new Regex("C(?<AGE>\\d\\d|NN)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            if (regex.Match(passenger.SelectedPassengerTypeValue).Success)
            {
                person.PassengerType = PassengerType.Child;
                byte age;
                // "C05" yields age 5. "CNN" fails to parse as a byte, so the age is left unset.
                if (byte.TryParse(regex.Match(passenger.SelectedPassengerTypeValue).Groups["AGE"].Value, out age))
                {
                    person.Age = age;
                }
            }
            else
            {
                // The comparisons are exact and case-sensitive, so any other code, lowercase "adt"
                // included, is sent as a specific passenger type code.
                switch (passenger.SelectedPassengerTypeValue)
                {
                    case "ADT":
                        person.PassengerType = PassengerType.Adult;
                        break;

                    case "INF":
                        person.PassengerType = PassengerType.Infant;
                        break;

                    default:
                        person.SpecificPassengerTypeCode = passenger.SelectedPassengerTypeValue;
                        person.PassengerType = PassengerType.PassengerTypeCode;
                        break;
                }
            }
        }

        /// <summary>
        /// Turns the leg's carrier list into carrier search items, all sharing one include, exclude
        /// or only-selected mode.
        /// </summary>
        private void SetCarrierModifiers(AirAvailabilitySearch airSearch, IAirLegModel air)
        {
            // Include is the default, kept when the mode value is empty or is none of I, E or O.
            var searchType = CarrierSearchType.IncludeCarrier;

            if (!string.IsNullOrEmpty(air.SelectedCarrierValue))
            {
                if (air.SelectedCarrierValue.ToUpper(CultureInfo.InvariantCulture) == "I")
                {
                    searchType = CarrierSearchType.IncludeCarrier;
                }
                if (air.SelectedCarrierValue.ToUpper(CultureInfo.InvariantCulture) == "E")
                {
                    searchType = CarrierSearchType.ExcludeCarrier;
                }
                if (air.SelectedCarrierValue.ToUpper(CultureInfo.InvariantCulture) == "O")
                {
                    searchType = CarrierSearchType.OnlySelectedCarrier;
                }
            }

            // Codes may be separated by spaces, slashes or dots, and empty pieces are dropped. For
            // example, "AA/BA .LH" gives three items.
            var carrierCodes = air.CarrierIncludeExclude.Split(new[] { ' ', '/', '.' }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var searchItem in carrierCodes.Select(carrierCode => new CarrierSearchItem(carrierCode)
            {
                SearchType = searchType
            }))
            {
                airSearch.CarrierSearchItems.Add(searchItem);
            }
        }
    }
}
