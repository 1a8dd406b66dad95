/*
 * Hosts a hotel search panel and a car search panel, shows one at a time based on a combo box, and
 * turns the visible panel's input into a plugin command for the host. The constructor stores the
 * segment, next segment, booking file and insert position, then gives the same three objects to
 * both child controls and has each load its values. When the search button is released, the
 * panel's search object is built. If that object is not null, the search window is hidden and the
 * host is asked to run the matching command.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.HotelAndCarSearch
{
    public partial class SearchContainerControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Handlers below treat selected index 0 as the hotel search and any other index as the car
        /// search, so this order matters.
        /// </summary>
        public string[] searchComboValues = { "Hotel", "Car" };
        #endregion

        #region Property Members
        public string[] SearchComboValues
        {
            get { return searchComboValues; }
        }
        private BookingFile BookingFile { get; set; }

        public Segment Segment { get; set; }

        public Segment NextSegment { get; set; }

        public int? InsertAfter { get; set; }

        private Segment nextSegment;
        #endregion

        #region Constructors
        /// <summary>
        /// A null or negative insertAfter sends no segment number with the car search, while zero
        /// or more is passed as SegmentNumber.
        /// </summary>
        public SearchContainerControl(Segment segment, Segment nextSegment, BookingFile bookingFile, int? insertAfter)
        {
            InitializeComponent();

            // The size is read from GridContainer after InitializeComponent, which creates that
            // element.
            this.Width = GridContainer.Width;
            this.Height = GridContainer.Height;

            this.Segment = segment;
            this.NextSegment = nextSegment;
            this.BookingFile = bookingFile;
            this.InsertAfter = insertAfter;

            // Set the DataContext of the panel to this so data binding can occur internally
            this.DataContext = this;

            // Each child control gets its segment, next segment and booking file before
            // LoadSegmentValues is called on it.
            this.HotelControl.Segment = this.Segment;
            this.HotelControl.NextSegment = this.NextSegment;
            this.HotelControl.BookingFile = this.BookingFile;
            this.HotelControl.LoadSegmentValues();

            this.CarControl.Segment = this.Segment;
            this.CarControl.NextSegment = this.NextSegment;
            this.CarControl.BookingFile = this.BookingFile;
            this.CarControl.LoadSegmentValues();
        }
        #endregion

        #region Event Handlers
        private void SearchTypeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The cast assumes the handler is attached only to a ComboBox.
            ComboBox combo= (ComboBox) sender;
            ComboSearchModified(combo);
        }
        internal virtual void ComboSearchModified(ComboBox combo)
        {
            // Index 0 shows the hotel panel. Any other index, including -1 with nothing selected,
            // shows the car panel and its Reset button.
            if (combo.SelectedIndex == 0)
            {
                HotelControl.Visibility = Visibility.Visible;
                CarControl.Visibility = Visibility.Collapsed;
                ResetButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                HotelControl.Visibility = Visibility.Collapsed;
                CarControl.Visibility = Visibility.Visible;
                ResetButton.Visibility = Visibility.Visible;
            }
        }
        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            ReloadCarControl();
        }

        /// <summary>
        /// Runs the same load the constructor ran on the car control.
        /// </summary>
        internal virtual void ReloadCarControl()
        {
            CarControl.LoadSegmentValues();
        }

        private void SearchButton_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // This reads SearchTypeCombo directly and uses the same index rule as
            // ComboSearchModified.
            if (SearchTypeCombo.SelectedIndex == 0)
            {
                try
                {
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    Fenvato.TravelData.Search.HotelSearch hotelSearch = HotelControl.GetHotelSearch();
                    // A null search leaves the window visible and sends nothing. Exceptions from
                    // building the search or invoking the command are shown as a message dialog.
                    if (hotelSearch != null)
                    {
                        // Topmost is cleared before the window is hidden.
                        HotelAndCarSearch.HotelCarSearchWindow.Topmost = false;
                        HotelAndCarSearch.HotelCarSearchWindow.Hide();
                        parameters.Add("HotelSearch", hotelSearch);
                        App.HostContainer.InvokePluginCommand("GetHotelSearch", parameters, null);
                    }
                }
                catch (Exception ex)
                {
                    App.UIHelper.ShowMessageDialog(ex.Message);
                }
            }
            else
            {
                DoCarSearch();
            }
        }
        internal virtual void DoCarSearch()
        {
            try
            {
                Dictionary<string, object> carSearchParameters = new Dictionary<string, object>();

                CarAvailabilitySearch search = CarControl.GetCarSearch();
                // The drop-off location is fetched even when the search is null, but it is only
                // sent when both are non-null.
                CarVendorLocation dropoffVendorLocation = CarControl.GetDropoffVendorLocation();
                if (search != null)
                {
                    HotelAndCarSearch.HotelCarSearchWindow.Topmost = false;
                    HotelAndCarSearch.HotelCarSearchWindow.Hide();
                    carSearchParameters.Add("CarSearch", search);
                    if (dropoffVendorLocation != null)
                    {
                        carSearchParameters.Add("DropoffVendorLocation", dropoffVendorLocation);
                    }

                    // If inserting a car segment then ensure the segment number is set
                    if (InsertAfter != null)
                    {
                        // For example, InsertAfter 3 adds SegmentNumber 3, while InsertAfter -1 or
                        // null leaves the key out.
                        if (InsertAfter >= 0)
                        {
                            carSearchParameters.Add("SegmentNumber", InsertAfter);
                        }
                    }

                    // The car path calls a different host command from the hotel path and may
                    // carry up to three parameters.
                    App.HostContainer.InvokePluginCommand("GetCarSearchWithSearchObject", carSearchParameters, null);
                }
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
        #endregion
    }
}
