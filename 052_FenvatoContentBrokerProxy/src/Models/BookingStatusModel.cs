/*
 * Pairs a status string with a list of MessageModel entries; the list starts null.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class BookingStatusModel
    {
        public string Status { get; set; }
        public List<MessageModel> Messages { get; set; }
    }
}
