/*
 * Describes a booked reservation: its BookingId, status, optional last hold date and fulfillment
 * type, plus sequences of ticketing records, passengers, fares, journeys and offers.
 */
using System;
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IReservation
  {
    BookingId BookingId { get; set; }
    /// <summary>
    /// Nullable, so a reservation can carry no hold deadline.
    /// </summary>
    DateTime? LastHoldDate { get; set; }
    string Status { get; set; }
    IEnumerable<Ticketing> Ticketing { get; set; }
    IEnumerable<PassengerInformations> Passengers { get; set; }
    IEnumerable<Fare> Fares { get; set; }
    IEnumerable<Journey> Journeys { get; set; }
    IEnumerable<Offer> Offers { get; set; }
    FulfillmentType Fulfillment { get; set; }
  }
}
