/*
 * Turns the form's booking choices into carrier-specific requests for the departure leg, the
 * arrival leg or both. BookLimoService creates a fresh carrier object for each leg through
 * InitSettings, fills in the fields that belong to that leg, then calls PerformBookingRequest. The
 * departure leg is always sent before the arrival leg, and a closing *ALL entry follows.
 */
using System;
using System.Collections.Generic;
using Fenvato.GDTools;

namespace Fenvato.LimoBooking
{
    internal class LimoBooking
    {
        internal MainForm Owner;

        internal bool BookArrival { get; set; }
        internal bool BookDeparture { get; set; }
        internal string TicketingCity { get; set; }
        internal int NumberRequired { get; set; }
        internal string DepartureAirport { get; set; }
        internal DateTime DepartureDate { get; set; }
        internal string ArrivalAirport { get; set; }
        internal DateTime ArrivalDate { get; set; }
        internal string Carrier { get; set; }
        internal string FlightNumber { get; set; }
        internal Dictionary<int, PassengerInfo> PassengerInfoCollection { get; set; }

        internal bool BookLimoService(CarrierSystem carrierSystem)
        {
            if (BookDeparture)
            {
                CarrierLimoBooking limobooking = InitSettings(carrierSystem);
                limobooking.BookOnDeparture = true;
                limobooking.Airport = DepartureAirport;

                // If the pick-up time is after the flight departure then can't book on Departure
                DateTime pickupTime = DateTime.Parse(DepartureDate.ToShortDateString() + " " + PassengerInfoCollection[1].DeparturePickupTime.ToShortTimeString());

                // Passenger 1's pickup clock time is placed on the flight's date and compared with
                // the full departure date and time, so only that passenger decides the pickup day.
                // A 23:00 pickup for a 06:00 flight on the 10th is later than the flight, so the
                // pickup date becomes the 9th.
                if (pickupTime > DepartureDate)
                {
                    // Book the day before
                    limobooking.PickupDate = DepartureDate.AddDays(-1);
                }
                else
                {
                    // Book on the day
                    limobooking.PickupDate = DepartureDate;
                }

                // Both legs share the same dictionary instance from this object.
                limobooking.PassengerInfoCollection = PassengerInfoCollection;
                limobooking.PerformBookingRequest();
            }

            if (BookArrival)
            {
                CarrierLimoBooking limobooking = InitSettings(carrierSystem);
                limobooking.BookOnDeparture = false;
                limobooking.Airport = ArrivalAirport;
                limobooking.PickupDate = ArrivalDate;
                limobooking.PassengerInfoCollection = PassengerInfoCollection;
                limobooking.PerformBookingRequest();
            }

            // Sent after both legs, and also when neither flag is set.
            Host.MakeScreenEntry(Owner, "*ALL", 0, false, true);

            return true;
        }

        /// <summary>
        /// Only CarrierSystem.EK yields an instance. The copied fields are common to both legs, and
        /// the caller must set BookOnDeparture, Airport, PickupDate and PassengerInfoCollection
        /// afterwards.
        /// </summary>
        private CarrierLimoBooking InitSettings(CarrierSystem carrierSystem)
        {
            CarrierLimoBooking limoBooking;

            if (carrierSystem == CarrierSystem.EK)
            {                
                limoBooking = new EKLimoBooking();
            }
            else
            {
                limoBooking = null; // Not Supported
            }

            limoBooking.ArrivalAirport = ArrivalAirport;            
            limoBooking.Carrier = Carrier;
            limoBooking.DepartureAirport = DepartureAirport;
            limoBooking.FlightDate = DepartureDate;
            limoBooking.FlightNumber = FlightNumber;
            limoBooking.NumberRequired = NumberRequired;
            limoBooking.Owner = Owner;
            limoBooking.TicketingCity = TicketingCity;

            return limoBooking;
        }

    }
}
