/*
 * Adds a read-only Reservation to the base status, error and warning lists of a booking response.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Response;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.RCS
{
  public interface IBookingResponse : IBaseResponse
  {
    Reservation Reservation { get; }
  }
}
