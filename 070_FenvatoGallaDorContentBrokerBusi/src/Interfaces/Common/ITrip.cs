/*
 * Describes one search leg: origin and destination, a date with the TripTimeType that says how it
 * is read, travel class, and connection rules.
 */
using System;
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ITrip
  {
    ILocation Origin { get; }
    ILocation Destination { get; }
    TripTimeType TypeTime { get; }
    DateTime DateTime { get; }
    IClass Class { get; }
    bool Direct { get; }
    /// <summary>
    /// Nullable and settable, so a request can leave out the connection count or set it later.
    /// </summary>
    int? MaxConnections { get; set; }
    IList<Location> ConnectionLocations { get; }
  }
}
