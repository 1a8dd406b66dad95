/*
 * Books a limo transfer for both legs of an EK flight through a desktop session. The test checks
 * the terminal entries that are sent: one request per leg, then *ALL. Each test instance gets its
 * own session, which xUnit disposes after the test.
 */
using System;
using System.Collections.Generic;
using Fenvato.LimoBooking;
using Fenvato.Tests.GDTools;
using Xunit;

namespace Fenvato.Tests.LimoBooking
{
    public class LimoBookingTests : IDisposable
    {
        private readonly DesktopSession session = new DesktopSession();

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void A_transfer_each_way_is_requested_from_the_carrier_and_the_booking_redisplayed()
        {
            var booking = new Fenvato.LimoBooking.LimoBooking
            {
                BookDeparture = true,
                BookArrival = true,
                TicketingCity = "DXB",
                NumberRequired = 1,
                DepartureAirport = "LHR",
                DepartureDate = new DateTime(2025, 3, 10, 20, 40, 0),
                ArrivalAirport = "DXB",
                ArrivalDate = new DateTime(2025, 3, 11),
                Carrier = "EK",
                FlightNumber = "8",
                PassengerInfoCollection = new Dictionary<int, PassengerInfo>
                {
                    {
                        1, new PassengerInfo
                        {
                            Name = "JONES/ANNA", Phone = "0771234",
                            DeparturePickupTime = new DateTime(2025, 3, 10, 17, 30, 0), DeparturePickupAddress = "1 HIGH ST", DepartureNotes = "2 BAGS",
                            ArrivalPickupTime = new DateTime(2025, 3, 11, 7, 15, 0), ArrivalDropoffAddress = "PALM HOTEL", ArrivalNotes = "MEET AT GATE"
                        }
                    }
                }
            };

            // BookLimoService must report success before the recorded entries are worth comparing.
            Assert.True(booking.BookLimoService(CarrierSystem.EK));

            // Worked from the inputs: flight "8" becomes EK0008. The departure leg uses LHR10MAR
            // with pickup 17:30 written as 1730HR, then phone, name, address and notes. The
            // arrival leg uses DXB11MAR with 07:15 as 0715HR and puts DO before the drop-off
            // address. Both legs carry the flight segment 10MARLHRDXB/DXB.
            Assert.Equal(new[]
            {
                "0SUREKNN1LHR10MAR-/CDD/EK0008/10MARLHRDXB/DXB.P/U 1730HR 0771234 JONES/ANNA 1 HIGH ST 2 BAGS",
                "0SUREKNN1DXB11MAR-/CDA/EK0008/10MARLHRDXB/DXB.P/U 0715HR 0771234 JONES/ANNA DO PALM HOTEL MEET AT GATE",
                "*ALL"
            }, session.Desktop.Entries);
        }
    }
}
