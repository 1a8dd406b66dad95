/*
 * Drives the rail search tab. It holds the search legs and traveller rows and turns them into low
 * fare shop entries grouped by search group. It also switches between a new search and the
 * modification of a booked itinerary. LoadItinerary fills the legs and a parallel ModifyOperations
 * list from the current booking file. ExecuteModify then pairs those two lists by index, and
 * ExecuteCancelItinerary marks every operation cancelled. Traveller rows and card choices are
 * rebuilt from the booking that PnrHelper returns, and the CurrentSearchMode setter is the one
 * place that decides which buttons show.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Newtonsoft.Json;
using Fenvato.GallaDor.Container;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Services;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Views;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.Helpers;
using ModifyAction = Fenvato.TravelData.ShoppingBroker.Models.ModifyAction;
using ModifyOperationDetailModel = Fenvato.TravelData.ShoppingBroker.Models.ModifyOperationDetailModel;
using RailLoyaltyPassenger = Fenvato.TravelData.ShoppingBroker.Models.RailLoyaltyPassenger;
using StationsModifiers = Fenvato.TravelData.ContentBroker.Models.Rail.RailModifiersModel;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.ViewModel
{
    /// <summary>
    /// The rail tab: the legs and travellers of a rail search, sent to the terminal as low fare
    /// shop entries (one per ticket) built by the Elsavan entries service; the cards, stations and
    /// routing choices of each entry go to the shopping broker in the general storage, under the
    /// entry itself. A booked rail itinerary can be loaded to be modified or cancelled.
    /// </summary>
    public class RailSearchTabViewModel : ViewModelBase
    {
        /// <summary>The keys the shopping brokers read an entry's rail choices under.</summary>
        private const string DiscountCardsKey = "DISCOUNTCARDS";
        private const string StationsKey = "STATIONS";

        /// <summary>
        /// This is resolved once in the constructor. CreateSearchEntries asks it for a new entries
        /// service on every search.
        /// </summary>
        private readonly ICrypticfactory crypticFactory;
        /// <summary>
        /// Each view model has its own instance, and it is used only to cancel the booked
        /// itinerary.
        /// </summary>
        private readonly ModifyService modifyService = new ModifyService();
        /// <summary>
        /// This hosts the discount cards page: DisplayDiscountCards hands it JSON and reads JSON
        /// back.
        /// </summary>
        private readonly MultidiscountViewService multidiscountViewService = new MultidiscountViewService();
        private ObservableCollection<IRailLegModel> railSearchParametersList;
        private RailSearchModes currentSearchMode;
        private string currentBookingReference;
        /// <summary>
        /// This starts empty, so opening the discount cards page before ExecuteRailCardPolicies
        /// runs sends an empty policy list rather than null.
        /// </summary>
        private List<ICardPopulationModel> railCardPolicies = new List<ICardPopulationModel>();
        /// <summary>
        /// The command getters create these on first read and reuse them afterwards, so bindings
        /// always see the same instance.
        /// </summary>
        private RelayCommand displayRailModifiersCommand;
        private RelayCommand displayDiscountCardsCommand;
        private ISmartPanelButtonModel searchButton;
        private ISmartPanelButtonModel modifyButton;
        private ISmartPanelButtonModel cancelItineraryButton;
        private ISmartPanelButtonModel cancelButton;

        public RailSearchTabViewModel()
        {
            this.crypticFactory = PnrAssistContainer.Instance.Resolve<ICrypticfactory>();
            this.PassengersSelectionViewModel = new PassengersSelectionViewModel();
            this.ModifyOperations = new List<ModifyOperationDetailModel>();
            // LoadButtons must run before CancelOperation. CancelOperation sets CurrentSearchMode,
            // whose setter changes the buttons' visibility and would throw on null fields.
            this.LoadButtons();
            this.CancelOperation();
            // With sendEvent false, the constructor raises no change notification for the
            // travellers. With refreshConfigs false, the single empty leg keeps its carriers as
            // created.
            this.RefreshRailPassengers(refreshConfigs: false, sendEvent: false);
        }

        /// <summary>
        /// The travellers of the search.
        /// </summary>
        public PassengersSelectionViewModel PassengersSelectionViewModel { get; private set; }

        /// <summary>
        /// The legs of the search; legs of one search group make one ticket.
        /// </summary>
        public ObservableCollection<IRailLegModel> RailSearchParametersList
        {
            get { return this.railSearchParametersList; }
            set { this.railSearchParametersList = value; this.OnPropertyChanged("RailSearchParametersList"); }
        }

        /// <summary>
        /// A new search, or the modification of a booked itinerary.
        /// </summary>
        public RailSearchModes CurrentSearchMode
        {
            get
            {
                return this.currentSearchMode;
            }

            set
            {
                this.currentSearchMode = value;
                // Search mode shows only the search button. Modify mode hides it and shows modify,
                // cancel itinerary and cancel, so exactly one of the two sets is visible at a
                // time.
                bool modifying = value == RailSearchModes.RailModifyMode;
                this.searchButton.IsVisible = !modifying;
                this.modifyButton.IsVisible = modifying;
                this.cancelItineraryButton.IsVisible = modifying;
                this.cancelButton.IsVisible = modifying;
                this.OnPropertyChanged("CurrentSearchMode");
            }
        }

        /// <summary>
        /// The booking reference (rail locator) of the itinerary being modified.
        /// </summary>
        public string CurrentBookingReference
        {
            get { return this.currentBookingReference; }
            private set { this.currentBookingReference = value; this.OnPropertyChanged("CurrentBookingReference"); }
        }

        /// <summary>
        /// What the modification does to each booked leg.
        /// </summary>
        public List<ModifyOperationDetailModel> ModifyOperations { get; private set; }

        /// <summary>
        /// The buttons the panel shows under the tab.
        /// </summary>
        public ObservableCollection<ISmartPanelButtonModel> CommandButtonsCollection { get; private set; }

        /// <summary>
        /// Opens the modifiers dialog of a leg.
        /// </summary>
        public RelayCommand DisplayRailModifiersCommand
        {
            get { return this.displayRailModifiersCommand ?? (this.displayRailModifiersCommand = new RelayCommand(this.DisplayRailModifiers)); }
        }

        /// <summary>
        /// Opens the discount cards page for a traveller.
        /// </summary>
        public RelayCommand DisplayDiscountCardsCommand
        {
            get { return this.displayDiscountCardsCommand ?? (this.displayDiscountCardsCommand = new RelayCommand(this.DisplayDiscountCards)); }
        }

        /// <summary>
        /// The panel's refresh: back to a new search for the travellers of the booking.
        /// </summary>
        public void ExecuteRefresh(ITemplateModel template)
        {
            // Any modification in progress is dropped first, then the traveller rows are rebuilt
            // and the view is notified. The template argument is not used.
            this.CancelOperation();
            this.RefreshRailPassengers(refreshConfigs: false, sendEvent: true);
        }

        /// <summary>
        /// Loads the booked rail legs of <paramref name="bookingReference"/> to modify them.
        /// </summary>
        public void LoadItinerary(string bookingReference)
        {
            BookingFile bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            // Without a booking file the list is empty, which leads to the message below.
            List<IGrouping<int, OtherSegment>> bookedLegs = bookingFile == null
                ? new List<IGrouping<int, OtherSegment>>()
                : RailHelper.Instance.GetTurSegmentsGroupedBySegment(bookingFile, bookingReference);

            // Nothing changes when no booked legs are found: the current legs, reference and mode
            // stay as they were.
            if (!bookedLegs.Any())
            {
                UIHelper.Instance.ShowMessageBox(Resources.ERROR_RAIL_MODIFY_SEGMENTS_NOT_FOUND);
                return;
            }

            var legs = new ObservableCollection<IRailLegModel>();
            this.ModifyOperations = new List<ModifyOperationDetailModel>();
            // Each group becomes one leg and one operation at the same index. ExecuteModify relies
            // on that pairing, so both lists must be built and kept in the same order.
            foreach (IGrouping<int, OtherSegment> bookedLeg in bookedLegs)
            {
                var leg = new RailLegModel();
                leg.Initialize(bookedLeg.ToList());
                legs.Add(leg);
                // This records the booked origin, destination and date as the baseline that
                // ExecuteModify compares against, with Action starting as None. The direction is
                // cast by value rather than mapped by name, so the numeric values of the two
                // direction types must line up.
                this.ModifyOperations.Add(new ModifyOperationDetailModel
                {
                    CurrentOrigin = leg.FromRail,
                    CurrentDestination = leg.ToRail,
                    CurrentDepartureDateTime = leg.DepartureDate,
                    SegmentDirection = (Fenvato.TravelData.ShoppingBroker.Models.JourneyType)leg.Direction,
                    Action = ModifyAction.None,
                });
            }

            this.RailSearchParametersList = legs;
            this.CurrentBookingReference = bookingReference;
            // The mode is set last, after the legs and the reference, so the modify buttons appear
            // only once the data they act on is in place.
            this.CurrentSearchMode = RailSearchModes.RailModifyMode;
        }

        /// <summary>
        /// Leaves a modification: a new search with one empty leg.
        /// </summary>
        public void CancelOperation()
        {
            // A new list is made rather than the old one cleared, so any caller still holding the
            // previous ModifyOperations keeps it unchanged.
            this.ModifyOperations = new List<ModifyOperationDetailModel>();
            this.CurrentBookingReference = null;
            // After a cancel there is always exactly one empty leg, whatever was loaded before.
            this.RailSearchParametersList = new ObservableCollection<IRailLegModel> { new RailLegModel() };
            this.CurrentSearchMode = RailSearchModes.RailSearchMode;
        }

        /// <summary>
        /// One row per traveller of the current booking (one adult without a booking); with
        /// <paramref name="refreshConfigs"/> the legs also reload their carriers, and with
        /// <paramref name="sendEvent"/> the view is told the travellers changed.
        /// </summary>
        public void RefreshRailPassengers(bool refreshConfigs, bool sendEvent)
        {
            BookingFile bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            var passengers = new ObservableCollection<IRailPassengerModel>();

            // A null booking file is treated like a booking with no passengers.
            foreach (Person person in bookingFile?.Passengers ?? Enumerable.Empty<Person>())
            {
                // Numbers are 1-based in booking order, so the third person gets 3. That number
                // identifies both the row's loyalty entry and the entries the discount cards page
                // returns for it.
                int number = passengers.Count + 1;
                IRailPassengerModel passenger = PnrAssistContainer.Instance.Resolve<IRailPassengerModel>();
                passenger.SelectedPassengerTypeValue = person.PassengerType.ToCode(person.SpecificPassengerTypeCode);
                passenger.PassengerNumber = number;
                // The loyalty entry's name is the last name, a slash and the first name, and the
                // entry carries the row's number and passenger type code.
                passenger.RailLoyaltyPassengerModel = new List<RailLoyaltyPassenger> { new RailLoyaltyPassenger($"{person.LastName}/{person.FirstName}", number, passenger.SelectedPassengerTypeValue) };
                passengers.Add(passenger);
            }

            // Without a booking or without passengers there is still one row. It is numbered 1,
            // named from DEFAULT_PASSENGER_NAME with 1, and keeps the passenger type value the
            // container gave it.
            if (!passengers.Any())
            {
                IRailPassengerModel adult = PnrAssistContainer.Instance.Resolve<IRailPassengerModel>();
                adult.PassengerNumber = 1;
                adult.RailLoyaltyPassengerModel = new List<RailLoyaltyPassenger> { new RailLoyaltyPassenger(string.Format(Resources.DEFAULT_PASSENGER_NAME, 1), 1, adult.SelectedPassengerTypeValue) };
                passengers.Add(adult);
            }

            // Replacing the list discards any card selections made on the earlier rows.
            this.PassengersSelectionViewModel.PassengerParametersList = passengers;

            if (refreshConfigs)
            {
                // Legs reload their carrier lists only when asked; both callers in this class pass
                // false.
                foreach (IRailLegModel leg in this.RailSearchParametersList)
                {
                    leg.SetCarriersLists();
                }
            }

            if (sendEvent)
            {
                // The PassengersSelectionViewModel instance itself is unchanged, so this
                // notification is what makes bindings read the new rows.
                this.OnPropertyChanged("PassengersSelectionViewModel");
            }
        }

        /// <summary>
        /// Gives the travellers the cards the rail policy allows them, with the pre-selected ones
        /// chosen (runs off the UI thread once a booking is shown).
        /// </summary>
        public void ExecuteRailCardPolicies(BookingFile bookingFile)
        {
            // Without a booking file, no policies are fetched and the rows keep whatever cards
            // they already had.
            if (bookingFile == null)
            {
                return;
            }

            // A null policy result becomes an empty list, which leaves every traveller without
            // available cards.
            this.railCardPolicies = PolicyIntegrationHelper.Instance.GetRailPolicies() ?? new List<ICardPopulationModel>();

            foreach (IRailPassengerModel passenger in this.PassengersSelectionViewModel.PassengerParametersList)
            {
                // A card with no allowed passenger types (null or empty) fits every traveller.
                // Otherwise the traveller's type code must be listed, so a card that lists only
                // one code is offered only to rows with that code.
                List<ICardPopulationModel> allowed = this.railCardPolicies
                    .Where(c => c.AllowedPTC == null || !c.AllowedPTC.Any() || c.AllowedPTC.Contains(passenger.SelectedPassengerTypeValue))
                    .ToList();
                List<ICardPopulationModel> preselected = allowed.Where(c => c.PreSelectCard).ToList();
                passenger.IsCardPopulationAvailableForPassenger = allowed.Any();
                // The card number field defaults on only when some pre-selected card carries a
                // reference number.
                passenger.CardNumberByDefault = preselected.Any(c => !string.IsNullOrEmpty(c.ReferenceNumber));

                // Pre-selected cards go to the row's first loyalty entry, the one
                // RefreshRailPassengers created, and they are added to whatever that entry already
                // holds.
                SelectedCards cards = passenger.RailLoyaltyPassengerModel.First().SelectedCards;
                foreach (ICardPopulationModel card in preselected)
                {
                    // Only the card's first vendor code is kept, and a card with no vendor codes
                    // gets a null vendor.
                    var selected = new DiscountLoyaltyCardModel
                    {
                        Vendor = card.VendorCode?.FirstOrDefault(),
                        DiscountCode = card.Code,
                        ReferenceNumber = card.ReferenceNumber,
                        PTCAllowed = card.AllowedPTC,
                        DiscountName = card.CardTypeDescription,
                    };

                    // The description is compared with the enum member names. Loyalty and
                    // corporate programme cards get their own lists, and any other or null
                    // description counts as a discount card.
                    if (card.CardTypeDescription == CardTypeDescription.LoyaltyCards.ToString())
                    {
                        cards.LoyaltyCard.Add(selected);
                    }
                    else if (card.CardTypeDescription == CardTypeDescription.CorporateProgramCards.ToString())
                    {
                        cards.CorporateCard.Add(selected);
                    }
                    else
                    {
                        cards.DiscountCard.Add(selected);
                    }
                }
            }
        }

        /// <summary>
        /// The low fare shop entries of the search, one per ticket (search group); each entry's
        /// cards, stations and routing are stored under the entry for the shopping broker, and
        /// the carriers searched under the vendor codes key.
        /// </summary>
        internal List<string> CreateSearchEntries()
        {
            // A new entries service is requested on every call.
            IElsavanEntriesService entriesService = this.crypticFactory.CreateElsavanEntriesService();
            // OfType drops any row that is not an IBasePassengerModel instead of failing on it.
            List<IBasePassengerModel> passengers = this.PassengersSelectionViewModel.PassengerParametersList.OfType<IBasePassengerModel>().ToList();
            // This is one vendor group holding every traveller's loyalty entries, and the same
            // list object is stored with every ticket's entry.
            var cards = new List<RailLoyaltyPassengerByVendor>
            {
                new RailLoyaltyPassengerByVendor { PassengerList = this.PassengersSelectionViewModel.PassengerParametersList.SelectMany(p => p.RailLoyaltyPassengerModel).ToList() },
            };
            var entries = new List<string>();

            // GroupBy keeps the order in which groups first appear. For example, legs in groups 1,
            // 2, 1 give two entries: the first holds the first and third legs, and the second
            // holds the middle leg.
            foreach (IGrouping<SearchGroup, IRailLegModel> ticket in this.RailSearchParametersList.GroupBy(l => l.SearchGroup))
            {
                // Cast throws if a leg does not also implement IAirLegModel.
                List<IAirLegModel> legs = ticket.Cast<IAirLegModel>().ToList();
                string entry = entriesService.CreateRequestedEntry(CrypticEntryType.LowFareShop, legs, passengers);
                // The stations list holds one item per leg of this ticket, in leg order, stored
                // beside the shared cards list.
                CoreHelper.Instance.StoreValueInGeneralStorage(entry, new Dictionary<string, object>
                {
                    { DiscountCardsKey, cards },
                    { StationsKey, ticket.Select(GetStationsModifiers).ToList() },
                });
                entries.Add(entry);
            }

            // A multi-vendor leg contributes all its carrier codes mapped to real carrier codes,
            // and other legs contribute only their selected one. Empty codes are dropped and
            // duplicates removed, and the list covers the whole search rather than one ticket.
            List<string> vendorCodes = this.RailSearchParametersList
                .SelectMany(l => l.MultiVendor ? l.CarrierDataCodes.Select(l.GetRealCarrierCode) : new[] { l.SelectedRailRealCarrierCode })
                .Where(c => !string.IsNullOrEmpty(c))
                .Distinct()
                .ToList();
            // The vendor codes are stored once per call, after all the entries, under a single
            // key.
            CoreHelper.Instance.StoreValueInGeneralStorage(NonLocalizableResources.KEY_VENDORCODES, vendorCodes);

            return entries;
        }

        private static StationsModifiers GetStationsModifiers(IRailLegModel leg)
        {
            // A leg with no modifiers model yields null via stations, default flexibility and
            // connection values, and every flag false.
            IRailModifiersModel modifiers = leg.RailModifiersModel;
            // All four stations, the vias included, are looked up for the leg's selected real
            // carrier, even on multi-vendor legs.
            string vendor = leg.SelectedRailRealCarrierCode;
            return new StationsModifiers(
                FindStation(leg.DepartureStation, vendor),
                FindStation(leg.ArrivalStation, vendor),
                FindStation(modifiers?.SingleVia, vendor),
                FindStation(modifiers?.DoubleVia, vendor),
                modifiers?.FlexibilityCode ?? default(FlexibilityType),
                modifiers?.IsFlexibilitySelected ?? false,
                modifiers?.MaximunConnectionsCode ?? default(Fenvato.Smartpanel.Enumerations.ConnectionType),
                modifiers?.IsConnectionsSelected ?? false,
                modifiers?.IsSingleVia ?? false,
                modifiers?.IsDoubleVia ?? false);
        }

        private static RailStation FindStation(IRailStationModel station, string vendor)
        {
            // This returns the first station with that code for the vendor, or null when there is
            // no match. A null station skips the lookup entirely.
            return station == null ? null : RailStationsHelper.Instance.GetStationsByUCode(station.Code, vendor).FirstOrDefault();
        }

        private void LoadButtons()
        {
            // Search and modify are primary buttons, and cancel itinerary and cancel are not. All
            // four start enabled, and CurrentSearchMode decides which of them are visible.
            this.searchButton = this.CreateButton(Resources.RAILSEARCH_BUTTON_SEARCH, "SPP_RAIL_BUTTON_SEARCH", true, this.ExecuteSearch);
            this.modifyButton = this.CreateButton(Resources.RAILSEARCH_BUTTON_MODIFY, "SPP_RAIL_BUTTON_MODIFY", true, this.ExecuteModify);
            this.cancelItineraryButton = this.CreateButton(Resources.RAILSEARCH_BUTTON_CANCELITINERARY, "SPP_RAIL_BUTTON_CANCELITINERARY", false, this.ExecuteCancelItinerary);
            // The cancel button ignores its command parameter.
            this.cancelButton = this.CreateButton(Resources.RAILSEARCH_BUTTON_CANCEL, "SPP_RAIL_BUTTON_CANCEL", false, m => this.CancelOperation());
            this.CommandButtonsCollection = new ObservableCollection<ISmartPanelButtonModel> { this.searchButton, this.modifyButton, this.cancelItineraryButton, this.cancelButton };
        }

        private ISmartPanelButtonModel CreateButton(string caption, string automationId, bool isPrimary, Action<object> execute)
        {
            ISmartPanelButtonModel button = PnrAssistContainer.Instance.Resolve<ISmartPanelButtonModel>();
            button.ButtonCaption = caption;
            button.AutomationId = automationId;
            button.IsPrimary = isPrimary;
            button.IsEnabled = true;
            button.ButtonCommand = new RelayCommand(execute);
            return button;
        }

        /// <summary>
        /// Sends the search once the tab's bindings pass the rail search rules; the button hands
        /// in the panel's tab control.
        /// </summary>
        private void ExecuteSearch(object parameter)
        {
            // The parameter is expected to be the panel's TabControl, with a selected
            // ITabItemModel whose control is a UserControl. If any link in that chain is missing,
            // the result is null and nothing is sent.
            UserControl tabView = ((parameter as TabControl)?.SelectedItem as ITabItemModel)?.TabItemControl as UserControl;

            // CommitEdit runs the rail search rules and only then writes the edited values back.
            if (tabView?.BindingGroup != null && tabView.BindingGroup.CommitEdit())
            {
                // Entries are built only after validation has passed, so a rejected form stores
                // nothing in general storage.
                PanelCoreHelper.SendCrypticEntriesToTerminal(this.CreateSearchEntries(), false);
            }
        }

        /// <summary>
        /// Searches the changed legs of the booked itinerary: a leg whose stations or date
        /// differ from the booking is replaced.
        /// </summary>
        private void ExecuteModify(object parameter)
        {
            // Legs and operations are paired by index up to the shorter list. Added legs get no
            // operation, and surplus operations keep their earlier values.
            for (int i = 0; i < this.ModifyOperations.Count && i < this.RailSearchParametersList.Count; i++)
            {
                ModifyOperationDetailModel operation = this.ModifyOperations[i];
                IRailLegModel leg = this.RailSearchParametersList[i];
                operation.NewOrigin = leg.FromRail;
                operation.NewDestination = leg.ToRail;
                operation.NewDepartureDateTime = leg.DepartureDate;
                // The action is Replace when any of origin, destination or departure has changed,
                // for example when only the date moved. It is None when all three still match the
                // booking.
                operation.Action = operation.CurrentOrigin == leg.FromRail && operation.CurrentDestination == leg.ToRail && operation.CurrentDepartureDateTime == leg.DepartureDate
                    ? ModifyAction.None
                    : ModifyAction.Replace;
            }

            // Operations are updated before the search is validated, so they reflect the edits
            // even if the search is then not sent. The search itself covers every leg, changed or
            // not.
            this.ExecuteSearch(parameter);
        }

        /// <summary>
        /// Cancels every booked leg of the itinerary through the booking assistant.
        /// </summary>
        private void ExecuteCancelItinerary(object parameter)
        {
            // Every operation is marked Cancel, including those that ExecuteModify had set to None
            // or Replace.
            this.ModifyOperations.ForEach(o => o.Action = ModifyAction.Cancel);
            // The mode, legs and booking reference stay as they are after this call.
            this.modifyService.CancelBound(new ModifyOperationModel
            {
                BookingReference = this.CurrentBookingReference,
                OperationDetails = this.ModifyOperations,
            });
        }

        private void DisplayRailModifiers(object parameter)
        {
            // Only a concrete RailLegModel is accepted; any other parameter does nothing.
            RailLegModel leg = parameter as RailLegModel;
            if (leg == null)
            {
                return;
            }

            // The dialog is created once and found again by its window id. SingleOrDefault throws
            // if two open windows share that id.
            ISmartDialogWindow window = (ISmartDialogWindow)UIHelper.Instance.SmartpointWindows.SingleOrDefault(m => m.SmartWindowID == NonLocalizableResources.RAILSEARCH_MODIFIERSWINDOW_ID);
            if (window == null)
            {
                window = UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResources.RAILSEARCH_MODIFIERSWINDOW_ID);
                window.Owner = (Window)UIHelper.Instance.CurrentSmartTerminalWindow;
                // The view and its view model are built only here, and later openings reuse them,
                // which the casts below rely on.
                window.Content = new RailModifiersView { DataContext = new RailModifiersViewModel() };
                window.ResizeMode = ResizeMode.NoResize;
                window.SizeToContent = SizeToContent.WidthAndHeight;
            }

            window.Title = Resources.RAIL_MODIFIERS;
            RailModifiersViewModel modifiers = (RailModifiersViewModel)((RailModifiersView)window.Content).DataContext;
            // The reused view model keeps the last choice, so the apply-to-all flag is reset
            // before each opening.
            modifiers.ApplyToAllSegments = false;
            modifiers.LoadData(leg);

            bool? result = window.ShowDialog();
            // Modifiers are copied only when the dialog closes with true and apply-to-all is set.
            // Cancelling or a false result changes no other leg.
            if (result.HasValue && result.Value && modifiers.ApplyToAllSegments)
            {
                foreach (IRailLegModel other in this.RailSearchParametersList.Where(l => l != leg))
                {
                    // Each other leg gets its own deep copy, so later edits to one leg's modifiers
                    // do not reach the others.
                    other.RailModifiersModel = modifiers.CurrentRailModifiersModel.DeepCopy();
                }
            }
        }

        /// <summary>
        /// Shows the discount cards page for a traveller and keeps the cards chosen there.
        /// </summary>
        private void DisplayDiscountCards(object parameter)
        {
            // Any parameter that is not a passenger row does nothing.
            IRailPassengerModel passenger = parameter as IRailPassengerModel;
            if (passenger == null)
            {
                return;
            }

            List<IRailPassengerModel> passengers = this.PassengersSelectionViewModel.PassengerParametersList.ToList();
            // The page receives every traveller's entries in one vendor group, plus the number of
            // the row to show, so it displays that row among all of them.
            var discounts = new DiscountSerializer
            {
                RailLoyaltyPassengerByVendor = new ObservableCollection<RailLoyaltyPassengerByVendor>
                {
                    new RailLoyaltyPassengerByVendor { PassengerList = passengers.SelectMany(p => p.RailLoyaltyPassengerModel).ToList() },
                },
                PassengerToShow = passenger.PassengerNumber,
            };

            // The policies sent are whatever ExecuteRailCardPolicies last loaded, or an empty list
            // if it has not run.
            string result = this.multidiscountViewService.InitializeChromium(JsonConvert.SerializeObject(discounts), JsonConvert.SerializeObject(this.railCardPolicies));
            // An empty result means nothing is applied. Non-empty text that is not valid JSON
            // makes DeserializeObject throw.
            DiscountSerializer chosen = string.IsNullOrEmpty(result) ? null : JsonConvert.DeserializeObject<DiscountSerializer>(result);
            List<RailLoyaltyPassenger> chosenPassengers = chosen?.RailLoyaltyPassengerByVendor?.FirstOrDefault()?.PassengerList;
            if (chosenPassengers == null)
            {
                return;
            }

            foreach (IRailPassengerModel row in passengers)
            {
                // Rows are matched by number. If the result holds entries numbered 2 only, row 2
                // takes them and row 1 keeps its old cards.
                List<RailLoyaltyPassenger> rowCards = chosenPassengers.Where(c => c.Number == row.PassengerNumber).ToList();
                if (rowCards.Any())
                {
                    row.RailLoyaltyPassengerModel = rowCards;
                }
            }
        }
    }
}
