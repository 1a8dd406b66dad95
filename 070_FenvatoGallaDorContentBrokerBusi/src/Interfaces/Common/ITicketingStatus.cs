namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// The ticketing status of a booking, as a coded value.
    /// </summary>
    public interface ITicketingStatus : ICodedValue
    {
    }
}
