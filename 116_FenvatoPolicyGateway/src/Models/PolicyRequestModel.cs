/*
 * Input passed to a provider: GDS, itinerary, booking date, tokens and two identifiers. Defaults
 * are Apollo, an empty itinerary, the current time and empty identifiers, with the tokens left
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.PolicyGateway.Models
{
    public class PolicyRequestModel
    {
        public PolicyRequestModel()
        {
            GdsCode = Gds.Apollo;
            Itinerary = new List<RoutingModel>();
            BookingDate = DateTime.Now;
            BARIdentifier = string.Empty;
            PARIdentifier = string.Empty;
        }

        public Gds GdsCode { get; set; }
        public List<RoutingModel> Itinerary { get; set; }
        public DateTime BookingDate { get; set; }
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }
        public string JsonWebToken { get; set; }

        public string BARIdentifier { get; set; }
        public string PARIdentifier { get; set; }

        public override string ToString()
        {
            // Uses only the first routing, giving GdsCode*origin*destination*booking
            // date*departure date with culture-dependent short dates; an empty Itinerary makes
            // First throw.
            return string.Format("{0}*{1}*{2}*{3}*{4}", this.GdsCode, this.Itinerary.First().OriginCode, this.Itinerary.First().DestinationCode, this.BookingDate.ToShortDateString(), this.Itinerary.First().DepartureDate.ToShortDateString());
        }
    }
}
