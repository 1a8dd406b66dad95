using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Models;
using Fenvato.GallaDor.Models.Interfaces;
using Fenvato.GallaDor.Models.ViewModels;
using Fenvato.GallaDor.Utils.Properties;

namespace Fenvato.GallaDor.Utils.ViewModels
{
    /// <summary>    
    /// Implements <see cref="BasePnrToolbarButtonViewModel" /> class for the Recent Trips and Upcoming Trips button.
    /// </summary>
    public class TripsStatsToolbarButtonViewModel : BasePnrToolbarButtonViewModel
    {
        /// <summary>
        /// Relay Command for Display RecentTrips MenuItem
        /// </summary>
        private MvvmHelper.RelayCommand menuItemRecentTripsCommand;

        /// <summary>
        /// Relay Command for Traveller Stats MenuItem
        /// </summary>
        private MvvmHelper.RelayCommand menuItemTravellerStatsCommand;

        /// <summary>
        /// Action that will be executed when the Display RecentTrips MenuItem will be clicked.
        /// </summary>
        private System.Action displayRecentTripsAction;

        /// <summary>
        /// Action that will be executed when the Traveller Stats MenuItem will be clicked.
        /// </summary>
        private System.Action displayTravellerStatsAction;

        /// <summary>
        /// Action that will be executed when the Flex Display RecentTrips MenuItem will be clicked.
        /// </summary>
        private System.Action displayRecentTripsFlexAction;

        /// <summary>
        /// Action that will be executed when the Traveller Stats MenuItem will be clicked.
        /// </summary>
        private System.Action displayTravellerStatsFlexAction;

        private bool isFlexibleTheme;

        /// <summary>
        /// Initializes a new instance of the <see cref="TripsStatsToolbarButtonViewModel"/> class.
        /// </summary>
        /// <param name="displayRecentTrips">Action that will be executed when the Display RecentTrips MenuItem will be clicked.</param>
        /// <param name="displayTravellerStats">Action that will be executed when the Traveller Stats MenuItem will be clicked.</param>
        /// <param name="isFlexibleThemeActive">if set to <c>true</c> if FlexibleTheme is active.</param>
        /// <param name="isToggleButton">if set to <c>true</c> [is toggle button].</param>
        public TripsStatsToolbarButtonViewModel(System.Action displayRecentTrips, 
           System.Action displayTravellerStats, 
           bool isFlexibleThemeActive,
           bool isToggleButton) :
           base(isFlexibleThemeActive, isToggleButton)
        {
            // The classic and flex actions point at the same delegates, so both menus trigger
            // identical behaviour.
            this.displayRecentTripsAction = displayRecentTrips;
            this.displayTravellerStatsAction = displayTravellerStats;

            this.displayRecentTripsFlexAction = displayRecentTrips;
            this.displayTravellerStatsFlexAction = displayTravellerStats;

            this.isFlexibleTheme = isFlexibleThemeActive;
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.GetClassicThemeImages()"/>.
        /// </summary>
        public override IThemeImages GetClassicThemeImages()
        {
            return new ThemeImages(
                "pack://application:,,,/Fenvato.GallaDor.Utils;component/Styles/Images/",
                "trips-stats-default.png",
                "trips-stats-hover.png",
                "trips-stats-onclick.png",
                "trips-stats-selected.png");
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.GetFlexibleThemeImages()"/>.
        /// </summary>
        public override IThemeImages GetFlexibleThemeImages()
        {
            return new ThemeImages(
                "pack://application:,,,/Fenvato.GallaDor.Utils;component/Styles/Images/",
                "trips-stats-default.png",
                "trips-stats-hover.png",
                "trips-stats-onclick.png",
                "trips-stats-selected.png");
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.ClassicThemeCommand()."/>
        /// </summary>
        public override void ClassicThemeCommand()
        {
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.FlexibleThemeCommand."/>
        /// </summary>
        public override void FlexibleThemeCommand()
        {
        }

        /// <summary>
        /// Returns a collection of MenuItems with the available options for Classic Mode.
        /// </summary>
        /// <returns>Collection of MenuItems for Classic Mode.</returns>
        public override IList<MenuItem> GetClassicMenuOptions()
        {
            // Classic menu: the click handlers below reset the parent toggle button after running
            // the action.
            var menuItemDisplayRecentTrips = new MenuItem
            {
                Header = Resources.TOOLTIP_DISPLAY_RECENT_TRIPS,
                Command = this.MenuItemRecentTripsCommand
            };

            var menuItemDisplayTravellerStats = new MenuItem
            {
                Header = Resources.TOOLTIP_DISPLAY_TRAVELLER_STATS,
                Command = this.MenuItemTravellerStatsCommand
            };

            return new List<MenuItem> { menuItemDisplayRecentTrips, menuItemDisplayTravellerStats };
        }

        /// <summary>
        /// Returns a collection of ListBoxItem with the available options for Flexi Mode.
        /// </summary>
        /// <returns>Collection of ListBoxItem for Flexi Mode.</returns>
        public override IList<MenuItem> GetFlexibleMenuOptions()
        {
            // These getters share backing fields with the classic commands, so whichever getter
            // runs first fixes the handler used by both menus.
            var menuItemDisplayRecentTrips = new MenuItem
            {
                Header = Resources.TOOLTIP_DISPLAY_RECENT_TRIPS,
                Command = MenuItemRecentTripsFlexCommand
            };

            var menuItemDisplayTravellerStats = new MenuItem
            {
                Header = Resources.TOOLTIP_DISPLAY_TRAVELLER_STATS,
                Command = MenuItemTravellerStatsFlexCommand
            };

            return new List<MenuItem> { menuItemDisplayRecentTrips, menuItemDisplayTravellerStats };
        }

        /// <summary>
        /// Returns the Menu Option to Display Recent Trips
        /// </summary>
        public MvvmHelper.RelayCommand MenuItemRecentTripsCommand
        {
            get
            {
                // Classic and flex getters share this field, so the first getter called decides
                // which handler is cached for both.
                return this.menuItemRecentTripsCommand ??
                       (this.menuItemRecentTripsCommand = new MvvmHelper.RelayCommand(a =>
                       this.MenuItemDisplayRecentTripsClick()));
            }
        }

        /// <summary>
        /// Returns the Menu Option to Traveller Stats
        /// </summary>
        public MvvmHelper.RelayCommand MenuItemTravellerStatsCommand
        {
            get
            {
                // Same shared caching as above: the first of the classic or flex getters to run
                // chooses the handler.
                return this.menuItemTravellerStatsCommand ??
                       (this.menuItemTravellerStatsCommand = new MvvmHelper.RelayCommand(a =>
                       this.MenuItemTravellerStatsClick()));
            }
        }

        /// <summary>
        /// Returns the Flex Menu Option to Display Recent Trips
        /// </summary>
        public MvvmHelper.RelayCommand MenuItemRecentTripsFlexCommand
        {
            get
            {
                // Reuses the classic field; if the classic command was created first, this returns
                // the classic handler instead.
                return this.menuItemRecentTripsCommand ??
                       (this.menuItemRecentTripsCommand = new MvvmHelper.RelayCommand(a =>
                       this.MenuItemDisplayRecentTripsFlexClick()));
            }
        }

        /// <summary>
        /// Returns the Flex Menu Option to Traveller Stats
        /// </summary>
        public MvvmHelper.RelayCommand MenuItemTravellerStatsFlexCommand
        {
            get
            {
                // Shares its field with MenuItemTravellerStatsCommand, so the handler depends on
                // which getter ran first.
                return this.menuItemTravellerStatsCommand ??
                       (this.menuItemTravellerStatsCommand = new MvvmHelper.RelayCommand(a =>
                       this.MenuItemTravellerStatsFlexClick()));
            }
        }

        /// <summary>
        /// Implements the action to perform for the Display RecentTrips
        /// </summary>
        private void MenuItemDisplayRecentTripsClick()
        {
            // A missing button ends the click without running the action.
            SmartToolbarButtonBase recentTripsButton = this.GetParentButton();

            if (recentTripsButton == null)
            {
                return;
            }

            // If the button is not toggle, return
            if (!recentTripsButton.IsChecked.HasValue)
            {
                return;
            }

            // After the action runs, the toggle is unchecked so the button does not stay pressed.
            this.displayRecentTripsAction.Invoke();
            recentTripsButton.IsChecked = false;
        }

        /// <summary>
        /// Implements the Flexi Mode action to perform for the Display RecentTrips
        /// </summary>
        private void MenuItemDisplayRecentTripsFlexClick()
        {
            // Flex mode runs the action directly, without looking up or resetting any toolbar
            // button.
            this.displayRecentTripsAction.Invoke();
        }

        /// <summary>
        /// Gets the parent toolbar button.
        /// </summary>
        private SmartToolbarButtonBase GetParentButton()
        {
            // Actually, in Flexible Theme both buttons have the same name,
            // but in Navigation Bar Flow the name needs to be searched in the LeftToolbar.
            // This code is left in case the names are not equal again.
            if (this.isFlexibleTheme)
            {
                // Flexible theme: the button lives in the left toolbar. Returns null if no button
                // with that name exists.
                return UIHelper.Instance.CurrentSmartTerminalWindow.LeftToolbar.FirstOrDefault(
                    p => p.Name == "RecentTripsAndStatisticsButton");
            }

            // Classic theme searches the PNR custom toolbar for the same name that the XAML view
            // sets.
            return UIHelper.Instance.CurrentSmartTerminalWindow.PnrCustomToolbar.FirstOrDefault(
                p => p.Name == "RecentTripsAndStatisticsButton");
        }

        /// <summary>
        /// Implements the action to perform for the Traveller Stats
        /// </summary>
        private void MenuItemTravellerStatsClick()
        {
            // A missing button, or a button that is not a toggle, ends the click without running
            // the action.
            SmartToolbarButtonBase travellerStatsButton = this.GetParentButton();

            if (travellerStatsButton == null)
            {
                return;
            }

            // If the button is not toggle, return
            if (!travellerStatsButton.IsChecked.HasValue)
            {
                return;
            }

            this.displayTravellerStatsAction.Invoke();
            // Unchecks the toggle so the menu's parent button returns to its idle state.
            travellerStatsButton.IsChecked = false;
        }

        /// <summary>
        /// Implements the Flexi Mode action to perform for the displayTravellerStatsAction
        /// </summary>
        private void MenuItemTravellerStatsFlexClick()
        {
            // Flex mode runs the action directly, with no toolbar button involved.
            this.displayTravellerStatsAction.Invoke();
        }
    }
}
