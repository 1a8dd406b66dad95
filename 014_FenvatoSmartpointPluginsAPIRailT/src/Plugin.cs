/*
 * Adds a rail launcher button with a nested menu to the left toolbar of each terminal window,
 * built from menu paths that other plugins register through a plugin command. Registrations are
 * merged into a static tree of template MenuItems, matched by case-insensitive header. Each change
 * to that top-level list, and each user emulation, work-area change or sign-off, strips the rail
 * buttons from every window and rebuilds them from fresh copies of the tree. Nothing is wired up
 * until the host raises its ready event after Execute; that handler also creates the shared list
 * and resolves the core service the other methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Controls;
using System.Collections.ObjectModel;
using Autofac;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.GallaDor.Utils.Views;
using Fenvato.GallaDor.Utils.ViewModels;
using Fenvato.GallaDor.Utils.Models;
using Fenvato.Smartpoint.Plugins.APIRailToolbarLauncher.Properties;

namespace Fenvato.Smartpoint.Plugins.APIRailToolbarLauncher
{
    [SmartPointPluginAttribute(Id = "{E06F276B-9B19-46EE-88F8-7FB222279925}",
                                        Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
                                        Developer = "Jane Doe, John Roe",
                                        Company = "Fenvato",
                                        Description = "APIRail Toolbar Launcher",
                                        Version = "1.0",
                                        Build = "0")]
    public class Plugin : HostPlugin
    {
        private ISmartpointCoreService smartpointCoreService;
        /// <summary>
        /// Holds the registered template trees, one root per distinct first path segment. It is
        /// static, so all instances share it, and it stays null until the first ready event, which
        /// is also where its change handler is attached.
        /// </summary>
        private static ObservableCollection<MenuItem> menuItemsList;

        public override void Execute()
        {
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
        }

        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // Resolved here rather than in Execute, so AddButtonIfAuthorized and
            // RemoveNotConfiguredButtons, which both read it, must not run before this event.
            this.smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
            if (menuItemsList == null)
            {
                menuItemsList = new ObservableCollection<MenuItem>();
                menuItemsList.CollectionChanged += menuItemsList_CollectionChanged;
            }

            CoreHelper.Instance.OnUserEmulated += OnUserEmulated;
            CoreHelper.Instance.OnWorkareaChanged += OnWorkareaChanged;
            CoreHelper.Instance.OnUserSignedOff += OnUserSignedOff;

            // Windows that already exist are handled here; the later event handlers repeat the
            // same pass over every window.
            foreach (ISmartTerminalWindow currentTerminalWindow in UIHelper.Instance.SmartTerminalWindows)
            {
                this.AddButtonIfAuthorized(currentTerminalWindow);
            }
        }
        /// <summary>
        /// Fires on every Add and Remove of a root, so a registration that reuses an existing root
        /// rebuilds each window twice: once without that root and once with it.
        /// </summary>
        private void menuItemsList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            foreach (ISmartTerminalWindow currentTerminalWindow in UIHelper.Instance.SmartTerminalWindows)
            {
                this.AddButtonIfAuthorized(currentTerminalWindow);
            }
        }
        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            foreach (ISmartTerminalWindow currentTerminalWindow in UIHelper.Instance.SmartTerminalWindows)
            {
                this.AddButtonIfAuthorized(currentTerminalWindow);
            }
        }
        private void OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            foreach (ISmartTerminalWindow currentTerminalWindow in UIHelper.Instance.SmartTerminalWindows)
            {
                this.AddButtonIfAuthorized(currentTerminalWindow);
            }
        }
        private void OnUserSignedOff(object sender, CoreHelperEventArgs e)
        {
            foreach (ISmartTerminalWindow currentTerminalWindow in UIHelper.Instance.SmartTerminalWindows)
            {
                this.AddButtonIfAuthorized(currentTerminalWindow);
            }
        }
        /// <summary>
        /// Removing first keeps each window at one rail button at most, however often the events
        /// repeat, and also clears the button once authorization or the multi-window layout is
        /// gone. A user who is not signed on is only logged, and the window is left without a
        /// button.
        /// </summary>
        private void AddButtonIfAuthorized(ISmartTerminalWindow window)
        {
            this.RemoveToolbarButtonRail(window);
            try
            {
                if (TenantHelper.Instance.IsNonHostContentRailAuthorized() && this.smartpointCoreService.IsMultiWindowLayout)
                {
                    this.AddToolbarButtonRail(window);
                }                            
            }
            catch (TravelData.DesktopUserNotSignedOnException ex)
            {
                Tracing.LogError(ex, NonLocalizableResources.ERRORTOTRACE);
            }
        }

        private void RemoveToolbarButtonRail(ISmartTerminalWindow currentTerminalWindow)
        {
            if (currentTerminalWindow != null)
            {
                this.RemoveNotConfiguredButtons<APIRailToolbarView>(currentTerminalWindow);
            }
        }
        private void AddToolbarButtonRail(ISmartTerminalWindow currentTerminalWindow)
        {
            var railButton = new SmartToolbarButtonBase();

            railButton = new APIRailToolbarView();
            var railViewModel = new APIRailToolbarViewModel(true, true, currentTerminalWindow);
            railButton.DataContext = railViewModel;
            // With no registered roots the view is built but never added, so windows show no rail
            // button until a registration arrives.
            if (menuItemsList.Any())
            {
                FillAPIRailToolbarMenuItems(railViewModel, menuItemsList);
                var grid = new Grid();
                grid.Children.Add(railViewModel.ApiRailToolbarViewStackPanel);
                railButton.View = grid;
                currentTerminalWindow.LeftToolbar.Add(railButton);
            }
        }

        /// <summary>
        /// Builds a fresh copy of each template root for this window instead of reusing the stored
        /// items, because a WPF element can have only one logical parent and the same tree is
        /// rendered into every window. Only items carrying a CommandParameter, which CreateMenuItem
        /// sets on path leaves, get the import command.
        /// </summary>
        private void FillAPIRailToolbarMenuItems(APIRailToolbarViewModel viewModelRailToolbar, ObservableCollection<MenuItem> menuItemsList)
        {
            StackPanel apiMenu = viewModelRailToolbar.ApiRailToolbarViewStackPanel;            
            foreach (MenuItem menuItem in menuItemsList)
            {
                MenuItem menu = new MenuItem
                {
                    Header = menuItem.Header
                };
                // The style is looked up on the current terminal window, not on the window being
                // filled, and FindResource throws if the key is missing.
                menu.Style = (Style)UIHelper.Instance.CurrentSmartTerminalWindow.FindResource("TopItemSecundaryPopup");

                if (menuItem.CommandParameter != null)
                {
                    menu.Command = viewModelRailToolbar.MenuItemRalBookingImportCommand;
                    menu.CommandParameter = menuItem.CommandParameter;             
                }
                
                List<MenuItem> menuItems = new List<MenuItem>();
                foreach (MenuItem item in menuItem.Items)
                {
                    menuItems.Add(item);
                }

                FillMenuItems(menu, menuItems, viewModelRailToolbar);

                apiMenu.Children.Add(menu);
            }
        }
        
        /// <summary>
        /// Recurses depth-first, copying the header and, for leaves, the command and parameter, so
        /// the copy mirrors the template tree to any depth. Nested copies get no explicit style.
        /// </summary>
        private void FillMenuItems(MenuItem parentMenuItem, List<MenuItem> menuItems, APIRailToolbarViewModel viewModelRailToolbar)
        {
            foreach (MenuItem menuItem in menuItems)
            {
                MenuItem menu = new MenuItem
                {
                    Header = menuItem.Header
                };
                if (menuItem.CommandParameter != null)
                {
                    menu.Command = viewModelRailToolbar.MenuItemRalBookingImportCommand;
                    menu.CommandParameter = menuItem.CommandParameter;
                }
                List<MenuItem> nextMenuItems = new List<MenuItem>();
                foreach (MenuItem item in menuItem.Items)
                {
                    nextMenuItems.Add(item);
                }
                FillMenuItems(menu, nextMenuItems, viewModelRailToolbar);
                parentMenuItem.Items.Add(menu);
            }
        }

        private void RemoveNotConfiguredButtons<TType>(ISmartTerminalWindow window)
        {
            if (this.smartpointCoreService.IsMultiWindowLayout)
            {
                // The matches are copied to a list first, because removing items while enumerating
                // the toolbar itself would change the collection being iterated. In the other
                // layout the PnrCustomToolbar is searched instead.
                List<TType> buttons = new List<TType>(window.LeftToolbar.OfType<TType>());
                foreach (var button in buttons)
                {
                    window.LeftToolbar.Remove(button as SmartToolbarButtonBase);
                }
            }
            else
            {
                List<TType> buttons = new List<TType>(window.PnrCustomToolbar.OfType<TType>());
                foreach (var button in buttons)
                {
                    window.PnrCustomToolbar.Remove(button as SmartPnrCustomToolbarButton);
                }
            }
        }

        /// <summary>
        /// Registers one comma-separated path such as "Rail, Booking, Import". Segments are trimmed
        /// and matched case-insensitively, missing ones are created, and only the last segment
        /// carries an ApiRailToolbarMenuItemModel. Nothing happens when the tenant is not
        /// rail-authorized, and the result is always an empty dictionary.
        /// </summary>
        [PluginInvokedMethod(Command = "APIRAIL_TOOLBAR_MENUITEM_REGISTER")]
        public Dictionary<string, object> RegisterPlugin(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            if (TenantHelper.Instance.IsNonHostContentRailAuthorized())
            {
                var flexItemTree = GetParameter(parameters, "FLEXTOOLBAR_MENUITEM");

                var invokedMethod = GetParameter(parameters, "INVOKED_METHOD");

                var itemsTree = flexItemTree.Split(',');
                IEnumerable<MenuItem> itemsEnumerable = null;
                IEnumerable<MenuItem> listItems = null;
                var mainMenu = new MenuItem();
                int itemCount = 0;
                MenuItem findByHeaderReturn = null;

                if (itemsTree.Any())
                {
                    // An existing root is detached so that adding it back at the end raises a
                    // change. Its own CommandParameter is left as it was, so a second one-segment
                    // registration of the same header keeps the first invoke method.
                    if (menuItemsList != null && menuItemsList.Any(item => item.Header.ToString().Equals(itemsTree[0].Trim(), StringComparison.InvariantCultureIgnoreCase)))
                    {
                        mainMenu = menuItemsList.First(item => item.Header.ToString().Equals(itemsTree[0].Trim(), StringComparison.InvariantCultureIgnoreCase));
                        listItems = new List<MenuItem> { mainMenu };
                        menuItemsList.Remove(mainMenu);
                    }
                    else
                    {
                        // A new root gets a command parameter only when the path has a single
                        // segment.
                        var itemsMenu = CreateMenuItem(itemsTree.Length == 1, invokedMethod, parameters, itemsTree[0].Trim());
                        listItems = new List<MenuItem> { itemsMenu };
                    }

                    itemsEnumerable = listItems;

                    foreach (var treeItem in itemsTree)
                    {
                        itemCount++;
                        // Tracing "Rail, Booking, Import" on an empty tree: pass 2 finds Rail in
                        // the root list, misses Booking among its items and creates it without a
                        // parameter. Pass 3 finds Booking among Rail's items, misses Import and
                        // creates it with a parameter, because itemCount 3 equals the path length.
                        if (itemCount > 1)
                        {
                            // Each pass looks up the previous segment by its trimmed text, the same
                            // way every header is created, so a path like "A, B" matches as well.
                            var itemFilter = itemsEnumerable.FirstOrDefault(item => item.Header.ToString().Equals(itemsTree[itemCount - 2].Trim(), StringComparison.InvariantCultureIgnoreCase));

                            var allTreeItems = itemFilter.GetAllMenuItems();
                            findByHeaderReturn = allTreeItems.FirstOrDefault(item => item.Header.ToString().Equals(treeItem.Trim(), StringComparison.InvariantCultureIgnoreCase));

                            if (findByHeaderReturn != null)
                            {
                                // When a segment already exists, the walk continues inside it. If
                                // it is the last segment nothing changes, so registering an
                                // existing path again keeps its earlier command parameter.
                                itemsEnumerable = findByHeaderReturn.GetAllMenuItems();
                            }
                            else
                            {
                                MenuItem subMenuItem = CreateMenuItem(itemCount == itemsTree.Length, invokedMethod, parameters, treeItem.Trim());
                                var lastItemCreated = itemsEnumerable.First(item => item.Header.ToString().Equals(itemsTree[itemCount - 2].Trim(), StringComparison.InvariantCultureIgnoreCase));
                                lastItemCreated.Items.Add(subMenuItem);
                                itemsEnumerable = lastItemCreated.GetAllMenuItems();
                            }
                        }
                    }
                }

                // If the ready event has not yet created the list, the built tree is dropped.
                // Adding the root raises CollectionChanged, which rebuilds the toolbar of every
                // window.
                if (menuItemsList != null && listItems.Any())
                {
                    menuItemsList.Add(listItems.First());
                }
            }
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// A missing key throws ArgumentException out of RegisterPlugin; a value that is present is
        /// turned into text with ToString.
        /// </summary>
        private static string GetParameter(Dictionary<string, object> parameters, string targetKey)
        {
            if (parameters.ContainsKey(targetKey) == false)
            {
                throw new ArgumentException($"{targetKey} INVOKED_METHOD key not found in parameters");
            }

            return parameters[targetKey].ToString();
        }

        /// <summary>
        /// Only leaves are made actionable. The model stores the name of the method to invoke and
        /// the same dictionary instance the caller passed, so later changes to that dictionary are
        /// seen through the menu item.
        /// </summary>
        private MenuItem CreateMenuItem(bool addCommandParameter, string invokeMethod, Dictionary<string, object> parameters, string header)
        {
            MenuItem newMenuItem = new MenuItem();
            newMenuItem.Header = header;
            if (addCommandParameter)
            {
                var apiMenuItem = new ApiRailToolbarMenuItemModel();
                apiMenuItem.InvokeMethod = invokeMethod;
                apiMenuItem.Parameters = parameters;
                newMenuItem.CommandParameter = apiMenuItem;
            }
            return newMenuItem;
        }
    }
}
