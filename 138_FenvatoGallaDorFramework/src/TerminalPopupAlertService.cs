/*
 * Builds a popup that holds a TerminalPopupAlertView bound to a new view model and opens it above
 * the current terminal control. It then starts a timer that closes the popup once, after the given
 * number of seconds. Nothing is returned, so the caller cannot close the popup early.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Framework.ViewModels;
using Fenvato.GallaDor.Framework.Views;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.GallaDor.Framework
{
    /// <summary>
    /// Shows a short alert at the top of the current terminal, closed after the given seconds.
    /// </summary>
    public class TerminalPopupAlertService : ITerminalPopupAlertService
    {
        public void ShowPopup(string title, string message, int seconds)
        {
            var viewModel = new TerminalPopupAlertViewModel(title, message) { Visibility = Visibility.Visible };
            var popup = new Popup
            {
                PlacementTarget = UIHelper.Instance.CurrentTEControl,
                Placement = PlacementMode.Top,
                Child = new TerminalPopupAlertView { DataContext = viewModel },
                IsOpen = true
            };

            // The timer belongs to the calling thread's dispatcher, so ShowPopup must run on the
            // UI thread. A negative seconds value makes the Interval setter throw.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(seconds) };
            timer.Tick += (sender, args) =>
            {
                // Stopping the timer first makes the tick run only once. The view model is hidden
                // before the popup closes.
                timer.Stop();
                viewModel.Visibility = Visibility.Collapsed;
                popup.IsOpen = false;
            };
            timer.Start();
        }
    }
}
