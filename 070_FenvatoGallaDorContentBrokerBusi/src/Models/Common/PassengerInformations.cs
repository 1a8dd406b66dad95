/*
 * Reservation stores its passengers as this type; it adds no members to Passenger.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PassengerInformations : Passenger, IPassengerInformations
    {
      
    }
}
