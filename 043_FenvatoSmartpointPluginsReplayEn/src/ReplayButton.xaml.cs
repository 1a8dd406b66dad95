/*
 * Opens and closes a popup of replay entries from a check button, and closes it on its own once
 * the pointer has left it. Leaving the popup starts a two-second timer whose Elapsed handler runs
 * off the UI thread, so it hands work to the Dispatcher. That work checks whether the pointer is
 * back inside or an entry's text box has keyboard focus. If so the timer restarts; if not, the
 * button is unchecked and the popup closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Windows.Threading;

namespace Fenvato.Smartpoint.Plugins.ReplayEntries
{
    /// <summary>
    /// Interaction logic for ReplayButton.xaml
    /// </summary>
    public partial class ReplayButton : UserControl
    {
        private Timer popupTimer;
        private readonly SmartBalloon popupWindow = new SmartBalloon();
        /// <summary>
        /// This flag is set on mouse enter and cleared on leave, and it is read when the timer
        /// fires.
        /// </summary>
        private bool intoPopup;

        public ReplayButton()
        {
            this.InitializeComponent();
            this.InitializePopup();
        }

        internal void SetVisibilityPopup(bool isVisible)
        {
            bool focusInside = false;
            // The popup content is set to a ListCommands before the popup opens; an entry that is
            // being edited keeps the popup open.
            foreach (ListBoxItem item in ((ListCommands)popupWindow.Content).lbCommands.Items)
            {
                var command = item.Content as Command;
                if (command.tbCommand.IsKeyboardFocused) { focusInside = true; break; }                
            }

            // Either condition restarts the timer, so the check repeats every two seconds until
            // the pointer is away and no entry is being edited.
            if (!isVisible && !focusInside)
            {
                cbReplayCommands.IsChecked = false;
                popupWindow.IsOpen = false;
            }
            else { popupTimer.Start(); }
        }

        private void InitializePopup()
        {                    
            popupWindow.MouseEnter += (s, e) =>
            {
                intoPopup = true;
               
            };

            popupWindow.MouseLeave += (s, e) =>
            {
                if (intoPopup) { intoPopup = false; popupTimer.Start(); }
            };

            this.popupTimer = new Timer();
            popupTimer.Elapsed += OnPopupTimedEvent;
            popupTimer.Interval = 2000;
        }

        private void OnPopupTimedEvent(object source, ElapsedEventArgs e)
        {
            // The timer is stopped first so the check runs once per period; SetVisibilityPopup
            // starts it again when needed.
            popupTimer.Stop();

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                SetVisibilityPopup(intoPopup);                
            }));
        }
        
        /// <summary>
        /// Handles the Click event of the ReplayCommands control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ReplayCommands_Click(object sender, RoutedEventArgs e)
        {
            popupWindow.IsOpen = false;

            // IsChecked is nullable; in the null state the popup stays closed.
            if (cbReplayCommands.IsChecked == null) { return;}

            if ((bool)cbReplayCommands.IsChecked)
            {   
                // A new ListCommands is built on each opening, so it rereads the file and shows
                // its current entries.
                ListCommands replayCommands = new ListCommands();
                popupWindow.Content = replayCommands;
                popupWindow.PlacementTarget = sender as UIElement;
                popupWindow.StaysOpen = true;
                popupWindow.IsOpen = true;
                popupWindow.Focus();               
            }
            else { popupWindow.IsOpen = false; }
        }

    }
}
