/*
 * Builds the hotel, car and flight search view models over a fixed list of three cities and checks
 * two outputs of each form. One output is the host entry string the form writes. The other is the
 * search object it hands on, or null when the data filled in is incomplete. The helper factories
 * fill only what a form needs, a city and a valid date range, so each test changes only the fields
 * it is about. The last test listens to PropertyChanged for the names the flight form raises for a
 * combined search.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Xunit;

namespace Fenvato.Tests.CommonLibrary
{
    /// <summary>
    /// The hotel, car and flight search forms of the shared library: the searches and host
    /// entries they build from what the agent filled in.
    /// </summary>
    public class SearchViewModelTests
    {
        /// <summary>
        /// Every hotel date is derived from this one value, so the day fields of the expected
        /// entries depend only on it.
        /// </summary>
        private static readonly DateTime March5 = new DateTime(2030, 3, 5);

        /// <summary>
        /// The order matters: the tests expect index 0 of a city combo's LocationsCollection to be
        /// LON and index 2 to be PAR.
        /// </summary>
        private static ObservableCollection<CityLocationModel> Cities()
        {
            return new ObservableCollection<CityLocationModel>
            {
                new CityLocationModel { IataCode = "LON", Name = "London", CityName = "London", CountryName = "United Kingdom" },
                new CityLocationModel { IataCode = "NYC", Name = "New York", CityName = "New York", CountryName = "United States" },
                new CityLocationModel { IataCode = "PAR", Name = "Paris", CityName = "Paris", CountryName = "France" }
            };
        }

        private static HotelSearchViewModel HotelForm()
        {
            var form = new HotelSearchViewModel(Cities());
            form.CityComboControlVM.SelectedCity = form.CityComboControlVM.LocationsCollection[0];
            form.ArrivalDate = March5;
            // The departure is two days after arrival, giving a stay of two nights.
            form.DepartureDate = March5.AddDays(2);
            return form;
        }

        [Fact]
        public void A_hotel_search_form_builds_its_availability_entry()
        {
            var form = HotelForm();
            // AdultCollectionIndex counts from zero: index 1 gives the /2/ adults field here, and
            // index 2 gives three adults in the next test.
            form.AdultCollectionIndex = 1;
            // Only the code before the dash of the vendor's display text reaches the entry, as HI.
            form.SelectedVendor = "HI - HILTON";
            // Rate access codes are upper-cased and joined with +, and the unset second code is
            // skipped, giving @ABC+DEF.
            form.RateAccessCode1 = "abc";
            form.RateAccessCode3 = "DEF";
            // A distance of 10 in miles is written as D10M.
            form.Distance = "10";
            form.SelectedMeasurementUnit = DistanceUnit.Miles.ToString();
            form.AaaMinimumRating = "3";
            form.AaaMaximumRating = "5";

            // The entry gives the dates, the city, the adults, the vendor, the distance and the
            // rate codes in that order, and ends with the AAA range 3-5.
            Assert.Equal("HOA05MAR-07MARLON/2/HI/D10M/@ABC+DEF/AAA3-5", form.BuildHotelCrypticEntry());
        }

        [Fact]
        public void The_hotel_search_carries_the_form_and_its_filters()
        {
            var form = HotelForm();
            form.AdultCollectionIndex = 2;
            // The property name is upper-cased into HotelNames as GRAND.
            form.PropertyName = "grand";
            form.SelectedHotelChain = "MC";
            form.FrequentGuestNumber = "123456";
            form.NtmMaximumRating = "4";

            HotelSearch search = form.GetHotelSearch();

            Assert.Equal("LON", search.Location.Code);
            Assert.Equal(March5, search.CheckInDate);
            Assert.Equal(March5.AddDays(2), search.CheckOutDate);
            Assert.Equal(3, search.NumberOfAdults);
            Assert.Equal("GRAND", search.HotelNames.Single());
            Assert.Equal("MC", search.FrequentGuestIdentifiers.Single().Vendor.Code);
            Assert.Equal("123456", search.FrequentGuestIdentifiers.Single().GuestNumber);
            // A maximum rating alone is searched as the minimum.
            Assert.Equal(4, search.NtmMinimumRating);
            Assert.Equal(0, search.NtmMaximumRating);
        }

        [Fact]
        public void A_frequent_guest_number_is_searched_only_with_its_chain()
        {
            var form = HotelForm();
            // No chain is selected, so the guest number is dropped from both the search and the
            // entry.
            form.FrequentGuestNumber = "123456";

            Assert.Empty(form.GetHotelSearch().FrequentGuestIdentifiers);
            Assert.DoesNotContain("/FG-", form.BuildHotelCrypticEntry());
        }

        [Fact]
        public void A_hotel_search_needs_a_city_or_a_postal_code_and_a_check_out_after_check_in()
        {
            var noCity = HotelForm();
            // Without a city, GetHotelSearch returns null rather than throwing.
            noCity.CityComboControlVM.SelectedCity = null;
            Assert.Null(noCity.GetHotelSearch());

            // A postal code alone is enough to place the search.
            noCity.PostalCode = "SW1A 1AA";
            Assert.NotNull(noCity.GetHotelSearch());

            var sameDay = HotelForm();
            // When check-out equals check-in the stay has zero nights and the search is null, so
            // check-out must be strictly later.
            sameDay.DepartureDate = sameDay.ArrivalDate;
            Assert.Null(sameDay.GetHotelSearch());
        }

        private static CarSearchViewModel CarForm()
        {
            // Pick-up and drop-off each have a date property and a separate time property, which
            // the form combines, as the PickupDateTime asserted later shows.
            var form = new CarSearchViewModel(Cities());
            form.CityComboControlVMOrigin.SelectedCity = form.CityComboControlVMOrigin.LocationsCollection[0];
            form.Date_TextBox = new DateTime(2030, 3, 10);
            form.PickupTime = new DateTime(2030, 3, 10, 9, 0, 0);
            form.Date_DropOff_TextBox = new DateTime(2030, 3, 12);
            form.DropOffTime = new DateTime(2030, 3, 12, 17, 0, 0);
            // The pseudo type is typed in lower case, and both the search and the entry upper-case
            // it to ECAR.
            form.VehicleType.VehiclePseudoTypeText = "ecar";
            return form;
        }

        [Fact]
        public void A_car_search_form_builds_its_availability_entry()
        {
            var form = CarForm();
            // Only the vendor code ZE appears in the entry; the two name arguments never do.
            form.SupplierSelected = new CarRentalVendor("ZE", "HERTZ", "HERTZ");
            form.RateCode = "abc";
            // A rate list line writes its vendor followed by its number, as CD-ZE123456.
            form.RateSearchList.Add(new RateSearchModel { Vendor = "ZE", CorporateDiscount = "123456" });

            // Times are written as four digits, so 09:00 gives ARR-0900 and 17:00 gives DT-1700.
            // The car type follows a dot, then comes the vendor with its upper-cased rate code.
            Assert.Equal("CAL10MAR-12MARLON/ARR-0900/DT-1700.ECAR/ZE@ABC/CD-ZE123456", form.BuildCarCrypticEntry());
        }

        [Fact]
        public void A_rental_desk_and_a_drop_off_in_another_city_are_written_in_the_entry()
        {
            var form = CarForm();
            // A desk at airport terminal 1 is appended to the city as T01, padded to two digits.
            form.CarLocationSelected = new CarLocationModel { VendorLocation = new CarVendorLocation { Category = CarPickupLocation.AirportTerminal, Number = 1 }, TypeItem = EnumLibrary.TypeItem.Main };
            // Index 2 is PAR, a drop-off city other than the pick-up city, so /DO-PAR is added.
            form.CityComboControlVMDestination.SelectedCity = form.CityComboControlVMDestination.LocationsCollection[2];

            Assert.Equal("CAL10MAR-12MARLONT01/ARR-0900/DT-1700/DO-PAR.ECAR", form.BuildCarCrypticEntry());
        }

        [Fact]
        public void The_car_search_quotes_the_numbers_of_the_rate_list_and_no_supplier_when_rates_are_disabled()
        {
            var form = CarForm();
            form.SupplierSelected = new CarRentalVendor("ZE", "HERTZ", "HERTZ");
            form.RateCode = "ABC";
            // With rates disabled, the search carries neither the selected supplier nor the rate
            // code, although both are set.
            form.IsRateEnabled = false;
            form.RateSearchList.Add(new RateSearchModel { Vendor = "ZE", CorporateDiscount = "123456" });
            form.RateSearchList.Add(new RateSearchModel { Vendor = "ZI", LoyaltyNumber = "777" });
            // A line with neither a discount number nor a loyalty number is left out, so only ZE
            // and ZI reach the identifiers.
            form.RateSearchList.Add(new RateSearchModel { Vendor = "ZD" });

            CarAvailabilitySearch search = form.GetCarSearch();

            Assert.Equal(new DateTime(2030, 3, 10, 9, 0, 0), search.PickupDateTime);
            Assert.Equal(new DateTime(2030, 3, 12, 17, 0, 0), search.DropOffDateTime);
            Assert.Equal("LON", search.Location.Code);
            Assert.Equal("ECAR", search.CarTypes.Single().PseudoTypeCode);
            Assert.Empty(search.CarRentalVendors);
            Assert.Null(search.SpecificRateCode);
            Assert.Equal(new[] { "ZE", "ZI" }, search.FrequentRenterOrCorporateDiscountIdentifiers.Select(d => d.Vendor.Code));
            // A loyalty number goes to CardNumber, kept apart from the corporate discount number.
            Assert.Equal("777", search.FrequentRenterOrCorporateDiscountIdentifiers[1].CardNumber);
        }

        [Fact]
        public void A_car_search_needs_a_pick_up_city_and_a_drop_off_after_pick_up()
        {
            var form = CarForm();
            // Drop-off is one hour before pick-up on the same day. The form compares the combined
            // date and time, so the search is null.
            form.DropOffTime = new DateTime(2030, 3, 10, 8, 0, 0);
            form.Date_DropOff_TextBox = form.Date_TextBox;
            Assert.Null(form.GetCarSearch());

            var noCity = CarForm();
            noCity.CityComboControlVMOrigin.SelectedCity = null;
            Assert.Null(noCity.GetCarSearch());
        }

        [Fact]
        public void The_discount_identifiers_of_a_parsed_search_become_lines_of_the_rate_list()
        {
            var form = CarForm();
            var parsed = new CarAvailabilitySearch();
            parsed.FrequentRenterOrCorporateDiscountIdentifiers.Add(new FrequentCarRenterOrCorporateDiscount { Vendor = new CarRentalVendor("ZE", null, null), CorporateDiscountNumber = "123", PromotionalCode = "PR1" });
            // This identifier has no vendor and is skipped, so the rate list gets exactly one
            // line.
            parsed.FrequentRenterOrCorporateDiscountIdentifiers.Add(new FrequentCarRenterOrCorporateDiscount { CorporateDiscountNumber = "NO VENDOR" });

            form.AddItemsToRateList(parsed);

            RateSearchModel line = form.RateSearchList.Single();
            Assert.Equal("ZE", line.Vendor);
            Assert.Equal("123", line.CorporateDiscount);
            Assert.Equal("PR1", line.PromotionalCode);
        }

        [Fact]
        public void A_flight_search_form_builds_its_fare_shopping_entry()
        {
            // Here the constructor gets the origin and destination codes; the next test passes
            // null for both.
            var form = new AirAvailabilityAndFsViewModel("LON", "NYC", Cities());
            form.StartDate = new DateTime(2030, 3, 10);
            form.EndDate = new DateTime(2030, 3, 17);
            // With two passengers the count follows FS; with one, as below, the count is left out.
            form.SelectedPassengers = 2;
            form.SelectedCabin = form.Cabins.Single(c => c.Class == ClassOfService.Business);

            // A round trip gives the origin and outbound day, the destination and return day, the
            // return to the origin, then -BUSNS for the business cabin.
            Assert.Equal("FS2LON10MARNYC17MARLON-BUSNS", form.CreateShoppingEntry(Gds.Apollo));

            // One-way drops the return day and the return city, and a null cabin drops the cabin
            // field.
            form.OneWayIsChecked = true;
            form.SelectedPassengers = 1;
            form.SelectedCabin = null;
            Assert.Equal("FSLON10MARNYC", form.CreateShoppingEntry(Gds.Apollo));
        }

        [Fact]
        public void The_flight_form_announces_a_new_destination_and_new_dates_to_the_combined_search()
        {
            var form = new AirAvailabilityAndFsViewModel(null, null, Cities());
            var raised = new System.Collections.Generic.List<string>();
            form.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // A destination and each of the two dates raise their own public name constant, which
            // is what a combined search can listen for.
            form.CityComboControlVMDestination.SelectedCity = form.CityComboControlVMDestination.LocationsCollection[1];
            form.StartDate = new DateTime(2030, 3, 10);
            form.EndDate = new DateTime(2030, 3, 17);

            Assert.Contains(AirAvailabilityAndFsViewModel.DestinationSelectedCityChanged, raised);
            Assert.Contains(AirAvailabilityAndFsViewModel.SelectedDateChanged, raised);
            Assert.Contains(AirAvailabilityAndFsViewModel.SelectedDate1Changed, raised);
        }
    }
}
