/*
 * Holds endorsement, ticket designator and tour code. The three-argument constructor fills them,
 * the empty one leaves all null, and only this assembly can change them afterwards.
 */
namespace Fenvato.TravelData.Domain.Air
{
    public class WaiverInfo
    {
        public WaiverInfo() { }
        public WaiverInfo(string endorsement, string ticketDesignator,string tourCode)
        {
            Endorsement = endorsement;
            TicketDesignator = ticketDesignator;
            TourCode = tourCode;
        }

        public string Endorsement { get; internal set; }

        public string TicketDesignator { get; internal set; }

        public string TourCode { get; internal set; }
    }
}
