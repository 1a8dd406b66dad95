/*
 * Describes a shop search: supplier, passengers, trip type with outbound and inbound trips, result
 * limit, language, flexibility and context-sharing settings.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Shop.Request
{
  public interface IShopRequest : IResource
  {
    /// <summary>
    /// Clone returns another IShopRequest; how much it shares with this instance is left to the
    /// implementer.
    /// </summary>
    IShopRequest Clone();
    ISupplier Supplier { get; }
    IList<IPassenger> Passengers { get; }
    TripType TripType { get; }
    ITrip OutBoundTrip { get; }
    ITrip InboundTrip { get; }
    int? MaxResults { get; }
    string Lang { get; }
    string Flexibility { get; }
    /// <summary>
    /// These three values carry the context-sharing session id, token and endpoint together.
    /// </summary>
    string ContextSharingSessionId { get; }
    string ContextSharingToken { get; }
    string EndpointRCSContextSharing { get; }
  }
}
