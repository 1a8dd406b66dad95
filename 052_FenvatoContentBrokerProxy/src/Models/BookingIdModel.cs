
/*
 * Wraps one UniqueIdModel value; the reference starts as null.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class BookingIdModel
    {
        public UniqueIdModel UniqueId { get; set; }
    }
}
