/*
 * Holds the flight, airport and passenger details for one leg of a limo booking. A carrier
 * subclass turns them into host requests in PerformBookingRequest once the caller has set every
 * property.
 */
using System;
using System.Collections.Generic;
using Fenvato.GDTools;

namespace Fenvato.LimoBooking
{
    internal abstract class CarrierLimoBooking
    {
        internal abstract void PerformBookingRequest();

        internal bool BookOnDeparture { get; set; }

        internal int NumberRequired { get; set; }

        internal string Airport { get; set; }
        
        internal DateTime PickupDate { get; set; }

        internal string Carrier { get; set; }

        internal string FlightNumber { get; set; }

        internal DateTime FlightDate { get; set; }

        internal string DepartureAirport { get; set; }

        internal string ArrivalAirport { get ; set; }

        internal string TicketingCity { get; set; }

        internal MainForm Owner { get; set; }

        /// <summary>
        /// Read by passenger number, from 1 up to NumberRequired.
        /// </summary>
        internal Dictionary<int, PassengerInfo> PassengerInfoCollection { get; set; }
    }
}
