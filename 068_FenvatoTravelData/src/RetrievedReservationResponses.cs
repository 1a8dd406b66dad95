/*
 * Groups a record locator with one UrRetrieveResponse and a sequence of AchRetrieveResponses.
 */
using System.Collections.Generic;
using Fenvato.TravelData.Response;

namespace Fenvato.TravelData
{
    public sealed class RetrievedReservationResponses
    {
        public string RecordLocator { get; set; }
        public RetrieveUniversalRecordReservationsResponse UrRetrieveResponse { get; set; }
        public IEnumerable<RetrieveReservationsResponse> AchRetrieveResponses { get; set; }
    } 
}
