using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System;

namespace Fenvato.TravelData.UniversalApiAir
{
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirPricingInfo {
        
        private FareInfo[] fareInfoField;
        
        private FareInfoRef[] fareInfoRefField;
        
        private BookingInfo[] bookingInfoField;
        
        private TaxInfo[] taxInfoField;
        
        private string fareCalcField;
        
        private typePassengerType[] passengerTypeField;
        
        private BookingTravelerRef[] bookingTravelerRefField;
        
        private WaiverCode waiverCodeField;
        
        private PaymentRef paymentRefField;
        
        private typeFarePenalty changePenaltyField;
        
        private typeFarePenalty cancelPenaltyField;
        
        private FeeInfo[] feeInfoField;
        
        private Adjustment adjustmentField;
        
        private AirPricingModifiers airPricingModifiersField;
        
        private TicketingModifiersRef ticketingModifiersRefField;
        
        private AirSegmentPricingModifiers[] airSegmentPricingModifiersField;
        
        private string keyField;
        
        private string commandKeyField;
        
        private string totalPriceField;
        
        private string basePriceField;
        
        private string approximateTotalPriceField;
        
        private string approximateBasePriceField;
        
        private string equivalentBasePriceField;
        
        private string taxesField;
        
        private string feesField;
        
        private string servicesField;
        
        private string providerCodeField;
        
        private string supplierCodeField;
        
        private bool includesVATField;

        private bool includesVATFieldSpecified;
        
        private string exchangeAmountField;
        
        private string forfeitAmountField;
        
        private bool refundableField;

        private bool refundableFieldSpecified;
        
        private bool exchangeableField;

        private bool exchangeableFieldSpecified;
        
        private string latestTicketingTimeField;
        
        private typePricingMethod pricingMethodField;
        
        private string checksumField;
        
        private typeEticketability eTicketabilityField;

        private bool eTicketabilityFieldSpecified;
        
        private string platingCarrierField;
        
        private string providerReservationInfoRefField;
        
        private int airPricingInfoGroupField;

        private bool airPricingInfoGroupFieldSpecified;
        
        private string totalNetPriceField;
        
        private string yieldField;

        private bool ticketedField;

        private bool ticketedFieldSpecified;

        [XmlElementAttribute("FareInfo", Order=0)]
        public FareInfo[] FareInfo {
            get {
                return this.fareInfoField;
            }
            set {
                this.fareInfoField = value;
            }
        }
        
        [XmlElementAttribute("FareInfoRef", Order=1)]
        public FareInfoRef[] FareInfoRef {
            get {
                return this.fareInfoRefField;
            }
            set {
                this.fareInfoRefField = value;
            }
        }
        
        [XmlElementAttribute("BookingInfo", Order=2)]
        public BookingInfo[] BookingInfo {
            get {
                return this.bookingInfoField;
            }
            set {
                this.bookingInfoField = value;
            }
        }
        
        [XmlElementAttribute("TaxInfo", Order=3)]
        public TaxInfo[] TaxInfo {
            get {
                return this.taxInfoField;
            }
            set {
                this.taxInfoField = value;
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public string FareCalc {
            get {
                return this.fareCalcField;
            }
            set {
                this.fareCalcField = value;
            }
        }
        
        [XmlElementAttribute("PassengerType", Order=5)]
        public typePassengerType[] PassengerType {
            get {
                return this.passengerTypeField;
            }
            set {
                this.passengerTypeField = value;
            }
        }
        
        [XmlElementAttribute("BookingTravelerRef", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=6)]
        public BookingTravelerRef[] BookingTravelerRef {
            get {
                return this.bookingTravelerRefField;
            }
            set {
                this.bookingTravelerRefField = value;
            }
        }
        
        [XmlElementAttribute(Order=7)]
        public WaiverCode WaiverCode {
            get {
                return this.waiverCodeField;
            }
            set {
                this.waiverCodeField = value;
            }
        }
        
        [XmlElementAttribute(Order=8)]
        public PaymentRef PaymentRef {
            get {
                return this.paymentRefField;
            }
            set {
                this.paymentRefField = value;
            }
        }
        
        [XmlElementAttribute(Order=9)]
        public typeFarePenalty ChangePenalty {
            get {
                return this.changePenaltyField;
            }
            set {
                this.changePenaltyField = value;
            }
        }
        
        [XmlElementAttribute(Order=10)]
        public typeFarePenalty CancelPenalty {
            get {
                return this.cancelPenaltyField;
            }
            set {
                this.cancelPenaltyField = value;
            }
        }
        
        [XmlElementAttribute("FeeInfo", Order=11)]
        public FeeInfo[] FeeInfo {
            get {
                return this.feeInfoField;
            }
            set {
                this.feeInfoField = value;
            }
        }
        
        [XmlElementAttribute(Order=12)]
        public Adjustment Adjustment {
            get {
                return this.adjustmentField;
            }
            set {
                this.adjustmentField = value;
            }
        }
        
        [XmlElementAttribute(Order=13)]
        public AirPricingModifiers AirPricingModifiers {
            get {
                return this.airPricingModifiersField;
            }
            set {
                this.airPricingModifiersField = value;
            }
        }
        
        [XmlElementAttribute(Order=14)]
        public TicketingModifiersRef TicketingModifiersRef {
            get {
                return this.ticketingModifiersRefField;
            }
            set {
                this.ticketingModifiersRefField = value;
            }
        }
        
        [XmlElementAttribute("AirSegmentPricingModifiers", Order=15)]
        public AirSegmentPricingModifiers[] AirSegmentPricingModifiers {
            get {
                return this.airSegmentPricingModifiersField;
            }
            set {
                this.airSegmentPricingModifiersField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string CommandKey {
            get {
                return this.commandKeyField;
            }
            set {
                this.commandKeyField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string TotalPrice {
            get {
                return this.totalPriceField;
            }
            set {
                this.totalPriceField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string BasePrice {
            get {
                return this.basePriceField;
            }
            set {
                this.basePriceField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ApproximateTotalPrice {
            get {
                return this.approximateTotalPriceField;
            }
            set {
                this.approximateTotalPriceField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ApproximateBasePrice {
            get {
                return this.approximateBasePriceField;
            }
            set {
                this.approximateBasePriceField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string EquivalentBasePrice {
            get {
                return this.equivalentBasePriceField;
            }
            set {
                this.equivalentBasePriceField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Taxes {
            get {
                return this.taxesField;
            }
            set {
                this.taxesField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Fees {
            get {
                return this.feesField;
            }
            set {
                this.feesField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ProviderCode {
            get {
                return this.providerCodeField;
            }
            set {
                this.providerCodeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string SupplierCode {
            get {
                return this.supplierCodeField;
            }
            set {
                this.supplierCodeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public bool IncludesVAT {
            get {
                return this.includesVATField;
            }
            set {
                this.includesVATField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool IncludesVATSpecified {
            get {
                return this.includesVATFieldSpecified;
            }
            set {
                this.includesVATFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ExchangeAmount {
            get {
                return this.exchangeAmountField;
            }
            set {
                this.exchangeAmountField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ForfeitAmount {
            get {
                return this.forfeitAmountField;
            }
            set {
                this.forfeitAmountField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public bool Refundable {
            get {
                return this.refundableField;
            }
            set {
                this.refundableField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool RefundableSpecified {
            get {
                return this.refundableFieldSpecified;
            }
            set {
                this.refundableFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public bool Exchangeable {
            get {
                return this.exchangeableField;
            }
            set {
                this.exchangeableField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ExchangeableSpecified {
            get {
                return this.exchangeableFieldSpecified;
            }
            set {
                this.exchangeableFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string LatestTicketingTime {
            get {
                return this.latestTicketingTimeField;
            }
            set {
                this.latestTicketingTimeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public typePricingMethod PricingMethod {
            get {
                return this.pricingMethodField;
            }
            set {
                this.pricingMethodField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Checksum {
            get {
                return this.checksumField;
            }
            set {
                this.checksumField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public typeEticketability ETicketability {
            get {
                return this.eTicketabilityField;
            }
            set {
                this.eTicketabilityField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ETicketabilitySpecified {
            get {
                return this.eTicketabilityFieldSpecified;
            }
            set {
                this.eTicketabilityFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string PlatingCarrier {
            get {
                return this.platingCarrierField;
            }
            set {
                this.platingCarrierField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ProviderReservationInfoRef {
            get {
                return this.providerReservationInfoRefField;
            }
            set {
                this.providerReservationInfoRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public int AirPricingInfoGroup {
            get {
                return this.airPricingInfoGroupField;
            }
            set {
                this.airPricingInfoGroupField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool AirPricingInfoGroupSpecified {
            get {
                return this.airPricingInfoGroupFieldSpecified;
            }
            set {
                this.airPricingInfoGroupFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string TotalNetPrice {
            get {
                return this.totalNetPriceField;
            }
            set {
                this.totalNetPriceField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Yield {
            get {
                return this.yieldField;
            }
            set {
                this.yieldField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public bool Ticketed {
            get {
                return this.ticketedField;
            }
            set {
                this.ticketedField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool TicketedSpecified {
            get {
                return this.ticketedFieldSpecified;
            }
            set {
                this.ticketedFieldSpecified = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class FareInfoRef {
        
        private string keyField;
        
        [XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class BookingInfo {
        
        private string bookingCodeField;
        
        private typeCabinClass cabinClassField;

        private bool cabinClassFieldSpecified;
        
        private string fareInfoRefField;
        
        private string segmentRefField;
        
        private string couponRefField;
        
        private string airItinerarySolutionRefField;
        
        [XmlAttributeAttribute()]
        public string BookingCode {
            get {
                return this.bookingCodeField;
            }
            set {
                this.bookingCodeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public typeCabinClass CabinClass {
            get {
                return this.cabinClassField;
            }
            set {
                this.cabinClassField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CabinClassSpecified {
            get {
                return this.cabinClassFieldSpecified;
            }
            set {
                this.cabinClassFieldSpecified = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string FareInfoRef {
            get {
                return this.fareInfoRefField;
            }
            set {
                this.fareInfoRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string SegmentRef {
            get {
                return this.segmentRefField;
            }
            set {
                this.segmentRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string CouponRef {
            get {
                return this.couponRefField;
            }
            set {
                this.couponRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string AirItinerarySolutionRef {
            get {
                return this.airItinerarySolutionRefField;
            }
            set {
                this.airItinerarySolutionRefField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class TaxInfo {
        
        private TaxDetail[] taxDetailField;
        
        private string categoryField;
        
        private string carrierDefinedCategoryField;
        
        private string segmentRefField;
        
        private string flightDetailsRefField;
        
        private string couponRefField;
        
        private string amountField;
        
        private string originAirportField;
        
        private string destinationAirportField;
        
        private string countryCodeField;
        
        private string fareInfoRefField;
        
        private bool taxExemptedField;

        private bool taxExemptedFieldSpecified;

        [XmlElementAttribute("TaxDetail", Order=0)]
        public TaxDetail[] TaxDetail {
            get {
                return this.taxDetailField;
            }
            set {
                this.taxDetailField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string CarrierDefinedCategory {
            get {
                return this.carrierDefinedCategoryField;
            }
            set {
                this.carrierDefinedCategoryField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string SegmentRef {
            get {
                return this.segmentRefField;
            }
            set {
                this.segmentRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string FlightDetailsRef {
            get {
                return this.flightDetailsRefField;
            }
            set {
                this.flightDetailsRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string CouponRef {
            get {
                return this.couponRefField;
            }
            set {
                this.couponRefField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string OriginAirport {
            get {
                return this.originAirportField;
            }
            set {
                this.originAirportField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string DestinationAirport {
            get {
                return this.destinationAirportField;
            }
            set {
                this.destinationAirportField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string FareInfoRef {
            get {
                return this.fareInfoRefField;
            }
            set {
                this.fareInfoRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public bool TaxExempted {
            get {
                return this.taxExemptedField;
            }
            set {
                this.taxExemptedField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool TaxExemptedSpecified {
            get {
                return this.taxExemptedFieldSpecified;
            }
            set {
                this.taxExemptedFieldSpecified = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class TaxDetail {
        
        private string amountField;
        
        private string originAirportField;
        
        private string destinationAirportField;
        
        private string countryCodeField;
        
        private string fareInfoRefField;
        
        [XmlAttributeAttribute()]
        public string Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string OriginAirport {
            get {
                return this.originAirportField;
            }
            set {
                this.originAirportField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string DestinationAirport {
            get {
                return this.destinationAirportField;
            }
            set {
                this.destinationAirportField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string FareInfoRef {
            get {
                return this.fareInfoRefField;
            }
            set {
                this.fareInfoRefField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class WaiverCode {
        
        private string tourCodeField;
        
        private string ticketDesignatorField;
        
        private string endorsementField;
        
        [XmlAttributeAttribute()]
        public string TourCode {
            get {
                return this.tourCodeField;
            }
            set {
                this.tourCodeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string TicketDesignator {
            get {
                return this.ticketDesignatorField;
            }
            set {
                this.ticketDesignatorField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Endorsement {
            get {
                return this.endorsementField;
            }
            set {
                this.endorsementField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class PaymentRef {
        
        private string keyField;
        
        [XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class typeFarePenalty {
        
        private string itemField;

        private ItemChoiceType itemElementNameField;
        
        [XmlElementAttribute("Amount", typeof(string), Order=0)]
        [XmlElementAttribute("Percentage", typeof(string), Order=0)]
        [XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlElementAttribute(Order=1)]
        [XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class FeeInfo {
        
        private string keyField;
        
        private string amountField;
        
        private string codeField;
        
        private string feeTokenField;
        
        private string paymentRefField;
        
        private string providerCodeField;
        
        private string supplierCodeField;
        
        [XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string FeeToken {
            get {
                return this.feeTokenField;
            }
            set {
                this.feeTokenField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string PaymentRef {
            get {
                return this.paymentRefField;
            }
            set {
                this.paymentRefField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ProviderCode {
            get {
                return this.providerCodeField;
            }
            set {
                this.providerCodeField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string SupplierCode {
            get {
                return this.supplierCodeField;
            }
            set {
                this.supplierCodeField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class Adjustment {
        
        private object itemField;
        
        private string adjustedTotalPriceField;
        
        private string approximateAdjustedTotalPriceField;
        
        [XmlElementAttribute("Amount", typeof(string), Order=0)]
        [XmlElementAttribute("Percent", typeof(float), Order=0)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string AdjustedTotalPrice {
            get {
                return this.adjustedTotalPriceField;
            }
            set {
                this.adjustedTotalPriceField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string ApproximateAdjustedTotalPrice {
            get {
                return this.approximateAdjustedTotalPriceField;
            }
            set {
                this.approximateAdjustedTotalPriceField = value;
            }
        }
    }
}
