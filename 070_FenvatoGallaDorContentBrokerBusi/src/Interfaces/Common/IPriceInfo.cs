/*
 * Pairs one Fare with one Offer, and either can be replaced through its setter.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IPriceInfo
  {
    Fare Fares { get; set; }
    Offer Offer { get; set; }
  }
}
