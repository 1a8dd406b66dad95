/*
 * Takes the terminal's shopping screen, picks the cheapest shopping option that carries fares, and
 * wraps it in a shop-option view reached through a toolbar button. In a multi-window layout the
 * button goes into that window's contextual toolbar and its command opens the view in a dialog.
 * Otherwise the button goes into the classic command toolbar with the view attached.
 * PriceAsOneTicketTeControl is the shared state: DisplayPriceAsOneTicket sets it in the
 * multi-window case, and RemoveButtonFromFlexToolbar reads it to find the window, then clears it.
 * A terminal displayed earlier is therefore needed for the flex removal to target the right
 * window.
 */
namespace Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Services
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using Fenvato.MvvmHelper;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.CommonLibrary.Shopping;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Controls.MultiWindow;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping.Views;
    using Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Interfaces;
    using Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.ViewModels;
    using Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Views;

    using Resources = Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Properties.Resources;

    public sealed class PriceAsOneTicketService : IPriceAsOneTicketService
    {
        /// <summary>
        /// Terminal whose window received the flex button; null until a multi-window display, and
        /// reset to null after a successful flex removal.
        /// </summary>
        public TEControl PriceAsOneTicketTeControl { get; set; }

        public void RemoveButtonFromClassicToolbar()
        {
            var commandToolbar = UIHelper.Instance.CurrentSmartTerminalWindow.CommandToolbar;
            if (commandToolbar != null)
            {
                // Only the first matching button is removed; when there is none, the toolbar is
                // left unchanged.
                if (commandToolbar.Any(c => c is PriceAsOneTicketCommandToolbarButtonView))
                {
                    var priceAsOneTicketButton = (PriceAsOneTicketCommandToolbarButtonView)commandToolbar.First(c => c is PriceAsOneTicketCommandToolbarButtonView);
                    _ = commandToolbar.Remove(priceAsOneTicketButton);
                }
            }
        }

        public void RemoveButtonFromFlexToolbar()
        {
            // Looks in the window of the remembered terminal, or window 1 when none is known.
            SmartTileViewItem tileViewItem = this.PriceAsOneTicketTeControl != null ? UIHelper.Instance.GetParentTileViewItem(this.PriceAsOneTicketTeControl) : null;
            var contextualToolbar = CheckContextualToolbarExist(tileViewItem?.Number ?? 1);
            if (contextualToolbar != null)
            {
                var viewHelper = new ViewHelper();
                viewHelper.RemoveViewFromPanel(contextualToolbar, typeof(PriceAsOneTicketFlexToolbarButtonView));
                // Cleared only when a toolbar was found, so a failed lookup keeps the remembered
                // terminal for a later call.
                this.PriceAsOneTicketTeControl = null;
            }
        }

        public void DisplayPriceAsOneTicket(TEControl lastTeControl, TETabControl tabControl, bool executeCommand = true)
        {
            // The shopping screen is expected as the second block (index 1) of the terminal
            // document, so a document with fewer than two blocks does nothing.
            if (lastTeControl.TerminalRTB.Document.Blocks.Any() && lastTeControl.TerminalRTB.Document.Blocks.Count > 1)
            {
                if (lastTeControl.TerminalRTB.Document.Blocks.ElementAt(1) is ShoppingScreenView shoppingScreenView)
                {
                    if (shoppingScreenView.DataContext is ShoppingScreenViewModel shoppingScreenViewModel)
                    {
                        // Among options with a non-empty fare list, takes the lowest
                        // TotalFareAmount; for totals 500, 420 and 610 it picks the 420 option. It
                        // is null when no option has fares.
                        var termianlShopOptionViewModel = shoppingScreenViewModel.GetShoppingOption
                                                            .Where(s => s.ShopOption != null && s.ShopOption.FareQuote != null && s.ShopOption.FareQuote.Fares != null && s.ShopOption.FareQuote.Fares.Any())
                                                            .OrderBy(s => s.ShopOption.FareQuote.TotalFareAmount)
                                                            .FirstOrDefault();

                        bool isBookedItinerary = false;
                        bool isShopOptionSelected = false;

                        if (termianlShopOptionViewModel != null)
                        {
                            // The first option in the list is treated as the selected one,
                            // independent of price order.
                            FlightShopOption selectedShopOption = shoppingScreenViewModel.GetShoppingOption.First().ShopOption;
                            if ((selectedShopOption != null) && (selectedShopOption.FareQuote != null) && (selectedShopOption.FareQuote.Fares != null) && selectedShopOption.FareQuote.Fares.Any())
                            {
                                isShopOptionSelected = true;

                                // When the cheapest option is also the first one, for example when
                                // the 420 option is listed first, the view is told it is the
                                // booked itinerary.
                                if (termianlShopOptionViewModel.ShopOption == selectedShopOption)
                                {
                                    isBookedItinerary = true;
                                }
                            }
                        }

                        var shopOptionView = new ShopOptionView();
                        var shopOptionViewModel = new ShopOptionViewModel();
                        // When no option qualifies, LoadData receives a null option with both
                        // flags false.
                        shopOptionViewModel.LoadData(termianlShopOptionViewModel, lastTeControl, isShopOptionSelected, isBookedItinerary);
                        shopOptionView.DataContext = shopOptionViewModel;

                        if (UIHelper.Instance.IsMultiWindowLayout)
                        {
                            // Remembered so RemoveButtonFromFlexToolbar can later locate this
                            // terminal's window.
                            this.PriceAsOneTicketTeControl = lastTeControl;

                            SmartTileViewItem lastTileViewItem = UIHelper.Instance.GetParentTileViewItem(lastTeControl);
                            if (lastTileViewItem != null)
                            {
                                var terminalIndex = lastTileViewItem.Number;
                                // Focus moves to the terminal's window before its contextual
                                // toolbar is updated.
                                UIHelper.Instance.SetFocusToTerminal(terminalIndex);

                                this.AddButtonToFlexToolbar(shopOptionView, terminalIndex, executeCommand);
                            }
                        }
                        else
                        {
                            // In the classic layout, focus returns to the first terminal rather
                            // than to lastTeControl.
                            TEControl firstTeControl = UIHelper.Instance.GetAllTEControls()?.FirstOrDefault();

                            this.AddButtonToClassicToolbar(shopOptionView);

                            if (firstTeControl?.CloseableTabItem != null)
                            {
                                if (tabControl?.Items != null)
                                {
                                    tabControl.SelectedIndex = tabControl.Items.IndexOf(firstTeControl?.CloseableTabItem);
                                    // Runs synchronously at ApplicationIdle priority, so the focus
                                    // call waits until higher-priority queued work, such as the
                                    // tab switch's layout and rendering, has been processed.
                                    _ = UIHelper.Instance.CurrentCloseableTabItem.TETabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                                    new Action(() =>
                                    {
                                        UIHelper.Instance.SetFocusToTopTEControl(firstTeControl?.DoubleTEControl, false);
                                    }));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reuses an existing classic toolbar button or appends a new one, then attaches the view
        /// and checks the button.
        /// </summary>
        private void AddButtonToClassicToolbar(UserControl view)
        {
            var priceAsOneTicketView = view;
            var commandToolbar = UIHelper.Instance.CurrentSmartTerminalWindow.CommandToolbar;
            if (commandToolbar != null)
            {
                PriceAsOneTicketCommandToolbarButtonView button;
                // Toggle button if toolbar exist.
                if (commandToolbar.Any(c => c is PriceAsOneTicketCommandToolbarButtonView))
                {
                    button = (PriceAsOneTicketCommandToolbarButtonView)commandToolbar.First(c => c is PriceAsOneTicketCommandToolbarButtonView);
                }
                // If not add a toolbar command.
                else
                {
                    button = new PriceAsOneTicketCommandToolbarButtonView();
                    commandToolbar.Add(button);
                }

                if (priceAsOneTicketView.DataContext is ShopOptionViewModel shopOptionViewModel)
                {
                    // Each time the view is loaded, the view model's close timer restarts.
                    priceAsOneTicketView.Loaded += (object o, RoutedEventArgs e) =>
                    {
                        shopOptionViewModel.ResetCloseTimer();
                    };
                }

                button.View = priceAsOneTicketView;

                // Marks the button as checked after its View is assigned.
                button.IsChecked = true;
            }
        }

        /// <summary>
        /// Finds the window's contextual toolbar by number. If the toolbar is missing, the call
        /// does nothing.
        /// </summary>
        private void AddButtonToFlexToolbar(UserControl view, int terminalIndex, bool executeCommand = true)
        {
            var contextualToolbar = CheckContextualToolbarExist(terminalIndex);
            if (contextualToolbar != null)
            {
                PriceAsOneTicketFlexToolbarButtonView button;

                if (contextualToolbar.Any(c => c is PriceAsOneTicketFlexToolbarButtonView))
                {
                    button = (PriceAsOneTicketFlexToolbarButtonView)contextualToolbar.FirstOrDefault(c => c is PriceAsOneTicketFlexToolbarButtonView);
                    // An existing button is kept but gets a new command, so it opens the newly
                    // built view instead of the earlier one.
                    button.Command = new RelayCommand((x) =>
                    {
                        PopupShowOptionView(view as ShopOptionView, x);
                    });
                }
                else
                {
                    button = new PriceAsOneTicketFlexToolbarButtonView
                    {
                        Command = new RelayCommand((x) =>
                        {
                            PopupShowOptionView(view as ShopOptionView, x);
                        })
                    };

                    // A new button is placed first in the contextual toolbar.
                    contextualToolbar.Insert(0, button);
                }

                if (executeCommand)
                {
                    // Opening the dialog immediately is optional, so callers can add the button
                    // without showing the view.
                    button.Command.Execute(view);
                }
            }
        }

        /// <summary>
        /// Opens the view in a non-resizable dialog named by the tooltip resource. If a dialog with
        /// that name is already open, nothing happens and the open dialog keeps its earlier
        /// content.
        /// </summary>
        private static void PopupShowOptionView(ShopOptionView shopOptionView, object sender)
        {
            if (UIHelper.Instance.GetSmartDialogWindow(Resources.PRICEASONETICKET_COMMANDBUTTON_TOOLTIP) == null)
            {
                try
                {
                    var updateWindow = UIHelper.Instance.CreateNewSmartDialogWindow(Resources.PRICEASONETICKET_COMMANDBUTTON_TOOLTIP);
                    updateWindow.ResizeMode = ResizeMode.NoResize;
                    updateWindow.SizeToContent = SizeToContent.WidthAndHeight;
                    // The window sizes to its content, so its height is capped at the primary
                    // screen height.
                    updateWindow.MaxHeight = SystemParameters.PrimaryScreenHeight;
                    updateWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    updateWindow.Title = Resources.PRICEASONETICKET_COMMANDBUTTON_TOOLTIP;

                    updateWindow.Content = shopOptionView;
                    if (shopOptionView.DataContext is ShopOptionViewModel shopOptionViewModel)
                    {
                        // The close timer stops when the dialog closes and restarts once its
                        // content is first rendered.
                        updateWindow.Closed += (object o, EventArgs e) =>
                        {
                            shopOptionViewModel.StopCloseTimer();
                        };
                        updateWindow.ContentRendered += (object o, EventArgs e) =>
                        {
                            shopOptionViewModel.ResetCloseTimer();
                        };
                    }

                    updateWindow.Show();
                }
                catch (Exception ex)
                {
                    // Failures while building or showing the dialog are logged instead of
                    // propagated to the toolbar command.
                    Tracing.LogError(ex, string.Format("{0}: {1}", Resources.AIRSEARCH_CHECKBOX_PRICEONETICKET, ex.Message));
                }
            }
        }

        /// <summary>
        /// Returns the contextual toolbar of the given window number, or null when there is no
        /// multi-terminal control or no window with that number.
        /// </summary>
        private static ObservableCollection<SmartToolbarButtonBase> CheckContextualToolbarExist(int windowNumber)
        {
            ObservableCollection<SmartToolbarButtonBase> contextualToolbar = null;
            if (UIHelper.Instance.CurrentSmartpointUserControl?.MultiTerminalControl != null)
            {
                var currentMultiWindow = UIHelper.Instance.GetWindowFromMultiWindowControl(windowNumber);
                contextualToolbar = currentMultiWindow?.ContextualToolbar;
            }

            return contextualToolbar;
        }
    }
}
