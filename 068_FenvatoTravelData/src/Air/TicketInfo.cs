/*
 * Wraps a list of TicketData that starts empty, plus an error message list that stays null until
 * set.
 */
using System.Collections.Generic;
using Fenvato.TravelData.Air;

namespace Fenvato.TravelData.Air
{
    public class TicketInfo
    {
        public List<TicketData> TicketData { get; set; } = new List<TicketData>();
        public TicketInfo() { }
        public List<string> ErrorMessageList { get; set; }
    }
}
