/*
 * Extends an offer with its journeys, fare items and fares split by direction for round trips.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IRoundTripOffer : IOffer, IResource, IHasJourneys, IHasFares
  {
    /// <summary>
    /// Every member added here has no setter, so the split into outward, return and package parts
    /// cannot be assigned through this interface.
    /// </summary>
    IEnumerable<Journey> OutwardsJourneys { get; }
    IEnumerable<Journey> ReturnJourneys { get; }
    IEnumerable<FareItem> OutwardsFareItems { get; }
    IEnumerable<FareItem> ReturnFareItems { get; }
    IEnumerable<FareItem> PackageFareItems { get; }
    IEnumerable<Fare> OutwardsFares { get; }
    IEnumerable<Fare> ReturnFares { get; }
  }
}
