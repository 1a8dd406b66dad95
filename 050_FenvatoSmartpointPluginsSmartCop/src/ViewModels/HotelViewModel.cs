/*
 * Builds the hotel grid rows from a hotel availability screen and supports selecting, filtering
 * and copying them to the clipboard. The constructor maps each line's property data into a Hotel
 * row. The Copy command exports the view-supplied RadGrid as HTML and as plain text. SelectAll and
 * OnFilterClicked change the IsSelected flags and then raise one change notification for the whole
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Telerik.Windows.Controls;
using Fenvato.Logging;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.HotelAvailability.ViewModels;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using HotelAvail = Fenvato.Smartpoint.Plugins.HotelAvailability.AvailabilityScreen;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels
{
    public class HotelViewModel : ViewModelBase
    {
        #region [ Properties ]

        private HotelColumnSettings _settings;
        private ObservableCollection<Hotel> _hotels;

        private bool isEnabled;
        private RelayCommand _copyCommand;

        public HotelColumnSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        public RadGridView RadGrid { get; set; }

        public ObservableCollection<Hotel> Hotels
        {
            get { return _hotels; }
            set
            {
                _hotels = value;
                OnPropertyChanged(nameof(Hotels));
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// A null screen still leaves Settings and an empty Hotels list in place, with IsEnabled
        /// false, so bindings have values to read. If a line throws, hotels added before it stay in
        /// the list and the error is only logged.
        /// </summary>
        public HotelViewModel(HotelAvail hotelViewModel)
        {
            try
            {
                Settings = new HotelColumnSettings();
                Hotels = new ObservableCollection<Hotel>();
                if (hotelViewModel == null) { IsEnabled = false; return; }
                IsEnabled = true;
                foreach (var viewModelLine in hotelViewModel.Lines)
                {
                    var line = viewModelLine.Value;
                    var hotelProperty = line.Property;
                    // The line carries the availability and BAR participation texts shown on it.
                    Hotels.Add(new Hotel()
                    {
                        HotelId = hotelProperty.PropertyIdentifier,
                        Availability = line.Availability,
                        BAR = line.BestAvailableRateParticipant,
                        HotelName = hotelProperty.ShortName,
                        Rating = !hotelProperty.TripAdvisorScore.HasValue
                            ? 0
                            : hotelProperty.TripAdvisorScore.Value,
                        Chain = hotelProperty.Vendor.Name,
                        ChainCode = hotelProperty.Vendor.Code,
                        Distance = hotelProperty.Distance,
                        MaxPrice = hotelProperty.MaximumRate,
                        MinPrice = hotelProperty.MinimumRate,
                        Currency = hotelProperty.Currency == null ? "" : hotelProperty.Currency.Code,
                        Address = hotelProperty.Address,
                        Direction = hotelProperty.Direction.ToString()
                    });
                }
            }
            catch (Exception ex)
            {
                Helper.LogAppInsightException(ex, NonLocalizableResource.STATUS_FAILURE);
            }
        }

        #region [ Button Commands ]

        /// <summary>
        /// user hit the copy button, get grid contents and puts in clipboard 
        /// </summary>
        private void OnCopyClicked(object obj)
        {
            CopyData();
        }

        public RelayCommand Copy => _copyCommand ??
                                    (_copyCommand = new RelayCommand(OnCopyClicked));

        #endregion [ Button Commands ]

        /// <summary>
        /// Prepares HTML data table about hotels availability
        /// </summary>
        public void CopyData()
        {
            try
            {
                HtmlHelper htmlHelper = new HtmlHelper();
                string html = htmlHelper.GetHtml(RadGrid);
                string str = htmlHelper.GetString(RadGrid);
                ClipboardHelper.CopyToClipboard(html, str);
                Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_HOTEL_COPY, TraceCustomEvent.EventType.UI,
                NonLocalizableResource.EVENT_NAME_HOTEL_COPY, NonLocalizableResource.EVENT_NAME_SOURCE,
                NonLocalizableResource.EVENT_NAME_CLICKED);
                UIHelper.Instance.ShowMessageBox(Resources.DATA_COPID_TO_CLIPBOARD);
            }
            catch (Exception ex)
            {
                Helper.LogAppInsightException(ex, NonLocalizableResource.STATUS_FAILURE);
            }
        }

        /// <summary>
        /// To Select All in availability datatable
        /// </summary>
        public void SelectAll(bool state)
        {
            foreach (Hotel item in Hotels)
            {
                item.IsSelected = state;
            } OnPropertyChanged("Hotels");
        }

        /// <summary>
        /// Clears every hotel, then selects the first hotel equal to each filtered item. A null or
        /// empty list leaves the current selection unchanged.
        /// </summary>
        public void OnFilterClicked(ObservableCollection<Hotel> filteredItems)
        {
            if (filteredItems != null && filteredItems.Any())
            {
                SelectAll(false);
                foreach (Hotel item in filteredItems)
                {
                    IEnumerable<Hotel> me = Hotels.Where(s => s.Equals(item));
                    if (me.Any())
                        me.First().IsSelected = true;
                } OnPropertyChanged("Hotels");
            }
        }
        #endregion
    }
}
