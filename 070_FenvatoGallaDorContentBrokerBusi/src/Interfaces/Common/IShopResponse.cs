/*
 * Describes the result of a shop search: fares, offers, passengers, the search TripType and
 * messages, with journeys from IHasJourneys and status from IBaseResponse.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Response;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IShopResponse : IResource, IHasJourneys, IBaseResponse
  {
    IEnumerable<Fare> Fares { get; }
    IEnumerable<Offer> Offers { get; }
    TripType SearchType { get; }
    /// <summary>
    /// Warnings and Errors hide the string lists of the same names in IBaseResponse, so an
    /// implementing class must implement at least one of each pair explicitly.
    /// </summary>
    IEnumerable<WarningMessage> Warnings { get; }
    IEnumerable<ErrorMessage> Errors { get; }
    IEnumerable<Passenger> Passengers { get; }
    /// <summary>
    /// Given an outward journey, these return the return fares and return journeys that go with it.
    /// </summary>
    IEnumerable<Fare> GetReturnFaresForOutwardJourney(Journey journey);
    IEnumerable<Journey> GetReturnJourneysForOutwardJourney(Journey journey);
  }
}
