/*
 * Checks the Sell method of each sell dialog. On valid input it builds HostRequest from the form
 * fields and returns true, and the hotel direct sell also raises RequestClose. On invalid input it
 * returns false, leaves HostRequest empty and lists every reason in ValidationErrors. Cancel
 * raises RequestClose too but clears any HostRequest already built, so nothing is sent.
 */
using System;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels;
using Xunit;

namespace Fenvato.Tests.CommonLibrary
{
    /// <summary>
    /// The sell dialogs: a valid form becomes the host entry the program sends when the dialog
    /// closes; an invalid one is refused with its reasons and sends nothing.
    /// </summary>
    public class SellViewModelTests
    {
        private static readonly DateTime March5 = new DateTime(2030, 3, 5);

        private static HotelDirectSellModifyViewModel HotelDirectSell()
        {
            // true makes this a sell form; the modify test passes false and must then set a
            // SegmentNumber. The chain code is typed in lower case and comes out as HI.
            var form = new HotelDirectSellModifyViewModel(true, null, null, null, null, null, null, null, null, null)
            {
                ChainCode = "hi",
                PropertyId = "LON12",
                CheckInDate = March5,
                CheckOutDate = March5.AddDays(2),
                BookingCode = "A1KRAC",
                NumberOfAdults = 2
            };
            return form;
        }

        [Fact]
        public void A_hotel_direct_sell_becomes_its_sell_entry_and_closes_the_dialog()
        {
            var form = HotelDirectSell();
            form.RateAccessCode = "ABC";
            form.Guarantee = "VI4111111111111111EXP1230";
            bool closed = false;
            form.RequestClose += (s, e) => closed = true;

            // Sell returns true and requests the close in the same call.
            Assert.True(form.Sell());
            Assert.True(closed);
            // After the chain and the two days come the property LON12, +booking code, -2 adults
            // and @rate access code, then /G- with the guarantee.
            Assert.Equal("0HHLHINN105MAR07MARLON12+A1KRAC-2@ABC/G-VI4111111111111111EXP1230", form.HostRequest);
        }

        [Fact]
        public void An_invalid_hotel_sell_is_refused_with_its_reasons_and_sends_nothing()
        {
            var form = HotelDirectSell();
            // Each of the three changes breaks one rule: zero nights, a two-letter booking code,
            // and a guarantee of just VISA. All three errors are collected rather than stopping at
            // the first.
            form.CheckOutDate = form.CheckInDate;
            form.BookingCode = "AB";
            form.Guarantee = "VISA";
            bool closed = false;
            form.RequestClose += (s, e) => closed = true;

            Assert.False(form.Sell());
            Assert.False(closed);
            Assert.Equal(string.Empty, form.HostRequest);
            Assert.Equal(3, form.ValidationErrors.Count);
        }

        [Fact]
        public void A_hotel_modify_needs_its_segment_and_writes_the_changes()
        {
            var form = new HotelDirectSellModifyViewModel(false, null, null, null, null, null, null, null, null, null)
            {
                CheckInDate = March5,
                CheckOutDate = March5.AddDays(3),
                BookingCode = "A1KRAC",
                NumberOfAdults = 1,
                FrequentTraveller = "UA12345678"
            };
            // A modify without SegmentNumber is refused with the message asserted below.
            Assert.False(form.Sell());
            Assert.Contains("SELECT THE HOTEL SEGMENT TO MODIFY", form.ValidationErrors);

            form.SegmentNumber = 2;
            Assert.True(form.Sell());
            // The segment number 2 follows HOM, and the frequent traveller number goes in the /FT-
            // field.
            Assert.Equal("HOM2/D/05MAR-08MAR+R/1A1KRAC-1+O/FT-UA12345678", form.HostRequest);
        }

        [Fact]
        public void A_hotel_passive_sell_records_the_hotel_with_its_optional_data()
        {
            // The city code is upper-cased to PAR, the two rooms follow BK, and the confirmation
            // number ends the entry as /CF-.
            var form = new HotelPassiveSellViewModel { ChainCode = "MC", CityCode = "par", CheckInDate = March5, CheckOutDate = March5.AddDays(1), NumberOfRooms = 2, ConfirmationNumber = "88776655" };

            Assert.True(form.Sell());
            Assert.Equal("0HTLMCBK2PAR05MAR-OUT06MAR/CF-88776655", form.HostRequest);
        }

        [Fact]
        public void A_car_direct_sell_becomes_its_sell_entry()
        {
            var form = new CarDirectSellModifyViewModel(true, null, null, null, null, null, null, null, null, null)
            {
                VendorCode = "ZE",
                CityCode = "LON",
                DeskCode = "T01",
                PickupDateTime = new DateTime(2030, 3, 10, 9, 0, 0),
                DropOffDateTime = new DateTime(2030, 3, 12, 17, 30, 0),
                CarType = "ECAR",
                ArrivalFlight = "BA117",
                CorporateDiscount = "123456"
            };

            Assert.True(form.Sell());
            // The desk code follows the city directly, the arrival flight follows the pick-up time
            // ARR-0900, and 17:30 is written as DT-1730.
            Assert.Equal("0CARZENN1LONT0110MAR-12MARECAR/ARR-0900-BA117/DT-1730/CD-123456", form.HostRequest);
        }

        [Fact]
        public void A_car_sell_is_refused_when_drop_off_is_not_after_pick_up_or_the_car_type_is_not_four_letters()
        {
            var form = new CarPassiveSellViewModel(null)
            {
                VendorCode = "ZE",
                CityCode = "LON",
                PickupDateTime = new DateTime(2030, 3, 10, 9, 0, 0),
                DropOffDateTime = new DateTime(2030, 3, 10, 9, 0, 0),
                CarType = "EC"
            };

            Assert.False(form.Sell());
            // Errors are listed in rule order, the dates first and then the car type.
            Assert.Equal(new[] { "DROP-OFF MUST BE AFTER PICK-UP", "CAR TYPE MUST BE FOUR LETTERS" }, form.ValidationErrors.ToArray());

            form.DropOffDateTime = new DateTime(2030, 3, 11, 9, 0, 0);
            form.CarType = "ECAR";
            form.ConfirmationNumber = "H12345";
            Assert.True(form.Sell());
            // The passive car sell writes BK where the direct sell writes NN.
            Assert.Equal("0CARZEBK1LON10MAR-11MARECAR/ARR-0900/DT-0900/CF-H12345", form.HostRequest);
        }

        [Fact]
        public void A_flight_is_sold_with_need_status_or_recorded_with_its_passive_status()
        {
            // The carrier and booking class are typed in lower case and come out upper-cased.
            var form = new FlightDirectPassiveSellViewModel { Carrier = "ua", FlightNumber = "123", BookingClass = "y", DepartureDate = new DateTime(2030, 3, 15), Origin = "DEN", Destination = "ORD", NumberOfSeats = 2 };
            Assert.True(form.Sell());
            // The direct sell ends with NN and the seat count 2.
            Assert.Equal("0UA123Y15MARDENORDNN2", form.HostRequest);

            // The passive sell writes BK instead of NN and adds the departure and arrival times
            // after a slash.
            form.IsPassive = true;
            form.DepartureTime = "0900";
            form.ArrivalTime = "1230";
            Assert.True(form.Sell());
            Assert.Equal("0UA123Y15MARDENORDBK2/09001230", form.HostRequest);

            form.Destination = "DEN";
            // 2560 is not a valid HHMM time, and an equal origin and destination are refused too,
            // so both reasons are reported.
            form.ArrivalTime = "2560";
            Assert.False(form.Sell());
            Assert.Equal(new[] { "ORIGIN AND DESTINATION MUST DIFFER", "TIMES MUST BE HHMM" }, form.ValidationErrors.ToArray());
        }

        [Fact]
        public void Cancelling_a_sell_sends_nothing()
        {
            var form = HotelDirectSell();
            Assert.True(form.Sell());
            bool closed = false;
            form.RequestClose += (s, e) => closed = true;

            // Cancel after a successful Sell clears HostRequest and still closes the dialog.
            form.Cancel();

            Assert.True(closed);
            Assert.Equal(string.Empty, form.HostRequest);
        }
    }
}
