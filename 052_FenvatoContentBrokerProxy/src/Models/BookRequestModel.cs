/*
 * Gathers what a booking request needs: booking flags, the chosen family, routes, passengers, form
 * components, price differences and several raw string payloads. Every property is a plain get/set
 * with no defaults, so lists and references start as null and booleans as false.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class BookRequestModel
    {
        public string Provider { get; set; }
        public string Carrier { get; set; }
        public bool BookOnHold { get; set; }
        public bool StoreFare { get; set; }
        public string ContentType { get; set; }
        public string BookReqType { get; set; }
        /// <summary>
        /// FakeBooking is only a stored flag here; nothing in this class acts on it.
        /// </summary>
        public bool FakeBooking { get; set; }
        public string LccBookingRef { get; set; }
        public FamilyModel FamilySelected { get; set; }
        public List<OriginDestinationModel> OriginDestinations { get; set; }
        public List<PersonModel> Passengers { get; set; }
        public List<Component> Components { get; set; }
        public string MetadataPriceRequest { get; set; } // This goes between the tags <soap:Body>…</soap:Body>
        public string ModifyMods { get; set; }
        public string BookTravellerAry { get; set; }
        public VSD.AuthorizationInfo AuthorizationInfo { get; set; }
        public PriceDifferencesModel PriceDifferences { get; set; }
        public VSD.ContextSharingTokenInfo ContextSharingTokenInfo { get; set; }
        public VSD.FileFinishingValues FileFinishingValues { get; set; }
    }
}
