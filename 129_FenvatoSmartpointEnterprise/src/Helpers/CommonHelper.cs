/*
 * Groups UI helpers that callers reach through one shared instance: showing and hiding the busy
 * interstitial, toggling the agent alert toolbar button of a terminal window, showing a reusable
 * browser window for a supplier URL, screening path strings for traversal patterns, and caching
 * each airport's hour offset from UTC. The browser window and the offset dictionary are instance
 * fields. Each is created on first use and kept for the life of the instance, so repeated calls
 * reuse it. All screen work goes through UIHelper.Instance, and the offset lookup goes through the
 * current terminal control's connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Enterprise.Properties;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    /// <summary>
    /// This is a common helper class.
    /// </summary>
    public class CommonHelper
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static CommonHelper _instance;

        /// <summary>
        /// Gets the instance of the CommonHelper class.
        /// </summary>
        public static CommonHelper Instance
        {
            get
            {
                // Creates the helper on first access and returns the same object on every later
                // access, so every caller shares the cached browser window and offsets below.
                return _instance ?? (_instance = new CommonHelper());
            }
        }

        /// <summary>
        /// Display busy screen with loading message.
        /// </summary>
        public void ShowBusy()
        {
            UIHelper.Instance.StartInterstitial(Resources.LOADING_MESSAGE, false);
        }

        /// <summary>
        /// Display busy screen with message.
        /// </summary>
        public void ShowBusy(string message)
        {
            UIHelper.Instance.StartInterstitial(message, false);
        }

        /// <summary>
        /// Hide busy screen
        /// </summary>
        public void HideBusy()
        {
            UIHelper.Instance.EndInterstitial();
        }

        /// <summary>
        /// Displays agent alert panel if hidden.
        /// </summary>
        /// <param name="currentSmartTerminalWindow">The current smart terminal window.</param>
        public void DisplayAgentAlertPanel(ISmartTerminalWindow currentSmartTerminalWindow)
        {
            // Only the first ad slot button in the toolbar is considered; when there is none, the
            // null-conditional check below leaves the toolbar untouched.
            SmartPnrCustomToolbarButton customToolbarButton =
                currentSmartTerminalWindow.PnrCustomToolbar.FirstOrDefault(c =>
                                                                           c is PnrCustomToolbarAdSlotButton);
            // The comparison is false both for a missing button and for one already checked, so
            // the setter runs only on a real change.
            if (customToolbarButton?.IsChecked == false)
            {
                customToolbarButton.IsChecked = true;
            }
        }

        /// <summary>
        /// Hides agent alert panel if Displayed.
        /// </summary>
        /// <param name="currentSmartTerminalWindow">The current smart terminal window.</param>
        public void HideAgentAlertPanel(ISmartTerminalWindow currentSmartTerminalWindow)
        {
            SmartPnrCustomToolbarButton customToolbarButton =
                currentSmartTerminalWindow.PnrCustomToolbar.FirstOrDefault(c =>
                                                                           c is PnrCustomToolbarAdSlotButton);

            // Mirrors DisplayAgentAlertPanel: a missing or already unchecked button leaves the
            // toolbar unchanged.
            if (customToolbarButton?.IsChecked == true)
            {
                customToolbarButton.IsChecked = false;
            }
        }

        /// <summary>
        /// OpenWebLinkWindow creates this once and never sets it back to null; OnClosing hides the
        /// window instead of closing it, so later calls show the same window again.
        /// </summary>
        private ISmartBrowserWindow browserWindow;

        /// <summary>
        /// To Display the Supplier Terms and Condition url from weblink when user click on ticket value in FarePanel.
        /// </summary>
        /// <param name="supplierUrl">The supplier url.</param>
        public void OpenWebLinkWindow(string supplierUrl)
        {
            BrowserControl browserControl;
            // create new window if doesn't exist
            if (browserWindow == null)
            {
                // These steps run on the first call only: they build and size the window and
                // subscribe OnClosing a single time, so the handler is never attached twice.
                browserWindow =
                    UIHelper.Instance.CreateNewSmartBrowserWindow("WEBFARES_BROWSERWINDOW_ID");
                browserWindow.WindowStyle = WindowStyle.None;
                browserWindow.Title = "Ticket";
                browserWindow.NoClose = false;
                ISmartTerminalWindow smartTemWindow =
                    UIHelper.Instance.GetTopTEControl(false).SmartTerminalWindow;
                // Aligns the window's top edge with the top terminal window; the startup location
                // is manual, so nothing centres it afterwards.
                browserWindow.Top = smartTemWindow.Top;
                // Without saved positions the window gets a 300 by 300 size; the NaN checks below
                // also cover saved positions that leave a dimension unset, e.g. a saved Width of
                // NaN becomes 300.
                if (!UIHelper.Instance.AreWindowPositionsSaved(browserWindow))
                {
                    browserWindow.Width = 300d;
                    browserWindow.Height = 300d;
                }
                if (double.IsNaN(browserWindow.Width))
                {
                    browserWindow.Width = 300d;
                }
                if (double.IsNaN(browserWindow.Height))
                {
                    browserWindow.Height = 300d;
                }
                browserWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                browserWindow.Closing += OnClosing;
            }
                //Create new browser control to always start with a clean window.
                browserControl = new BrowserControl();
                // Each call puts a new control in place of the previous content, so the window
                // never shows the page of an earlier URL. new Uri throws for a null, relative or
                // malformed supplierUrl before anything is shown.
                browserControl.NavigateTo(new Uri(supplierUrl));
                browserWindow.Content = browserControl;
                // The owner is set again on every call so that it follows the current terminal
                // control, which may differ from the one used when the window was created.
                browserWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
                browserWindow.Show();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // never really close this window/dialog
            // only show/hide it
            ISmartpointWindow window = sender as ISmartpointWindow;
            if (window != null)
            {
                window.Hide();
            }

            // Cancelling keeps the window object alive, so browserWindow stays usable for the next
            // OpenWebLinkWindow call.
            e.Cancel = true;
        }

        /// <summary>
        /// Validates if the path contains special characters which might lead to security issue like directory traversal or open redirection.
        /// It will reject path containing parameters like '..', '\/', '/\' and a path which contains the character '/' must
        /// contain HTTP.
        /// </summary>
        /// <param name="path">The path to validate</param>
        public static bool IsSecurityPathIssue(string path)
        {
            // Null or empty input is never reported as an issue.
            if (!string.IsNullOrEmpty(path))
            {
                if ((path.IndexOf("..", StringComparison.InvariantCultureIgnoreCase) != -1)
                    || (path.IndexOf("\\/", StringComparison.InvariantCultureIgnoreCase) != -1)
                    || (path.IndexOf("/\\", StringComparison.InvariantCultureIgnoreCase) != -1)
                    || ((path.IndexOf("/", StringComparison.InvariantCultureIgnoreCase) != -1)
                        && (path.IndexOf("HTTP", StringComparison.InvariantCultureIgnoreCase) == -1))
                    || (path.IndexOf("../", StringComparison.InvariantCultureIgnoreCase) != -1)
                    || (path.IndexOf(@"..\", StringComparison.InvariantCultureIgnoreCase) != -1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cache of hour offsets keyed by location code. It is created on first use and never
        /// cleared, so each code is looked up from the host at most once per instance.
        /// </summary>
        private Dictionary<string, int> LocationsOffsets;

        /// <summary>
        /// Gets the offset which respects the utc for any airport. 
        /// This method first gets the current Utc.
        /// Second gets the local time for the airport from the host connection and compares.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns>number of hour the airport is different in comparison to utc</returns>
        public int GetOffsetRespectUtc(IataLocation location)
        {
            int hour = 0;
            // location must be non-null, because its Code is read before any lookup.
            LocationsOffsets = LocationsOffsets ?? new Dictionary<string, int>();
            if (!LocationsOffsets.ContainsKey(location.Code))
            {
                ElsavanFactory elsavanFactory =
                    (ElsavanFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;

                DateTime utcNow = DateTime.UtcNow;

                try
                {
                    DateTime localTime = elsavanFactory.GetLocalDateTime(location);
                    // The offset is UTC minus local time, rounded to whole hours. With UTC at
                    // 09:00 and local time at 14:00 the result is -5, so places ahead of UTC give
                    // negative values. A half-hour difference of -5.5 becomes -6 under
                    // Math.Round's default round-to-even rule.
                    hour = (int)Math.Round(utcNow.Subtract(localTime).TotalHours);
                }
                catch (Exception exc)
                {
                    // A failed host lookup is logged and stored as 0, so that location is not
                    // queried again and later calls also return 0.
                    hour = 0;
                    Tracing.LogError(exc,
                                 string.Format(NonLocalizableResources.ERROR_LOCALTIME,
                                               location.Code));
                }

                LocationsOffsets.Add(location.Code, hour);
            }
            else
            {
                hour = LocationsOffsets[location.Code];
            }
            return hour;
        }
    }
}
