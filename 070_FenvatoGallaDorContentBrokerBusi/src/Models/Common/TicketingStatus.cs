/*
 * Ticketing status code, built from an id alone through the single-argument CodedValue
 * constructor.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;

    public class TicketingStatus : CodedValue, ITicketingStatus
    {
        public TicketingStatus(string id) : base(id)
        {

        }

    }
}
