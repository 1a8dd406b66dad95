/*
 * Holds one traveller's statistics for display: counts, percentages, a start date kept as text,
 * and lists of booking classes, countries and suppliers. Each setter stores the value and raises a
 * change notification named through nameof, so renaming a property keeps its notification in step.
 * No setter checks ranges, so a percentage outside 0 to 100 or a negative count is stored exactly
 * as given.
 */
using System.Collections.Generic;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.RecentTripGateway.ViewModels
{
    public class TravellerStatisticsViewModel : ViewModelBase
    {
        #region Private Members

        private int bookingsMade;
        private int averageItineraryChanges;
        private int bookingsTicketedPercentage;
        private int bookingsCancelledPercentage;
        private int advancePurchaseAverageDays;
        /// <summary>
        /// Kept as a string, so any date formatting has to happen before the value is assigned.
        /// </summary>
        private string startDateStatisticsRange;
        /// <summary>
        /// Plain List fields: a view refreshes only when a whole new list is assigned through the
        /// property, since adding to or removing from a List raises no collection notification.
        /// </summary>
        private List<string> bookingClassesUsed;
        private List<Country> countriesVisited;
        private List<AirVendor> airSuppliersUsed;
        private List<HotelVendor> hotelChainsUsed;
        private List<CarRentalVendor> carSuppliersUsed;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Every field starts at zero, empty text or an empty list, so a view bound before data
        /// arrives shows zeros and blanks instead of failing on null.
        /// </summary>
        public TravellerStatisticsViewModel()
        {
            this.bookingsMade = 0;
            this.averageItineraryChanges = 0;
            this.bookingsTicketedPercentage = 0;
            // bookingsCancelledPercentage is not assigned here, but as an int field it already
            // starts at zero.
            this.advancePurchaseAverageDays = 0;

            this.startDateStatisticsRange = string.Empty;

            this.bookingClassesUsed = new List<string>();
            this.countriesVisited = new List<Country>();
            this.airSuppliersUsed = new List<AirVendor>();
            this.hotelChainsUsed = new List<HotelVendor>();
            this.carSuppliersUsed = new List<CarRentalVendor>();
        }

        #endregion Constructor

        #region Public Members

        public int BookingsMade
        {
            get => this.bookingsMade;

            set
            {
                this.bookingsMade = value;
                this.OnPropertyChanged(nameof(this.BookingsMade));
            }
        }

        public int AverageItineraryChanges
        {
            get => this.averageItineraryChanges;

            set
            {
                this.averageItineraryChanges = value;
                this.OnPropertyChanged(nameof(this.AverageItineraryChanges));
            }
        }

        public int BookingsTicketedPercentage
        {
            get => this.bookingsTicketedPercentage;

            set
            {
                this.bookingsTicketedPercentage = value;
                this.OnPropertyChanged(nameof(this.BookingsTicketedPercentage));
            }
        }

        public int BookingsCancelledPercentage
        {
            get => this.bookingsCancelledPercentage;

            set
            {
                this.bookingsCancelledPercentage = value;
                this.OnPropertyChanged(nameof(this.BookingsCancelledPercentage));
            }
        }

        public int AdvancePurchaseAverageDays
        {
            get => this.advancePurchaseAverageDays;

            set
            {
                this.advancePurchaseAverageDays = value;
                this.OnPropertyChanged(nameof(this.AdvancePurchaseAverageDays));
            }
        }

        /// <summary>
        /// The empty string from the constructor stays until a value is set; null is accepted as
        /// well.
        /// </summary>
        public string StartDateStatisticsRange
        {
            get => this.startDateStatisticsRange;

            set
            {
                this.startDateStatisticsRange = value;
                this.OnPropertyChanged(nameof(this.StartDateStatisticsRange));
            }
        }

        public List<string> BookingClassesUsed
        {
            get => this.bookingClassesUsed;

            set
            {
                // Null is accepted too and replaces the empty list the constructor created.
                this.bookingClassesUsed = value;
                this.OnPropertyChanged(nameof(this.BookingClassesUsed));
            }
        }

        public List<Country> CountriesVisited
        {
            get => this.countriesVisited;

            set
            {
                this.countriesVisited = value;
                this.OnPropertyChanged(nameof(this.CountriesVisited));
            }
        }

        public List<AirVendor> AirSuppliersUsed
        {
            get => this.airSuppliersUsed;

            set
            {
                this.airSuppliersUsed = value;
                this.OnPropertyChanged(nameof(this.AirSuppliersUsed));
            }
        }

        public List<HotelVendor> HotelChainsUsed
        {
            get => this.hotelChainsUsed;

            set
            {
                this.hotelChainsUsed = value;
                this.OnPropertyChanged(nameof(this.HotelChainsUsed));
            }
        }

        public List<CarRentalVendor> CarSuppliersUsed
        {
            get => this.carSuppliersUsed;

            set
            {
                this.carSuppliersUsed = value;
                this.OnPropertyChanged(nameof(this.CarSuppliersUsed));
            }
        }

        #endregion Public Members
    }
}
