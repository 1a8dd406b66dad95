/*
 * Supplier data for one booking: carrier, provider, service and request type, tokens, fare
 * families, passengers, cards, segments, change operations and finishing values. Segments holds
 * VSD.Segment, not the Modify one, and Passengers holds VSD.Person.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    using System.Collections.Generic;
    using Fenvato.ContentBrokerProxy.Models.VSD.Modify;

    public class VendorSpecificData
    {
        /// <summary>
        /// Only the authorization info, context tokens and discount cards are created. FamilyAry,
        /// Passengers, Segments, ModifyMods and FileFinishingValues stay null until set.
        /// </summary>
        public VendorSpecificData()
        {
            this.AuthorizationInfo = new AuthorizationInfo();
            this.ContextSharingTokenInfo = new ContextSharingTokenInfo();
            this.DiscountCardsAry = new DiscountCards();
        }

        public string Carrier { get; set; }
        public string Provider { get; set; }
        public string Service { get; set; }
        public string BookReqType { get; set; }
        public string ContentType { get; set; }
        public string BookingReference { get; set; }
        public AuthorizationInfo AuthorizationInfo { get; set; }
        public ContextSharingTokenInfo ContextSharingTokenInfo { get; set; }
        public List<Family> FamilyAry { get; set; }
        public List<Person> Passengers { get; set; }
        public DiscountCards DiscountCardsAry { get; set; }
        public List<Segment> Segments { get; set; }
        public ModifyMods ModifyMods { get; set; }
        public FileFinishingValues FileFinishingValues { get; set; }
        public string SessionInfos { get; set; }
    }
}
