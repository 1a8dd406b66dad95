using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels
{
    /// <summary>A cabin the flight search can ask for.</summary>
    public class CabinModel
    {
        public ClassOfService Class { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return this.Description;
        }
    }

    /// <summary>
    /// The flight search form of the calendar and search tools, for air availability and for fare
    /// shopping: cities, dates, one way or return, passengers, airline, cabin and booking class. It
    /// builds the fare shopping host entry (FS); the availability entry is built by its caller.
    /// </summary>
    public class AirAvailabilityAndFsViewModel : SimpleViewModelBase
    {
        /// <summary>Raised (as a property name) when the destination city changes.</summary>
        public const string DestinationSelectedCityChanged = "CityComboControlVMDestinationSelectedCity";

        /// <summary>Raised when the destination city picker was left with a new city.</summary>
        public const string DestinationLocationLostFocus = "CityComboControlVMDestinationLocationLostFocus";

        /// <summary>Raised when the departure date changes.</summary>
        public const string SelectedDateChanged = "AirAvailabilityAndFsViewModelSelectedDate";

        /// <summary>Raised when the return date changes.</summary>
        public const string SelectedDate1Changed = "AirAvailabilityAndFsViewModelSelectedDate1";

        private DateTime startDate = DateTime.Today;

        private DateTime endDate = DateTime.Today;

        private bool oneWayIsChecked;

        private int selectedPassengers = 1;

        private string bookingCode;

        private AirVendor selectedAirline;

        private CabinModel selectedCabin;

        private object airAvailabilityControlsVisibility;

        private object focalpointShoppingControlsVisibility;

        public AirAvailabilityAndFsViewModel()
            : this(null, null)
        {
        }

        /// <summary>A form opened on the cities of the codes given (null leaves a city empty).</summary>
        public AirAvailabilityAndFsViewModel(string originCode, string destinationCode)
            : this(originCode, destinationCode, TravelDataCacheHelper.Instance.UbietyModelObservableCollection)
        {
        }

        /// <summary>A form whose city pickers list the locations given.</summary>
        public AirAvailabilityAndFsViewModel(string originCode, string destinationCode, ObservableCollection<CityLocationModel> locations)
        {
            this.CityComboControlVmOrigin = new CityComboControlViewModel(locations);
            this.CityComboControlVMDestination = new CityComboControlViewModel(code => this.OnPropertyChanged(DestinationLocationLostFocus), locations);
            this.CityComboControlVMDestination.PropertyChanged += this.OnDestinationChanged;
            SelectCity(this.CityComboControlVmOrigin, originCode);
            SelectCity(this.CityComboControlVMDestination, destinationCode);
            this.Cabins = new ObservableCollection<CabinModel>(new[] { ClassOfService.Economy, ClassOfService.PremiumEconomy, ClassOfService.Business, ClassOfService.First }
                .Select(c => new CabinModel { Class = c, Description = c.ToString() }));
        }

        public CityComboControlViewModel CityComboControlVmOrigin { get; private set; }

        public CityComboControlViewModel CityComboControlVMDestination { get; private set; }

        public Visibility AirAvailabilityControlsVisibility
        {
            get { return (Visibility)(this.airAvailabilityControlsVisibility ?? Visibility.Visible); }
            set { this.airAvailabilityControlsVisibility = value; this.OnPropertyChanged("AirAvailabilityControlsVisibility"); }
        }

        public Visibility FocalpointShoppingControlsVisibility
        {
            get { return (Visibility)(this.focalpointShoppingControlsVisibility ?? Visibility.Collapsed); }
            set { this.focalpointShoppingControlsVisibility = value; this.OnPropertyChanged("FocalpointShoppingControlsVisibility"); }
        }

        /// <summary>Departure date (with the time asked for, if any).</summary>
        public DateTime StartDate
        {
            get { return this.startDate; }
            set { this.startDate = value; this.OnPropertyChanged("StartDate"); this.OnPropertyChanged(SelectedDateChanged); }
        }

        /// <summary>Return date (with the time asked for, if any).</summary>
        public DateTime EndDate
        {
            get { return this.endDate; }
            set { this.endDate = value; this.OnPropertyChanged("EndDate"); this.OnPropertyChanged(SelectedDate1Changed); }
        }

        public bool OneWayIsChecked
        {
            get { return this.oneWayIsChecked; }
            set { this.oneWayIsChecked = value; this.OnPropertyChanged("OneWayIsChecked"); }
        }

        public int SelectedPassengers
        {
            get { return this.selectedPassengers; }
            set { this.selectedPassengers = value; this.OnPropertyChanged("SelectedPassengers"); }
        }

        /// <summary>Booking class asked for; empty lets the host offer similar classes.</summary>
        public string BookingCode
        {
            get { return this.bookingCode; }
            set { this.bookingCode = string.IsNullOrWhiteSpace(value) ? value : value.Trim().ToUpperInvariant(); this.OnPropertyChanged("BookingCode"); }
        }

        public AirVendor SelectedAirline
        {
            get { return this.selectedAirline; }
            set { this.selectedAirline = value; this.OnPropertyChanged("SelectedAirline"); }
        }

        public ObservableCollection<CabinModel> Cabins { get; private set; }

        public CabinModel SelectedCabin
        {
            get { return this.selectedCabin; }
            set { this.selectedCabin = value; this.OnPropertyChanged("SelectedCabin"); }
        }

        /// <summary>
        /// The fare shopping entry of the form, for example FS2LON10MARNYC17MARLON/BA-BUSNS: the
        /// passengers (when more than one), the journey out and back (out only for one way), the
        /// airline and the cabin. Apollo and Elsavan write it alike.
        /// </summary>
        public string CreateShoppingEntry(Gds gds)
        {
            string origin = CityCode(this.CityComboControlVmOrigin.SelectedCity);
            string destination = CityCode(this.CityComboControlVMDestination.SelectedCity);
            var entry = new StringBuilder("FS");
            if (this.SelectedPassengers > 1)
            {
                entry.Append(this.SelectedPassengers.ToString(CultureInfo.InvariantCulture));
            }

            entry.Append(origin).Append(this.StartDate.ToDDMMMFormatString()).Append(destination);
            if (!this.OneWayIsChecked)
            {
                entry.Append(this.EndDate.ToDDMMMFormatString()).Append(origin);
            }

            if (this.SelectedAirline != null && !string.IsNullOrEmpty(this.SelectedAirline.Code))
            {
                entry.Append('/').Append(this.SelectedAirline.Code);
            }

            if (this.SelectedCabin != null)
            {
                entry.Append(CabinModifier(this.SelectedCabin.Class));
            }

            return entry.ToString();
        }

        private static string CabinModifier(ClassOfService cabin)
        {
            switch (cabin)
            {
                case ClassOfService.Economy:
                    return "-ECON";
                case ClassOfService.PremiumEconomy:
                    return "-PREME";
                case ClassOfService.Business:
                    return "-BUSNS";
                case ClassOfService.First:
                    return "-FIRST";
                default:
                    return string.Empty;
            }
        }

        private static string CityCode(CityLocationModel city)
        {
            return city == null ? string.Empty : (city.IataCode ?? string.Empty).ToUpperInvariant();
        }

        private static void SelectCity(CityComboControlViewModel picker, string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return;
            }

            picker.SelectedCity = Helpers.Common.FindLocation(code, picker.LocationsCollection) ?? new CityLocationModel { IataCode = code, Name = code, CityName = code };
            picker.LastSelectedCity = picker.SelectedCity;
            picker.CityText = code;
        }

        private void OnDestinationChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedCity")
            {
                this.OnPropertyChanged(DestinationSelectedCityChanged);
            }
        }
    }
}
