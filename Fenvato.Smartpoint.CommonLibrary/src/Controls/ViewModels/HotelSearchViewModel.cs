/*
 * Turns one hotel form into two outputs from the same fields: GetHotelSearch builds a HotelSearch
 * object and BuildHotelCrypticEntry writes the matching host entry text. Most fields live in the
 * base class's stored values through Get and Set, while the dates, the adult index, the reference
 * point index and the city picker keep their own backing fields. LoadSegmentValues must run first,
 * because it keeps the parameters whose communication factory LoadReferencePoint needs and fills
 * the city, dates and adults. The city picker is built with LoadReferencePoint as its callback,
 * and the landmark list that method fills always begins with AnyReferencePoint, so index 0 means
 * no landmark. ResetHotelValues empties the stored values and reloads the form from new
 * parameters.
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
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
using Settings = Fenvato.Smartpoint.CommonLibrary.Properties.Settings;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels
{
    /// <summary>
    /// The hotel availability search form: where (a city, an address or a postal code), when, for
    /// how many, and the optional filters. It builds the hotel search and its host entry (HOA).
    /// </summary>
    public class HotelSearchViewModel : StoredValuesViewModelBase
    {
        /// <summary>Host codes of the hotel areas offered by the form.</summary>
        private static readonly string[] HotelLocationCodes = { "A", "BE", "BU", "C", "CO", "D", "EN", "FI", "HI", "LA", "MO", "R", "S", "ES", "NS", "SS", "WS", "SH", "TH" };

        /// <summary>
        /// Holds the selected city, its text and the locations list; LoadSegmentValues and
        /// ResetHotelValues write to it directly, and both builders read SelectedCity from it.
        /// </summary>
        private CityComboControlViewModel cityComboControlVM;

        /// <summary>
        /// The defaults give one night starting today; LoadSegmentValues replaces both dates.
        /// </summary>
        private DateTime arrivalDate = DateTime.Today;

        private DateTime departureDate = DateTime.Today.AddDays(1);

        /// <summary>
        /// An index into AdultCollection, not a head count; the setter keeps it inside the
        /// collection.
        /// </summary>
        private int adultCollectionIndex;

        /// <summary>
        /// Position in ReferencePointComboList; 0 is AnyReferencePoint and adds no landmark to
        /// either output.
        /// </summary>
        private int referencePointComboIndexSelected;

        private ObservableCollection<Country> countries;

        private ObservableCollection<HotelRateCategories> hotelRateCategoryList;

        /// <summary>
        /// The last parameters given to LoadSegmentValues, never null once it has run;
        /// LoadReferencePoint reads CommunicationFact from them, so no landmarks are fetched before
        /// the first load.
        /// </summary>
        private HotelSearchParameters parameters;

        /// <summary>A form whose city picker lists the cities and airports of the travel data cache.</summary>
        public HotelSearchViewModel()
            : this(TravelDataCacheHelper.Instance.UbietyModelObservableCollection)
        {
        }

        /// <summary>A form whose city picker lists the locations given.</summary>
        public HotelSearchViewModel(ObservableCollection<CityLocationModel> locations)
        {
            // The picker is handed LoadReferencePoint, which refills the landmark list for a city
            // code.
            this.cityComboControlVM = new CityComboControlViewModel(this.LoadReferencePoint, locations);
            // The values are 1 to 9, so index i stands for i + 1 adults.
            this.AdultCollection = new ObservableCollection<int>(Enumerable.Range(1, 9));
            // Units are kept as the enum names, which IsMiles and
            // ResetDistanceDefaultMeasurementToSettingsValue compare against.
            this.MeasurementUnits = new ObservableCollection<string> { DistanceUnit.Kilometers.ToString(), DistanceUnit.Miles.ToString() };
            // A code is offered only when ConvertToHotelLocation recognises it: codes that convert
            // to Unknown are dropped, and the description shown is the enum name.
            this.HotelLocations = new ObservableCollection<HotelLocationModel>(HotelLocationCodes
                .Select(code => new HotelLocationModel { Code = code, Description = code.ConvertToHotelLocation().ToString() })
                .Where(location => location.Description != HotelLocation.Unknown.ToString()));
            // The list starts with the "any" entry so that index 0 never names a landmark.
            this.ReferencePointComboList = new ObservableCollection<string> { AnyReferencePoint };
            // ResetHotelValues skips this stored key, so the chosen unit survives a reset.
            this.SelectedMeasurementUnit = DistanceUnit.Kilometers.ToString();
        }

        /// <summary>First entry of the reference point list: no reference point.</summary>
        public static string AnyReferencePoint
        {
            get { return "ANY"; }
        }

        public Visibility VisibilityHotel { get { return this.Get<Visibility>("VisibilityHotel"); } set { this.Set("VisibilityHotel", value); } }

        public CityComboControlViewModel CityComboControlVM
        {
            get { return this.cityComboControlVM; }
            set { this.cityComboControlVM = value; this.OnPropertyChanged("CityComboControlVM"); }
        }

        /// <summary>Check-in date.</summary>
        public DateTime ArrivalDate
        {
            get { return this.arrivalDate; }
            set { this.arrivalDate = value; this.OnPropertyChanged("ArrivalDate"); }
        }

        /// <summary>Check-out date.</summary>
        public DateTime DepartureDate
        {
            get { return this.departureDate; }
            set { this.departureDate = value; this.OnPropertyChanged("DepartureDate"); }
        }

        /// <summary>The numbers of adults offered: 1 to 9.</summary>
        public ObservableCollection<int> AdultCollection { get; private set; }

        /// <summary>Index of the number of adults in <see cref="AdultCollection"/> (0 is one adult).</summary>
        public int AdultCollectionIndex
        {
            get { return this.adultCollectionIndex; }
            // Clamps instead of throwing: with nine entries, 11 becomes 8 (nine adults) and -1
            // becomes 0 (one adult).
            set { this.adultCollectionIndex = Math.Max(0, Math.Min(value, this.AdultCollection.Count - 1)); this.OnPropertyChanged("AdultCollectionIndex"); }
        }

        public int NumberOfAdults
        {
            // The field starts at 0 and the setter clamps it, so this lookup always stays inside
            // the nine entries.
            get { return this.AdultCollection[this.AdultCollectionIndex]; }
        }

        public string CityName { get { return this.Get<string>("CityName"); } set { this.Set("CityName", value); } }

        public string State { get { return this.Get<string>("State"); } set { this.Set("State", value); } }

        public string StreetAddress { get { return this.Get<string>("StreetAddress"); } set { this.Set("StreetAddress", value); } }

        public string PostalCode { get { return this.Get<string>("PostalCode"); } set { this.Set("PostalCode", value); } }

        public ObservableCollection<Country> Countries
        {
            get
            {
                // Built once, on first read, from Country.AllCountries; later reads return the
                // same collection.
                if (this.countries == null)
                {
                    this.countries = new ObservableCollection<Country>(Country.AllCountries);
                }

                return this.countries;
            }
        }

        public Country SelectedCountry { get { return this.Get<Country>("SelectedCountry"); } set { this.Set("SelectedCountry", value); } }

        /// <summary>Maximum distance from the city or reference point, as typed.</summary>
        public string Distance { get { return this.Get<string>("Distance"); } set { this.Set("Distance", value); } }

        /// <summary>The distance units offered: the names of Kilometers and Miles.</summary>
        public ObservableCollection<string> MeasurementUnits { get; private set; }

        public string SelectedMeasurementUnit { get { return this.Get<string>("SelectedMeasurementUnit"); } set { this.Set("SelectedMeasurementUnit", value); } }

        public ObservableCollection<HotelLocationModel> HotelLocations { get; private set; }

        /// <summary>The hotel area asked for; null for any.</summary>
        public HotelLocationModel HotelSelected { get { return this.Get<HotelLocationModel>("HotelSelected"); } set { this.Set("HotelSelected", value); } }

        /// <summary>Reference points (landmarks) of the city; the first entry is <see cref="AnyReferencePoint"/>.</summary>
        public ObservableCollection<string> ReferencePointComboList { get; private set; }

        public int ReferencePointComboIndexSelected
        {
            get { return this.referencePointComboIndexSelected; }
            set { this.referencePointComboIndexSelected = value; this.OnPropertyChanged("ReferencePointComboIndexSelected"); }
        }

        /// <summary>Hotel chain to search, as "CODE - Name" or a code.</summary>
        public string SelectedVendor { get { return this.Get<string>("SelectedVendor"); } set { this.Set("SelectedVendor", value); } }

        public string PropertyName { get { return this.Get<string>("PropertyName"); } set { this.Set("PropertyName", value); } }

        public string PropertyNumber { get { return this.Get<string>("PropertyNumber"); } set { this.Set("PropertyNumber", value); } }

        /// <summary>Chain of the frequent guest number, as "CODE - Name" or a code.</summary>
        public string SelectedHotelChain { get { return this.Get<string>("SelectedHotelChain"); } set { this.Set("SelectedHotelChain", value); } }

        public string FrequentGuestNumber { get { return this.Get<string>("FrequentGuestNumber"); } set { this.Set("FrequentGuestNumber", value); } }

        public string NtmMinimumRating { get { return this.Get<string>("NtmMinimumRating"); } set { this.Set("NtmMinimumRating", value); } }

        public string NtmMaximumRating { get { return this.Get<string>("NtmMaximumRating"); } set { this.Set("NtmMaximumRating", value); } }

        public string AaaMinimumRating { get { return this.Get<string>("AaaMinimumRating"); } set { this.Set("AaaMinimumRating", value); } }

        public string AaaMaximumRating { get { return this.Get<string>("AaaMaximumRating"); } set { this.Set("AaaMaximumRating", value); } }

        public string RateAccessCode1 { get { return this.Get<string>("RateAccessCode1"); } set { this.Set("RateAccessCode1", value); } }

        public string RateAccessCode2 { get { return this.Get<string>("RateAccessCode2"); } set { this.Set("RateAccessCode2", value); } }

        public string RateAccessCode3 { get { return this.Get<string>("RateAccessCode3"); } set { this.Set("RateAccessCode3", value); } }

        public string RateAccessCode4 { get { return this.Get<string>("RateAccessCode4"); } set { this.Set("RateAccessCode4", value); } }

        public ObservableCollection<HotelRateCategories> HotelRateCategoryList
        {
            get
            {
                if (this.hotelRateCategoryList == null)
                {
                    this.hotelRateCategoryList = new ObservableCollection<HotelRateCategories>(HotelRateCategories.AllHotelRateCategories);
                }

                return this.hotelRateCategoryList;
            }
        }

        public HotelRateCategories RateCategory1 { get { return this.Get<HotelRateCategories>("RateCategory1"); } set { this.Set("RateCategory1", value); } }

        public HotelRateCategories RateCategory2 { get { return this.Get<HotelRateCategories>("RateCategory2"); } set { this.Set("RateCategory2", value); } }

        public HotelRateCategories RateCategory3 { get { return this.Get<HotelRateCategories>("RateCategory3"); } set { this.Set("RateCategory3", value); } }

        /// <summary>
        /// Opens the form on the parameters: the city, the dates (check-out one night after check-in
        /// when missing or not later) and the number of adults.
        /// </summary>
        public void LoadSegmentValues(HotelSearchParameters hotelSearchParameters)
        {
            // A null argument becomes default parameters, so neither the rest of this method nor
            // LoadReferencePoint meets a null here.
            this.parameters = hotelSearchParameters ?? new HotelSearchParameters();
            this.VisibilityHotel = this.parameters.VisibilityHotel;

            if (!string.IsNullOrEmpty(this.parameters.IataLocationCode))
            {
                // A code that is not among the picker's locations still selects a city: a model
                // whose code, name and city name all equal that code.
                var city = Helpers.Common.FindLocation(this.parameters.IataLocationCode, this.CityComboControlVM.LocationsCollection)
                    ?? new CityLocationModel { IataCode = this.parameters.IataLocationCode, Name = this.parameters.IataLocationCode, CityName = this.parameters.IataLocationCode };
                this.CityComboControlVM.SelectedCity = city;
                this.CityComboControlVM.LastSelectedCity = city;
                // The picker text shows the code, not the city name.
                this.CityComboControlVM.CityText = city.IataCode;
            }

            // The time of day is dropped, and a missing start means today.
            this.ArrivalDate = (this.parameters.StartDate ?? DateTime.Today).Date;
            DateTime? end = this.parameters.EndDate;
            // Check-out must fall after check-in: a missing end, or one on or before the check-in
            // day, becomes the day after check-in.
            this.DepartureDate = end.HasValue && end.Value.Date > this.ArrivalDate ? end.Value.Date : this.ArrivalDate.AddDays(1);

            int adults;
            // AdultNumber is parsed as invariant digits and turned into an index: "2" gives 1,
            // text that does not parse gives 0 (one adult), and out-of-range numbers are clamped
            // by the setter.
            this.AdultCollectionIndex = int.TryParse(this.parameters.AdultNumber, NumberStyles.Integer, CultureInfo.InvariantCulture, out adults) ? adults - 1 : 0;
        }

        /// <summary>Empties every field and opens the form again on the parameters.</summary>
        public void ResetHotelValues(HotelSearchParameters hotelSearchParameters)
        {
            // Loops over a copy of the names, since Set runs inside the loop.
            foreach (string key in this.StoredNames.ToList())
            {
                if (key != "SelectedMeasurementUnit")
                {
                    // Values kept in their own fields are not stored values: the dates and adults
                    // are reset by LoadSegmentValues below and the landmark index by
                    // ClearReferencePoints.
                    this.Set(key, null);
                }
            }

            // The city picker keeps its own state, so it is emptied separately.
            this.CityComboControlVM.SelectedCity = null;
            this.CityComboControlVM.LastSelectedCity = null;
            this.CityComboControlVM.CityText = string.Empty;
            this.ClearReferencePoints();
            // Runs last, so the new parameters and the factory that LoadReferencePoint needs
            // replace the old ones.
            this.LoadSegmentValues(hotelSearchParameters);
        }

        /// <summary>Sets the distance unit back to the one of the settings.</summary>
        public void ResetDistanceDefaultMeasurementToSettingsValue()
        {
            string unit = Settings.Default.HotelDistanceUnit;
            // A settings value that is not exactly one of the unit names, including one that
            // differs only in case, falls back to Kilometers.
            this.SelectedMeasurementUnit = this.MeasurementUnits.Contains(unit) ? unit : DistanceUnit.Kilometers.ToString();
        }

        /// <summary>Narrows the city picker to fit the combined flight and hotel form.</summary>
        public void MethodChangeWidthCombo()
        {
            this.CityComboControlVM.MinWidth = 150;
            this.CityComboControlVM.MaxWidth = 150;
        }

        /// <summary>
        /// Fills the reference point list with the landmarks the host gives for the city (every page
        /// of them); the list keeps only "any" when there is no connection or the host gives none.
        /// </summary>
        public void LoadReferencePoint(string cityCode)
        {
            // Clearing first means every return below leaves the "any" entry plus whatever pages
            // were already added.
            this.ClearReferencePoints();
            // There is no factory until LoadSegmentValues has stored parameters that carry one.
            CommunicationFactory factory = this.parameters == null ? null : this.parameters.CommunicationFact;
            // Also stops on the picker's marker code for a city without an IATA code.
            if (factory == null || string.IsNullOrEmpty(cityCode) || cityCode == CityComboControlViewModel.IataCodeNotAvailable)
            {
                return;
            }

            // A factory that throws NotSupportedException leaves the list as built so far; other
            // exceptions reach the caller.
            try
            {
                // The code is upper-cased and sent as an airport location.
                HotelReferencePointResponse response = factory.GetHotelReferencePoints(new IataLocation(cityCode.ToUpperInvariant(), LocationType.Airport));
                while (response != null)
                {
                    // A page with no list adds nothing but still lets the loop ask for more.
                    foreach (HotelReferencePoint point in response.ReferencePoints ?? new ReadOnlyCollection<HotelReferencePoint>(new List<HotelReferencePoint>()))
                    {
                        this.ReferencePointComboList.Add(point.Name);
                    }

                    // Each page says whether more exist; the next page is requested from the
                    // previous response until a page says no or a null response ends the loop.
                    response = response.MoreReferencePointsAvailable ? factory.GetAdditionalHotelReferencePoints(response) : null;
                }
            }
            catch (NotSupportedException)
            {
            }
        }

        /// <summary>
        /// The hotel search the form describes; null when it has neither a city nor a postal code,
        /// or when check-out is not after check-in.
        /// </summary>
        public HotelSearch GetHotelSearch()
        {
            CityLocationModel city = this.CityComboControlVM.SelectedCity;
            // A postal code alone is enough without a city; dates are compared as days, so
            // check-in and check-out on the same day return null.
            if ((city == null && string.IsNullOrEmpty(this.PostalCode)) || this.DepartureDate.Date <= this.ArrivalDate.Date)
            {
                return null;
            }

            // The byte cast always fits, since NumberOfAdults is 1 to 9.
            var search = new HotelSearch
            {
                CheckInDate = this.ArrivalDate.Date,
                CheckOutDate = this.DepartureDate.Date,
                NumberOfAdults = (byte)this.NumberOfAdults
            };

            // The picker's marker for no IATA code leaves Location unset, but the search is still
            // built.
            if (city != null && city.IataCode != CityComboControlViewModel.IataCodeNotAvailable)
            {
                search.Location = new IataLocation(city.IataCode, LocationType.City);
            }

            string chain = CodeOf(this.SelectedVendor);
            if (!string.IsNullOrEmpty(chain))
            {
                // Each filter added below sets its priority to one more than
                // MaximumPriorityOrderNumber, as read at the moment that filter is added.
                search.ChainsPriorityOrder = search.MaximumPriorityOrderNumber + 1;
                search.Chains.Add(new HotelVendor(chain));
            }

            if (!string.IsNullOrEmpty(this.PropertyName))
            {
                search.PropertyNamePriorityOrder = search.MaximumPriorityOrderNumber + 1;
                search.HotelNames.Add(this.PropertyName.ToUpperInvariant());
            }

            if (!string.IsNullOrEmpty(this.PropertyNumber))
            {
                // The property number sets an identifier only and takes no priority number.
                search.PropertyIdentifier = this.PropertyNumber.ToUpperInvariant();
            }

            // Blank codes are already dropped, so a set of blank codes adds no filter and takes no
            // priority.
            List<string> rateAccessCodes = this.RateAccessCodes();
            if (rateAccessCodes.Any())
            {
                search.MultiLevelRatePriorityOrder = search.MaximumPriorityOrderNumber + 1;
                rateAccessCodes.ForEach(search.MultiLevelRateAccessCodes.Add);
            }

            List<string> rateCategories = this.RateCategoryCodes();
            if (rateCategories.Any())
            {
                search.RateCategoryPriorityOrder = search.MaximumPriorityOrderNumber + 1;
                rateCategories.ForEach(search.RateCategories.Add);
            }

            // Null means any area; the code is converted back to the HotelLocation that the
            // constructor already checked it maps to.
            if (this.HotelSelected != null)
            {
                search.LocationPriorityOrder = search.MaximumPriorityOrderNumber + 1;
                search.HotelLocations.Add(this.HotelSelected.Code.ConvertToHotelLocation());
            }

            // Index 0 is AnyReferencePoint, and an index past the end of a refilled list is
            // ignored.
            if (this.ReferencePointComboIndexSelected > 0 && this.ReferencePointComboIndexSelected < this.ReferencePointComboList.Count)
            {
                search.ReferencePoint = this.ReferencePointComboList[this.ReferencePointComboIndexSelected];
            }

            int distance;
            // Only a positive whole number counts: "10" gives a limit of 10 in the chosen unit,
            // while "0", "-5", "10.5" or "10km" add no distance filter.
            if (int.TryParse(this.Distance, NumberStyles.Integer, CultureInfo.InvariantCulture, out distance) && distance > 0)
            {
                search.DistancePriorityOrder = search.MaximumPriorityOrderNumber + 1;
                search.DistanceSearch = new DistanceIndication { MaximumDistance = distance, Unit = this.IsMiles() ? DistanceUnit.Miles : DistanceUnit.Kilometers };
            }

            int min, max;
            // An AAA minimum of "3" with no maximum gives 3 and 0; a maximum of "4" alone gives
            // minimum 4 and maximum 0.
            if (ReadRating(this.AaaMinimumRating, this.AaaMaximumRating, out min, out max))
            {
                search.AaaPriorityOrder = search.MaximumPriorityOrderNumber + 1;
                search.AaaMinimumRating = min;
                search.AaaMaximumRating = max;
            }

            if (ReadRating(this.NtmMinimumRating, this.NtmMaximumRating, out min, out max))
            {
                search.NtmPriorityOrder = search.MaximumPriorityOrderNumber + 1;
                search.NtmMinimumRating = min;
                search.NtmMaximumRating = max;
            }

            string guestChain = CodeOf(this.SelectedHotelChain);
            // Both a chain and a guest number are needed; either one alone adds nothing.
            if (!string.IsNullOrEmpty(guestChain) && !string.IsNullOrEmpty(this.FrequentGuestNumber))
            {
                search.FrequentGuestPriorityOrder = search.MaximumPriorityOrderNumber + 1;
                search.FrequentGuestIdentifiers.Add(new FrequentHotelGuest { Vendor = new HotelVendor(guestChain), GuestNumber = this.FrequentGuestNumber });
            }

            // Any address part makes an address, including the postal code that lets a search run
            // without a city; with no country selected, the country code passed is null.
            if (!string.IsNullOrEmpty(this.StreetAddress) || !string.IsNullOrEmpty(this.CityName) || !string.IsNullOrEmpty(this.State) || !string.IsNullOrEmpty(this.PostalCode))
            {
                search.HotelAddress = new HotelAddress(this.StreetAddress, this.SelectedCountry == null ? null : this.SelectedCountry.IsoCodeAlpha2, this.CityName, this.State, this.PostalCode);
            }

            return search;
        }

        /// <summary>
        /// The host entry of the search, for example HOA05MAR-07MARLON/2/HI/C-A/@ABC/D10K: dates,
        /// city (or //property number), adults, then the filters given.
        /// </summary>
        public string BuildHotelCrypticEntry()
        {
            // Unlike GetHotelSearch, this builds text even with no city or with check-out not
            // after check-in; both dates use ToDDMMMFormatString.
            var entry = new StringBuilder("HOA");
            entry.Append(this.ArrivalDate.ToDDMMMFormatString()).Append('-').Append(this.DepartureDate.ToDDMMMFormatString());

            CityLocationModel city = this.CityComboControlVM.SelectedCity;
            if (city != null && city.IataCode != CityComboControlViewModel.IataCodeNotAvailable)
            {
                // The marker code for no IATA code is left out, so nothing appears between the
                // dates and any property number.
                entry.Append(city.IataCode.ToUpperInvariant());
            }

            if (!string.IsNullOrEmpty(this.PropertyNumber))
            {
                entry.Append("//").Append(this.PropertyNumber.ToUpperInvariant());
            }

            // The adult count is always appended, so even a bare entry has dates followed by "/n".
            entry.Append('/').Append(this.NumberOfAdults.ToString(CultureInfo.InvariantCulture));

            // Filters follow in this fixed order; with two adults, vendor "XX - Some Chain" and
            // distance "10" in miles, the tail reads "/2/XX/D10M".
            string chain = CodeOf(this.SelectedVendor);
            if (!string.IsNullOrEmpty(chain))
            {
                entry.Append('/').Append(chain);
            }

            if (!string.IsNullOrEmpty(this.PropertyName))
            {
                entry.Append("/N-").Append(this.PropertyName.ToUpperInvariant());
            }

            if (this.HotelSelected != null)
            {
                entry.Append("/L-").Append(this.HotelSelected.Code);
            }

            List<string> rateCategories = this.RateCategoryCodes();
            if (rateCategories.Any())
            {
                // Several categories are joined with "+", as the rate access codes are below.
                entry.Append("/C-").Append(string.Join("+", rateCategories));
            }

            int distance;
            if (int.TryParse(this.Distance, NumberStyles.Integer, CultureInfo.InvariantCulture, out distance) && distance > 0)
            {
                entry.Append("/D").Append(distance.ToString(CultureInfo.InvariantCulture)).Append(this.IsMiles() ? 'M' : 'K');
            }

            List<string> rateAccessCodes = this.RateAccessCodes();
            if (rateAccessCodes.Any())
            {
                entry.Append("/@").Append(string.Join("+", rateAccessCodes));
            }

            if (this.ReferencePointComboIndexSelected > 0 && this.ReferencePointComboIndexSelected < this.ReferencePointComboList.Count)
            {
                entry.Append("/R-").Append(this.ReferencePointComboList[this.ReferencePointComboIndexSelected].ToUpperInvariant());
            }

            int min, max;
            if (ReadRating(this.AaaMinimumRating, this.AaaMaximumRating, out min, out max))
            {
                // RatingText gives "2-4" for a range and "5" for a single value.
                entry.Append("/AAA").Append(RatingText(min, max));
            }

            // Here a postal code without a country is left out, though GetHotelSearch still uses
            // it; spaces are removed, so "ab1 2cd" becomes the country code followed by "AB12CD".
            if (!string.IsNullOrEmpty(this.PostalCode) && this.SelectedCountry != null)
            {
                entry.Append("/PC-").Append(this.SelectedCountry.IsoCodeAlpha2).Append(this.PostalCode.Replace(" ", string.Empty).ToUpperInvariant());
            }

            string guestChain = CodeOf(this.SelectedHotelChain);
            if (!string.IsNullOrEmpty(guestChain) && !string.IsNullOrEmpty(this.FrequentGuestNumber))
            {
                // The chain code and the guest number run together with no separator.
                entry.Append("/FG-").Append(guestChain).Append(this.FrequentGuestNumber.ToUpperInvariant());
            }

            if (ReadRating(this.NtmMinimumRating, this.NtmMaximumRating, out min, out max))
            {
                entry.Append("/NTM").Append(RatingText(min, max));
            }

            return entry.ToString();
        }

        /// <summary>The code of a "CODE - Name" text (the text itself when it has no " - ").</summary>
        internal static string CodeOf(string codeAndName)
        {
            // Null, empty or all-space text gives null, which both builders treat as no chain.
            if (string.IsNullOrWhiteSpace(codeAndName))
            {
                return null;
            }

            int separator = codeAndName.IndexOf(" - ", StringComparison.Ordinal);
            // Only the first " - " splits: "ab - Some Chain" gives "AB", and " ab " gives "AB".
            return (separator < 0 ? codeAndName : codeAndName.Substring(0, separator)).Trim().ToUpperInvariant();
        }

        /// <summary>A rating range from its texts: a maximum alone counts as the minimum.</summary>
        private static bool ReadRating(string minimumText, string maximumText, out int minimum, out int maximum)
        {
            // Parsing is invariant, and a failed parse sets the out value to 0.
            bool hasMinimum = int.TryParse(minimumText, NumberStyles.Integer, CultureInfo.InvariantCulture, out minimum);
            bool hasMaximum = int.TryParse(maximumText, NumberStyles.Integer, CultureInfo.InvariantCulture, out maximum);
            // With only a maximum, its value moves to minimum and maximum becomes 0, so "" and "4"
            // read as minimum 4.
            if (!hasMinimum && hasMaximum)
            {
                minimum = maximum;
                maximum = 0;
                return true;
            }

            // A minimum with an unreadable maximum reads as a single value.
            if (!hasMaximum)
            {
                maximum = 0;
            }

            // When neither text is readable this returns false, and the caller adds no rating.
            return hasMinimum;
        }

        private static string RatingText(int minimum, int maximum)
        {
            // A maximum that is not above the minimum, including 0, prints only the minimum: (2,4)
            // gives "2-4", while (4,4) and (5,0) give "4" and "5".
            return maximum > minimum ? minimum.ToString(CultureInfo.InvariantCulture) + "-" + maximum.ToString(CultureInfo.InvariantCulture) : minimum.ToString(CultureInfo.InvariantCulture);
        }

        private bool IsMiles()
        {
            // Case is ignored here, so "miles" also counts.
            return string.Equals(this.SelectedMeasurementUnit, DistanceUnit.Miles.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        private List<string> RateAccessCodes()
        {
            // Kept in field order 1 to 4, with blanks dropped and each code trimmed and
            // upper-cased; both builders use this list.
            return new[] { this.RateAccessCode1, this.RateAccessCode2, this.RateAccessCode3, this.RateAccessCode4 }
                .Where(code => !string.IsNullOrWhiteSpace(code)).Select(code => code.Trim().ToUpperInvariant()).ToList();
        }

        private List<string> RateCategoryCodes()
        {
            // Categories that are null or have no code are skipped, and the rest keep field order
            // 1 to 3.
            return new[] { this.RateCategory1, this.RateCategory2, this.RateCategory3 }
                .Where(category => category != null && !string.IsNullOrEmpty(category.Code)).Select(category => category.Code).ToList();
        }

        private void ClearReferencePoints()
        {
            // "Any" always goes back at index 0 and the index returns to it, so an old selection
            // cannot point at a landmark of another city.
            this.ReferencePointComboList.Clear();
            this.ReferencePointComboList.Add(AnyReferencePoint);
            this.ReferencePointComboIndexSelected = 0;
        }
    }
}
