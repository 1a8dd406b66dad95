/*
 * Shows twelve consecutive single-month calendars and turns clicks in them into one date range
 * shared across all the months. A two-step state machine, fed by the selection-changed events of
 * every calendar, records a start date and an end date. It then repaints that range over the
 * months it touches, with its own handler detached meanwhile. Once the control is loaded, it binds
 * the calendar commands on its host window. Each command opens a modal search window seeded with
 * the chosen dates, or sends a terminal command built from the previous air search. A checkbox
 * writes the open-on-startup choice to user settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Fenvato.Smartpoint.Plugins.CalendarViewer.Properties;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Calendar;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.CalendarViewer.Controls
{
    public partial class CalendarViewerControl
    {
        /// <summary>
        /// Tracks how many ends of the range the user has picked by single clicks; a third click
        /// starts a new range.
        /// </summary>
        private enum DateSelectionStatus
        {
            None,
            FirstSelected,
            BothSelected
        }

        private DateSelectionStatus dateSelection;
        /// <summary>
        /// IsLastAirSearchRequest caches this value every time the last-air command's availability
        /// is queried. PerformLastAirSearch reads it without fetching it again, so it relies on
        /// that query having run first and found a search.
        /// </summary>
        private AirAvailabilitySearch airAvailabilitySearch;

        public CalendarViewerControl()
        {
            InitializeComponent();

            this.airAvailabilitySearch = null;
            this.dateSelection = DateSelectionStatus.None;

            // Starts on the first day of the current month, so that each calendar covers exactly
            // one month.
            DateTime initDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            for (int i = 0; i < 12; i++)
            {
                // Each calendar is confined to one month, because AddMonths(1).AddDays(-1) yields
                // that month's last day. If today falls in March, the first calendar spans March 1
                // to March 31 and the twelfth ends on the last day of the following February.
                SmartpointCalendar calendar = new SmartpointCalendar
                {
                    DisplayDateStart = initDate,
                    DisplayDateEnd = initDate.AddMonths(1).AddDays(-1)
                };
                initDate = initDate.AddMonths(1);

                calendar.SelectionMode = CalendarSelectionMode.SingleRange;
                calendar.DisplayMode = CalendarMode.Month;
                calendar.Margin = new Thickness(5, 0, 0, 0);
                // Every calendar feeds the same handler, so the state machine treats clicks from
                // all months as one selection.
                calendar.SelectedDatesChanged += new EventHandler<SelectionChangedEventArgs>(Calendar_SelectedDatesChanged);

                CalendarContainer.Items.Add(calendar);
            }

            // Command bindings go on the host window, which can only be reached once the control
            // has been loaded into it.
            this.Loaded += new RoutedEventHandler(CalendarViewerControl_Loaded);
        }

        public bool OpenOnStartupProperty
        {
            set
            {
            }
        }

        /// <summary>
        /// StartDate and EndDate are either both null or both set, because the first click assigns
        /// them together. The command handlers therefore read EndDate.Value whenever StartDate has
        /// a value.
        /// </summary>
        private DateTime? StartDate { get; set; }

        private DateTime? EndDate { get; set; }

        /// <summary>
        /// Shared can-execute check for every command except last air. The commands become enabled
        /// as soon as one date has been clicked; at that point start and end are the same day.
        /// </summary>
        public void CanExecuteCommands(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = StartDate.HasValue;
            e.Handled = true;
        }

        public void CanExecuteLastAirCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Queries the previous search each time WPF re-evaluates this command, which refreshes
            // the cached search that PerformLastAirSearch uses.
            e.CanExecute = StartDate.HasValue && IsLastAirSearchRequest();
            e.Handled = true;
        }

        /// <summary>
        /// Bindings are added to the window rather than to the control, so the commands resolve for
        /// elements anywhere in that window.
        /// </summary>
        private void AddContextmenuActions(Window currentWindow)
        {
            CommandBinding cmdAvailability = new CommandBinding(CalendarCommand.Availability, OpenAirAvailabilityScreen, CanExecuteCommands);
            CommandBinding cmdLastAir = new CommandBinding(CalendarCommand.LastAir, PerformLastAirSearch, CanExecuteLastAirCommand);
            CommandBinding cmdShopping = new CommandBinding(CalendarCommand.Shopping, OpenAirShoppingScreen, CanExecuteCommands);
            CommandBinding cmdHotelsAvailability = new CommandBinding(CalendarCommand.Hotels, OpenHotelsAvailabilityScreen, CanExecuteCommands);
            CommandBinding cmdCarsAvailability = new CommandBinding(CalendarCommand.Cars, OpenCarsAvailabilityScreen, CanExecuteCommands);
            CommandBinding cmdShoppingAndHotel = new CommandBinding(CalendarCommand.ShoppingAndHotel, OpenShoppingAndHotelScreen, CanExecuteCommands);

            currentWindow.CommandBindings.Add(cmdAvailability);
            currentWindow.CommandBindings.Add(cmdLastAir);
            currentWindow.CommandBindings.Add(cmdShopping);
            currentWindow.CommandBindings.Add(cmdHotelsAvailability);
            currentWindow.CommandBindings.Add(cmdCarsAvailability);
            currentWindow.CommandBindings.Add(cmdShoppingAndHotel);
        }

        private bool IsLastAirSearchRequest()
        {
            // Reads the previous air search from the current terminal control; a null result
            // disables the last-air command.
            airAvailabilitySearch = CommonHelper.GetPreviousSearch(App.UIHelper.CurrentTEControl);
            return (airAvailabilitySearch != null);
        }

        private void OpenAirAvailabilityScreen(object sender, ExecutedRoutedEventArgs e)
        {
            AirAvailabilitySearchControl airAvailabilitySearchControl = new AirAvailabilitySearchControl(StartDate.Value, EndDate.Value);
            OpenSearchWindow(airAvailabilitySearchControl, "airAvailablityWindow");
        }

        private void PerformLastAirSearch(object sender, ExecutedRoutedEventArgs e)
        {
            // The placeholders are, in order: departure day-month, origin code, destination code,
            // then the return day-month after the literal ++.
            string airCommand = "A{0}{1}{2}++{3}";
            string dayMonth = CommonHelper.GetDayMonth(StartDate.Value),
                       returnDayMonth = CommonHelper.GetDayMonth(EndDate.Value),
                       originCode = airAvailabilitySearch.Origin.Code,
                       destinationCode = airAvailabilitySearch.Destination.Code;

            string command = String.Format(airCommand, dayMonth, originCode, destinationCode, returnDayMonth);

            // The command is first echoed into the current terminal and then sent to the host for
            // that same terminal.
            App.UIHelper.AddMessageInTerminal(command, App.UIHelper.CurrentTEControl, false);
            App.HostContainer.SendHostCommand(command, App.UIHelper.CurrentTEControl, true);
        }

        private void OpenAirShoppingScreen(object sender, ExecutedRoutedEventArgs e)
        {
            AirShoppingControl airShoppingControl = new AirShoppingControl(StartDate.Value, EndDate.Value);
            OpenSearchWindow(airShoppingControl, "airAvailablityWindow");
        }

        private void OpenHotelsAvailabilityScreen(object sender, ExecutedRoutedEventArgs e)
        {
            HotelAvailabilitySearchControl airAvailabilitySearchControl = new HotelAvailabilitySearchControl(StartDate.Value, EndDate.Value);
            OpenSearchWindow(airAvailabilitySearchControl, "hotelAvailablityWindow");
        }

        private void OpenCarsAvailabilityScreen(object sender, ExecutedRoutedEventArgs e)
        {
            CarAvailabilitySearchControl carAvailabilitySearchControl = new CarAvailabilitySearchControl(StartDate.Value, EndDate.Value);
            OpenSearchWindow(carAvailabilitySearchControl, "carAvailablityWindow");
        }

        private void OpenShoppingAndHotelScreen(object sender, ExecutedRoutedEventArgs e)
        {
            ShoppingAndHotelAvailabilitySearchControl airAvailabilitySearchControl = new ShoppingAndHotelAvailabilitySearchControl(StartDate.Value, EndDate.Value);
            OpenSearchWindow(airAvailabilitySearchControl, "shoppingAndHotelAvailablityWindow");
        }

        private void CloseWindow(object sender, ExecutedRoutedEventArgs e)
        {
            // The sender is the window that holds the binding added in OpenSearchWindow; any other
            // sender is ignored.
            SmartpointWindow currentScreen = sender as SmartpointWindow;

            if (currentScreen != null)
            {
                currentScreen.Close();
            }
        }

        private void OpenSearchWindow(Control searchControl, string windowId)
        {
            // Each call builds a new window, so every command opens a fresh search screen with its
            // own Escape binding and state handler.
            SmartpointWindow airAvailabilityWindow = SmartpointWindow.CreateControl(windowId);
            airAvailabilityWindow.StateChanged += new EventHandler(AirAvailabilityWindow_StateChanged);
            CommandBinding cmdClose = new CommandBinding(CalendarCommand.CloseWindow, CloseWindow);
            airAvailabilityWindow.CommandBindings.Add(cmdClose);

            airAvailabilityWindow.Content = searchControl;
            airAvailabilityWindow.SizeToContent = SizeToContent.WidthAndHeight;
            airAvailabilityWindow.ResizeMode = ResizeMode.NoResize;
            airAvailabilityWindow.Title = TranslationManager.Instance.Translate("SEARCH_TITLE").ToString();
            // The dialog is owned by the window hosting this control and is centred on it.
            airAvailabilityWindow.Owner = Window.GetWindow(this);
            airAvailabilityWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Show, HideFooter and Hide run before ShowDialog because WPF refuses ShowDialog on a
            // window that is already visible. The footer is hidden while the window is on screen,
            // and ShowDialog then blocks until the search window closes.
            airAvailabilityWindow.Show();
            airAvailabilityWindow.HideFooter();
            airAvailabilityWindow.Hide();
            airAvailabilityWindow.ShowDialog();
        }

        private void AirAvailabilityWindow_StateChanged(object sender, EventArgs e)
        {
            Window currentWindow = sender as Window;
            // Any minimise or maximise is reverted at once, which keeps the fixed-size dialog in
            // its normal state.
            currentWindow.WindowState = WindowState.Normal;
        }

        private void SaveOpenOnStartUpOption(bool willBeOpenOnStartUp)
        {
            // Save writes the user setting to disk and Reload re-reads it, so later reads of
            // Default see the stored value.
            Fenvato.Smartpoint.Plugins.CalendarViewer.Properties.Settings.Default.OpenCalendarOnStartUp = willBeOpenOnStartUp;
            Fenvato.Smartpoint.Plugins.CalendarViewer.Properties.Settings.Default.Save();
            Fenvato.Smartpoint.Plugins.CalendarViewer.Properties.Settings.Default.Reload();
        }

        private void HighlightSelectedDates(DateTime startDate, DateTime endDate)
        {
            // Every month is cleared and then given the part of the range that falls inside it.
            // For March 20 to April 10, March takes the first branch and selects March 20 to 31,
            // and April takes the last branch and selects April 1 to 10. A range inside one month,
            // such as March 5 to 9, takes the second branch.
            foreach (SmartpointCalendar calendar in CalendarContainer.Items)
            {
                ClearSelectedRange(calendar);

                // The range starts after this month's first day, inside this month, and runs to or
                // past its last day.
                if (calendar.DisplayDateStart < startDate && calendar.DisplayDateEnd >= startDate && calendar.DisplayDateEnd <= endDate)
                {
                    SelectDatesRange(calendar, startDate, calendar.DisplayDateEnd.Value);
                    continue;
                }

                if (calendar.DisplayDateStart <= startDate && calendar.DisplayDateEnd >= endDate)
                {
                    SelectDatesRange(calendar, startDate, endDate);
                    continue;
                }

                // The range began on or before this month's first day and reaches into the month.
                if (calendar.DisplayDateStart >= startDate && calendar.DisplayDateStart <= endDate)
                {
                    SelectDatesRange(calendar, calendar.DisplayDateStart.Value, endDate);
                }
            }
        }

        private void ClearSelectedRange(SmartpointCalendar calendar)
        {
            // The handler is detached around programmatic changes, so clearing or adding dates
            // does not re-enter Calendar_SelectedDatesChanged and advance the state machine.
            calendar.SelectedDatesChanged -= Calendar_SelectedDatesChanged;
            calendar.SelectedDates.Clear();
            calendar.SelectedDatesChanged += new EventHandler<SelectionChangedEventArgs>(Calendar_SelectedDatesChanged);
        }

        private void SelectDatesRange(SmartpointCalendar calendar, DateTime startRange, DateTime endRange)
        {
            // Detached for the same reason as in ClearSelectedRange.
            calendar.SelectedDatesChanged -= Calendar_SelectedDatesChanged;
            calendar.SelectedDates.AddRange(startRange, endRange);
            calendar.SelectedDatesChanged += new EventHandler<SelectionChangedEventArgs>(Calendar_SelectedDatesChanged);
        }

        private void Calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // Events that only remove dates, such as a calendar clearing its own selection, leave
            // the range unchanged.
            if (e.AddedItems.Count > 0)
            {

                if (e.AddedItems.Count == 1)
                {
                    DateTime firstDateSelected = e.AddedItems.Cast<DateTime>().First();

                    switch (dateSelection)
                    {
                        // A first click, or a click after a complete range, starts a new one-day
                        // range.
                        case DateSelectionStatus.None:
                        case DateSelectionStatus.BothSelected:
                            StartDate = EndDate = firstDateSelected;
                            dateSelection = DateSelectionStatus.FirstSelected;
                            break;
                        case DateSelectionStatus.FirstSelected:
                            // The second click extends whichever end it falls on. After a start on
                            // the 10th, a click on the 5th gives 5 to 10, and a click on the 15th
                            // gives 10 to 15. A click on the 10th itself sets the end to the same
                            // day.
                            bool isBeforeStartDate = firstDateSelected < StartDate;
                            if (isBeforeStartDate)
                            {
                                StartDate = firstDateSelected;
                            }
                            else
                            {
                                EndDate = firstDateSelected;
                            }
                            dateSelection = DateSelectionStatus.BothSelected;
                            break;
                    }

                }
                else if (e.AddedItems.Count > 1)
                {
                    // When several dates are added at once, as by a drag within one calendar, the
                    // first and last added dates replace both ends and complete the range.
                    StartDate = e.AddedItems.Cast<DateTime>().First();
                    EndDate = e.AddedItems.Cast<DateTime>().Last();
                    dateSelection = DateSelectionStatus.BothSelected;
                }

                // Repaints all months, so a range started in one month and finished in another
                // shows in every month in between.
                HighlightSelectedDates(StartDate.Value, EndDate.Value);
            }
        }

        private void CalendarViewerControl_Loaded(object sender, RoutedEventArgs e)
        {
            Window currentScreen = Window.GetWindow(this);
            // Switches the host window to manual sizing so it keeps its size instead of following
            // its content, then registers the commands on it.
            currentScreen.SizeToContent = SizeToContent.Manual;
            AddContextmenuActions(currentScreen);
        }

        private void OpenOnStartUpCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking the box both write straight to the user settings.
            this.SaveOpenOnStartUpOption(true);
        }

        private void OpenOnStartUpCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.SaveOpenOnStartUpOption(false);
        }
    }
}
