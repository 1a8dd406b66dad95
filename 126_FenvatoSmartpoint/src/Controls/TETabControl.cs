/*
 * Hosts the terminal tabs and wires every window-level menu and keyboard command to its handler.
 * The constructor adds a first, non-closable tab and hooks the selection, load and close events;
 * when the control loads, it binds tab commands on the owning user control and global commands on
 * the parent window. Tab widths are set through SizingMethod. Adding or closing a tab works out a
 * shared width for the unselected tabs, and a selection change gives the chosen tab the fixed
 * selected width. Tab removal, focus moves and browser or dialog windows all go through the
 * UIHelper and CoreHelper singletons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.ComponentModel;
using System.Linq;
using System.Configuration;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Search.Views;
using Fenvato.Smartpoint.Controls.Search.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.Controls.Search.Helpers;
using Fenvato.Smartpoint.Controls.Search.Models;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Tab strip whose items are CloseableTabItem instances, each holding terminal controls. It
    /// raises PropertyChanged for the width and visibility properties that bindings read.
    /// </summary>
    public class TETabControl : TabControl, INotifyPropertyChanged
    {
        #region Constructors

       /// <summary>
       /// Needs a user control that is not null. Loaded, the close handler and the sizing code all
       /// dereference SmartpointUserControl, so it must be set before any of them run.
       /// </summary>
       public TETabControl(SmartpointUserControl userControl)
        {
            // The selected-tab width starts at 136 and is not changed anywhere in this class; only
            // WidthUnSelectedTab is recomputed.
            widthSelectedTab = 136;

            this.SmartpointUserControl = userControl;

            // The first tab hides its close button, so CloseTab cannot remove it through its own
            // button. Header and Tag both take the same CoreHelper.Instance.SOM value.
            this.Items.Add(new CloseableTabItem(this) { CloseButtonVisibility = false,
                                                        Header = Helpers.Core.CoreHelper.Instance.SOM,
                                                        Tag = Helpers.Core.CoreHelper.Instance.SOM });

            // CloseTabEvent is a routed event raised by a child tab item, so a single handler on
            // the tab control catches the close request from every tab.
            this.AddHandler(CloseableTabItem.CloseTabEvent, new RoutedEventHandler(this.CloseTab));
            // Event wiring is skipped in the designer, so selection and load logic run only in the
            // live application.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Loaded += TETabControlLoaded;
                this.SelectionChanged +=TeTabControlSelectionChanged;
                // Items.CurrentChanged is routed to the same handler, so a change of the
                // collection's current item also resizes the tabs.
                this.Items.CurrentChanged +=TeTabControlSelectionChanged;
            }
        }

        #endregion
        #region Private members

        /// <summary>
        /// This runs both for SelectionChanged and for Items.CurrentChanged. The selected index is
        /// read from this control, so it does not depend on the sender.
        /// </summary>
        void TeTabControlSelectionChanged(object sender, EventArgs eventArgs)
        {
            // Passing only the selection flag picks the selection branch of SizingMethod with the
            // current index. When nothing is selected, the index is -1 and nothing is resized.
            SizingMethod(false, false, true, this.SelectedIndex);
        }

        /// <summary>
        /// Runs after the control enters the visual tree, because finding the parent window and
        /// adding command bindings needs the tree to exist.
        /// </summary>
        void TETabControlLoaded(object sender, RoutedEventArgs e)
        {
            // rename the tabs
            Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.RenameAllTabItemsInTEControl(this);
            SmartpointUserControl userControl = this.SmartpointUserControl;
            // These three bindings sit on the user control, so the new, remove and next-tab
            // commands resolve only when routed from inside it.
            userControl.CommandBindings.Add(new CommandBinding(SmartpointCommands.NewTerminalTab, NewTerminalTabExecute));
            userControl.CommandBindings.Add(new CommandBinding(SmartpointCommands.RemoveTerminalTab, RemoveTerminalTabExecute));
            userControl.CommandBindings.Add(new CommandBinding(SmartpointCommands.NextTab, NextTabExecute));

            if (userControl.IsInGridView)
            {
                // With a null target, RoutedCommand.Execute routes the grid-view command from the
                // element that has keyboard focus, restoring the grid layout when the user control
                // starts in grid view.
                SmartpointCommands.GridView.Execute(null, null);
            }

            ISmartpointWindow sptWin = UIHelper.Instance.GetParentWindow(this);
            // Every binding from here on is added to the parent window, so the commands work from
            // anywhere in that window. The returned indexes are not used afterwards.
            int saveLocation = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SaveWinLocations, SaveWinLocationsExecute));
            int saveLocations = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SaveWinLocations, SaveWinLocationsExecute));
            int restoreLocations = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.RestoreWinLocations, RestoreWinLocationsExecute));
            int airAvail = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.AirAvailabilitySearchCommand, AirAvailabilitySearchCommandExecute, AirAvailabilitySearchCommandCanExecute));
            int flightShopping = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.FlightShoppingSearchCommand, FlightShoppingSearchCommandExecute, FlightShoppingSearchCommandCanExecute));
            int hotelAvail = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.HotelAvailabilitySearchCommand, HotelAvailabilitySearchCommandExecute, HotelAvailabilitySearchCommandCanExecute));
            int carAvail = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.CarAvailabilitySearchCommand, CarAvailabilitySearchCommandExecute, CarAvailabilitySearchCommandCanExecute));
            int fsAndHotel = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.FlightShoppingAndHotelSearchCommand, FlightShoppingAndHotelSearchCommandExecute, FlightShoppingAndHotelSearchCommandCanExecute));
            int flightSell = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.FlightSellCommand, FlightSellCommandExecute));
            int hotelSell = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.HotelDirectSellCommand, HotelDirectSellCommandExecute));
            int hotelPassSell = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.HotelPassiveSellCommand, HotelPassiveSellCommandExecute));
            int carSell = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.CarDirectSellCommand, CarDirectSellCommandExecute));
            int carPassSell = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.CarPassiveSellCommand, CarPassiveSellCommandExecute));
            int customerInfo = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.CustomerInformationCommand, CustomerInformationCommandExecute));
            int bookingFileRemarks = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.BookingFileRemarksCommand, BookingFileRemarksCommandExecute));
            int specialServices = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SpecialServicesCommand, SpecialServicesCommandExecute, SpecialServicesCommandCanExecute));
            int seatmap = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SeatAssignmentsCommand, SeatAssignmentsCommandExecute, SeatAssignmentsCommandCanExecute));
            int calc = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.Calculator, CalculatorExecute, CalculatorCanExecute));
            // Each shortcut lambda passes a fixed terminal number from 1 to 9. SendFocusToTerminal
            // decides whether that number maps to a tab or to a grid panel.
            int focusTerm1 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal1, (a, b) => { this.SendFocusToTerminal(1); }));
            int focusTerm2 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal2, (a, b) => { this.SendFocusToTerminal(2); }));
            int focusTerm3 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal3, (a, b) => { this.SendFocusToTerminal(3); }));
            int focusTerm4 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal4, (a, b) => { this.SendFocusToTerminal(4); }));
            int focusTerm5 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal5, (a, b) => { this.SendFocusToTerminal(5); }));
            int focusTerm6 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal6, (a, b) => { this.SendFocusToTerminal(6); }));
            int focusTerm7 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal7, (a, b) => { this.SendFocusToTerminal(7); }));
            int focusTerm8 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal8, (a, b) => { this.SendFocusToTerminal(8); }));
            int focusTerm9 = sptWin.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendFocusToTerminal9, (a, b) => { this.SendFocusToTerminal(9); }));

        }

        #endregion
        #region Public members
        public event PropertyChangedEventHandler PropertyChanged;
        private const double SizeFixedTab = 143.0;
        private const double SizeFixedTabPlusSymbol = 166.0;

        private double widthSelectedTab;

        /// <summary>
        /// Chooses a branch from the flags. New or close: the user control's current terminal
        /// width, minus SizeFixedTabPlusSymbol, is split over all tabs but one, capped at
        /// SizeFixedTab. Selection change with an index of 0 or more: the tab at that index gets
        /// the selected width. Both branches then resize the unselected tabs.
        /// </summary>
        public void SizingMethod(bool isNewTab = false, bool isCloseTab = false, bool isSelecTedChanged = false, int index = 0)
        {
            if (isNewTab || isCloseTab)
            {
               // Example: a width of 800 with 4 tabs gives (800-166)/3 = 211.3, which is capped to
               // 143. A width of 500 with 4 tabs gives 334/3 = 111.3, which is kept.
               double newSize = (SmartpointUserControl.CurrentTEControl.Width - SizeFixedTabPlusSymbol) / (Items.Count - 1);
                this.WidthUnSelectedTab = newSize < SizeFixedTab ? newSize : SizeFixedTab;
                SizeUnSelectedTab();
            }
            else if (isSelecTedChanged && index > -1)
            {
                // Items[index] is read directly, so the index must be inside the collection. The
                // caller's check excludes only -1.
                SizeCloseItem(Items[index]);
                SizeUnSelectedTab();
            }
        }

        private void SizeUnSelectedTab()
        {
           // The Where clause reads IsSelected on each item, so the tab just marked selected by
           // SizeCloseItem keeps its own width.
           foreach (TabItem thisItem in  Items.Cast<TabItem>().Where(thisItem => !thisItem.IsSelected))
           {
               thisItem.Width = WidthUnSelectedTab;
           }
        }

        /// <summary>
        /// Items that are not CloseableTabItem are left untouched. Otherwise the item is marked
        /// selected and given WidthSelectedTab.
        /// </summary>
        private void SizeCloseItem(object obj)
        {
            CloseableTabItem item = obj as CloseableTabItem;
            if (item != null)
            {
                item.IsSelected = true;
                item.Width = WidthSelectedTab;
            }
        }

        public virtual string DisplayName { get; protected set; }

        public SmartpointUserControl SmartpointUserControl { get; internal set; }

        public override string ToString()
        {
            // The text is built from the control's Name, so an unnamed control yields just the
            // prefix.
            return "tabItem#" + this.Name;
        }
        #region Menu item click event handlers
        public void BookingFileRemarksCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the booking file remarks window with the argument 0.
            CreateBookingFileRemarkWindow.BookingFileRemarksWindow(0);
            return;
        }

        public void SaveWinLocationsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes an empty string to the window-location save helper.
            UIHelper.Instance.SaveWindowLocations(string.Empty);
        }
        public void RestoreWinLocationsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            UIHelper.Instance.RestoreWindowLocations();
        }
        public void SeatAssignmentsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The seat-map command runs as a plugin command, looked up by its non-localizable
            // command name.
            CoreHelper.Instance.InvokePluginCommand(Properties.NonLocalizableResources.COMMAND_SEAT_MAP);
        }
        private void SeatAssignmentsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The seat-map command is enabled only while SeatMapHelper.CanExecuteSeatMap is true;
            // WPF re-queries this when it re-evaluates command state.
            e.CanExecute = SeatMapHelper.CanExecuteSeatMap;
        }
        public void FlightSellCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CreateFlightSellWindow.FlightDirectPassiveSellWindow();
            return;
        }
        public void CustomerInformationCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // A user setting chooses between the newer customer information window, opened on the
            // Name tab, and the older screen.
            if (Properties.Settings.Default.ShowNewCIScreen)
            {
                CreateCustomerInformationWindow.CustomerInformationWindow(TravelData.Helpers.CustomerInformationTabs.Name);
            }
            else
            {
                CreateCustomerInformationWindow.ShowCustomerInformation();
            }
            return;
        }
        public void HotelDirectSellCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CreateHotelSellWindow.HotelDirectSellModifyWindow();
            return;
        }
        public void HotelPassiveSellCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CreateHotelSellWindow.HotelPassiveSellWindow();
            return;
        }
        public void CarDirectSellCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CreateCarSellWindow.CarDirectSellModifyWindow();
        }
        public void CarPassiveSellCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CreateCarSellWindow.CarPassiveSellWindow();
        }
        public void SpecialServicesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CreateSpecialServiceWindow.SpecialServiceWindow(0);
        }
        private void SpecialServicesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabling follows ViewPointHelper.CanExecuteSpecialServices each time WPF re-queries
            // command state.
            e.CanExecute = ViewPointHelper.CanExecuteSpecialServices;
        }

        // QUIT
        public void QuitApplicationMenuClickExecute()
        {
            // The shutdown flag is stored in the application properties before shutdown begins, so
            // code that runs during shutdown can tell a user quit from other closes. The helper's
            // result is discarded.
            Application.Current.Properties[Properties.HelperConstants.ShutDownApplication] = true;
            // ReSharper disable once UnusedVariable
            bool retVal = UIHelper.Instance.ShutDownSmartPoint();
 
        }

        public void AirAvailabilitySearchCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Each search handler builds a container from a fresh view model, a control type, two
            // null arguments and the search delegate, then opens it in a search window with a
            // localized title. The two air searches differ only in the control type and the
            // delegate.
            AirAvailabilityAndFsContainerControl container = SearchHelper.CreateAirAvailabilityAndFsContainerControl(
                new AirAvailabilityAndFsContainerViewModel(),
                AirAvailabilityAndFsControlType.AirAvailability,
                null,
                null,
                AirAvailabilityAndFsSearchHelper.AirAvailabilitySearch);
            SearchHelper.OpenSearchWindow(container, Properties.Resources.AIR_AVAILABILITY_SEARCH_TITLE);
        }

        public void CarAvailabilitySearchCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Car and hotel searches share the facilities container; the view model and search
            // function choose which search runs.
            FacilitiesSearch container = SearchHelper.CreateFacilitesContainer(
                         new CarSearchViewModel(),
                         null,
                         null,
                         CarSearchHelper.DoCarSearchFunc);
            SearchHelper.OpenSearchWindow(container, Properties.Resources.CAR_AVAILABILITY_SEARCH_TITLE);
        }

        public void FlightShoppingSearchCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            AirAvailabilityAndFsContainerControl container = SearchHelper.CreateAirAvailabilityAndFsContainerControl(
                new AirAvailabilityAndFsContainerViewModel(),
                AirAvailabilityAndFsControlType.FocalpointShopping,
                null,
                null,
                AirAvailabilityAndFsSearchHelper.FocalpointShoppingSearch);
            SearchHelper.OpenSearchWindow(container, Properties.Resources.FOCALPOINT_SHOPPING_SEARCH_TITLE);
        }

        public void HotelAvailabilitySearchCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            FacilitiesSearch container = SearchHelper.CreateFacilitesContainer(
                         new HotelSearchViewModel(),
                         null,
                         null,
                         HotelSearchHelper.DoHotelSearchFunc);
            SearchHelper.OpenSearchWindow(container, Properties.Resources.HOTEL_AVAILABILITY_SEARCH_TITLE);
        }

        public void FlightShoppingAndHotelSearchCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            FsAndHotelContainerControl container = SearchHelper.CreateFsAndHotelContainerControl(
                AirAvailabilityAndFsControlType.FocalpointShopping,
                null,
                null,
                FsAndHotelSearchHelper.Instance.DoSearchFsAndHotel);
            SearchHelper.OpenSearchWindow(container, Properties.Resources.FS_AND_HOTEL_SEARCH_TITLE);
        }

        private void FlightShoppingAndHotelSearchCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The combined search is enabled only when both the shopping plugin and the hotel
            // availability plugin are present.
            e.CanExecute = AirAvailabilityAndFsSearchHelper.IsFocalpointShoppingPluginPresent()
                && HotelSearchHelper.IsHotelAvailabilityPluginPresent();
        }

        public void AboutMenuClickExecute()
        {
            // The about box is modal, sized to its content, centered on the owner window of the
            // current terminal and not resizable. ShowDialog blocks until it closes.
            ISmartDialogWindow messageWindow = UIHelper.Instance.CreateNewSmartDialogWindow("aboutAppWindow");
            messageWindow.Content = new SmartpointAboutInformation();
            messageWindow.SizeToContent = SizeToContent.WidthAndHeight;
            messageWindow.Title = Properties.Resources.ABOUT_SMARTPOINT_WINDOW_TITLE;
            messageWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.GetParentWindow());
            messageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            messageWindow.ResizeMode = ResizeMode.NoResize;
            // ReSharper disable once UnusedVariable
            bool? retVal = messageWindow.ShowDialog();
            return;
        }

        public void AppSettingsMenuClickExecute()
        {
            // The settings dialog is modal and centered on the screen. No owner is set, unlike the
            // about box.
            ISmartpointWindow settingsWindow = UIHelper.Instance.CreateNewSmartDialogWindow("appSettingsWindow");
            settingsWindow.Title = Properties.Resources.APPLICATION_SETTINGS_WINDOW_TITLE;
            settingsWindow.ResizeMode = ResizeMode.NoResize;
            settingsWindow.SizeToContent = SizeToContent.WidthAndHeight;
            settingsWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Views.AppSettings appSettings = new Views.AppSettings();
            settingsWindow.Content = appSettings;
            // ReSharper disable once UnusedVariable
            bool? retVal = settingsWindow.ShowDialog();
        }

        public void ResetWindowPositionsMenuClickExecute()
        {
            CoreHelper.Instance.ResetWindowsPositionsAndSettings();
        }

        public void ResetAllSettingsMenuClickExecute()
        {
            CoreHelper.Instance.ResetAllSettings();
        }

        public void CalculatorExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // ReSharper disable once UnusedVariable - unused result is intentional in this case
            Dictionary<string, object> result = CoreHelper.Instance.InvokePluginCommand(Properties.Settings.Default.CommandCalculator);
        }

        #endregion

        #endregion

        #region Protected members
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is read once into the null check and the call, as the code stands; with
            // no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region Public Properties

        public bool IsInDesignMode
        {
            get
            {
                return IsInDesignModeStatic;
            }
        }
        /// <summary>
        /// Bindings use this to show or collapse the control that adds a new tab;
        /// NewTerminalTabExecute collapses it when the tab limit is reached.
        /// </summary>
        public System.Windows.Visibility CanTabIsVisible
        {
            get
            {
                return  canTabIsVisible;
            }
            set
            {
                canTabIsVisible = value;
                this.OnPropertyChanged("CanTabIsVisible");
            }
        }

        /// <summary>
        /// Computed once and cached in a static field, so every instance shares the answer. It
        /// reads the default value of the design-mode property's metadata for FrameworkElement.
        /// </summary>
        public static bool IsInDesignModeStatic
        {
            get
            {
                if (!isInDesignMode.HasValue)
                {
                    var prop = DesignerProperties.IsInDesignModeProperty;
                    isInDesignMode = (bool)DependencyPropertyDescriptor.FromProperty(prop, typeof(FrameworkElement)).Metadata.DefaultValue;
                }
                return isInDesignMode.Value;
            }
        }
        public double WidthSelectedTab
        {
            get
            {
                return widthSelectedTab;
            }
            set
            {
                widthSelectedTab = value;
                OnPropertyChanged("WidthSelectedTab");
            }
        }
        public double WidthUnSelectedTab
        {
            get
            {
                return widthUnSelectedTab;
            }
            set
            {
                widthUnSelectedTab = value;
                OnPropertyChanged("WidthUnSelectedTab");
            }
        }

        #endregion

        #region Private Fields = Constants for tab widths
        /// <summary>
        /// Null until IsInDesignModeStatic first runs, then holds the cached result for the life of
        /// the process.
        /// </summary>
        private static bool? isInDesignMode;
        private Visibility canTabIsVisible;
        
        //for New Tab width property
        private double widthUnSelectedTab;
        #endregion
        #region Private methods (4-Tab Mgmt)
        /// <summary>
        /// Returns without change once the tab count reaches MaxTabs. The new tab is selected as
        /// the last item, widths are recomputed, and layout is forced before focus moves.
        /// </summary>
        public void NewTerminalTabExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.Items.Count >= Properties.Settings.Default.MaxTabs)
            {
                return;
            }
            // The helper is relied on to add the new item to this control's Items, since the next
            // line selects Items.Count - 1 as the new tab.
            var newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(this);
            this.SelectedIndex = this.Items.Count - 1;
            this.SizingMethod(true, false);
            // UpdateLayout measures and arranges the new tab now, so its terminal exists in the
            // visual tree before focus is set.
            newItem.UpdateLayout();
            // Dispatcher.Invoke is synchronous: this call waits until the dispatcher reaches
            // ApplicationIdle priority, after pending layout and render work, and then focuses the
            // top terminal.
            newItem.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new System.Action(() => UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl)));

            // Checked after the add, so the add button is collapsed exactly when the last allowed
            // tab has just been created.
            if (this.Items.Count == Properties.Settings.Default.MaxTabs)
            {
                this.CanTabIsVisible = Visibility.Collapsed;
            }
        }

        public void NextTabExecute(object sender, ExecutedRoutedEventArgs e)
        {
            TEControl teControl = UIHelper.Instance.CurrentTEControl;

            // Does nothing when no current terminal exists.
            if (teControl is null)
            {
                return;
            }

            // increment
            if (this.SelectedIndex < this.Items.Count - 1)
            {
                // Wraps around. With 3 tabs, index 2 moves to 0 and index 0 moves to 1.
                this.SelectedIndex++;
            }
            else
            {
                this.SelectedIndex = 0;
            }
        }

        public void RemoveTerminalTabExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Removes the tab that owns the current terminal control, not necessarily the one the
            // user clicked.
            this.RemoveTabItem(UIHelper.Instance.CurrentTEControl.CloseableTabItem);
        }

        private void RemoveTabItem(CloseableTabItem tabItem)
        {
            // The index is captured before removal, so after the items shift it points at the tab
            // that followed the closed one.
            int selIndex = tabItem.TETabControl.SelectedIndex;
            UIHelper.Instance.RemoveCloseableTabItem(tabItem);

            // Works on the tab item's own TETabControl rather than this instance.
            TETabControl tc = tabItem.TETabControl;
            
            // if the next tab to select, based on the tab we just closed
            // would exceed the number of tabs left then select the last tab  
            if (!(selIndex < tc.Items.Count))
            {
                selIndex = tc.Items.Count - 1;
            }
            
            tc.SelectedIndex = selIndex;
            // Layout is forced so the selected tab's terminal controls exist before focus is sent
            // to them.
            tc.UpdateLayout();
            CloseableTabItem nextTab = tc.SelectedItem as CloseableTabItem;
            if (nextTab != null)
            {
                Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.SetFocusToTopTEControl(nextTab.DoubleTEControl);
            }

            // now need to rename and resize remaining controls
            Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.RenameAllTabItemsInTEControl(tc);
        }

        // CloseTab is the handler for the CloseTabEvent of CloseableTabItem
        private void CloseTab(object source, RoutedEventArgs args)
        {
            // OriginalSource is the tab item that raised the event; other sources are ignored for
            // removal, but sizing still runs.
            var source1 = args.OriginalSource as CloseableTabItem;
            // Visibility is worked out from the count before the removal below.
            CanTabIsVisible = this.Items.Count > Properties.Settings.Default.MaxTabs ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            if(source1 != null)
            {
                this.RemoveTabItem(source1);
            }
            // Recomputes the unselected width for the new tab count after the item has gone.
            this.SizingMethod(false, true);
        }

        /// <summary>
        /// Allow user to send focus to a specific terminal when the keyboard shortcut is pressed
        /// </summary>
        internal void SendFocusToTerminal(int terminalNumber)
        {
            TEControl terminal = null;
            
            // In grid view the number picks a panel from the list of all terminal controls;
            // otherwise it picks a tab and focuses that tab's top terminal.
            if (this.SmartpointUserControl.IsInGridView)
            {
                // Set focus to the correct terminal object in 4 panel view
                var teControls = Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.GetAllTEControls().ToList();
                // Only numbers 1 to 4 within the list's length act. For example, shortcut 6 in
                // grid view does nothing.
                if(terminalNumber <= teControls.Count() && terminalNumber <= 4)
                {
                    terminal = teControls[terminalNumber - 1]; // -1 because list is index 0 based
                    Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.SetFocusToTEControl(terminal);
                    // Scrolling the terminal into view follows focus, so a panel outside the
                    // visible area is brought in.
                    Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.EnsureTEControlIsVisible(terminal);
                }

            }
            else
            {
                // Set focus to the correct terminal object
                this.SelectedIndex = terminalNumber - 1; // -1 because tab index are index 0 based
                var tabs = this.Items;
                if (tabs.Count >= terminalNumber)
                {
                    // The cast requires tab items to be CloseableTabItem. FirstOrDefault returns
                    // null if the tab has no top terminal, and that null is passed on to the focus
                    // helper.
                    terminal = ((CloseableTabItem)tabs[terminalNumber - 1]).TEControls.FirstOrDefault(x => x.TEControlType == Enumerators.TEControlTypes.Top);
                    // Focus is set synchronously at ApplicationIdle priority, after the selection
                    // change has been laid out.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new ThreadStart(() =>
                    {
                        Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.SetFocusToTEControl(terminal);
                    }));
                }
            }

        }
        #endregion

        private void AirAvailabilitySearchCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Each search command is enabled only while its plugin is detected, so menu items and
            // shortcuts grey out without it.
            e.CanExecute = AirAvailabilityAndFsSearchHelper.IsAirAvailabilityPluginPresent();
        }

        private void FlightShoppingSearchCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = AirAvailabilityAndFsSearchHelper.IsFocalpointShoppingPluginPresent();
        }

        private void HotelAvailabilitySearchCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = HotelSearchHelper.IsHotelAvailabilityPluginPresent();
        }

        private void CarAvailabilitySearchCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CarSearchHelper.IsCarAvailabilityPluginPresent();
        }

        private void CalculatorCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The calculator is enabled when general storage holds the calculator key from
            // resources; the full key list is fetched on every re-query.
            e.CanExecute = CoreHelper.Instance.GetAllKeysFromGeneralStorage().Contains(Properties.Resources.PLUGIN_EXECUTED_CALCULATOR);
        }

        public void UserGuideMenuClickExecute()
        {
            // With no UserGuideURL app setting, nothing opens. A value that is not a valid
            // absolute URI makes the Uri constructor throw.
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["UserGuideURL"]))
            {
                return;
            }

            var url = new Uri(ConfigurationManager.AppSettings["UserGuideURL"]);



            ISmartBrowserWindow browserWindow = UIHelper.Instance.CreateNewSmartBrowserWindow("HelpContent");
            browserWindow.WindowStyle = WindowStyle.None;
            browserWindow.Title = "HelpContent";
            browserWindow.NoClose = false;

            // The doubled width applies only when no saved position exists, so a saved size is
            // kept.
            if (!UIHelper.Instance.AreWindowPositionsSaved(browserWindow))
            {
                browserWindow.Width = UIHelper.Instance.CurrentTEControl.Width * 2; // double the size
            }


            BrowserControl browserControl = browserWindow.Content as BrowserControl;

            // Only a window without browser content gets a new control, navigation and an owner;
            // otherwise the existing content is shown as is.
            if (browserControl is null)
            {
                browserControl = new BrowserControl();
                browserControl.WebBrowserControl.Source = url;

                browserWindow.Content = browserControl;
                // The owner is set when the window loads, using the current terminal's window at
                // that time.
                browserWindow.Loaded += (a, b) => { browserWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow); };
            }
            browserWindow.Show();
        }


        /// <summary>
        /// Training Videos
        /// </summary>
        public void TrainingVideosMenuClickExecute()
        {
            ISmartBrowserWindow browserWindow = UIHelper.Instance.CreateNewSmartBrowserWindow("TrainingVideosContent");
            browserWindow.Title = Properties.Resources.HELPMENU_TRAININGVIDEOSITEM;
            browserWindow.NoClose = false;
            // The width doubles the current terminal's width each time, whether or not a position
            // was saved.
            browserWindow.Width = UIHelper.Instance.CurrentTEControl.Width * 2; // double the size

            string trainingVideosUrl = string.Empty;
            // Only two Gds values have a page. For any other value the method returns after the
            // window is created but before Show.
            if(UIHelper.Instance.CurrentTEControl.Gds == Gds.Sabre)
            {
                trainingVideosUrl = @"http://www.training.example/Training/Video_Tutorial";
            }
            else if (UIHelper.Instance.CurrentTEControl.Gds == Gds.WorldspanGo)
            {
                trainingVideosUrl = @"http://www.training.example/Training/Video_Tutorial";
            }
            else
            {
                return;
            }

            BrowserControl browserControl = browserWindow.Content as BrowserControl;

            if (browserControl is null)
            {
                browserControl = new BrowserControl();
                // The navigating hook is attached only when new content is made, so reused content
                // does not gain a second handler.
                browserControl.WebBrowserControl.Navigating += WebBrowserNavigating;
                browserControl.NavigateTo(trainingVideosUrl);
                browserWindow.Content = browserControl;

            }
            
            browserWindow.Show();
        }

        public void AskFenvatoClickExecute()
        {
            ISmartBrowserWindow browserWindow = UIHelper.Instance.CreateNewSmartBrowserWindow("AskContent");
            browserWindow.Title = Properties.NonLocalizableResources.HELPMENU_ASK;
            browserWindow.NoClose = false;
            browserWindow.Width = UIHelper.Instance.CurrentTEControl.Width * 2; // double the size

            BrowserControl browserControl = browserWindow.Content as BrowserControl;

            if (browserControl is null)
            {
                browserControl = new BrowserControl();
                browserControl.WebBrowserControl.Navigating += WebBrowserNavigating;
                // Follows the same create-or-reuse pattern as the training window, with a fixed
                // start page.
                browserControl.NavigateTo(@"http://www.ask.example/");
                browserWindow.Content = browserControl;
            }

            browserWindow.Show();
        }


        /// <summary>
        /// News and Events - What's new in Smartpoint
        /// </summary>
        public void WhatsNewinSmartpointMenuClickExecute(bool isBrowserControlFeatureNews)  // FS805 - E-Nett Footer Ad Control
        {
            ISmartBrowserWindow browserWindow = UIHelper.Instance.CreateNewSmartBrowserWindow("WhatsNewinSmartpointContent");
            browserWindow.Title = Properties.Resources.HELPMENU_WHATSNEW;
            browserWindow.NoClose = false;

            BrowserControl browserControl = browserWindow.Content as BrowserControl;

            if (browserControl is null)
            {

                // The flag picks the footer-aware browser control subclass; both kinds get the
                // same title, hook and start URL from settings.
                if (isBrowserControlFeatureNews)   // FS805 - E-Nett Footer Ad Control
                    browserControl = new BrowserControlFooterOpenCondition();
                else
                    browserControl = new BrowserControl();

                browserControl.WindowTitleCustom = Properties.Resources.HELPMENU_WHATSNEW; // FS805 - E-Nett Footer Ad Control
                browserControl.WebBrowserControl.Navigating += WebBrowserNavigating;
                browserControl.NavigateTo(Properties.Settings.Default.UrlrWhatsNewinSmartpoint);
                browserWindow.Content = browserControl;
                // Unlike the user guide, the owner is set right away rather than on load.
                browserWindow.Owner = Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.GetOwnerWindow(Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            }

            browserWindow.Show();
        }
        // E-Net - Online User Guide
        public void LorriTixUserGuideMenuClickExecute()
        {
            // Opens the guide file only when it exists at the default path, through Process.Start
            // and the file type's shell association. A start failure is logged and a message asks
            // the user to install a PDF reader.
            if (File.Exists(Properties.NonLocalizableResources.ENET_USER_GUIDE_PATH_DEFAULT))
            {
                try
                {
                    // ReSharper disable once UnusedVariable
                    Process process = Process.Start(Properties.NonLocalizableResources.ENET_USER_GUIDE_PATH_DEFAULT);
                }
                catch (Exception ex)
                {
                    Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, "Failed in ExecuteLorriTixUserGuideClick.");
                    string msgEnsurePDFReaderInstalled = Properties.Resources.ENSURE_PDF_READER_INSTALLED;
                    UIHelper.Instance.ShowMessageBox(msgEnsurePDFReaderInstalled, MessageBoxImage.Error);
                }
            }
            else
            {
                // Builds the missing-file message from the executing assembly's CodeBase directory
                // with any "/obj/Debug" segment removed. Nothing is shown when the directory is
                // null.
                var directoryName = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                if (directoryName != null)
                {
                    var directoryWrkDirectory = directoryName.Replace(@"/obj/Debug", string.Empty);
                    var message = Properties.Resources.LORRITIX_USER_GUIDE_NOT_FOUND_MESSAGE + Environment.NewLine
                        + Properties.Resources.PATH_MESSAGE + directoryWrkDirectory + Properties.NonLocalizableResources.ENET_USER_GUIDE_PATH_DEFAULT + Environment.NewLine;

                    UIHelper.Instance.ShowMessageBox(message, MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// Runs before each navigation of a browser control it is attached to. It finds a
        /// non-public instance field of WebBrowser by name and, if both the field and its value
        /// exist, sets a named property on that object to true through late binding.
        /// </summary>
        private static void WebBrowserNavigating(object sender, NavigatingCancelEventArgs e)
        {
            WebBrowser webBrowser = sender as WebBrowser;
            FieldInfo comBrowserField = typeof(WebBrowser).GetField("BROWSER_FIELD_NAME", BindingFlags.Instance | BindingFlags.NonPublic);
            // If reflection finds no such field, the handler leaves the navigation unchanged.
            if (comBrowserField != null)
            {
                object comBrowser = comBrowserField.GetValue(webBrowser);
                if (comBrowser == null)
                {
                    return;
                }
                comBrowser.GetType().InvokeMember("BROWSER_PROPERTY_NAME", BindingFlags.SetProperty, null, comBrowser, new object[] { true });
            }
        }

        private void browserWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast throws unless the sender is an ISmartBrowserWindow; the handler then hides
            // that window's footer part.
            ISmartBrowserWindow browserWindow = (ISmartBrowserWindow)sender;
            browserWindow.HidePartFooter();
        }
    }
}
