using System.Collections.Generic;
namespace Fenvato.TravelData.Air.Response
{
    /// <summary>
    /// ETicketRetrieval Response Class
    /// </summary>
    public sealed class ETicketRetrievalResponse
    {
        /// <summary>
        /// Ticket ETicketRetrievalResponse Class constructor
        /// </summary>
        public ETicketRetrievalResponse():base()
        {
            // These six lists start empty. The remaining list properties, such as
            // TicketSegmentInfos, ExchangeTickets use, and ExpandedTaxes, stay null until
            // assigned.
            ExchangeTickets = new List<ExchangeTicket>();
            TicketTexts = new List<TicketText>();
            PassengerFacilityCharges=new List<PassengerFacilityCharge>();
            TicketSegments = new List<Fenvato.TravelData.TicketSegmentInfo>();
            BaggageInfos = new List<Fenvato.TravelData.TicketBaggageInfo>();
            BaggageFareQuoteInfos = new List<Fenvato.TravelData.TicketBaggageFareQuoteInfo>();
        }
        /// <summary>
        /// TourCode
        /// </summary>
        public string TourCode { get; set; }
        /// <summary>
        /// Passenger
        /// </summary>
        public Fenvato.TravelData.Person Passenger { get; set; }
        /// <summary>
        /// OBFees
        /// </summary>
        public TicketOBFees OBFees { get; set; }
        /// <summary>
        /// PassengerFacilityCharges
        /// </summary>
        public List<PassengerFacilityCharge> PassengerFacilityCharges { get; set; }
        /// <summary>
        /// TicketTexts
        /// </summary>
        public List<TicketText> TicketTexts { get; internal set; }
        /// <summary>
        /// CreditCardFormOfPayment
        /// </summary>
        public FormOfPayment CreditCardFormOfPayment { get; set; }
        /// <summary>
        /// CheckFormOfPayment
        /// </summary>
        public FormOfPayment CheckFormOfPayment { get; set; }
        /// <summary>
        /// OtherFormOfPayment
        /// </summary>
        public FormOfPayment OtherFormOfPayment { get; set; }
        /// <summary>
        /// TicketSegmentInfos
        /// </summary>
        public List<TicketSegmentInfo> TicketSegmentInfos { get; set; }
        /// <summary>
        /// ExchangeTickets
        /// </summary>
        public List<ExchangeTicket> ExchangeTickets { get; set; }
        /// <summary>
        /// TicketInformation
        /// </summary>
        public TicketInformation TicketDetails { get; set; }
        /// <summary>
        /// FareConstructQuoteNumber
        /// </summary>
        public string FareConstructQuoteNumber { get; set; }
        /// <summary>
        /// FareConstructText
        /// </summary>
        public string FareConstructText { get; set; }
        /// <summary>
        /// OriginationDataDetails
        /// </summary>
        public OriginationData OriginationDataDetails { get; set; }
        /// <summary>
        /// CommissionAmount
        /// </summary>
        public double CommissionAmount { get; set; }
        /// <summary>
        /// CommissionPercent
        /// </summary>
        public double CommissionPercent { get; set; }
        /// <summary>
        /// ErrorCode
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// ErrorMessage
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// BaggageInfos
        /// </summary>
        public List<TicketBaggageInfo> BaggageInfos { get; set; }
        /// <summary>
        /// BaggageFareQuoteInfos
        /// </summary>
        public List<TicketBaggageFareQuoteInfo> BaggageFareQuoteInfos { get; set; }
        /// <summary>
        /// Gets Ticket General Quote Info
        /// </summary>
        public TicketGenQuoteInfo GeneralQuoteDetails { get; set; }
        /// <summary>
        /// TicketSegments
        /// </summary>
        public List<TicketSegmentInfo> TicketSegments { get; set; }
        /// <summary>
        /// ExpandedTaxes
        /// </summary>
        public List<AirTax> ExpandedTaxes { get; set; }
    }
}
