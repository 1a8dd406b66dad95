/*
 * Backs the car availability search form. The constructor sets default dates, and LoadValues then
 * applies the caller's CarSearchParameters: dates, visibility, and discount and loyalty numbers.
 * It also stores those parameters for later resets and for the connection used to look up rental
 * desks. Leaving a city picker calls PickUpCityLostFocus or DropOffCityLostFocus, which rebuild
 * the desk lists through LoadLocations. GetCarSearch and BuildCarCrypticEntry read the same
 * properties and private helpers (city codes, dates joined with times, desk codes, quoted rate
 * lines). They apply the same rules for drop-off, supplier and rate code, producing either a
 * structured search or its host entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels
{
    /// <summary>
    /// The car availability search form: pick-up and drop-off (city or rental desk, date, time),
    /// car type, supplier, rate category and code, and the discount numbers to quote. It builds the
    /// car search and its host entry (CAL).
    /// </summary>
    public class CarSearchViewModel : StoredValuesViewModelBase
    {
        /// <summary>Host letters of the rental desk categories.</summary>
        private static readonly Dictionary<CarPickupLocation, char> CategoryLetters = new Dictionary<CarPickupLocation, char>
        {
            { CarPickupLocation.AirportTerminal, 'T' }, { CarPickupLocation.OffAirport, 'O' }, { CarPickupLocation.City, 'C' },
            { CarPickupLocation.Port, 'P' }, { CarPickupLocation.TrainStation, 'X' }, { CarPickupLocation.NorthSuburban, 'N' },
            { CarPickupLocation.EastSuburban, 'E' }, { CarPickupLocation.SouthSuburban, 'S' }, { CarPickupLocation.WestSuburban, 'W' },
            { CarPickupLocation.Resort, 'R' }
        };

        private ObservableCollection<CarRentalVendor> carRentalCompanies;

        private ObservableCollection<CarRateCategories> carRateCategory;

        /// <summary>
        /// Set by LoadValues and read by ResetCarTabEntries and LoadLocations; it stays null until
        /// LoadValues runs, so no desks can be fetched before then.
        /// </summary>
        private CarSearchParameters parameters;

        /// <summary>A form whose city pickers list the cities and airports of the travel data cache.</summary>
        public CarSearchViewModel()
            : this(TravelDataCacheHelper.Instance.UbietyModelObservableCollection)
        {
        }

        /// <summary>A form whose city pickers list the locations given.</summary>
        public CarSearchViewModel(ObservableCollection<CityLocationModel> locations)
        {
            // Both pickers share one location list, and each passes the typed city code to its own
            // lost-focus handler.
            this.CityComboControlVMOrigin = new CityComboControlViewModel(this.PickUpCityLostFocus, locations);
            this.CityComboControlVMDestination = new CityComboControlViewModel(this.DropOffCityLostFocus, locations);
            this.VehicleType = new VehicleTypeViewModel();
            this.CarLocations = new ObservableCollection<CarLocationModel>();
            this.CarLocationDropOff = new ObservableCollection<CarLocationModel>();
            this.RateSearchList = new ObservableCollection<RateSearchModel>();
            this.IsRateEnabled = true;
            // Gives the form valid dates before LoadValues runs: pick-up today at 09:00 and
            // drop-off the next day at 09:00.
            this.SetDates(null, null);
        }

        public Visibility VisibilityCar { get { return this.Get<Visibility>("VisibilityCar"); } set { this.Set("VisibilityCar", value); } }

        public Visibility VisibilityCheck { get { return this.Get<Visibility>("VisibilityCheck"); } set { this.Set("VisibilityCheck", value); } }

        public CityComboControlViewModel CityComboControlVMOrigin { get; private set; }

        public CityComboControlViewModel CityComboControlVMDestination { get; private set; }

        /// <summary>Pick-up date (its time of day is <see cref="PickupTime"/>).</summary>
        public DateTime Date_TextBox { get { return this.Get<DateTime>("Date_TextBox"); } set { this.Set("Date_TextBox", value); } }

        /// <summary>
        /// Only the time of day is read; PickupDateTime joins it with the date of Date_TextBox, so
        /// the date part stored here is ignored.
        /// </summary>
        public DateTime PickupTime { get { return this.Get<DateTime>("PickupTime"); } set { this.Set("PickupTime", value); } }

        /// <summary>Drop-off date (its time of day is <see cref="DropOffTime"/>).</summary>
        public DateTime Date_DropOff_TextBox { get { return this.Get<DateTime>("Date_DropOff_TextBox"); } set { this.Set("Date_DropOff_TextBox", value); } }

        public DateTime DropOffTime { get { return this.Get<DateTime>("DropOffTime"); } set { this.Set("DropOffTime", value); } }

        /// <summary>Pick-up locations of the pick-up city: "any" first, then the rental desks by vendor.</summary>
        public ObservableCollection<CarLocationModel> CarLocations { get; private set; }

        public CarLocationModel CarLocationSelected { get { return this.Get<CarLocationModel>("CarLocationSelected"); } set { this.Set("CarLocationSelected", value); } }

        public ObservableCollection<CarLocationModel> CarLocationDropOff { get; private set; }

        public CarLocationModel CarLocationDropOffSelected { get { return this.Get<CarLocationModel>("CarLocationDropOffSelected"); } set { this.Set("CarLocationDropOffSelected", value); } }

        public VehicleTypeViewModel VehicleType { get; private set; }

        public ObservableCollection<CarRentalVendor> CarRentalCompanies
        {
            get
            {
                if (this.carRentalCompanies == null)
                {
                    // Built once, on first read, as a copy of CarRentalVendor.AllCarVendors.
                    this.carRentalCompanies = new ObservableCollection<CarRentalVendor>(CarRentalVendor.AllCarVendors);
                }

                return this.carRentalCompanies;
            }
        }

        public CarRentalVendor SupplierSelected { get { return this.Get<CarRentalVendor>("SupplierSelected"); } set { this.Set("SupplierSelected", value); } }

        public ObservableCollection<CarRateCategories> CarRateCategory
        {
            get
            {
                if (this.carRateCategory == null)
                {
                    this.carRateCategory = new ObservableCollection<CarRateCategories>(CarRateCategories.AllRateCategories);
                }

                return this.carRateCategory;
            }
        }

        public CarRateCategories SelectedCarRateCategory { get { return this.Get<CarRateCategories>("SelectedCarRateCategory"); } set { this.Set("SelectedCarRateCategory", value); } }

        /// <summary>Rate code asked of the supplier.</summary>
        public string RateCode { get { return this.Get<string>("RateCode"); } set { this.Set("RateCode", value); } }

        /// <summary>The vendors and numbers (discount, loyalty, promotion, tour) to quote.</summary>
        public ObservableCollection<RateSearchModel> RateSearchList { get; private set; }

        /// <summary>Whether supplier and rate code can be given: not when the rate list names several vendors.</summary>
        public bool IsRateEnabled { get { return this.Get<bool>("IsRateEnabled"); } set { this.Set("IsRateEnabled", value); } }

        /// <summary>
        /// Opens the form on the parameters: dates (pick-up today at 09:00 and drop-off a day later
        /// when not given) and the discount and frequent renter numbers of the booking file.
        /// </summary>
        public void LoadValues(CarSearchParameters carSearchParameters)
        {
            // A null argument becomes empty parameters, so ResetCarTabEntries can pass the stored
            // value back in even when nothing was ever loaded.
            this.parameters = carSearchParameters ?? new CarSearchParameters();
            this.VisibilityCar = this.parameters.VisibilityCar;
            this.VisibilityCheck = this.parameters.VisibilityCheck;
            // An end date that is not after the start is replaced; see SetDates.
            this.SetDates(this.parameters.StartDate, this.parameters.EndDate);

            // The list is rebuilt from scratch, with one line per discount number first and the
            // frequent renter numbers after.
            this.RateSearchList.Clear();
            foreach (DiscountNumber discount in this.parameters.DiscountNumberList ?? new ObservableCollection<DiscountNumber>())
            {
                this.RateSearchList.Add(new RateSearchModel { Vendor = discount.Vendor, CorporateDiscount = discount.CdNumber });
            }

            foreach (FrequentRenterNumber renter in this.parameters.FrequentRenterNumberList ?? new ObservableCollection<FrequentRenterNumber>())
            {
                // A renter number fills the first line of the same vendor that still has no
                // loyalty number, otherwise it gets a new line; one ZE discount and two ZE renter
                // numbers therefore give two ZE lines.
                var line = this.RateSearchList.FirstOrDefault(r => r.Vendor == renter.Vendor && string.IsNullOrEmpty(r.LoyaltyNumber));
                if (line != null)
                {
                    line.LoyaltyNumber = renter.Number;
                }
                else
                {
                    this.RateSearchList.Add(new RateSearchModel { Vendor = renter.Vendor, LoyaltyNumber = renter.Number });
                }
            }

            // This counts lines, not distinct vendors, so the two ZE lines above disable supplier
            // and rate code just as two different vendors would.
            this.IsRateEnabled = this.RateSearchList.Count <= 1;
        }

        /// <summary>Empties the form and opens it again on the parameters it was loaded with.</summary>
        public void ResetCarTabEntries(bool keepLocations)
        {
            // With keepLocations set, the cities, desk lists and chosen desks are kept and
            // everything else is cleared.
            if (!keepLocations)
            {
                this.CityComboControlVMOrigin.SelectedCity = null;
                this.CityComboControlVMOrigin.LastSelectedCity = null;
                this.CityComboControlVMOrigin.CityText = string.Empty;
                this.CityComboControlVMDestination.SelectedCity = null;
                this.CityComboControlVMDestination.LastSelectedCity = null;
                this.CityComboControlVMDestination.CityText = string.Empty;
                this.CarLocations.Clear();
                this.CarLocationDropOff.Clear();
                this.CarLocationSelected = null;
                this.CarLocationDropOffSelected = null;
            }

            this.VehicleType.SelectedVehicleType = null;
            this.VehicleType.VehiclePseudoTypeText = null;
            this.SupplierSelected = null;
            this.SelectedCarRateCategory = null;
            this.RateCode = null;
            // Must come last: it resets the dates and rebuilds the rate list from the stored
            // parameters, which drops any lines added by hand or by AddItemsToRateList.
            this.LoadValues(this.parameters);
        }

        /// <summary>
        /// A new pick-up city: the drop-off city follows it when it was the same or empty, and both
        /// location lists are loaded for it.
        /// </summary>
        public void PickUpCityLostFocus(string cityCode)
        {
            // The drop-off side follows only when it is empty or still equal to the pick-up
            // picker's LastSelectedCity, meaning no separate drop-off city has been chosen.
            if (this.CityComboControlVMDestination.SelectedCity == null || this.CityComboControlVMDestination.SelectedCity == this.CityComboControlVMOrigin.LastSelectedCity)
            {
                // Uses the pick-up picker's SelectedCity, or, when that is null, looks up the
                // typed code in its locations; the drop-off LastSelectedCity is then synced so
                // later comparisons hold.
                this.CityComboControlVMDestination.SelectedCity = this.CityComboControlVMOrigin.SelectedCity ?? Helpers.Common.FindLocation(cityCode, this.CityComboControlVMOrigin.LocationsCollection);
                this.CityComboControlVMDestination.LastSelectedCity = this.CityComboControlVMDestination.SelectedCity;
                this.LoadLocations(this.CarLocationDropOff, cityCode);
                // For a valid code the first entry is the city-wide item with no desk, so the
                // default is a search across the whole city.
                this.CarLocationDropOffSelected = this.CarLocationDropOff.FirstOrDefault();
            }

            // Each LoadLocations call may query the connection, so one pick-up change can cause
            // two lookups.
            this.LoadLocations(this.CarLocations, cityCode);
            this.CarLocationSelected = this.CarLocations.FirstOrDefault();
        }

        /// <summary>A new drop-off city: its location list is loaded.</summary>
        public void DropOffCityLostFocus(string cityCode)
        {
            this.LoadLocations(this.CarLocationDropOff, cityCode);
            this.CarLocationDropOffSelected = this.CarLocationDropOff.FirstOrDefault();
        }

        /// <summary>Adds a rate line for each vendor of the search's discount identifiers (its numbers with it).</summary>
        public void AddItemsToRateList(CarAvailabilitySearch carAvailabilitySearch)
        {
            // Nothing is cleared: lines are appended to whatever the list already holds,
            // IsRateEnabled is left as it was, and discounts without a vendor are skipped.
            if (carAvailabilitySearch == null || carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers == null)
            {
                return;
            }

            foreach (FrequentCarRenterOrCorporateDiscount discount in carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Where(d => d.Vendor != null))
            {
                this.RateSearchList.Add(new RateSearchModel
                {
                    Vendor = discount.Vendor.Code,
                    CorporateDiscount = discount.CorporateDiscountNumber,
                    LoyaltyNumber = discount.CardNumber,
                    PromotionalCode = discount.PromotionalCode,
                    TourNumber = discount.TourNumber
                });
            }
        }

        /// <summary>
        /// The car search the form describes; null when there is no pick-up city or when drop-off
        /// is not after pick-up.
        /// </summary>
        public CarAvailabilitySearch GetCarSearch()
        {
            // Date and time are joined before the check: pick-up 10 Mar with 09:00 and drop-off 10
            // Mar with 08:00 put drop-off before pick-up, so null is returned.
            string pickupCity = this.PickupCityCode();
            DateTime pickup = this.PickupDateTime();
            DateTime dropOff = this.DropOffDateTime();
            if (string.IsNullOrEmpty(pickupCity) || dropOff <= pickup)
            {
                return null;
            }

            var search = new CarAvailabilitySearch { PickupDateTime = pickup, DropOffDateTime = dropOff };
            CarVendorLocation pickupDesk = this.CarLocationSelected == null ? null : this.CarLocationSelected.VendorLocation;
            // A chosen desk makes its city the search location and narrows the search to that
            // desk; the city-wide item has no VendorLocation and leaves a search across the city.
            if (pickupDesk != null)
            {
                search.Location = pickupDesk.City;
                search.SpecificLocations.Add(pickupDesk);
            }
            else
            {
                search.Location = new IataLocation(pickupCity, LocationType.City);
            }

            CarVendorLocation dropOffDesk = this.GetDropoffVendorLocation();
            string dropOffCity = this.DropOffCityCode();
            // A drop-off location is set only for a chosen desk or a different city; dropping off
            // in the pick-up city leaves it unset.
            if (dropOffDesk != null)
            {
                search.DropOffLocation = dropOffDesk.City;
                search.SpecificDropOffLocations.Add(dropOffDesk);
            }
            else if (!string.IsNullOrEmpty(dropOffCity) && dropOffCity != pickupCity)
            {
                search.DropOffLocation = new IataLocation(dropOffCity, LocationType.City);
            }

            string carType = this.CarTypeCode();
            if (!string.IsNullOrEmpty(carType))
            {
                // Reuses the chosen vehicle type's CarType when the typed code still matches its
                // pseudo type, otherwise builds one from the text alone.
                search.CarTypes.Add(this.VehicleType.SelectedVehicleType != null && this.VehicleType.SelectedVehicleType.CarType.PseudoTypeCode == carType
                    ? this.VehicleType.SelectedVehicleType.CarType
                    : new CarType(carType));
            }

            // The supplier filter applies only while supplier entry is enabled and no specific
            // pick-up desk is chosen.
            if (this.IsRateEnabled && this.SupplierSelected != null && pickupDesk == null)
            {
                search.CarRentalVendors.Add(this.SupplierSelected);
            }

            if (this.SelectedCarRateCategory != null)
            {
                search.RateCategory = this.SelectedCarRateCategory.Code;
            }

            if (this.IsRateEnabled && !string.IsNullOrWhiteSpace(this.RateCode))
            {
                // The rate code is trimmed and upper-cased exactly as in the host entry.
                search.SpecificRateCode = this.RateCode.Trim().ToUpperInvariant();
            }

            foreach (RateSearchModel line in this.QuotedRateLines())
            {
                search.FrequentRenterOrCorporateDiscountIdentifiers.Add(new FrequentCarRenterOrCorporateDiscount
                {
                    Vendor = this.SupplierSelected != null && this.SupplierSelected.Code == line.Vendor ? this.SupplierSelected : new CarRentalVendor(line.Vendor, null, null),
                    CorporateDiscountNumber = line.CorporateDiscount,
                    CardNumber = line.LoyaltyNumber,
                    PromotionalCode = line.PromotionalCode,
                    TourNumber = line.TourNumber
                });
            }

            return search;
        }

        /// <summary>The rental desk chosen for drop-off; null for any desk.</summary>
        public CarVendorLocation GetDropoffVendorLocation()
        {
            // The city-wide item and an empty selection both give null.
            return this.CarLocationDropOffSelected == null ? null : this.CarLocationDropOffSelected.VendorLocation;
        }

        /// <summary>
        /// The host entry of the search, for example CAL10MAR-12MARLON/ARR-0900/DT-1700.ECAR/ZE@ABC:
        /// dates, pick-up city (and desk), times, drop-off elsewhere, then the filters given.
        /// </summary>
        public string BuildCarCrypticEntry()
        {
            // Unlike GetCarSearch, nothing is checked here: a missing pick-up city appends
            // nothing, and the dates are written even when drop-off is earlier.
            var entry = new StringBuilder("CAL");
            // Only the dates go here; the times follow the city and desk as /ARR- and /DT-.
            entry.Append(this.Date_TextBox.ToDDMMMFormatString()).Append('-').Append(this.Date_DropOff_TextBox.ToDDMMMFormatString());
            entry.Append(this.PickupCityCode());
            CarVendorLocation pickupDesk = this.CarLocationSelected == null ? null : this.CarLocationSelected.VendorLocation;
            entry.Append(DeskCode(pickupDesk));
            entry.Append("/ARR-").Append(this.PickupTime.ToHHMMFormatString());
            entry.Append("/DT-").Append(this.DropOffTime.ToHHMMFormatString());

            CarVendorLocation dropOffDesk = this.GetDropoffVendorLocation();
            string dropOffCity = this.DropOffCityCode();
            // Uses the same rule as GetCarSearch: /DO- appears only for a chosen drop-off desk or
            // a drop-off city that differs from pick-up.
            if (dropOffDesk != null || (!string.IsNullOrEmpty(dropOffCity) && dropOffCity != this.PickupCityCode()))
            {
                // With a desk, the desk's own city code is written, falling back to the picker's
                // code when the desk has no city, followed by the desk code.
                entry.Append("/DO-").Append(dropOffDesk != null && dropOffDesk.City != null ? dropOffDesk.City.Code : dropOffCity).Append(DeskCode(dropOffDesk));
            }

            string carType = this.CarTypeCode();
            if (!string.IsNullOrEmpty(carType))
            {
                entry.Append('.').Append(carType);
            }

            // Mirrors GetCarSearch: the supplier is written only when rates are enabled and no
            // pick-up desk is chosen.
            if (this.IsRateEnabled && this.SupplierSelected != null && pickupDesk == null)
            {
                entry.Append('/').Append(this.SupplierSelected.Code);
            }

            // Unlike GetCarSearch, a category with an empty code is left out.
            if (this.SelectedCarRateCategory != null && !string.IsNullOrEmpty(this.SelectedCarRateCategory.Code))
            {
                entry.Append('/').Append(this.SelectedCarRateCategory.Code);
            }

            if (this.IsRateEnabled && !string.IsNullOrWhiteSpace(this.RateCode))
            {
                entry.Append('@').Append(this.RateCode.Trim().ToUpperInvariant());
            }

            // Each quoted line with a corporate discount becomes the vendor plus the upper-cased
            // number, so ZE with abc1 gives ZEABC1; several are joined with +, and loyalty,
            // promotion and tour numbers are not written.
            var discounts = this.QuotedRateLines().Where(l => !string.IsNullOrEmpty(l.CorporateDiscount)).Select(l => l.Vendor + l.CorporateDiscount.ToUpperInvariant()).ToList();
            if (discounts.Any())
            {
                entry.Append("/CD-").Append(string.Join("+", discounts));
            }

            return entry.ToString();
        }

        /// <summary>Desk part of a location: category letter and two-digit number (T01); empty for none.</summary>
        private static string DeskCode(CarVendorLocation desk)
        {
            char letter;
            // A category missing from CategoryLetters gives no desk part, the same as no desk at
            // all.
            if (desk == null || !CategoryLetters.TryGetValue(desk.Category, out letter))
            {
                return string.Empty;
            }

            // The "00" format pads to at least two digits: a Resort desk numbered 7 gives R07,
            // while 123 stays 123.
            return letter + desk.Number.ToString("00", CultureInfo.InvariantCulture);
        }

        private IEnumerable<RateSearchModel> QuotedRateLines()
        {
            // A line is quoted only if its vendor code has two or more characters and at least one
            // of its four numbers is set, so blank grid lines are dropped.
            return this.RateSearchList.Where(l => !string.IsNullOrEmpty(l.Vendor) && l.Vendor.Length >= 2
                && (!string.IsNullOrEmpty(l.CorporateDiscount) || !string.IsNullOrEmpty(l.LoyaltyNumber) || !string.IsNullOrEmpty(l.PromotionalCode) || !string.IsNullOrEmpty(l.TourNumber)));
        }

        private string PickupCityCode()
        {
            return CityCode(this.CityComboControlVMOrigin.SelectedCity);
        }

        private string DropOffCityCode()
        {
            return CityCode(this.CityComboControlVMDestination.SelectedCity);
        }

        private static string CityCode(CityLocationModel city)
        {
            // Returns null for no city, an empty code or the picker's IataCodeNotAvailable marker,
            // so callers only test for null or empty; other codes come back upper-cased.
            return city == null || city.IataCode == CityComboControlViewModel.IataCodeNotAvailable || string.IsNullOrEmpty(city.IataCode) ? null : city.IataCode.ToUpperInvariant();
        }

        private string CarTypeCode()
        {
            string text = this.VehicleType.VehiclePseudoTypeText;
            // Blank text means no car type; any other text is trimmed and upper-cased.
            return string.IsNullOrWhiteSpace(text) ? null : text.Trim().ToUpperInvariant();
        }

        private DateTime PickupDateTime()
        {
            // Only the date of Date_TextBox and the time of PickupTime count, so 10 Mar and 09:30
            // give 10 Mar 09:30.
            return this.Date_TextBox.Date + this.PickupTime.TimeOfDay;
        }

        private DateTime DropOffDateTime()
        {
            return this.Date_DropOff_TextBox.Date + this.DropOffTime.TimeOfDay;
        }

        private void SetDates(DateTime? start, DateTime? end)
        {
            // A missing start becomes today at 09:00.
            DateTime pickup = start ?? DateTime.Today.AddHours(9);
            // An end that is not after the start is replaced by start plus one day: a start of 10
            // Mar 14:30 with an end of 10 Mar 10:00 gives drop-off 11 Mar 14:30.
            DateTime dropOff = end.HasValue && end.Value > pickup ? end.Value : pickup.AddDays(1);
            this.Date_TextBox = pickup.Date;
            // The full value is stored in the time properties, but only its time of day is read
            // later.
            this.PickupTime = pickup;
            this.Date_DropOff_TextBox = dropOff.Date;
            this.DropOffTime = dropOff;
        }

        /// <summary>"Any location" of the city, then the city's rental desks grouped under their vendors (when the connection gives them).</summary>
        private void LoadLocations(ObservableCollection<CarLocationModel> list, string cityCode)
        {
            // The list is cleared first, so an invalid code leaves it empty and the caller's
            // FirstOrDefault selects nothing.
            list.Clear();
            if (string.IsNullOrEmpty(cityCode) || cityCode == CityComboControlViewModel.IataCodeNotAvailable)
            {
                return;
            }

            // The city-wide entry has no VendorLocation; choosing it means any desk in the city.
            list.Add(new CarLocationModel { Description = cityCode.ToUpperInvariant(), TypeItem = EnumLibrary.TypeItem.Main });
            // Without loaded parameters or a connection, only the city-wide entry is listed.
            CommunicationFactory factory = this.parameters == null ? null : this.parameters.CommunicationFact;
            if (factory == null)
            {
                return;
            }

            var desks = new List<CarVendorLocation>();
            // If the connection throws NotSupportedException, the lookup ends, but desks from
            // pages already read are still listed.
            try
            {
                // The lookup uses the pick-up date as it is now; changing the date later does not
                // reload the lists.
                var criteria = new CarRentalLocationsSearch { Location = new IataLocation(cityCode.ToUpperInvariant(), LocationType.City), StartDate = this.Date_TextBox };
                CarRentalLocationsResponse response = factory.GetCarRentalLocations(criteria);
                while (response != null)
                {
                    desks.AddRange(response.VendorLocations ?? new ReadOnlyCollection<CarVendorLocation>(new List<CarVendorLocation>()));
                    // Pages through the results: while more are available, the same criteria and
                    // the previous response request the next batch, and a page without locations
                    // adds nothing.
                    response = response.MoreLocationsAvailable ? factory.GetAdditionalCarRentalLocations(criteria, response) : null;
                }
            }
            catch (NotSupportedException)
            {
            }

            // Desks without a vendor are dropped. Each vendor code gets a header named after its
            // first desk's vendor, followed by its desks in the order received.
            foreach (var vendor in desks.Where(d => d.Vendor != null).GroupBy(d => d.Vendor.Code))
            {
                list.Add(new CarLocationModel { Description = vendor.First().Vendor.Description, TypeItem = EnumLibrary.TypeItem.Header });
                foreach (CarVendorLocation desk in vendor)
                {
                    // Each desk entry reads as the city code and desk code, then the address, for
                    // example LONT01 followed by the address.
                    list.Add(new CarLocationModel { Description = cityCode.ToUpperInvariant() + DeskCode(desk) + " " + desk.Address, VendorLocation = desk, TypeItem = EnumLibrary.TypeItem.Main });
                }
            }
        }
    }
}
