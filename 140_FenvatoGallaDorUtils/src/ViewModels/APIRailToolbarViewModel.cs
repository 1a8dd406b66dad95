using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Models;
using Fenvato.GallaDor.Models.Interfaces;
using Fenvato.GallaDor.Models.ViewModels;
using Fenvato.GallaDor.Utils.Models;
using Fenvato.GallaDor.Utils.Properties;

namespace Fenvato.GallaDor.Utils.ViewModels
{
    /// <summary>
    /// Implements <see cref="BasePnrToolbarButtonViewModel" /> class for the API Rail button.
    /// </summary>
    public class APIRailToolbarViewModel : BasePnrToolbarButtonViewModel
    {
        /// <summary>
        /// Relay Command for the Rail Booking Import MenuItem
        /// </summary>
        private MvvmHelper.RelayCommand menuItemRalBookingImportCommand;

        /// <summary>
        /// Stored but not read anywhere in this class.
        /// </summary>
        private bool isFlexibleTheme;
        public StackPanel ApiRailToolbarViewStackPanel;

        /// <summary>
        /// The SmartTerminalWindow to be used for this view model.
        /// </summary>
        private ISmartTerminalWindow usedTerminalWindow;

        /// <summary>
        /// Initializes a new instance of the <see cref="APIRailToolbarViewModel"/> class.
        /// </summary>
        /// <param name="isFlexibleThemeActive">if set to <c>true</c> if FlexibleTheme is active.</param>
        /// <param name="isToggleButton">if set to <c>true</c> [is toggle button].</param>
        /// <param name="currentTerminalWindow">The current SmartTerminalWindow to be used for this view model.</param>
        public APIRailToolbarViewModel(bool isFlexibleThemeActive, 
           bool isToggleButton, 
           ISmartTerminalWindow currentTerminalWindow) : 
           base(isFlexibleThemeActive, isToggleButton)
        {
            this.isFlexibleTheme = isFlexibleThemeActive;
            // A fresh, empty panel; nothing in this class adds children to it.
            ApiRailToolbarViewStackPanel = new System.Windows.Controls.StackPanel();
            this.usedTerminalWindow = currentTerminalWindow;
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.GetClassicThemeImages()"/>.
        /// </summary>
        /// <returns>See <see cref="BasePnrToolbarButtonViewModel.GetClassicThemeImages()"/>.</returns>
        public override IThemeImages GetClassicThemeImages()
        {
            return new ThemeImages(
                "pack://application:,,,/Fenvato.GallaDor.Utils;component/Styles/Images/APIRailFlex/",
                "SideNav-API-Rail-default.png",
                "SideNav-API-Rail-hover.png",
                "SideNav-API-Rail-onclick.png",
                "SideNav-API-Rail-selected.png");
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.GetFlexibleThemeImages()"/>.
        /// </summary>
        /// <returns>See <see cref="BasePnrToolbarButtonViewModel.GetFlexibleThemeImages()"/>.</returns>
        public override IThemeImages GetFlexibleThemeImages()
        {
            return new ThemeImages(
                "pack://application:,,,/Fenvato.GallaDor.Utils;component/Styles/Images/APIRailFlex/",
                "SideNav-API-Rail-default.png",
                "SideNav-API-Rail-hover.png",
                "SideNav-API-Rail-onclick.png",
                "SideNav-API-Rail-selected.png");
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
        /// Returns the Menu Option to Import a Rail Booking
        /// </summary>
        public MvvmHelper.RelayCommand MenuItemRalBookingImportCommand
        {
            get
            {
                // Created lazily once and cached, so every binding shares the same command
                // instance.
                return menuItemRalBookingImportCommand ??
                       (menuItemRalBookingImportCommand = new Fenvato.MvvmHelper.RelayCommand(a =>
                       MenuItemRalBookingImportCommandClick(a)));
            }
        }

        private void MenuItemRalBookingImportCommandClick(object sender)
        {
            // The command parameter must be an ApiRailToolbarMenuItemModel; any other parameter,
            // including null, is ignored silently.
            if (sender is ApiRailToolbarMenuItemModel menuItemModel)
            {
                try
                {
                    // Hands the call to whichever plugin handles InvokeMethod; the call fails when
                    // no such plugin is loaded.
                    CoreHelper.Instance.InvokePluginCommand(menuItemModel.InvokeMethod, menuItemModel.Parameters);
                }
                catch (Exception ex)
                {
                    // Failures are logged only as a warning and not rethrown, so the menu keeps
                    // working when the rail plugin is absent.
                    Tracing.LogWarning($"APIRAILTOOLBARLAUNCHER plugin not installed. Error when invoking {menuItemModel.InvokeMethod} command.\n{ex.Message}");
                }
            }
        }

        /// <summary>
        /// Returns a collection of MenuItems with the available options for Classic Mode.
        /// </summary>
        /// <returns>Collection of MenuItems for Classic Mode.</returns>
        public override IList<MenuItem> GetClassicMenuOptions()
        {
            // Empty rather than null, so callers can enumerate without a null check.
            return new List<MenuItem>();
        }

        /// <summary>
        /// Returns a collection of ListBoxItem with the available options for Flexi Mode.
        /// </summary>
        /// <returns>Collection of ListBoxItem for Flexi Mode.</returns>
        public override IList<MenuItem> GetFlexibleMenuOptions()
        {
            return new List<MenuItem>();
        }

        public StackPanel FillFlexMenu()
        {
            return new StackPanel();
        }



        /// <summary>
        /// Copies each top-level item into a new MenuItem styled as a popup entry and recurses into
        /// its children; the source items are not reparented.
        /// </summary>
        private void FillMenuItems(StackPanel stackPanel, List<MenuItem> menuItems)
        {
            foreach (var menuItem in menuItems)
            {
                var parent = new MenuItem { Header = menuItem.Header };
                // Needs a current terminal window that implements ISmartpointWindow and holds the
                // "TopItemSecundaryPopup" resource; otherwise the cast or the lookup throws.
                parent.Style = (Style)((ISmartpointWindow)UIHelper.Instance.CurrentSmartTerminalWindow).FindResource("TopItemSecundaryPopup");
                parent.Command = menuItem.Command;
                List<MenuItem> items = new List<MenuItem>();
                // The children are snapshotted into a list first so the recursion walks a stable
                // copy.
                foreach(MenuItem item in menuItem.Items)
                {
                    items.Add(item);
                }
                FillMenuItems(parent, items);
                stackPanel.Children.Add(parent);
            }
        }
        /// <summary>
        /// Nested levels get no style; only header and command are copied, down to any depth.
        /// </summary>
        private void FillMenuItems(MenuItem parentMenuItem, List<MenuItem> menuItems)
        {
            foreach (var menuItem in menuItems)
            {
                var parent = new MenuItem { Header = menuItem.Header};
                parent.Command = menuItem.Command;
                List<MenuItem> items = new List<MenuItem>();
                foreach(MenuItem item in menuItem.Items)
                {
                    items.Add(item);
                }
                FillMenuItems(parent, items);
                parentMenuItem.Items.Add(parent);
            }
        }

    }
}
