/*
 * Shows one priced shopping option in a pop-up and closes that pop-up on a timer or on request.
 * LoadData copies fares, totals, segments, button commands and visibility flags from a shopping
 * option view model into properties that raise change notifications. The overload of
 * LoadDataFromShopOption is picked at run time from the option's concrete type. A one-shot timer
 * started in the constructor closes the pop-up after the interval unless StopCloseTimer or
 * ResetCloseTimer intervene, and ShowMoreOptions switches to the terminal control and closes it at
 * once. Closing unchecks a toolbar button in the single-window layout and deletes a window in the
 * multi-window layout.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Input;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.FocalpointShopping.Module.Std.ViewModels;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Views;
using Fenvato.Smartpoint.FocalpointShopping.Module.SharedServices.ViewModels;
using Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.ViewModels;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.ViewModels
{
    public class ShopOptionViewModel : ViewModelBase
    {
        /// <summary>
        /// In milliseconds, so 60000 gives the pop-up 60 seconds before it closes itself.
        /// </summary>
        private const int CloseCommandButtonPopUpInterval = 60000;

        private bool displaySegments;
        private bool displayFares;
        private bool displayTripQuotesButton;
        private bool displayBookButton;
        private bool displayRebookButton;
        /// <summary>
        /// Set by LoadDataFromShopOption as the negation of IsUnbookedRequest, then read by
        /// LoadData to decide the title suffix, so it must be read only after that call.
        /// </summary>
        private bool isLowFareShopFromBookedItinerary;
        private string titleToDisplay;
        private string totalFareAmount;
        private string totalBaseFareAmount;
        private string totalTaxAmount;
        private string currencyCode;
        private string bookButtonCaption;
        /// <summary>
        /// Kept from LoadData for ChangeToFocalShoppingTab; when it is null, showing more options
        /// skips the tab switch and only closes the pop-up.
        /// </summary>
        private TEControl terminalControlToDisplay;
        private Collection<SegmentViewModel> segmentsCollection;
        private Collection<FareViewModel> faresCollection;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why its handler
        /// marshals to the main window's dispatcher.
        /// </summary>
        private Timer closeCommandButtonPopUpTimer;
        private RelayCommand showMoreOptionsCommand;

        /// <summary>
        /// All display flags start false, so nothing is shown until LoadData runs, but the close
        /// countdown begins here at construction and not when data is loaded.
        /// </summary>
        public ShopOptionViewModel()
        {
            displayFares = false;
            displayTripQuotesButton = false;
            displaySegments = false;
            displayBookButton = false;
            displayRebookButton = false;
            bookButtonCaption = string.Empty;
            segmentsCollection = new Collection<SegmentViewModel>();
            faresCollection = new Collection<FareViewModel>();
            // AutoReset false makes the timer fire once; only ResetCloseTimer starts it again.
            closeCommandButtonPopUpTimer = new Timer
            {
                AutoReset = false,
                Interval = CloseCommandButtonPopUpInterval
            };
            closeCommandButtonPopUpTimer.Elapsed += CloseCommandButtonPopUpTimer;
            closeCommandButtonPopUpTimer.Start();
        }

        public bool DisplaySegments
        {
            get
            {
                return displaySegments;
            }
            set
            {
                displaySegments = value;
                OnPropertyChanged("DisplaySegments");
            }
        }

        public bool DisplayFares
        {
            get
            {
                return displayFares;
            }
            set
            {
                displayFares = value;
                OnPropertyChanged("DisplayFares");
            }
        }

        public bool DisplayTripQuotesButton
        {
            get
            {
                return displayTripQuotesButton;
            }
            set
            {
                displayTripQuotesButton = value;
                OnPropertyChanged("DisplayTripQuotesButton");
            }
        }

        public bool DisplayBookButton
        {
            get
            {
                return displayBookButton;
            }
            set
            {
                displayBookButton = value;
                OnPropertyChanged("DisplayBookButton");
            }
        }

        public bool DisplayRebookButton
        {
            get
            {
                return displayRebookButton;
            }
            set
            {
                displayRebookButton = value;
                OnPropertyChanged("DisplayRebookButton");
            }
        }

        public string TitleToDisplay
        {
            get
            {
                return titleToDisplay;
            }
            set
            {
                titleToDisplay = value;
                OnPropertyChanged("TitleToDisplay");
            }
        }

        public string TotalFareAmount
        {
            get
            {
                return totalFareAmount;
            }
            set
            {
                totalFareAmount = value;
                OnPropertyChanged("TotalFareAmount");
            }
        }

        public string TotalBaseFareAmount
        {
            get 
            {
                return totalBaseFareAmount;
            }
            set 
            { 
                totalBaseFareAmount = value;
                OnPropertyChanged("TotalBaseFareAmount");
            }
        }

        public string TotalTaxAmount
        {
            get 
            { 
                return totalTaxAmount;
            }
            set 
            {
                totalTaxAmount = value;
                OnPropertyChanged("TotalTaxAmount");
            }
        }

        public string CurrencyCode
        {
            get 
            { 
                return currencyCode; 
            }
            set 
            { 
                currencyCode = value;
                OnPropertyChanged("CurrencyCode");
            }
        }

        public string BookButtonCaption
        {
            get
            {
                return bookButtonCaption;
            }
            set
            {
                bookButtonCaption = value;
                OnPropertyChanged("BookButtonCaption");
            }
        }

        public Collection<SegmentViewModel> SegmentsCollection
        {
            get
            {
                return segmentsCollection;
            }
            set
            {
                segmentsCollection = value;
                OnPropertyChanged("SegmentsCollection");
            }
        }

        public Collection<FareViewModel> FaresCollection
        {
            get
            {
                return faresCollection;
            }
            set
            {
                faresCollection = value;
                OnPropertyChanged("FaresCollection");
            }
        }

        public ICommand BookCommand { get; set; }

        public ICommand RebookCommand { get; set; }

        public ICommand AddToTripQuotesCommand { get; set; }

        /// <summary>
        /// Created on first read and the same instance is returned afterwards.
        /// </summary>
        public ICommand ShowMoreOptionsCommand
        {
            get
            {
                return showMoreOptionsCommand ?? ( showMoreOptionsCommand = new RelayCommand(a => ShowMoreOptions()));
            }
        }

        /// <summary>
        /// Fares load first, then segments and buttons through the type-matched overload, then the
        /// title may get a suffix. If there are no fares, only the visibility flags are cleared.
        /// </summary>
        public void LoadData(Plugins.FocalpointShopping.ViewModels.ShoppingOptionViewModelBase shopOptionViewModelBase, TEControl lastTeControl, bool existFirstShopOption, bool isFirstShopOption)
        {
            terminalControlToDisplay = lastTeControl;
            if (shopOptionViewModelBase != null
                && shopOptionViewModelBase.ShopOption != null
                && shopOptionViewModelBase.ShopOption.FareQuote != null
                && shopOptionViewModelBase.ShopOption.FareQuote.Fares != null
                && shopOptionViewModelBase.ShopOption.FareQuote.Fares.Any())
            {
                LoadFares(shopOptionViewModelBase);
                // The dynamic cast binds at run time to the most specific LoadDataFromShopOption
                // overload for the object's actual type; an object matching none of the three
                // overloads throws a runtime binder exception.
                LoadDataFromShopOption((dynamic)shopOptionViewModelBase);
                // Example: for a booked-itinerary shop with no first option, the "no valid fare"
                // text is appended; with a first option, every option except the first gets the
                // "lowest fare is not on booked itinerary" text.
                if(isLowFareShopFromBookedItinerary)
                {
                    if(!existFirstShopOption)
                    {
                        // The += appends to whatever title is already set, so calling LoadData
                        // twice on the same instance appends the suffix twice.
                        TitleToDisplay += string.Format(" ({0})", Resources.PRICEASONETICKET_LABEL_NO_VALID_FARE_FOUND_FOR_BOOKED_ITINERARY);
                    }
                    else if(!isFirstShopOption)
                    {
                        TitleToDisplay += string.Format(" ({0})", Resources.PRICEASONETICKET_LABEL_LOWEST_FARE_IS_NOT_ON_BOOKED_ITINERARY);
                    }
                }
            }
            else
            {
                // Titles, amounts and collections keep any earlier values; only the flags that
                // show them are turned off.
                ShowNoFareFoundMessage();
            }
        }

        internal void StopCloseTimer()
        {
            closeCommandButtonPopUpTimer.Stop();
        }

        /// <summary>
        /// Stopping before starting makes the full interval count again from now instead of
        /// continuing the old countdown.
        /// </summary>
        internal void ResetCloseTimer()
        {
            StopCloseTimer();
            closeCommandButtonPopUpTimer.Start();
        }

        private void LoadDataFromShopOption(Fenvato.Smartpoint.FocalpointShopping.Module.Std.ViewModels.ShoppingOptionViewModel shopOptionViewModel)
        {
            // The option is cast to the base type to reach SegmentList, and each entry is reduced
            // to its air segment.
            LoadSegments(((Plugins.FocalpointShopping.ViewModels.ShoppingOptionViewModelBase)shopOptionViewModel).SegmentList.Select(s => s.Segment).ToList());
            SetButtonCommands(shopOptionViewModel.BookCommand, Resources.PRICEASONETICKET_BUTTON_BOOK, shopOptionViewModel.RebookCommand, shopOptionViewModel.AddToWishlistCommand);
            SetButtonsVisibility(shopOptionViewModel.IsBookLinkVisible, shopOptionViewModel.IsRebookLinkVisible, shopOptionViewModel.IsTripQuotesLoaded);
            // True when the request was not marked as unbooked, which drives the title suffixes in
            // LoadData.
            isLowFareShopFromBookedItinerary = !shopOptionViewModel.IsUnbookedRequest; 
        }

        private void LoadDataFromShopOption (Fenvato.Smartpoint.FocalpointShopping.Module.SharedServices.ViewModels.ShoppingOptionViewModel shopOptionViewModel)
        {
            LoadSegments(((Plugins.FocalpointShopping.ViewModels.ShoppingOptionViewModelBase)shopOptionViewModel).SegmentList.Select(s => s.Segment).ToList());
            SetButtonCommands(shopOptionViewModel.BookCommand, Resources.PRICEASONETICKET_BUTTON_BOOK, shopOptionViewModel.RebookCommand, shopOptionViewModel.AddToWishlistCommand);
            SetButtonsVisibility(shopOptionViewModel.IsBookLinkVisible, shopOptionViewModel.IsRebookLinkVisible, shopOptionViewModel.IsTripQuotesLoaded);
            isLowFareShopFromBookedItinerary = !shopOptionViewModel.IsUnbookedRequest;
        }

        /// <summary>
        /// The rail variant labels the button "Select" instead of "Book". Book and wishlist
        /// commands are read through the rail type, while rebook and the visibility flags are read
        /// through the standard view model type of the same object.
        /// </summary>
        private void LoadDataFromShopOption(APIRailShoppingOptionViewModel shopOptionViewModel)
        {
            var stdShopOptionViewModel = (Fenvato.Smartpoint.FocalpointShopping.Module.Std.ViewModels.ShoppingOptionViewModel)shopOptionViewModel;
            LoadSegments(((Plugins.FocalpointShopping.ViewModels.ShoppingOptionViewModelBase)shopOptionViewModel).SegmentList.Select(s => s.Segment).ToList());
            SetButtonCommands(shopOptionViewModel.BookCommand, Resources.PRICEASONETICKET_BUTTON_SELECT, stdShopOptionViewModel.RebookCommand, shopOptionViewModel.AddToWishlistCommand);
            SetButtonsVisibility(stdShopOptionViewModel.IsBookLinkVisible, stdShopOptionViewModel.IsRebookLinkVisible, stdShopOptionViewModel.IsTripQuotesLoaded);
            isLowFareShopFromBookedItinerary = !stdShopOptionViewModel.IsUnbookedRequest;
        }        

        /// <summary>
        /// Builds a fresh collection and replaces the property, because Collection&lt;T&gt; raises
        /// no change events and only the replacement notifies bindings. An empty list leaves
        /// DisplaySegments false.
        /// </summary>
        private void LoadSegments(System.Collections.Generic.List<TravelData.AirSegment> airSegments)
        {
            var segments = new Collection<SegmentViewModel>();
            foreach (var s in airSegments)
            {
                segments.Add(new SegmentViewModel(s));
            }
            DisplaySegments = segments.Any();
            SegmentsCollection = segments;
        }

        /// <summary>
        /// The guard in LoadData guarantees Fares is non-null with at least one entry here. Amounts
        /// are formatted with ToPrice, while the currency code is passed through unchanged.
        /// </summary>
        private void LoadFares(Plugins.FocalpointShopping.ViewModels.ShoppingOptionViewModelBase shopOptionViewModel)
        {
            var fares = new Collection<FareViewModel>();
            foreach (var f in shopOptionViewModel.ShopOption.FareQuote.Fares)
            {
                fares.Add(new FareViewModel(f));
            }
            DisplayFares = fares.Any();
            FaresCollection = fares;
            TotalFareAmount = shopOptionViewModel.ShopOption.FareQuote.TotalFareAmount.ToPrice();
            TotalBaseFareAmount = shopOptionViewModel.ShopOption.FareQuote.TotalBaseFareAmount.ToPrice();
            TotalTaxAmount = shopOptionViewModel.ShopOption.FareQuote.TotalTaxAmount.ToPrice();
            CurrencyCode = shopOptionViewModel.ShopOption.FareQuote.TotalFareCurrency;
        }

        /// <summary>
        /// The add-to-trip-quotes button is given the option's wishlist command.
        /// </summary>
        private void SetButtonCommands(ICommand bookCommand, string bookButtonText, ICommand rebookCommand, ICommand addToTripQuoteCommand)
        {
            // These are auto-properties, so assigning them raises no change notification, unlike
            // the caption and display flags.
            BookCommand = bookCommand;
            BookButtonCaption = bookButtonText;
            RebookCommand = rebookCommand;
            AddToTripQuotesCommand = addToTripQuoteCommand;
        }

        /// <summary>
        /// The trip quotes button is shown when the option reports its trip quotes as loaded.
        /// </summary>
        private void SetButtonsVisibility(bool showBookButton, bool showRebookButton, bool showAddToTripQuoteButton)
        {
            DisplayBookButton = showBookButton;
            DisplayRebookButton = showRebookButton;
            DisplayTripQuotesButton = showAddToTripQuoteButton;
        }

        private void ShowNoFareFoundMessage()
        {
            DisplaySegments = false;
            DisplayFares = false;
            DisplayBookButton = false;
            DisplayRebookButton = false;
            DisplayTripQuotesButton = false;
        }

        /// <summary>
        /// The terminal is switched before the pop-up is closed, in that order.
        /// </summary>
        private void ShowMoreOptions()
        {
            ChangeToFocalShoppingTab();
            CloseCommandButtonPopUp();
        }

        private void ChangeToFocalShoppingTab()
        {
            if (terminalControlToDisplay != null)
            {
                // In the single-window layout, the tab holding the stored control is selected,
                // resized and laid out, and tabs are renamed. Focus is then set at ApplicationIdle
                // priority so it runs after pending layout work.
                if (!UIHelper.Instance.IsMultiWindowLayout)
                {
                    UIHelper.Instance.CurrentCloseableTabItem.TETabControl.SelectedItem = terminalControlToDisplay.CloseableTabItem;
                    UIHelper.Instance.CurrentCloseableTabItem.TETabControl.SizingMethod(true, false, false, 0);
                    UIHelper.Instance.CurrentCloseableTabItem.TETabControl.UpdateLayout();
                    UIHelper.Instance.RenameAllTabItemsInTEControl(UIHelper.Instance.CurrentCloseableTabItem.TETabControl);
                    // Dispatcher.Invoke blocks until the focus action has run.
                    UIHelper.Instance.CurrentCloseableTabItem.TETabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new System.Action(() =>
                        {
                            UIHelper.Instance.SetFocusToTopTEControl(terminalControlToDisplay.DoubleTEControl, false);
                        }));
                }
                else
                {
                    // In the multi-window layout, there are no tabs to select, so the control is
                    // laid out, focused and made the current control directly.
                    terminalControlToDisplay.UpdateLayout();
                    UIHelper.Instance.SetFocusToTEControl(terminalControlToDisplay);
                    UIHelper.Instance.CurrentTEControl = terminalControlToDisplay;
                }
            }
        }

        private void CloseCommandButtonPopUp()
        {
            var window = UIHelper.Instance.CurrentSmartTerminalWindow;

            // In the single-window layout, the pop-up is tied to a toggle button on the command
            // toolbar, and only the first matching button is unchecked.
            if(!UIHelper.Instance.IsMultiWindowLayout)
            {
                var buttons = window.CommandToolbar;

                if (buttons != null && buttons.Any(c => c is PriceAsOneTicketCommandToolbarButtonView))
                {
                    var currentPriceAsOneTicketButton = (PriceAsOneTicketCommandToolbarButtonView)buttons.First(c => c is PriceAsOneTicketCommandToolbarButtonView);
                    window.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(() => currentPriceAsOneTicketButton.IsChecked = false));
                }
            }
            else
            {
                // In the multi-window layout, the pop-up window is identified by an ID equal to
                // the button tooltip resource, and it is deleted only if one with that ID exists.
                if(UIHelper.Instance.SmartpointWindows.Any(x => x.SmartWindowID == Resources.PRICEASONETICKET_COMMANDBUTTON_TOOLTIP))
                {
                    UIHelper.Instance.CurrentWindowsManager.DeleteSmartpointWindow(Resources.PRICEASONETICKET_COMMANDBUTTON_TOOLTIP);
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread, so closing is marshalled synchronously onto the main window's UI
        /// thread.
        /// </summary>
        private void CloseCommandButtonPopUpTimer(object sender, ElapsedEventArgs e)
        {
            UIHelper.Instance.MainWindow.Dispatcher.Invoke(new System.Action(CloseCommandButtonPopUp));
        }
    }
}
