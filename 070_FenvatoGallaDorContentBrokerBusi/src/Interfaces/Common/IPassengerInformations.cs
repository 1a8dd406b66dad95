namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// The details of a passenger of a booking.
    /// </summary>
    public interface IPassengerInformations : IPassenger
    {
    }
}
