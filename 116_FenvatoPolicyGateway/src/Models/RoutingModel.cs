/*
 * One itinerary leg; the codes default to empty and DepartureDate to the local current time.
 */
using System;

namespace Fenvato.PolicyGateway.Models
{
    public class RoutingModel
    {
        public RoutingModel()
        {
            OriginCode = string.Empty;
            DestinationCode = string.Empty;
            DepartureDate = DateTime.Now;
        }

        public string OriginCode { get; set; }
        public string DestinationCode { get; set; }
        public DateTime DepartureDate { get; set; }
    }
}
