/*
 * Holds a fare quote's ticket penalty and commission penalty values, all kept as strings.
 */
namespace Fenvato.TravelData.Air
{
    public sealed class AirFareQuoteTicketPenalty
    {
        public AirFareQuoteTicketPenalty() { }

        public string PenaltyAmount { get; set; }
        public string CommPenaltyAmount { get; set; }
        public string CommPenaltyPercent { get; set; }
    }
}
