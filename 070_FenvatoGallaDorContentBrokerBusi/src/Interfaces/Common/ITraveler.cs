/*
 * Merges the passenger details, passenger and resource contracts into one traveler, adding gender
 * and an optional infant flag.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ITraveler : IPassengerInformations, IPassenger, IResource
  {
    Gender Gender { get; set; }
    bool? AccompaniedByInfant { get; set; }
  }
}
