/*
 * Holds one ticket's details as plain strings (number, carrier, amounts, issue date, endorsement,
 * fare construction, form of payment and tour code) along with its air segments.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.PNRBuilderCustomModel
{
    public class TicketInfo
    {
        public string TicketNumer { get; set; }

        public string PlatingCarrier { get; set; }

        public string VendorLocator { get; set; }

        public string IssueDate { get; set; }

        /// <summary>
        /// Amounts are kept as text, unlike the doubles in the policy request model, so they must
        /// be parsed before any arithmetic.
        /// </summary>
        public string TotalAmount { get; set; }

        public string BaseAmount { get; set; }

        public string TicketingPCC { get; set; }

        public string Endorsement1 { get; set; }

        public string FareConstructText { get; set; }

        /// <summary>
        /// The list is not created here, so it is null until a caller assigns one.
        /// </summary>
        public List<AirSegment> AirSegments { get; set; }

        public string CardHolderName { get; set; }

        public string FOPType { get; set; }

        public string CardNumber { get; set; }

        public string Expiry { get; set; }

        public string Vendor { get; set; }

        public string InvoiceNumber { get; set; }

        public string TourCode { get; set; }
    }
}
