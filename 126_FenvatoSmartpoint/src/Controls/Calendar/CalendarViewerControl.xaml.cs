using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer;
using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.Controls.Search.Helpers;
using Fenvato.Smartpoint.Controls.Search.Models;
using Fenvato.Smartpoint.Controls.Search.ViewModels;
using Fenvato.Smartpoint.Controls.Search.Views;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Controls.Calendar
{
    /// <summary>
    /// Interaction logic for CalendarViewerControl.xaml
    /// </summary>
    public partial class CalendarViewerControl
    {
        /// <summary>
        /// Specifies whether the user selected dates or not.
        /// </summary>
        enum DateSelectionStatus
        {
            None,
            FirstSelected,
            BothSelected,
        }

        /// <summary>
        /// Indicates the user selected date.
        /// </summary>
        private DateSelectionStatus dateSelection;

        /// <summary>
        /// AirAvailablitySearch object.
        /// </summary>
        private AirAvailabilitySearch airAvailabilitySearch;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarViewerControl" /> class.
        /// </summary>
        public CalendarViewerControl()
        {
            InitializeComponent();
            this.airAvailabilitySearch = null;
            this.dateSelection = DateSelectionStatus.None;

            // Starts at the first day of the current month. Twelve calendars follow, each limited
            // to one month. For example, a start of 1 March gives March through the following
            // February.
            var monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            for (var i = 0; i < 12; i++)
            {
                this.MinWidth = 180;
                this.MinHeight = 150;
                var calendar = new SmartpointCalendar
                {
                    DisplayDateStart = monthStart,
                    DisplayDateEnd = monthStart.AddMonths(1).AddDays(-1),
                };

                monthStart = monthStart.AddMonths(1);
                calendar.Margin = new Thickness(5, 0, 0, 5);
                calendar.SelectedDatesChanged += Calendar_SelectedDatesChanged;
                CalendarContainer.Items.Add(calendar);
            }

            this.Loaded += CalendarViewerControl_Loaded;
            // The DataContext is the control itself, so the XAML checkbox binding reaches
            // OpenOnStartupProperty.
            this.DataContext = this;
        }

        #region Public Properties

        public static bool OpenOnStartupProperty
        {
            get
            {
                return Settings.Default.OpenCalendarOnStartUp;
            }

            set
            {
                // Saved straight away, so the choice holds for the next start even if the
                // application does not exit normally. CalendarControl reads it in LoadCalendar.
                Settings.Default.OpenCalendarOnStartUp = value;
                Settings.Default.Save();
                Settings.Default.Reload();
            }
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        private DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        private DateTime? EndDate { get; set; }

        #endregion Public Properties

        #region Event Handlers

        /// <summary>
        /// Set <see cref="CanExecuteRoutedEventArgs"/> parameter for CanExecute.
        /// </summary>
        /// <param name="sender">Object from which the call is originiated.</param>
        /// <param name="e">Event Arguments for execution.</param>
        public void CanExecuteCommands(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e != null)
            {
                // Search commands stay disabled until at least one date is picked. EndDate is set
                // together with StartDate, so both have a value.
                e.CanExecute = StartDate.HasValue;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Executes the the command binding associated with air commands.
        /// </summary>
        /// <param name="sender">Object from which call is originated.</param>
        /// <param name="e">Event Arguments for execution.</param>
        public void CanExecuteLastAirCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e != null)
            {
                // This calls IsLastAirSearchRequest, which refreshes airAvailabilitySearch every
                // time WPF requeries CanExecute.
                e.CanExecute = StartDate.HasValue && this.IsLastAirSearchRequest();
                e.Handled = true;
            }
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Adds context menu actions like Air Availability, Air Shopping etc.
        /// </summary>
        /// <param name="currentWindow">The current window in which calendar is loaded.</param>
        private void AddContextmenuActions(ContentControl currentWindow)
        {
            // These bindings repeat the ones declared in XAML on the ListBox but are attached to
            // the hosting window, so the commands also resolve from there.
            var airAvailability = new CommandBinding(
                CalendarCommand.Availability,
                this.OpenAirAvailabilityScreen,
                this.CanExecuteCommands);

            var airShopping = new CommandBinding(
                CalendarCommand.Shopping,
                this.OpenAirShoppingScreen,
                this.CanExecuteCommands);

            var hotelAvailability = new CommandBinding(
                CalendarCommand.Hotels,
                this.OpenHotelsAvailabilityScreen,
                this.CanExecuteCommands);

            var carAvailability = new CommandBinding(
                CalendarCommand.Cars,
                this.OpenCarsAvailabilityScreen,
                this.CanExecuteCommands);

            var shoppingAndHotel = new CommandBinding(
                CalendarCommand.ShoppingAndHotel,
                this.OpenShoppingAndHotelScreen,
                this.CanExecuteCommands);

            currentWindow.CommandBindings.Add(airAvailability);
            currentWindow.CommandBindings.Add(airShopping);
            currentWindow.CommandBindings.Add(hotelAvailability);
            currentWindow.CommandBindings.Add(carAvailability);
            currentWindow.CommandBindings.Add(shoppingAndHotel);
        }

        private bool IsLastAirSearchRequest()
        {
           this.airAvailabilitySearch = AirAvailabilityAndFsSearchHelper.GetPreviousAirAvailabilitySearch();
           return this.airAvailabilitySearch != null;
        }

        /// <summary>
        /// Executes the the command binding associated with Last Air searches performed on the host.
        /// </summary>
        /// <param name="sender">Object from which call is originated.</param>
        /// <param name="e">Event Arguments for execution.</param>
        private void PerformLastAirSearch(object sender, ExecutedRoutedEventArgs e)
        {
            TEControl te = UIHelper.Instance.CurrentTEControl;

            // The dates come from the calendar selection, and every other field comes from the
            // last search stored for this terminal. The casts need StartDate and EndDate to be
            // set, which CanExecuteLastAirCommand checks.
            string request = AirAvailabilityAndFsSearchHelper.CreateAirEntry(
                    te.Gds.ToCode(),
                    SearchHelper.LastIsOneWay[te],
                    SearchHelper.LastAllowSimilarClass[te],
                    (DateTime)StartDate,
                    (DateTime)EndDate,
                    SearchHelper.LastAirOrigin[te],
                    SearchHelper.LastAirDestination[te],
                    SearchHelper.LastCurrentCarrier[te],
                    SearchHelper.LastCurrentClass[te],
                    SearchHelper.LastNumberOfPassengers[te]);
                            
            // Sending query to the host
            UIHelper.Instance.AddMessageInTerminal(request, te, false);
            // The entry is echoed in the terminal first and then sent to the host.
            CoreHelper.Instance.SendHostCommand(request, te, true);
        }

        /// <summary>
        /// This function is called when Calendar_Air_AvailabilityView command binding is executed.
        /// </summary>
        /// <param name="sender">The object which raises the command.</param>
        /// <param name="e">Event Arguments for the windows which is executed.</param>
        private void OpenAirAvailabilityScreen(object sender, ExecutedRoutedEventArgs e)
        {
            AirAvailabilityAndFsContainerControl airAvabilitySearch =
                SearchHelper.CreateAirAvailabilityAndFsContainerControl(
                    new AirAvailabilityAndFsContainerViewModel(),
                    AirAvailabilityAndFsControlType.AirAvailability,
                    this.StartDate,
                    this.EndDate,
                    AirAvailabilityAndFsSearchHelper.AirAvailabilitySearch);

            SearchHelper.OpenSearchWindow(airAvabilitySearch, Properties.Resources.AIR_AVAILABILITY_SEARCH_TITLE);
        }

        /// <summary>
        /// This function is called when Calendar_Air_ShoppingView command binding is executed.
        /// </summary>
        /// <param name="sender">The object which raises the command.</param>
        /// <param name="e">Event Arguments for the windows which is executed.</param>
        private void OpenAirShoppingScreen(object sender, ExecutedRoutedEventArgs e)
        {
            var airShoppingSearch = SearchHelper.CreateAirAvailabilityAndFsContainerControl(
                    new AirAvailabilityAndFsContainerViewModel(),
                    AirAvailabilityAndFsControlType.FocalpointShopping,
                    this.StartDate,
                    this.EndDate,
                    AirAvailabilityAndFsSearchHelper.FocalpointShoppingSearch);

            SearchHelper.OpenSearchWindow(airShoppingSearch, Properties.Resources.FOCALPOINT_SHOPPING_SEARCH_TITLE);
        }

        /// <summary>
        /// This function is called when Calendar_Hotels_AvailabilityView command binding is executed.
        /// </summary>
        /// <param name="sender">The object which raises the command.</param>
        /// <param name="e">Event Arguments for the windows which is executed.</param>
        private void OpenHotelsAvailabilityScreen(object sender, ExecutedRoutedEventArgs e)
        {
            var hotelAvailability = SearchHelper.CreateFacilitesContainer(
                new HotelSearchViewModel(),
                this.StartDate,
                this.EndDate,
                HotelSearchHelper.DoHotelSearchFunc);

            SearchHelper.OpenSearchWindow(hotelAvailability, Properties.Resources.HOTEL_AVAILABILITY_SEARCH_TITLE);
        }

        /// <summary>
        /// This function is called when Calendar_Cars_AvailabilityView command binding is executed.
        /// </summary>
        /// <param name="sender">The object which raises the command.</param>
        /// <param name="e">Event Arguments for the windows which is executed.</param>
        private void OpenCarsAvailabilityScreen(object sender, ExecutedRoutedEventArgs e)
        {
            FacilitiesSearch carAvailability = SearchHelper.CreateFacilitesContainer(
                new CarSearchViewModel(),
                this.StartDate,
                this.EndDate,
                CarSearchHelper.DoCarSearchFunc);

            SearchHelper.OpenSearchWindow(carAvailability, Properties.Resources.CAR_AVAILABILITY_SEARCH_TITLE);
        }

        /// <summary>
        /// This function is called when Calendar_ShoppingAndHotel_Availability command binding is executed.
        /// </summary>
        /// <param name="sender">The object which raises the command.</param>
        /// <param name="e">Event Arguments for the windows which is executed.</param>
        private void OpenShoppingAndHotelScreen(object sender, ExecutedRoutedEventArgs e)
        {
            FsAndHotelContainerControl shoppingAndHotelSearch = SearchHelper.CreateFsAndHotelContainerControl(
                AirAvailabilityAndFsControlType.FocalpointShopping,
                this.StartDate,
                this.EndDate,
                FsAndHotelSearchHelper.Instance.DoSearchFsAndHotel);

            SearchHelper.OpenSearchWindow(shoppingAndHotelSearch, Properties.Resources.FS_AND_HOTEL_SEARCH_TITLE);
        }

        /// <summary>
        /// Highlight the selected dates in the calendar.
        /// </summary>
        /// <param name="startDate">Specifies the start date.</param>
        /// <param name="endDate">Specifies the end date.</param>
        private void HighlightSelectedDates(DateTime startDate, DateTime endDate)
        {
            foreach (SmartpointCalendar calendar in this.CalendarContainer.Items)
            {
                // Every month is cleared first, so a new range never leaves highlights from an
                // earlier one.
                this.ClearSelectedRange(calendar);

                // If start date is in the current month and end date is in the next month.
                if (calendar.DisplayDateStart.Value < startDate &&
                    calendar.DisplayDateEnd.Value >= startDate && calendar.DisplayDateEnd.Value <= endDate)
                {
                    this.SelectDatesRange(calendar, startDate, calendar.DisplayDateEnd.Value);
                }

                // If both start date and end date are in the current month.
                else if (calendar.DisplayDateStart.Value <= startDate &&
                         calendar.DisplayDateEnd.Value >= endDate)
                {
                    this.SelectDatesRange(calendar, startDate, endDate);
                }

                // If the current month starts within the selected range.
                else if (calendar.DisplayDateStart.Value >= startDate && calendar.DisplayDateStart.Value <= endDate)
                {
                    this.SelectDatesRange(calendar, calendar.DisplayDateStart.Value, endDate);
                }
            }
        }

        /// <summary>
        /// Clears the selected range.
        /// </summary>
        /// <param name="calendar">Specifies the calender control.</param>
        private void ClearSelectedRange(SmartpointCalendar calendar)
        {
            // The handler is detached while clearing, so clearing does not count as a user
            // selection and reset the selection state.
            calendar.SelectedDatesChanged -= Calendar_SelectedDatesChanged;
            calendar.SelectedDates.Clear();
            calendar.SelectedDatesChanged += Calendar_SelectedDatesChanged;
        }

        /// <summary>
        /// Selects the dates between the specified range.
        /// </summary>
        /// <param name="calendar">Instance of the calendar control.</param>
        /// <param name="startRange">Start of the range.</param>
        /// <param name="endRange">End of the range.</param>
        private void SelectDatesRange(SmartpointCalendar calendar, DateTime startRange, DateTime endRange)
        {
            // Detached while adding, so highlighting does not feed back into
            // Calendar_SelectedDatesChanged and recurse.
            calendar.SelectedDatesChanged -= Calendar_SelectedDatesChanged;
            calendar.SelectedDates.AddRange(startRange, endRange);
            calendar.SelectedDatesChanged += Calendar_SelectedDatesChanged;
        }

        /// <summary>
        /// Event Handler for SelectedDateChanged event.
        /// </summary>
        /// <param name="sender">Object from which events is originated.</param>
        /// <param name="e">EventArguments containing the selected dates.</param>
        private void Calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // Events that only remove dates leave the stored range and highlights unchanged.
            if (e.AddedItems.Count > 0)
            {
                if (e.AddedItems.Count == 1)
                {
                    DateTime selectedDate = e.AddedItems.Cast<DateTime>().First();

                    // Single clicks alternate. The first click sets a one-day range, and the
                    // second click extends the range to whichever side the new date falls on. A
                    // third click starts over.
                    switch (this.dateSelection)
                    {
                        case DateSelectionStatus.None:
                        case DateSelectionStatus.BothSelected:
                            {
                                this.EndDate = this.StartDate = selectedDate;
                                this.dateSelection = DateSelectionStatus.FirstSelected;
                                break;
                            }

                        case DateSelectionStatus.FirstSelected:   // Second date selected
                            {
                                // StartDate cannot be null here because FirstSelected is only
                                // reached after both dates are set.
                                if (selectedDate < this.StartDate)
                                {
                                    // If second date is selected before first date select was done (start > end)
                                    this.StartDate = selectedDate;
                                }
                                else
                                {
                                    this.EndDate = selectedDate;
                                }

                                this.dateSelection = DateSelectionStatus.BothSelected;
                                break;
                            }
                    }
                }
                else if (e.AddedItems.Count > 1)
                {
                    // A drag adds several dates at once. The first and last added are taken as the
                    // ends and swapped if needed, so StartDate is never after EndDate.
                    this.StartDate = e.AddedItems.Cast<DateTime>().First();
                    this.EndDate = e.AddedItems.Cast<DateTime>().Last();

                    if (this.StartDate > this.EndDate)
                    {
                        // Date selection done backwards (end > start).
                        this.StartDate = e.AddedItems.Cast<DateTime>().Last();
                        this.EndDate = e.AddedItems.Cast<DateTime>().First();
                    }

                    this.dateSelection = DateSelectionStatus.BothSelected;
                }

                // Both dates have values here, because every path above sets them.
                this.HighlightSelectedDates(this.StartDate.Value, this.EndDate.Value);
            }
        }
        
        /// <summary>
        /// Event handler for loaded event of control.
        /// Used to add CommandBindings to current window.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void CalendarViewerControl_Loaded(object sender, RoutedEventArgs e)
        {
            // When the sender is not a ContentControl, null is passed on, and adding the bindings
            // fails.
            AddContextmenuActions(sender as ContentControl);
        }

        #endregion Private Methods
    }
}
