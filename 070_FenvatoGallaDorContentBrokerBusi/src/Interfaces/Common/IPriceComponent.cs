/*
 * Extends a price with a code, a read-only quantity and type, and lists of passenger and journey
 * references it applies to.
 */
using System.Collections.Generic;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IPriceComponent : IPrice
  {
    string Code { get; set; }
    uint Quantity { get; }
    string Type { get; }
    IList<string> PassengerRPHList { get; set; }
    IList<string> JourneyRefNumberRPHList { get; set; }
  }
}
