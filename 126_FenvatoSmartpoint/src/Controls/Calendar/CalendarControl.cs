using System;
using System.Globalization;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData.Helpers;
using NonLocalizableResources = Fenvato.Smartpoint.Properties.NonLocalizableResources;

namespace Fenvato.Smartpoint.Controls.Calendar
{
    /// <summary>
    /// CalendarControl
    /// </summary>
    public static class CalendarControl
    {
        /// <summary>
        /// The calendar window.
        /// </summary>
        private static ISmartDialogWindow calendarWindow = null;

        /// <summary>
        /// The calendar control.
        /// </summary>
        private static CalendarViewerControl calendarControl = null;
        
        #region public methods

        /// <summary>
        /// This method initializes Calendar Plugin
        /// </summary>
        public static void Initialize()
        {
            Tracing.LogInformation(NonLocalizableResources.CALENDAR_VIEWER);
            Tracing.LogInformation(NonLocalizableResources.CALENDAR_OPENING);
            LoadCalendar();
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
        }

        /// <summary>
        /// This method shows the calendar windows
        /// </summary>
        public static void ShowCalendarWindow()
        { 
            // Removed before being re-added further down, so repeated calls leave exactly one
            // Closing handler attached. This assumes calendarWindow is already set, which
            // Initialize guarantees through LoadCalendar.
            calendarWindow.Closing -=  OnClosingCalendarWindow; 
            if (calendarControl == null)
            {
                 calendarControl = new CalendarViewerControl();
            }
            
            // The window is rebuilt only when the windows manager no longer knows the calendar
            // window ID. The existing control is reused, so selected dates survive.
            if (UIHelper.Instance.CurrentWindowsManager.GetWindow(Constants.CALENDAR_WINDOW_ID)
                    as ISmartDialogWindow == null)
            {
                AddCaledarWindowToSmartpoint(calendarControl);
            }

            // An owner is set only when none exists. The Loaded handler added in
            // AddCaledarWindowToSmartpoint sets it again on the first load.
            if (calendarWindow.Owner == null)
            {
                calendarWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);  
            }
 
            // Hooked just before Show, so closing the window hands focus back to its owner.
            calendarWindow.Closing += OnClosingCalendarWindow;  
            
            calendarWindow.Show();
        }
        #endregion public methods

        #region private methods

        /// <summary>
        /// This method adds the Calendar window to Smartpoint
        /// </summary>
        /// <param name="calendarControl">Calendar UserControl</param>
        private static void AddCaledarWindowToSmartpoint(CalendarViewerControl calendarControl)
        {
            ISmartDialogWindow window = UIHelper.Instance.CreateNewSmartDialogWindow(Constants.CALENDAR_WINDOW_ID);
            window.ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
            window.Title = Resources.CALENDAR_TITLE;
            window.MinHeight = 250;
            window.MinWidth = 230;
            calendarControl.Background = (System.Windows.Media.Brush)window.FindResource(Constants.SMART_WINDOW_BACKGROUND_BRUSH);
            SetCalendarContent(window, calendarControl);
            // NoClose is set, and Closing only moves focus, so ShowCalendarWindow can show the
            // same window instance again.
            window.NoClose = true;
            window.Loaded += (s, eventArgs) =>
                { window.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow); };
            calendarWindow = window;
        }

        /// <summary>
        /// This method sets the  Calendar content
        /// </summary>
        /// <param name="window">Target window</param>
        /// <param name="calControl">The Calendar control</param>
        private static void SetCalendarContent(ISmartDialogWindow window, CalendarViewerControl calControl)
        {
            if (window == null || calControl == null)
            {
                return;
            }

            // A WPF element can be the content of only one ContentControl at a time. The control
            // is detached from any previous host before it is placed in the new window.
            var parentContentControl = calControl.Parent as System.Windows.Controls.ContentControl;
            if (parentContentControl != null && parentContentControl.Content != null &&
                parentContentControl.Content == calControl)
            {
                parentContentControl.Content = null;
            }

            window.Content = calControl;
        }

        /// <summary>
        /// This method process the XML and sets the Calendar plug-in.
        /// </summary>
        private static void LoadCalendar()
        {
            // The control and window are created eagerly so that IsDeferredShowWindow can be set
            // before the terminal is ready.
            calendarControl = new CalendarViewerControl();    
            AddCaledarWindowToSmartpoint(calendarControl);
            if (Settings.Default.OpenCalendarOnStartUp)
            {
                // With the startup option on, the window is flagged for a deferred show rather
                // than shown here.
                calendarWindow.IsDeferredShowWindow = true;
            }
        }
 
        /// <summary>
        /// Raises the Closing event of the CalendarWindow window.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private static void OnClosingCalendarWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UIHelper.Instance.SetFocusInWindowOwner(calendarWindow);
        }

        /// <summary>
        /// Calendar event handler receiver for OnSmartpointReady event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data.</param>
        private static void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // Terminal windows opened after this point get the menu item through
            // OnCreateSmartpointWindow. The loop below covers the windows that already exist.
            UIHelper.Instance.OnCreateSmartpointWindow += OnCreateSmartpointWindow;

            Tracing.LogInformation(NonLocalizableResources.LOAD_CALENDAR_PLUGIN_MESSAGE);

            foreach(var window in UIHelper.Instance.SmartTerminalWindows)
            {
                AddCalendarToSmartpointToolsMenu(window);
            }
        }

        /// <summary>
        /// Calendar event handler receiver for OnCreateSmartpointWindow event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event data.</param>
        private static void OnCreateSmartpointWindow(object sender, EventArgs e)
        {
            // Senders that are not terminal windows are ignored.
            var window = sender as ISmartTerminalWindow;
            if (window != null)
            {
                AddCalendarToSmartpointToolsMenu(window);
            }
        }

        /// <summary>
        /// This method sets the Calendar menu in tools, specific for every window.
        /// </summary>
        /// <param name="window">The target window.</param>        
        private static void AddCalendarToSmartpointToolsMenu(ISmartTerminalWindow window)
        {
            Tracing.LogInformation(
                string.Format(
                    CultureInfo.InvariantCulture,
                    NonLocalizableResources.LOAD_CALENDAR_PLUGIN_MESSAGE_FORMAT,
                    window.SmartWindowID));

            // Set calendar header in tools menu            
            var menuItem = new SmartMenuItem();
            menuItem.Header = Resources.CALENDAR_TITLE;
            // The item carries its own binding for OnClickMonthCalendar. SetMenuItemInToolsMenu
            // also binds MonthCalendar on the user control, so both commands open the calendar.
            menuItem.CommandBindings.Add(new System.Windows.Input.CommandBinding(SmartpointCommands.OnClickMonthCalendar, MonthCalendarExecute));
            SetMenuItemInToolsMenu(menuItem, window.SmartpointUserControl);

        }

        /// <summary>
        /// This method sets the Calendar MenuItem specific for every control.
        /// </summary>
        /// <param name="menuItem">The source object.</param>
        /// <param name="userControl">The specific user control.</param>
        private static void SetMenuItemInToolsMenu(System.Windows.Controls.MenuItem menuItem, SmartpointUserControl userControl)
        {
            var toolsMenu = UIHelper.Instance.GetToolsMenu(userControl);

            // A user control without a Tools menu gets neither the item nor the binding.
            if (toolsMenu == null)
            {
                return;
            }

            // menuItem is always a new instance, so this check matches only that same object and
            // does not stop a second item being added for the same control.
            if (!toolsMenu.Items.Contains(menuItem))
            {
                userControl.CommandBindings.Add(new System.Windows.Input.CommandBinding(SmartpointCommands.MonthCalendar, MonthCalendarExecute));
                // With more than 6 items, the item goes in at index 6, becoming the seventh entry.
                // With 6 or fewer, it is appended at the end.
                if (toolsMenu.Items.Count > 6)
                {
                    toolsMenu.Items.Insert(6, menuItem);
                }
                else
                {
                    toolsMenu.Items.Add(menuItem);
                }
            }            
        }

        /// <summary>
        /// Event Handler for the Left Mouse click to open Calendar windows
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private static void MonthCalendarExecute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {            
            // The calendar opens only in the FAA desktop environment or when GarrinoOnlyMode is
            // set. Otherwise the command does nothing.
            if (CoreHelper.Instance.GetCurrentDesktopEnvironment == DesktopEnvironment.FAA || Settings.Default.GarrinoOnlyMode)
            {
                ShowCalendarWindow();
            }
        }
        #endregion private methods
    }
}
