/*
 * A WPF toolbar for a travel search: a quantity combo (nights, days or passengers) between
 * previous/next date buttons, filled from whatever hotel, car or air search object is set on
 * SearchObject. When loaded, the control takes its own content out and places it in the ButtonBar
 * of the TEControl it sits in, then opens or minimizes that bar according to a saved setting. The
 * date and update buttons change the bound search object in place, taking the length or passenger
 * count from the combo, and pass it to a plugin command through App.HostContainer. For air
 * searches, a shared static handler copies a passenger selection to the air toolbars of the other
 * boards under the same tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Fenvato.Smartpoint.Common;

using Fenvato.TravelData.Search;
using System.Globalization;

namespace Fenvato.Smartpoint
{	
	/// <summary>
	/// Interaction logic for SearchBottomToolbar.xaml
	/// </summary>
	public partial class SearchBottomToolbar : UserControl
	{
        // Using a DependencyProperty as the backing store for SearchObject.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty SearchObjectProperty = 
			DependencyProperty.Register("SearchObject", 
            typeof(object), typeof(SearchBottomToolbar),
            new PropertyMetadata(
            new PropertyChangedCallback(SearchBottomToolbar.onBoundObjectChanged)));

        #region Properties

        /// <summary>
        /// Set by the Loaded handler from the nearest TEControl ancestor in the visual tree; it is
        /// null until then, or if there is no such ancestor.
        /// </summary>
        TEControl Terminal { get; set; }

        /// <summary>
        /// Setting or binding this runs onBoundObjectChanged, which rebuilds the combo and date
        /// labels; every handler picks its branch by the object's exact runtime type.
        /// </summary>
        public object SearchObject
        {
            get
            {
                return this.GetValue(SearchBottomToolbar.SearchObjectProperty);
            }
            set
            {
                this.SetValue(SearchBottomToolbar.SearchObjectProperty, value);
            }
        }

        #endregion

        #region Events and Behavior

        /// <summary>
        /// A null value leaves the toolbar as it was. Because GetType().Equals is used, a subclass
        /// of the three search types matches no branch.
        /// </summary>
        private static void onBoundObjectChanged(DependencyObject d, 
                     DependencyPropertyChangedEventArgs e)
        {
            object obj = e.NewValue;
            if (null == obj)
                return;
            SearchBottomToolbar sbt = (SearchBottomToolbar)d;
            // Detaching first keeps the SelectedIndex changes made by the Load methods from
            // reaching the sync handler and being pushed to other boards.
            sbt.QuantityCombo.SelectionChanged -= QuantityCombo_SelectionChanged;

            if (obj.GetType().Equals(typeof(CarAvailabilitySearch)))
                sbt.LoadCarValues((CarAvailabilitySearch)obj);
            else if (obj.GetType().Equals(typeof(AirAvailabilitySearch)))
            {
                sbt.LoadAirValues((AirAvailabilitySearch)obj);
                // The handler is static and is removed on every new SearchObject, then added back
                // only for an air search, so a toolbar runs the sync at most once per change.
                sbt.QuantityCombo.SelectionChanged += QuantityCombo_SelectionChanged;
            }
            else if (obj.GetType().Equals(typeof(HotelSearch)))
                sbt.LoadHotelValues((HotelSearch)obj);
        }

        /// <summary>
        /// Being static, it finds its context through App.UIHelper.CurrentTEControl rather than
        /// through the sender's toolbar. Setting another board's index raises this handler again
        /// for that combo; the inequality check skips boards already at the new index, so the
        /// cascade ends once all match.
        /// </summary>
        private static void QuantityCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Get the current board and its searchBottomToolBar
            TEControl currentTEControl = App.UIHelper.CurrentTEControl;
            ComboBox currentCombo = sender as ComboBox;
            CloseableTabItem currentTabItem = currentTEControl.ParentSmartpointContainer;
            foreach (var innerBoard in currentTabItem._smartpointChildControls.Values.ToList())
            {
                // Only the first toolbar found in each board is checked or changed.
                List<SearchBottomToolbar> items = innerBoard.FindChildren<SearchBottomToolbar>().ToList();
                if (items.Count > 0 &&
                     Equals(items[0].SearchObject.GetType(), typeof(AirAvailabilitySearch)) &&
                     items[0].QuantityCombo.SelectedIndex != currentCombo.SelectedIndex)
                {
                    items[0].QuantityCombo.SelectedIndex = currentCombo.SelectedIndex;
                }
            }
        }

        public SearchBottomToolbar()
        {
            InitializeComponent();

            // Loaded can fire again when the control is re-attached; after the first move Content
            // is null, so the null check below makes the move happen once.
            Loaded += delegate
            {
                Terminal = App.UIHelper.LookForParentTypeInVisualTree<TEControl>(this) as TEControl;
                UIElement element = Content as UIElement;
                if (null == element)
                    return;
                // A WPF element can have only one parent, so it must be detached from this control
                // before it can become the button bar's content.
                this.Content = null;
                if (null != Terminal && Terminal.ButtonBar != null)
                {
                    Terminal.ButtonBar.Content = element;
                    // Forces measure and arrange now, so the moved content and the bar are laid
                    // out before the close button and expansion state are changed.
                    element.UpdateLayout();
                    Terminal.UpdateLayout();
                    Terminal.ButtonBar.UpdateLayout();

                    Terminal.ButtonBar.CloseButton.IsChecked = true;
                    // When the saved setting says minimized, the bar stays visible but the close
                    // button is unchecked and refreshed; otherwise the terminal expands the bar
                    // and the button stays checked.
                    if (Fenvato.Smartpoint.Properties.Settings.Default.TerminalBottomBarIsMinimized)
                    {
                        Terminal.ButtonBar.Visibility = Visibility.Visible;
                        Terminal.ButtonBar.CloseButton.IsChecked = false;
                        Terminal.ButtonBar.CloseButton.Refresh();
                    }
                    else
                        Terminal.ExpandButtonBar();
                }
            };
        }
        public int NumberOfPax
        {
            get
            {
                // In the air combo, index n means n passengers and index 0 means "Any", which is
                // reported as 1. Example: index 0 gives 1, index 3 gives 3.
                int qtyPax = QuantityCombo.SelectedIndex;
                return qtyPax == 0 ? 1 : qtyPax;
            }
        }
        #endregion

        #region Methods
        public void LoadHotelValues(HotelSearch hotelSearch)
        {
            // The list has at least 8 entries and grows to fit longer stays. The index is nights
            // minus one: 3 nights selects index 2, "3 nts". With 0 nights the index is -1, which
            // leaves nothing selected.
            LoadCombo(hotelSearch.NumberOfNights < 8 ? 8 : hotelSearch.NumberOfNights, "nt");
            QuantityCombo.SelectedIndex = hotelSearch.NumberOfNights - 1;

            // The fixed en-US culture keeps English month abbreviations whatever the user's
            // locale. Example: a check-in on the 15th of March gives "< 14MAR" and "16MAR >".
            PreviousDateButton.Content = "< " + hotelSearch.CheckInDate.AddDays(-1).ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper();
            NextDateButton.Content = hotelSearch.CheckInDate.AddDays(1).ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper() + " >";

        }

        public void LoadAirValues(AirAvailabilitySearch airAvailabilitySearch)
        {
            LoadAirCombo();
            // The passenger count is used as the index directly, since index 0 is "Any" and index
            // n is "n pax".
            QuantityCombo.SelectedIndex = airAvailabilitySearch.NumberOfPassengers;

            PreviousDateButton.Content = "< " + airAvailabilitySearch.DepartureDate.AddDays(-1).ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper();
            NextDateButton.Content = airAvailabilitySearch.DepartureDate.AddDays(1).ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper() + " >";

            // The Update button's handler has no air branch, so the button is hidden for air
            // searches.
            UpdateButton.Visibility = Visibility.Hidden;
        }

        public void LoadCarValues(CarAvailabilitySearch carAvailabilitySearch)
        {
            // TimeSpan.Days counts whole days only. A pickup at 10:00 with a drop-off at 09:00
            // three days later is 2 days 23 hours, so Days is 2 and index 1, "2 days", is
            // selected.
            TimeSpan timeSpan = carAvailabilitySearch.DropOffDateTime - carAvailabilitySearch.PickupDateTime;
            LoadCombo(timeSpan.Days < 9 ? 9 : timeSpan.Days, "day");
            QuantityCombo.SelectedIndex = timeSpan.Days - 1;

            PreviousDateButton.Content = "< " + carAvailabilitySearch.PickupDateTime.AddDays(-1).ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper();
            NextDateButton.Content = carAvailabilitySearch.PickupDateTime.AddDays(1).ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")).ToUpper() + " >";
        }

        /// <summary>
        /// Fills the combo with entries "1" through maximunValue plus the description, made plural
        /// after 1. It then selects the first entry, which the callers override.
        /// </summary>
        private void LoadCombo(int maximunValue, string itemDescription)
        {
            QuantityCombo.Items.Clear();
            for (int i = 1; i <= maximunValue; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                // The "s" is added after both placeholders, so it lands on the description: i = 2
                // with "day" gives "2 days".
                string content ="{0} {1}";
                if (i > 1)
                {
                    content += "s";
                }
                item.Content = string.Format(content, i, itemDescription);
                QuantityCombo.Items.Add(item);
            }
            QuantityCombo.SelectedIndex = 0;
        }

        private void LoadAirCombo()
        {
            // Builds 10 entries, "Any" and then "1 pax" to "9 pax", so each index equals its
            // passenger count.
            QuantityCombo.Items.Clear();
            var itemAllPax = new ComboBoxItem();
            itemAllPax.Content = "Any";
            QuantityCombo.Items.Add(itemAllPax);

            for (int i = 1; i <= 9; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = string.Format("{0} {1}", i, "pax");
                QuantityCombo.Items.Add(item);
            }
            QuantityCombo.SelectedIndex = 0;
        }

        private void NewAirSearch(AirAvailabilitySearch airSearch)
        {
            // first we break it down into pieces
            Dictionary<string, Object> plginArgs = new Dictionary<string, object>();
            plginArgs.Add("AvailabilitySearch", airSearch);
            // The terminal is passed with the search, unlike the hotel and car calls.
            plginArgs.Add("Terminal", Terminal);
            Dictionary<string, Object> resultsp = new Dictionary<string, Object>();
            // If the call throws, the message is shown and the result is not read.
            try
            {
                resultsp = App.HostContainer.InvokePluginCommand("ProcessAirAvailability", plginArgs, null);
            }
            catch(Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
                return;
            }
            
            // The result must hold a bool under "IsError" (the lookup and cast throw otherwise),
            // and a string under "Message" when it is true.
            bool isError = (bool)resultsp["IsError"];
            if (isError)
            {
                string message = (string)resultsp["Message"];
                App.UIHelper.ShowMessageDialog(message);

            }

        }

        private void NewHotelSearch(HotelSearch hotelSearch)
        {
            //first we break it down into pieces
            Dictionary<string, Object> plginArgs = new Dictionary<string, object>();
            plginArgs.Add("HotelSearch", hotelSearch);

            try
            {
                // Any result of the command is ignored; only exceptions are shown to the user.
                App.HostContainer.InvokePluginCommand("GetHotelSearch", plginArgs, null);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        private void NewCarSearch(CarAvailabilitySearch carSearch)
        {
            // first we break it down into pieces
            Dictionary<string, Object> plginArgs = new Dictionary<string, object>();
            plginArgs.Add("CarSearch", carSearch);

            try
            {
                // Like the hotel search, this only reports exceptions; no result is checked.
                App.HostContainer.InvokePluginCommand("GetCarSearchWithSearchObject", plginArgs, null);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
        #endregion

        #region  Transient buttons click Events

        private void PreviousDateButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each branch changes the bound search object in place before sending it to the
            // plugin.
            if (SearchObject.GetType().Equals(typeof(HotelSearch)))
            {
                HotelSearch hotelSearch = (HotelSearch)SearchObject;
                int numberofNights = QuantityCombo.SelectedIndex + 1;
                hotelSearch.CheckInDate = hotelSearch.CheckInDate.AddDays(-1);
                // The stay length comes from the combo, not from the old check-out. Example:
                // check-in on the 15th with index 2 becomes a check-in on the 14th and a check-out
                // on the 17th.
                hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(numberofNights);
                NewHotelSearch(hotelSearch);
            }
            else if (SearchObject.GetType().Equals(typeof(CarAvailabilitySearch)))
            {
                CarAvailabilitySearch carAvailabilitySearch = (CarAvailabilitySearch)SearchObject;
                int numberofDays = QuantityCombo.SelectedIndex + 1;
                carAvailabilitySearch.PickupDateTime = carAvailabilitySearch.PickupDateTime.AddDays(-1);
                // The drop-off is set again from the new pickup, so the rental keeps the combo's
                // length and the pickup time of day.
                carAvailabilitySearch.DropOffDateTime = carAvailabilitySearch.PickupDateTime.AddDays(numberofDays);
                NewCarSearch(carAvailabilitySearch);
            }
            else if (SearchObject.GetType().Equals(typeof(AirAvailabilitySearch)))
            {
                AirAvailabilitySearch airAvailabilitySearch = (AirAvailabilitySearch)SearchObject;
                airAvailabilitySearch.DepartureDate = airAvailabilitySearch.DepartureDate.AddDays(-1);
                // An index of 0 ("Any") is stored as 0 passengers, not the 1 that NumberOfPax
                // reports.
                airAvailabilitySearch.NumberOfPassengers = QuantityCombo.SelectedIndex;
                NewAirSearch(airAvailabilitySearch);
            }
        }

        private void NextDateButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Shows a wait cursor on the terminal while the plugin call runs, and restores the
            // arrow at the end.
            Terminal.Cursor = Cursors.Wait;  
            if (SearchObject.GetType().Equals(typeof(HotelSearch)))
            {
                HotelSearch hotelSearch = (HotelSearch)SearchObject;
                int numberofNights = QuantityCombo.SelectedIndex + 1;
                // Same as the previous-day button but one day later: check-in on the 15th with
                // index 0 becomes the 16th, with check-out on the 17th.
                hotelSearch.CheckInDate = hotelSearch.CheckInDate.AddDays(1);
                hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(numberofNights);
                NewHotelSearch(hotelSearch);
            }
            else if (SearchObject.GetType().Equals(typeof(CarAvailabilitySearch)))
            {
                CarAvailabilitySearch carAvailabilitySearch = (CarAvailabilitySearch)SearchObject;
                int numberofDays = QuantityCombo.SelectedIndex + 1;
                carAvailabilitySearch.PickupDateTime = carAvailabilitySearch.PickupDateTime.AddDays(1);
                carAvailabilitySearch.DropOffDateTime = carAvailabilitySearch.PickupDateTime.AddDays(numberofDays);
                NewCarSearch(carAvailabilitySearch);
            }
            else if (SearchObject.GetType().Equals(typeof(AirAvailabilitySearch)))
            {
                AirAvailabilitySearch airAvailabilitySearch = (AirAvailabilitySearch)SearchObject;
                airAvailabilitySearch.DepartureDate = airAvailabilitySearch.DepartureDate.AddDays(1);
                airAvailabilitySearch.NumberOfPassengers = QuantityCombo.SelectedIndex;
                NewAirSearch(airAvailabilitySearch);
            }
            Terminal.Cursor = Cursors.Arrow;    
        }

        /// <summary>
        /// Keeps the start date and only sets the end date from the combo. Example: a pickup on day
        /// 1 at 10:00 with index 4 gives a drop-off on day 6 at 10:00.
        /// </summary>
        private void UpdateButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (SearchObject.GetType().Equals(typeof(HotelSearch)))
            {
                HotelSearch hotelSearch = (HotelSearch)SearchObject;
                int numberofNights = QuantityCombo.SelectedIndex + 1;
                hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(numberofNights);
                NewHotelSearch(hotelSearch);
            }

            else if (SearchObject.GetType().Equals(typeof(CarAvailabilitySearch)))
            {
                CarAvailabilitySearch carAvailabilitySearch = (CarAvailabilitySearch)SearchObject;
                int numberofDays = QuantityCombo.SelectedIndex + 1;
                carAvailabilitySearch.DropOffDateTime = carAvailabilitySearch.PickupDateTime.AddDays(numberofDays);
                NewCarSearch(carAvailabilitySearch);
            }
        }


        private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion

	}
}
