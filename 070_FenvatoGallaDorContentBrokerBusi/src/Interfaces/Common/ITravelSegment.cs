/*
 * Gives the timing and endpoints of a leg: settable arrival and departure times, and read-only
 * origin, destination and duration.
 */
using System;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ITravelSegment
  {
    DateTime Arrival { get; set; }
    DateTime Departure { get; set; }
    Location Destination { get; }
    /// <summary>
    /// The type is unsigned, so a duration can never be negative.
    /// </summary>
    ulong Duration { get; }
    Location Origin { get; }
  }
}
