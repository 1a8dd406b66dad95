/*
 * Exercises the #SVC dialog end to end. The plug-in is loaded into a host container, and the view
 * model's lists are filled from the shipped travel data cache. SellServiceSegmentModel then turns
 * the dialog's choices into the cryptic sell entry. The helpers build a two-passenger booking, an
 * optional booked flight, and a reason code row made directly in the typed cache dataset. The
 * selected passenger, segment and reason code on the view model are what the entry is built from,
 * so each test sets them before building.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Model;
using Fenvato.Smartpoint.Plugins.ServiceSegments.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Cache;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Tests.Smartpoint;
using Xunit;

namespace Fenvato.Tests.Plugins.ServiceSegments
{
    // The service segment (#SVC) dialog's sell entry, as SellServiceSegmentModel builds it from
    // what the agent chose in the dialog's view model.
    public class ServiceSegmentSellTests
    {
        /// <summary>
        /// Builds a reason code from a single new AIRLINE_EMD_DATA row that is never added to a
        /// table, with no RFIC code rows attached.
        /// </summary>
        private static ReasonCodeViewModel ReasonCode(string carrier, string rfic, string rfics, string feeDescription)
        {
            var cache = new CacheDataset();
            var row = (CacheDataset.AIRLINE_EMD_DATARow)cache.Tables["AIRLINE_EMD_DATA"].NewRow();
            row["CARRIER_CODE"] = carrier;
            row["RFIC"] = rfic;
            row["RFICS"] = rfics;
            row["FEE_DESC"] = feeDescription;
            // The chained assignment sets all four yes/no columns to N, so no column is left null.
            row["ICW"] = row["REFUND"] = row["VOID"] = row["EXCHANGE"] = "N";
            return new ReasonCodeViewModel(new AirlineEmdData(row, Enumerable.Empty<CacheDataset.EMD_RFIC_CODESRow>()));
        }

        /// <summary>
        /// The passenger handed back is the second one, numbered 2. That number appears as N2 in
        /// the expected entries.
        /// </summary>
        private static BookingFile Booking(out Person passenger)
        {
            var booking = new BookingFile();
            booking.PassengerList.Add(new Person { LastName = "SMITH", FirstName = "ANNA", PassengerNumber = 1 });
            passenger = new Person { LastName = "SMITH", FirstName = "JOHN", PassengerNumber = 2 };
            booking.PassengerList.Add(passenger);
            return booking;
        }

        private static AirSegment BookedFlight(BookingFile booking)
        {
            // Forty days after today at 09:00 is always a future date, whenever the test runs.
            DateTime departure = DateTime.Today.AddDays(40).AddHours(9);
            var flight = new AirSegment(new AirVendor("UA"), 100, new IataLocation("DEN"), new IataLocation("SFO"), "Y", departure, departure.AddHours(2));
            booking.SegmentList.Add(flight);
            return flight;
        }

        [Fact]
        public void Once_loaded_from_the_plugins_folder_the_plugin_tells_the_host_it_is_there()
        {
            // Makes a fresh plug-ins folder holding only the service segments assembly, so only
            // this plug-in is loaded.
            string folder = SmartpointProgram.NewPluginsFolderWith("Fenvato.Smartpoint.Plugins.ServiceSegments.dll");
            var container = new HostContainerClass();

            // The plug-in has a marketplace Id and no licence here.
            using (SmartpointProgram.MarketplaceOff())
            {
                container.LoadPlugins(folder);
            }

            Assert.Equal("Jane Doe", SmartpointProgram.LoadedFrom(container, folder).Developer);
            // The plug-in records its presence in the container's general storage under this key
            // when it starts.
            Assert.Equal(true, container.GetObjectFromGeneralStorage("IsServiceSegmentsPluginLoaded"));
        }

        [Fact]
        public void The_shipped_travel_data_cache_fills_the_dialogs_lists_so_a_booked_flight_can_be_submitted()
        {
            Person passenger;
            BookingFile booking = Booking(out passenger);
            AirSegment flight = BookedFlight(booking);
            // PassengersList is set by hand so the dialog offers exactly the selected passenger.
            var dialog = new ServiceSegmentsViewModel(booking) { PassengersList = new List<string> { "SMITH/JOHN" }, SelectedPassenger = "SMITH/JOHN" };

            Assert.Contains(dialog.AirlinesList, a => a.Code == "UA");
            dialog.SelectedSegmentObject = flight;
            // The reason codes for the flight's carrier are only available once a segment is
            // selected.
            Assert.NotEmpty(dialog.ReasonCodes);
            dialog.SelectedReasonCode = dialog.ReasonCodes.First();

            // A false answer from IsViewModelInValid means the dialog holds everything needed to
            // submit.
            Assert.False(dialog.IsViewModelInValid());
        }

        [Fact]
        public void The_sell_entry_of_a_booked_flight_names_its_carrier_cities_flag_date_passenger_reason_code_and_fee()
        {
            Person passenger;
            BookingFile booking = Booking(out passenger);
            AirSegment flight = BookedFlight(booking);
            DateTime departure = flight.StartDateTime;

            var dialog = new ServiceSegmentsViewModel(booking)
            {
                PassengersList = new List<string> { "SMITH/ANNA", "SMITH/JOHN" },
                SelectedPassenger = "SMITH/JOHN"
            };
            dialog.SelectedSegmentObject = flight;
            // The reason code is built here rather than taken from the cache, so the expected
            // entry does not depend on the shipped data.
            dialog.SelectedReasonCode = ReasonCode("UA", "C", "0B5", "PREFERRED SEAT (ROW 1-5)");
            dialog.SegmentFee = "25.00";

            string entry = new SellServiceSegmentModel().CreateServiceSegmentSellCrypticCommand(dialog, booking, passenger.FullName);

            // The flag date is the day after the carrier's flight; the override text is the fee
            // description without its special characters.
            string flagDate = departure.AddDays(1).ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture).ToUpperInvariant();
            // Trace: 0SVC, then carrier UA, EK1, the cities DENSFO and the flag date. Next come
            // -N2 for passenger 2, the RFICS 0B5 and the RFIC C. The description drops its
            // parentheses and hyphen, so (ROW 1-5) becomes ROW 15, and the fee 25.00 comes last.
            Assert.Equal("0SVCUAEK1DENSFO" + flagDate + "-N2/0B5/C/PREFERRED SEAT ROW 15/25.00", entry);
        }

        [Fact]
        public void Without_a_booked_flight_the_sell_entry_takes_the_carrier_cities_and_date_typed_in()
        {
            Person passenger;
            BookingFile booking = Booking(out passenger);
            var dialog = new ServiceSegmentsViewModel(booking)
            {
                PassengersList = new List<string> { "SMITH/JOHN" },
                SelectedPassenger = "SMITH/JOHN",
                DepartureCityText = "LHR",
                SegmentDate = "05MAR",
                SegmentFee = "10"
            };
            // SelectedAirline stands in for the booked flight's carrier.
            dialog.SelectedAirline = new AirVendor("BA");
            dialog.SelectedReasonCode = ReasonCode("BA", "A", "0CC", "LOUNGE");

            string entry = new SellServiceSegmentModel().CreateServiceSegmentSellCrypticCommand(dialog, booking, passenger.FullName);

            // With no booked flight, only the typed departure city LHR appears, followed by the
            // typed date 05MAR unchanged, and there is no arrival city.
            Assert.Equal("0SVCBAEK1LHR05MAR-N2/0CC/A/LOUNGE/10", entry);
        }
    }
}
