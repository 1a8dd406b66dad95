/*
 * Tests the city picker's view model and the Common.FindLocation look-up over a small city list.
 * The look-up is expected to match a code before a name, ignore case and surrounding spaces, and
 * give null for unknown or blank text. The picker reads typed text only when LocationLostFocus is
 * called, then sets SelectedCity and reports the choice through the callback given to its
 * constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Xunit;

namespace Fenvato.Tests.CommonLibrary
{
    /// <summary>The city picker of the search forms and the location look-up it rests on.</summary>
    public class CityPickerTests
    {
        /// <summary>
        /// Builds a new collection on each call, so the test that adds a location to it leaves the
        /// other tests' lists unchanged.
        /// </summary>
        private static ObservableCollection<CityLocationModel> Cities()
        {
            return new ObservableCollection<CityLocationModel>
            {
                new CityLocationModel { IataCode = "LON", Name = "London", CityName = "London" },
                new CityLocationModel { IataCode = "LHR", Name = "Heathrow", CityName = "London" },
                new CityLocationModel { IataCode = "PAR", Name = "Paris", CityName = "Paris" }
            };
        }

        [Fact]
        public void A_location_is_found_by_its_code_before_its_name()
        {
            var cities = Cities();
            // This location's Name is "PAR", so "par" matches both this name and the PAR code; the
            // expected PAR shows that codes are tried before names and that case is ignored.
            cities.Add(new CityLocationModel { IataCode = "XYZ", Name = "PAR" });

            Assert.Equal("PAR", Common.FindLocation("par", cities).IataCode);
            // Surrounding spaces and case are ignored when matching by Name: " heathrow " finds
            // LHR.
            Assert.Equal("LHR", Common.FindLocation(" heathrow ", cities).IataCode);
            Assert.Null(Common.FindLocation("Rome", cities));
            Assert.Null(Common.FindLocation(" ", cities));
        }

        [Fact]
        public void Typed_text_is_matched_to_a_city_and_the_choice_is_announced_once()
        {
            var announced = new List<string>();
            // announced.Add is the callback, so the list records every reported value in order.
            var picker = new CityComboControlViewModel(announced.Add, Cities());

            // Text in the "code - name" form that the picker shows for a choice is expected to
            // resolve to the PAR city.
            picker.CityText = "PAR - Paris";
            picker.LocationLostFocus();
            // A second focus loss with unchanged text must not report again, so announced holds a
            // single "PAR".
            picker.LocationLostFocus();

            Assert.Equal("PAR", picker.SelectedCity.IataCode);
            Assert.Equal(new[] { "PAR" }, announced);
        }

        [Fact]
        public void An_unknown_city_becomes_a_city_of_its_own_and_empty_text_clears_the_choice()
        {
            var announced = new List<string>();
            var picker = new CityComboControlViewModel(announced.Add, Cities());

            picker.CityText = "Springfield";
            picker.LocationLostFocus();
            // Unknown text becomes a city with the IataCodeNotAvailable code, and the text is
            // rewritten as "N/A - Springfield".
            Assert.Equal(CityComboControlViewModel.IataCodeNotAvailable, picker.SelectedCity.IataCode);
            Assert.Equal("N/A - Springfield", picker.CityText);

            // Empty text clears the choice and reports an empty string.
            picker.CityText = string.Empty;
            picker.LocationLostFocus();
            Assert.Null(picker.SelectedCity);
            Assert.Equal(new[] { "Springfield", string.Empty }, announced);
        }

        [Fact]
        public void An_unknown_hyphenated_city_keeps_its_whole_name()
        {
            var announced = new List<string>();
            var picker = new CityComboControlViewModel(announced.Add, Cities());

            // The name holds a hyphen, like the " - " separator of a shown choice, but it is
            // expected to stay whole rather than be split at the hyphen.
            picker.CityText = "Winston-Salem";
            picker.LocationLostFocus();

            Assert.Equal("Winston-Salem", picker.SelectedCity.Name);
            Assert.Equal("N/A - Winston-Salem", picker.CityText);
            Assert.Equal(new[] { "Winston-Salem" }, announced);
        }
    }
}
