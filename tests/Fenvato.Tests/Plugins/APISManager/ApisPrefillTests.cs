/*
 * Builds a booking file with one passenger, SMITH/JOHN number 1, and manual SSRs given as "CODE
 * text" strings. It runs the APIS view model's CheckSimilarRemarks and then LoadData on that file.
 * The tests check which DOCS and DOCA blocks are enabled and filled, and which passport fills the
 * primary document when two exist. They also check what the validation rule returns for an enabled
 * document that has no number.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Plugins.APISManager.Helpers;
using Fenvato.Smartpoint.Plugins.APISManager.Models;
using Fenvato.Smartpoint.Plugins.APISManager.Properties;
using Fenvato.Smartpoint.Plugins.APISManager.ViewModels;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.Plugins.APISManager
{
    // The APIS Manager window (#APIS) reads the APIS entries (SSR DOCS, DOCO, DOCA) the booking
    // file already holds and fills each passenger's blocks from them; before sending, the window
    // checks the enabled blocks.
    public class ApisPrefillTests
    {
        private static BookingFile Booking(out Person passenger, params string[] ssrs)
        {
            var booking = new BookingFile();
            passenger = new Person { LastName = "SMITH", FirstName = "JOHN", PassengerNumber = 1 };
            booking.PassengerList.Add(passenger);
            foreach (string ssr in ssrs)
            {
                // Splits at the first space only. For example, "DOCA D/US/1 MAIN STREET/..." gives
                // "DOCA" and "D/US/1 MAIN STREET/...", so spaces inside the text survive. A string
                // with no space has no parts[1].
                string[] parts = ssr.Split(new[] { ' ' }, 2);
                // Each SSR is tied to the passenger with status HK, carrier YY and the Elsavan
                // GDS.
                booking.ManualSsrs.Add(new BookingFileManualSsr(parts[0], "HK", "YY", parts[1], passenger, Gds.Elsavan));
            }

            return booking;
        }

        [Fact]
        public void The_window_fills_the_passport_and_destination_address_blocks_from_the_entries_of_the_booking_file()
        {
            Person passenger;
            BookingFile booking = Booking(out passenger,
                "DOCS P/GB/S12345678/GB/12JUL76/M/23OCT30/SMITH/JOHN",
                "DOCA D/US/1 MAIN STREET/NEW YORK/NY/10001");
            var window = new ApisMainViewModel();

            // CheckSimilarRemarks runs before LoadData; the second test sets the passport choice
            // between the two calls.
            window.CheckSimilarRemarks(booking);
            window.LoadData(booking);

            PaxModel pax = window.PassengersCollection.Single();
            Assert.False(window.IsMultiplePassports);
            Assert.True(pax.DocsPrimary.IsEnabled);
            Assert.Equal("P", pax.DocsPrimary.DocumentType.Value);
            // Fields come from the DOCS text P/GB/S12345678/GB/12JUL76/M/23OCT30: type P, number
            // S12345678, birth 12JUL76, expiry 23OCT30.
            Assert.Equal("S12345678", pax.DocsPrimary.DocumentNumber);
            Assert.Equal("12JUL76", pax.DocsPrimary.DateOfBirth);
            Assert.Equal("23OCT30", pax.DocsPrimary.DocumentExpiryDate);
            Assert.True(pax.DocaDestinationAddress.IsEnabled);
            Assert.Equal("NEW YORK", pax.DocaDestinationAddress.City);
            Assert.Equal("10001", pax.DocaDestinationAddress.ZipCode);
            // The booking has a DOCA D entry but no home-address entry, so only the destination
            // block is enabled.
            Assert.False(pax.DocaHomeAddress.IsEnabled);
        }

        [Fact]
        public void With_two_passports_the_one_the_agent_chooses_fills_the_primary_document()
        {
            Person passenger;
            BookingFile booking = Booking(out passenger,
                "DOCS P/GB/S12345678/GB/12JUL76/M/23OCT30/SMITH/JOHN",
                "DOCS P/US/987654321/US/12JUL76/M/01JAN29/SMITH/JOHN");
            var window = new ApisMainViewModel();

            window.CheckSimilarRemarks(booking);
            // Choosing the second passport means its number, 987654321, fills the primary document
            // instead of the first.
            window.IsPrimaryPassportSelected = false;
            window.IsSecondaryPassportSelected = true;
            window.LoadData(booking);

            Assert.True(window.IsMultiplePassports);
            Assert.Equal("987654321", window.PassengersCollection.Single().DocsPrimary.DocumentNumber);
        }

        [Fact]
        public void An_enabled_primary_document_without_a_number_is_refused_with_the_passenger_and_the_empty_field()
        {
            var pax = new PaxModel { Name = "JOHN", SurName = "SMITH", PassengerNumber = 1 };
            pax.DocsPrimary.IsEnabled = true;
            pax.DocsPrimary.SurName = "SMITH";
            pax.DocsPrimary.FirstName = "JOHN";

            string message = OptionsDialogControlValidationRule.Validate(new ObservableCollection<PaxModel> { pax });

            // The message starts with the passenger literal and number 1, then names the empty
            // document-number field.
            Assert.StartsWith(Resources.MESSAGE_LITERAL_PASSENGER + "1", message);
            Assert.Contains(Resources.MESSAGE_LITERAL_DOCUMENT_NUMBER, message);
            // A new PaxModel produces an empty message, which is what a passing validation
            // returns.
            Assert.Equal(string.Empty, OptionsDialogControlValidationRule.Validate(new ObservableCollection<PaxModel> { new PaxModel() }));
        }
    }
}
