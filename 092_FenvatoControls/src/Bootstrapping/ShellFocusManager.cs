/*
 * Routes keyboard focus and keystrokes among the shell's panels, with the terminal as the default
 * target. The constructor needs a loaded shell. It takes the Terminal out of the terminal view and
 * hooks focus, mouse and key handlers on the shell, its panels and its parent window, then gives
 * the terminal focus. Ctrl+L, Ctrl+T and Ctrl+F move focus to the map, the terminal or a search
 * box. Any other key goes to the terminal unless the focused element or panel keeps it. When the
 * window is deactivated, the focused element is saved and the ad popup closes; on reactivation,
 * that element gets focus back, or else the terminal does.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Caliburn.Micro;
using Fenvato.Controls.Controls;
using Fenvato.Controls.Controls.Terminal;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Views;
using Fenvato.Core.Services;
using Clipboard = System.Windows.Clipboard;
using IDataObject = System.Windows.IDataObject;

namespace Fenvato.Controls.Bootstrapping
{
    internal class ShellFocusManager
    {
        private readonly Terminal terminal;
        private readonly FrameworkElement shell;
        private readonly ContentControl terminalContentControl;
        private readonly ContentControl hotelsMapContentControl;
        private readonly ContentControl hotelsListContentControl;
        private readonly ContentControl ratesListContentControl;
        private readonly ContentControl bookingContentControl;
        private readonly ContentControl travelerInformationContentControl;
        private readonly ContentControl advertisementContentControl;
        private readonly ILoggingService loggingService;
        private FrameworkElement hotelSearchElement;
        private FrameworkElement rateSearchElement;
        /// <summary>
        /// Set when the window is deactivated; read once and cleared when it is activated again.
        /// </summary>
        private IInputElement savedKeyboardFocusedElement;
        /// <summary>
        /// Kept current by the hotel search box's focus events; lets repeated Ctrl+F presses
        /// alternate between the hotel and rate search boxes.
        /// </summary>
        private bool hotelSearchElementIsFocused;

        public ShellFocusManager(FrameworkElement shell, ContentControl terminalContentControl, ContentControl hotelsMapContentControl, ContentControl bookingContentControl, ContentControl travelerInformationContentControl, ContentControl hotelsListContentControl, ContentControl ratesListContentControl, ContentControl advertisementContentControl)
        {
            // Rejects an unloaded shell with ArgumentException before any handler is attached.
            if (!shell.IsLoaded)
            {
                throw new ArgumentException("Expected loaded shell", nameof(shell));
            }

            this.shell = shell;
            this.terminalContentControl = terminalContentControl;
            this.hotelsMapContentControl = hotelsMapContentControl;
            this.hotelsListContentControl = hotelsListContentControl;
            this.ratesListContentControl = ratesListContentControl;
            this.bookingContentControl = bookingContentControl;
            this.travelerInformationContentControl = travelerInformationContentControl;
            this.advertisementContentControl = advertisementContentControl;
            loggingService = IoC.Get<ILoggingService>();
            // The cast chain requires the terminal panel's content to be a TerminalView whose
            // HeaderedGrid holds a Terminal; any other content type makes a cast throw.
            terminal = (Terminal)((TerminalView)this.terminalContentControl.Content).HeaderedGrid.Content;
            this.shell.GotKeyboardFocus += OnGotKeyboardFocus;
            this.shell.PreviewKeyDown += OnPreviewKeyDown;

            this.hotelsMapContentControl.PreviewMouseLeftButtonDown += OnHotelMapViewClicked;
            this.terminalContentControl.PreviewMouseLeftButtonDown += OnTerminalViewClicked;
            this.hotelsListContentControl.PreviewMouseLeftButtonDown += OnHotelsListViewClicked;

            // PreviewKeyDown tunnels from the window down through the shell, so keeping both
            // subscriptions would run OnPreviewKeyDown twice per key; only the window keeps it.
            if (this.shell.Parent is Window window)
            {
                window.Activated += OnParentWindowActivated;
                window.Deactivated += OnParentWindowDeactivated;
                this.shell.PreviewKeyDown -= OnPreviewKeyDown;
                window.PreviewKeyDown += OnPreviewKeyDown;
            }

            terminal.FocusTerminalWindow();
            HotelSearchElement.GotKeyboardFocus += OnHotelSearchGotFocus;
            HotelSearchElement.LostKeyboardFocus += OnHotelSearchLostFocus;
        }

        /// <summary>
        /// Lookup is cached only once it succeeds; a null result is searched for again on the next
        /// access.
        /// </summary>
        private FrameworkElement HotelSearchElement => hotelSearchElement ?? (hotelSearchElement = hotelsListContentControl?.FindChildByName("HotelNameSearchTextBox"));

        private FrameworkElement RateSearchElement => rateSearchElement ?? (rateSearchElement = ratesListContentControl?.FindChildByName("RateNameSearchTextBox"));

        private void FocusMapWindow()
        {
            loggingService.LogInfo();
            hotelsMapContentControl.FocusFirstAllowingInputElement();
        }

        /// <summary>
        /// Focus changes inside the terminal are ignored; otherwise the terminal caret is hidden
        /// whenever the newly focused element takes a caret of its own.
        /// </summary>
        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            loggingService.LogInfo();
            if (terminalContentControl.IsKeyboardFocusWithin)
            {
                return;
            }

            terminal.SetCaretVisibility(!KeyboardFocusExtension.GetIfFocusedElementTakesCaret());
        }

        private void OnParentWindowDeactivated(object sender, EventArgs e)
        {
            loggingService.LogInfo($"FocusedElement: {Keyboard.FocusedElement}");
            savedKeyboardFocusedElement = Keyboard.FocusedElement;
            ClosePopups();
        }

        private void OnParentWindowActivated(object sender, EventArgs e)
        {
            loggingService.LogInfo();
            // sender is the window, so a saved window (or nothing saved) falls through to focusing
            // the terminal.
            if (savedKeyboardFocusedElement != null && savedKeyboardFocusedElement != sender)
            {
                savedKeyboardFocusedElement.Focus();
                savedKeyboardFocusedElement = null;
                return;
            }

            terminal.FocusTerminalWindow();
        }

        /// <summary>
        /// Preview handlers run before the clicked child sees the click; a map click also moves
        /// focus into the map, while terminal and list clicks only close popups.
        /// </summary>
        private void OnHotelMapViewClicked(object sender, RoutedEventArgs args)
        {
            loggingService.LogInfo();
            ClosePopups();
            FocusMapWindow();
        }

        private void OnTerminalViewClicked(object sender, RoutedEventArgs args)
        {
            loggingService.LogInfo();
            ClosePopups();
        }

        private void OnHotelsListViewClicked(object sender, RoutedEventArgs args)
        {
            loggingService.LogInfo();
            ClosePopups();
        }

        private void OnHotelSearchLostFocus(object sender, EventArgs e)
        {
            loggingService.LogInfo();
            hotelSearchElementIsFocused = false;
        }

        private void OnHotelSearchGotFocus(object sender, EventArgs e)
        {
            loggingService.LogInfo();
            hotelSearchElementIsFocused = true;
        }

        /// <summary>
        /// Checks run in order: shortcuts first, then the cases that leave the key where it is, and
        /// finally forwarding to the terminal. Modifiers must equal Control exactly, so
        /// Ctrl+Shift+L matches nothing here.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            loggingService.LogInfo();
            if (e.Key == Key.L && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                FocusMapWindow();
                e.Handled = true;
                return;
            }

            if (e.Key == Key.T && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                terminal.FocusTerminalWindow();
                e.Handled = true;
                return;
            }

            // Example with hotel and rate lists both visible and booking hidden: the first press
            // focuses hotel search, the second (hotel search focused) focuses rate search, and the
            // third returns to hotel search. Handled is not set for Ctrl+F.
            if (e.Key == Key.F && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                if (bookingContentControl != null && bookingContentControl.IsVisible && ratesListContentControl != null && ratesListContentControl.IsVisible)
                {
                    RateSearchElement?.Focus();
                }
                else if (hotelsListContentControl != null && hotelsListContentControl.IsVisible && ratesListContentControl != null && ratesListContentControl.IsVisible)
                {
                    if (!hotelSearchElementIsFocused)
                    {
                        HotelSearchElement?.Focus();
                    }
                    else if (hotelSearchElementIsFocused && ratesListContentControl != null && ratesListContentControl.IsVisible)
                    {
                        RateSearchElement?.Focus();
                    }
                }
                else if (ratesListContentControl != null && ratesListContentControl.IsVisible)
                {
                    RateSearchElement?.Focus();
                }
                else if (hotelsListContentControl != null && hotelsListContentControl.IsVisible)
                {
                    HotelSearchElement?.Focus();
                }

                return;
            }

            // Keys pressed while focus is in the map, booking or traveler panels stay with those
            // panels.
            if (hotelsMapContentControl.IsKeyboardFocusWithin || bookingContentControl.IsKeyboardFocusWithin || travelerInformationContentControl.IsKeyboardFocusWithin)
            {
                return;
            }

            // Ctrl on its own and Ctrl+C are left to the focused element and are not sent to the
            // terminal.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl || (e.Key == Key.C && e.KeyboardDevice.Modifiers == ModifierKeys.Control))
            {
                return;
            }

            // An element that accepts input keeps every key except Tab and Return.
            if (e.Key != Key.Tab && e.Key != Key.Return && KeyboardFocusExtension.GetIfFocusedElementAllowsInput())
            {
                return;
            }

            var focusedElement = Keyboard.FocusedElement as FrameworkElement;
            if (focusedElement?.TryFindParent<NonTopmostPopup>() != null)
            {
                return;
            }

            // Return in the listed text boxes or the currency combo stays with that element.
            if (e.Key == Key.Return && EnterKeyExceptions(focusedElement))
            {
                return;
            }

            // Return inside either list moves focus back to the terminal instead of passing the
            // key on.
            if (e.Key == Key.Return && ((hotelsListContentControl != null && hotelsListContentControl.IsKeyboardFocusWithin) || (ratesListContentControl != null && ratesListContentControl.IsKeyboardFocusWithin)))
            {
                Keyboard.ClearFocus();
                terminal.FocusTerminalWindow();
                return;
            }

            // The remaining keys go to the terminal; whether the event is marked handled is left
            // to ProcessKey.
            terminal.ProcessKey(e);
        }

        private void ClosePopups()
        {
            // Nothing happens when the control is null or holds no Popup named "AdsPopUp".
            if (advertisementContentControl?.FindChildByName("AdsPopUp") is Popup advertisementPopup)
            {
                advertisementPopup.IsOpen = false;
            }
        }

        private static bool EnterKeyExceptions(FrameworkElement focusedElement)
        {
            // A null focused element yields false.
            if (focusedElement?.Name == "PageNumberTextBox" || focusedElement?.Name == "HotelChainFilterTextBox")
            {
                return true;
            }

            if (focusedElement?.Name == "ToggleButtonText")
            {
                // ToggleButtonText counts only inside an EditableComboBox named "Currencies".
                return focusedElement.TryFindParent<EditableComboBox>()?.Name == "Currencies";
            }

            return false;
        }
    }
}
