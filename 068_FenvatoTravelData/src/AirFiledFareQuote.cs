using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Air;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents the response from a request that retrieves an air fare quote(s). 
    /// </summary>
    public sealed class AirFiledFareQuote : IEquatable<AirFiledFareQuote>
    {
        /// <summary>
        /// The backing lists are created here, so the read-only views never wrap null unless an
        /// internal setter replaces a list.
        /// </summary>
        internal AirFiledFareQuote()
        {
            FareList = new List<AirFiledFare>();
            SegmentNumbersList = new List<int>();
            SegmentList = new List<Segment>();
            BrandDetailsList = new List<FiledFareBrandDetails>();
            Passengers = new List<Person>();
        }

        /// <summary>
        /// The order in which the fare quote is presented in a multiple fare quote option.
        /// </summary>
        public int Number { get; internal set; }

        /// <summary>
        /// The sequences of the six `Fares` corresponding to the `Segments`.  This can be "234567" or "23456".
        /// </summary>
        public ReadOnlyCollection<int> SegmentNumbers { get { return SegmentNumbersList.AsReadOnly(); } }

        /// <summary>
        /// The passenger information.
        /// </summary>
        public ReadOnlyCollection<Person> Passenger { get { return Passengers.AsReadOnly(); } }

        /// <summary>
        /// The segments to which the fares correspond to. Can be up to 16 in a single fare quote.
        /// </summary>
        public ReadOnlyCollection<Segment> Segments { get { return SegmentList.AsReadOnly(); } }

        /// <summary>
        /// The 6 fares corresponding to the segments of the itinerary.
        /// </summary>
        public ReadOnlyCollection<AirFiledFare> Fares { get { return FareList.AsReadOnly(); } }

        /// <summary>
        /// Plating carrier for the fare quote.
        /// </summary>
        public Fenvato.TravelData.AirVendor PlatingCarrier { get; internal set; }

        /// <summary>
        /// Tour code used to fare quote.
        /// </summary>
        public string TourCode { get; internal set; }

        /// <summary>
        /// Ticket Designator used to fare quote with.
        /// </summary>
        public string TicketDesignator { get; internal set; }

        /// <summary>
        /// Monetary commission on the fare quote.
        /// </summary>
        public double? CommissionAmount { get; internal set; }

        /// <summary>
        /// Number of decimal places in the commission amount.
        /// </summary>
        public int CommissionAmountDecimalPlaces { get; internal set; }

        /// <summary>
        /// Percentage commission on the fare quote.
        /// </summary>
        public double? CommissionPercentage { get; internal set; }

        /// <summary>
        /// Monetary amount of commission that makes the entire commission on the fare quote capped at a certain amount.
        /// </summary>
        public double? CommissionCappedAmount { get; internal set; }

        /// <summary>
        /// Number of decimal places in the commission amount if among multiple fare quotes these values were needed to be brought to a common denomination.
        /// </summary>
        public int CommissionCappedAmountDecimalPlaces { get; internal set; }

        /// <summary>
        /// ? = Cannot quote commission because of some error/issue. * = Commission quoted on the fare quote is incorrect. # = Fare includes penalty amount toward the commission.
        /// </summary>
        public string CommissionValue { get; internal set; }

        /// <summary>
        /// The commission is in percentage
        /// </summary>
        public bool CommissionIsPercent { get; internal set; }

        /// <summary>
        /// Fare quoted can be printed/issued as an Eticket.
        /// </summary>
        public bool Eticketable { get; internal set; }

        /// <summary>
        /// Arranger sale of the ticket.
        /// </summary>
        public bool TicketModifierNettRemitIndicator { get; internal set; }

        /// <summary>
        /// Ticket can only do issued as a paper ticket and not an e-ticket.
        /// </summary>
        public bool PaperTicketOnly { get; internal set; }

        /// <summary>
        /// First line of the endorsement box on the ticket.
        /// </summary>
        public string EndorsementLine1 { get; internal set; }

        /// <summary>
        /// Second line of the endorsement box on the ticket.
        /// </summary>
        public string EndorsementLine2 { get; internal set; }

        /// <summary>
        /// Third line of the endorsement box on the ticket.
        /// </summary>
        public string EndorsementLine3 { get; internal set; }

        /// <summary>
        /// Airline accounting information for the referenced ticket. This is entered using the Ticketing Agreement.
        /// </summary>
        public string AccountingInfo { get; internal set; }

        /// <summary>
        /// Telephone booking tariff code.
        /// </summary>
        public string ValueCode { get; internal set; }

        /// <summary>
        /// The referenced fare is for an Inclusive Tour Ticket.
        /// </summary>
        public bool InclusiveTourTicket { get; internal set; }

        /// <summary>
        /// This information is extracted from the SSR service request and is reported in FXB/P/N*SSR.
        /// </summary>
        public bool BulkTicket { get; internal set; }

        /// <summary>
        /// The flag to force inclusion of the audit coupon is on.
        /// </summary>
        public bool IssueAuditCoupon { get; internal set; }

        /// <summary>
        /// IATA number from fare quote commands for satellite printing option fare quote. Fare Quote calls this the 7 Digit Number.
        /// </summary>
        public string SatellitePrintingIataNumber { get; internal set; }

        /// <summary>
        /// IATA Check Digit for satellite printing option fare quote.
        /// </summary>
        public string SatellitePrintingCheckDigit { get; internal set; }

        /// <summary>
        /// Suppress Fare Construction Print on a ticket.
        /// </summary>
        public bool SuppressFareConstructionPrint { get; internal set; }

        /// <summary>
        /// A Free Baggage Allowance was provided at the time of fare quote.
        /// </summary>
        public bool FreeTicketApplies { get; internal set; }

        /// <summary>
        /// The form of payement for the traveler for the fare quote.
        /// </summary>
        public ReadOnlyCollection<FormOfPayment> FormOfPayments { get; internal set; }

        /// <summary>
        /// This references the Sign-On in the queue received by a remote agent when the Pnr was created.  If this is not a remote site generated - Elsavan will return "HD" or "0HD" depending on the entry.
        /// </summary>
        public string CreatingAgentSignOn { get; internal set; }

        /// <summary>
        /// This is a two character field which can be any alphanumeric character and is an optional field entered in agent or sign in.
        /// </summary>
        public string CreatingAgentDutyCode { get; internal set; }

        /// <summary>
        /// The list of passengers that have some AC - Additional collections message.
        /// </summary>
        public ReadOnlyCollection<AirFiledFarePassenger> AdditionalPassengerInformation { get; internal set; }

        /// <summary>
        /// PCC in the Sign-On for the fare quote. 
        /// </summary>
        public string TicketingAgencyPcc { get; internal set; }

        /// <summary>
        /// This is a display of the negotiated fare quote if there is either a corporate discount or Gross Fares exists in the Pnr.
        /// </summary>
        public string ActualSellingFare { get; internal set; }

        /// <summary>
        /// Validity status of fare quote. If this field in set it means that a change has happened either in the itinerary or date or airline encode which has made the fare quote difference from what was seen. Eg. if fare changes from FN to FN@W then this field will set to true. 
        /// </summary>
        public bool FareIsInvalid { get; internal set; }

        /// <summary>
        /// If any Corporate Rates have been quoted. This field will provide the corporate discount amount and the currency code.
        /// </summary>
        public string CorporateDiscount { get; internal set; }

        /// <summary>
        /// Internal backing lists. The public properties return read-only wrappers over them, so
        /// the wrappers show later changes to the lists.
        /// </summary>
        internal List<AirFiledFare> FareList { get; set; }
        internal List<int> SegmentNumbersList { get; set; }
        internal List<Person> Passengers { get; set; }
        internal List<Segment> SegmentList { get; set; }

        /// <summary>
        /// The general comments after fare quote like surcharge, commission.
        /// </summary>
        public string FareComments { get; internal set; }

        /// <summary>
        /// The pricing/ticketing qualifiers used while fare quoting. 
        /// </summary>
        public string TicketingComments { get; internal set; }

        /// <summary>
        /// The option number given at the end of fare quote. only for those who have the stored quote feature.
        /// </summary>
        public string StoredQuote { get; internal set; }

        /// <summary>
        /// If there is a modifier attached to the option number. available only for those who have the stored quote feature.
        /// </summary>
        public string StoredQuoteModifier { get; internal set; }

        /// <summary>
        /// Invoice value of the base fare (not taxes).  Needed if remitting currency of tickets is different than the base currency of tickets or if B2B ticket forwarding is used.
        /// </summary>
        public string InvoiceFareCurrency { get; internal set; }

        /// <summary>
        /// Invoice value of the base fare (not taxes).  Needed if remitting currency of tickets is different than the base currency of tickets or if B2B ticket forwarding is used.
        /// </summary>
        public string InvoiceFareAmount { get; internal set; }

        /// <summary>
        /// When this field is set, the emailed itinerary to the traveler when the PNR was created was done using FV with the NET field.
        /// </summary>
        public string ItineraryFaxType { get; internal set; }

        /// <summary>
        /// When this field is set, the hotel rates have been shown in the Pnr with the MIR flag.
        /// </summary>
        public string MirType { get; internal set; }

        /// <summary>
        /// This field is True if the fares given in the fare quote are retrieved using HFN. Itinerary Type shows the type of Itinerary.
        /// </summary>
        public string ItineraryType { get; internal set; }

        /// <summary>
        /// This field is True if IOLS Itinerary have been built.
        /// </summary>
        public string ItineraryOptionType { get; internal set; }

        /// <summary>
        /// This field is True if only Tickets have been issued and no emailed itinerary. This can happen if reissues are made or if a refund is being taken.
        /// </summary>
        public bool TicketOnly { get; internal set; }

        /// <summary>
        /// Fare Quoted Date Time.
        /// </summary>
        public DateTime FareQuotedDate { get; internal set; }

        /// <summary>
        /// Narratives for the ticketing individual - i.e.  "LAST DATE TO POSTPONE RESERVATIONS ETC"
        /// </summary>
        public string TicketingInformation { get; internal set; }

        /// <summary>
        /// Any Category - 20 private fares exists on the fare quote.
        /// </summary>        
        public bool CategoryPrivateFareExists { get; internal set; }

        /// <summary>
        /// Adds an FE/CC remark to the Pnr based on the status of the fare quote. Normally for JPN BI cities, we have to ensure that when fare is quoted after enhanced check in payment, to send an FE remark with Credit Card details. The FE/CC is sent only if 2 conditions are satisfied: 1. The PNR must be in V status 2. The Credit Card used for payment is a Enhanced Check enabled Credit Card. Please note that if either of these conditions are not satisfied. The FE/CC remark will not be sent to the PNR. The Credit Card information will be in the Copy Card Remarks from the Payment or Card Payment Informationse Segment.
        /// </summary>
        public string JPNCreditCardRemark { get; internal set; }

        /// <summary>
        /// The collection of the Private Fare Brand details.
        /// </summary>
        public List<FiledFareBrandDetails> BrandDetailsList { get; internal set; }

        /// <summary>
        /// Fare quote type is 'SFQ'
        /// </summary>        
        public bool IsSFQ { get; internal set; }

        /// <summary>
        /// Last date to purchase the FQ.
        /// </summary>        
        public DateTime LastDateToTKTLocal { get; internal set; }

        /// <summary>
        /// Last time to purchase fare quote.
        /// </summary>        
        public string LastTktTimeLocal { get; internal set; }

        /// <summary>
        /// City code for fare quote was quoted for.
        /// </summary>        
        public string LocalCityCode { get; internal set; }

        /// <summary>
        /// Ticket Penalty Information if available.
        /// </summary>
        public Fenvato.TravelData.Air.AirFareQuoteTicketPenalty TicketPenalty { get; internal set; }

        /// <summary>
        /// True when CreditCardMessage.Exempt is True.
        /// </summary>
        public bool ExemptCarrierFees { get; internal set; }

        /// <summary>
        /// True when NDCPlaceholderMessage is True.
        /// </summary>
        public bool NDCRequestIdentifier { get; internal set; }

        /// <summary>
        /// Compares the fields field by field. Fields not checked here, such as TicketDesignator,
        /// CommissionValue, ValueCode, StoredQuoteModifier and Passengers, do not affect equality.
        /// Two quotes that differ only in those fields compare equal.
        /// </summary>
        public bool Equals(AirFiledFareQuote other)
        {
            if (other == null)
                return false;

            if (other.AccountingInfo != this.AccountingInfo)
                return false;
            if (other.ActualSellingFare != this.ActualSellingFare)
                return false;
            // Two null collections count as equal, and null against non-null does not. The items
            // are compared in order with SequenceEqual, which uses each item's own Equals.
            if (this.AdditionalPassengerInformation != null)
            {
                if (other.AdditionalPassengerInformation == null || !this.AdditionalPassengerInformation.SequenceEqual(other.AdditionalPassengerInformation))
                    return false;
            }
            else if (other.AdditionalPassengerInformation != null)
                return false;

            if (other.BulkTicket != this.BulkTicket)
                return false;
            if (other.CommissionAmount != this.CommissionAmount)
                return false;
            if (other.CommissionAmountDecimalPlaces != this.CommissionAmountDecimalPlaces)
                return false;
            if (other.CommissionCappedAmount != this.CommissionCappedAmount)
                return false;
            if (other.CommissionCappedAmountDecimalPlaces != this.CommissionCappedAmountDecimalPlaces)
                return false;
            if (other.CommissionPercentage != this.CommissionPercentage)
                return false;
            if (other.CreatingAgentDutyCode != this.CreatingAgentDutyCode)
                return false;
            if (other.CreatingAgentSignOn != this.CreatingAgentSignOn)
                return false;
            if (other.EndorsementLine1 != this.EndorsementLine1)
                return false;
            if (other.EndorsementLine2 != this.EndorsementLine2)
                return false;
            if (other.EndorsementLine3 != this.EndorsementLine3)
                return false;
            if (other.Eticketable != this.Eticketable)
                return false;
            if (other.FareIsInvalid != this.FareIsInvalid)
                return false;
            // The same null handling as above. Fares in a different order make the quotes unequal.
            if (this.FareList != null)
            {
                if (other.FareList == null || !this.FareList.SequenceEqual(other.FareList))
                    return false;
            }
            else if (other.FareList != null)
                return false;

            if (this.FormOfPayments != null)
            {
                if (other.FormOfPayments == null || !this.FormOfPayments.SequenceEqual(other.FormOfPayments))
                    return false;
            }
            else if (other.FormOfPayments != null)
                return false;

            if (other.FreeTicketApplies != this.FreeTicketApplies)
                return false;
            if (other.InclusiveTourTicket != this.InclusiveTourTicket)
                return false;
            if (other.IssueAuditCoupon != this.IssueAuditCoupon)
                return false;
            if (other.Number != this.Number)
                return false;
            if (other.PaperTicketOnly != this.PaperTicketOnly)
                return false;

            // Calls this PlatingCarrier's Equals with a possibly null other value. The result then
            // depends on how AirVendor.Equals handles null.
            if (this.PlatingCarrier != null)
            {
                if (!this.PlatingCarrier.Equals(other.PlatingCarrier))
                    return false;
            }
            else if (other.PlatingCarrier != null)
                return false;

            if (other.SatellitePrintingCheckDigit != this.SatellitePrintingCheckDigit)
                return false;
            if (other.SatellitePrintingIataNumber != this.SatellitePrintingIataNumber)
                return false;
            if (this.SegmentList != null)
            {
                if (other.SegmentList == null || !this.SegmentList.SequenceEqual(other.SegmentList))
                    return false;
            }
            else if (other.SegmentList != null)
                return false;

            if (this.SegmentNumbersList != null)
            {
                if (other.SegmentNumbersList == null || !this.SegmentNumbersList.SequenceEqual(other.SegmentNumbersList))
                    return false;
            }
            else if (other.SegmentNumbersList != null)
                return false;

            if (other.SuppressFareConstructionPrint != this.SuppressFareConstructionPrint)
                return false;
            if (other.TicketModifierNettRemitIndicator != this.TicketModifierNettRemitIndicator)
                return false;
            if (other.TicketingAgencyPcc != this.TicketingAgencyPcc)
                return false;
            if (other.TourCode != this.TourCode)
                return false;
            if (other.StoredQuote != this.StoredQuote)
                return false;
            if (other.ItineraryFaxType != this.ItineraryFaxType)
                return false;
            if (other.MirType != this.MirType)
                return false;
            if (other.ItineraryOptionType != this.ItineraryOptionType)
                return false;
            if (other.ItineraryType != this.ItineraryType)
                return false;
            if (other.TicketOnly != this.TicketOnly)
                return false;
            if (other.FareComments != this.FareComments)
                return false;
            // DateTime equality compares ticks only, so the same instant stored with different
            // Kind values still counts as equal.
            if (other.FareQuotedDate != this.FareQuotedDate)
                return false;
            if (other.LastDateToTKTLocal != this.LastDateToTKTLocal)
                return false;
            if (other.LastTktTimeLocal != this.LastTktTimeLocal)
                return false;
            if (other.LocalCityCode != this.LocalCityCode)
                return false;
            if (other.TicketingInformation != this.TicketingInformation)
                return false;
            if (other.NDCRequestIdentifier != this.NDCRequestIdentifier)
                return false;

            if (this.BrandDetailsList != null)
            {
                if (other.BrandDetailsList == null || !this.BrandDetailsList.SequenceEqual(other.BrandDetailsList))
                    return false;
            }
            else if (other.BrandDetailsList != null)
                return false;

            // Calls this TicketPenalty's Equals with a possibly null other value, in the same way
            // as PlatingCarrier.
            if (this.TicketPenalty != null)
            {
                if (!this.TicketPenalty.Equals(other.TicketPenalty))
                    return false;
            }
            else if (other.TicketPenalty != null)
                return false;

            return true;
        }

        public override bool Equals(Object obj)
        {
            AirFiledFareQuote other = obj as AirFiledFareQuote;

            // When obj is null or not an AirFiledFareQuote, this falls back to reference equality,
            // which is false in either case.
            if (other == null)
                return this == obj;
            else
                return Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + Number;
                hash = hash * 31 + (TourCode == null ? 0 : TourCode.GetHashCode());
                hash = hash * 31 + (StoredQuote == null ? 0 : StoredQuote.GetHashCode());
                hash = hash * 31 + FareQuotedDate.GetHashCode();
                return hash;
            }
        }
    }
}
