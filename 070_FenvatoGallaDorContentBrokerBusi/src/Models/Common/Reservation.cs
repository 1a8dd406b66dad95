/*
 * Gathers a booking's passengers, ticketing, fares, journeys and offers together with its booking
 * id, status, hold deadline and fulfilment type. The constructor creates the five collections as
 * empty lists, so enumerating them needs no null check unless a caller assigns null. BookingId and
 * Status start null, and Fulfillment starts at its default value.
 */
using System;
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Reservation : IReservation
    {
        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public Reservation()
        {
            Passengers = new List<PassengerInformations>();
            Ticketing = new List<Ticketing>();
            Fares = new List<Fare>();
            Journeys = new List<Journey>();
            Offers = new List<Offer>();
            // Stays null until set, meaning no expiration time is recorded.
            LastHoldDate = null;
        }

        #endregion constructor

        public BookingId BookingId
        { get; set; }

        /// <summary>
        ///     get or set the expiration Datetime of a reservation
        /// </summary>
        /// <returns>DateTime value</returns>
        public DateTime? LastHoldDate
        { get; set; }

        /// <summary>
        /// Reservation Status.
        /// </summary>
        public string Status
        { get; set; }

        public IEnumerable<Ticketing> Ticketing
        { get; set; }

        public IEnumerable<PassengerInformations> Passengers
        { get; set; }

        public IEnumerable<Fare> Fares
        { get; set; }

        public IEnumerable<Journey> Journeys
        { get; set; }

        public IEnumerable<Offer> Offers
        { get; set; }

        public FulfillmentType Fulfillment
        {
            get;
            set;
        }
    }
}
