namespace Fenvato.TravelData.UniversalApiAir {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v8_0")]
    public partial class AirExchangeInfo {
        
        private string exchangeAmountField;
        
        private string baseFareField;
        
        private string equivalentBaseFareField;
        
        private string taxesField;
        
        private string changeFeeField;
        
        private string forfeitAmountField;
        
        private bool refundableField;
        
        private bool refundableFieldSpecified;
        
        private bool exchangeableField;
        
        private bool exchangeableFieldSpecified;
        
        private bool firstClassUpgradeField;
        
        private bool firstClassUpgradeFieldSpecified;
        
        private string ticketByDateField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExchangeAmount {
            get {
                return this.exchangeAmountField;
            }
            set {
                this.exchangeAmountField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BaseFare {
            get {
                return this.baseFareField;
            }
            set {
                this.baseFareField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EquivalentBaseFare {
            get {
                return this.equivalentBaseFareField;
            }
            set {
                this.equivalentBaseFareField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Taxes {
            get {
                return this.taxesField;
            }
            set {
                this.taxesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ChangeFee {
            get {
                return this.changeFeeField;
            }
            set {
                this.changeFeeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ForfeitAmount {
            get {
                return this.forfeitAmountField;
            }
            set {
                this.forfeitAmountField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Refundable {
            get {
                return this.refundableField;
            }
            set {
                this.refundableField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RefundableSpecified {
            get {
                return this.refundableFieldSpecified;
            }
            set {
                this.refundableFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Exchangeable {
            get {
                return this.exchangeableField;
            }
            set {
                this.exchangeableField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExchangeableSpecified {
            get {
                return this.exchangeableFieldSpecified;
            }
            set {
                this.exchangeableFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FirstClassUpgrade {
            get {
                return this.firstClassUpgradeField;
            }
            set {
                this.firstClassUpgradeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FirstClassUpgradeSpecified {
            get {
                return this.firstClassUpgradeFieldSpecified;
            }
            set {
                this.firstClassUpgradeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TicketByDate {
            get {
                return this.ticketByDateField;
            }
            set {
                this.ticketByDateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v8_0")]
    public partial class Penalty {
        
        private bool cancelRefundField;
        
        private bool cancelRefundFieldSpecified;
        
        private bool nonRefundableField;
        
        private bool nonRefundableFieldSpecified;
        
        private bool nonExchangeableField;
        
        private bool nonExchangeableFieldSpecified;
        
        private bool cancelationPenaltyField;
        
        private bool cancelationPenaltyFieldSpecified;
        
        private bool reissuePenaltyField;
        
        private bool reissuePenaltyFieldSpecified;
        
        private bool nonReissuePenaltyField;
        
        private bool nonReissuePenaltyFieldSpecified;
        
        private bool ticketRefundPenaltyField;
        
        private bool ticketRefundPenaltyFieldSpecified;
        
        private bool chargeApplicableField;
        
        private bool chargeApplicableFieldSpecified;
        
        private bool chargePortionField;
        
        private bool chargePortionFieldSpecified;
        
        private string penaltyAmountField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CancelRefund {
            get {
                return this.cancelRefundField;
            }
            set {
                this.cancelRefundField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CancelRefundSpecified {
            get {
                return this.cancelRefundFieldSpecified;
            }
            set {
                this.cancelRefundFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NonRefundable {
            get {
                return this.nonRefundableField;
            }
            set {
                this.nonRefundableField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NonRefundableSpecified {
            get {
                return this.nonRefundableFieldSpecified;
            }
            set {
                this.nonRefundableFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NonExchangeable {
            get {
                return this.nonExchangeableField;
            }
            set {
                this.nonExchangeableField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NonExchangeableSpecified {
            get {
                return this.nonExchangeableFieldSpecified;
            }
            set {
                this.nonExchangeableFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CancelationPenalty {
            get {
                return this.cancelationPenaltyField;
            }
            set {
                this.cancelationPenaltyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CancelationPenaltySpecified {
            get {
                return this.cancelationPenaltyFieldSpecified;
            }
            set {
                this.cancelationPenaltyFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReissuePenalty {
            get {
                return this.reissuePenaltyField;
            }
            set {
                this.reissuePenaltyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReissuePenaltySpecified {
            get {
                return this.reissuePenaltyFieldSpecified;
            }
            set {
                this.reissuePenaltyFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NonReissuePenalty {
            get {
                return this.nonReissuePenaltyField;
            }
            set {
                this.nonReissuePenaltyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NonReissuePenaltySpecified {
            get {
                return this.nonReissuePenaltyFieldSpecified;
            }
            set {
                this.nonReissuePenaltyFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool TicketRefundPenalty {
            get {
                return this.ticketRefundPenaltyField;
            }
            set {
                this.ticketRefundPenaltyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TicketRefundPenaltySpecified {
            get {
                return this.ticketRefundPenaltyFieldSpecified;
            }
            set {
                this.ticketRefundPenaltyFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ChargeApplicable {
            get {
                return this.chargeApplicableField;
            }
            set {
                this.chargeApplicableField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargeApplicableSpecified {
            get {
                return this.chargeApplicableFieldSpecified;
            }
            set {
                this.chargeApplicableFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ChargePortion {
            get {
                return this.chargePortionField;
            }
            set {
                this.chargePortionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargePortionSpecified {
            get {
                return this.chargePortionFieldSpecified;
            }
            set {
                this.chargePortionFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PenaltyAmount {
            get {
                return this.penaltyAmountField;
            }
            set {
                this.penaltyAmountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class TCRExchangeBundle {
        
        private AirExchangeInfo airExchangeInfoField;
        
        private AirPricingInfoRef[] airPricingInfoRefField;
        
        private FeeInfo[] feeInfoField;
        
        private Penalty[] penaltyField;
        
        private string tCRNumberField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0", Order=0)]
        public AirExchangeInfo AirExchangeInfo {
            get {
                return this.airExchangeInfoField;
            }
            set {
                this.airExchangeInfoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirPricingInfoRef", Order=1)]
        public AirPricingInfoRef[] AirPricingInfoRef {
            get {
                return this.airPricingInfoRefField;
            }
            set {
                this.airPricingInfoRefField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FeeInfo", Order=2)]
        public FeeInfo[] FeeInfo {
            get {
                return this.feeInfoField;
            }
            set {
                this.feeInfoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Penalty", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=3)]
        public Penalty[] Penalty {
            get {
                return this.penaltyField;
            }
            set {
                this.penaltyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TCRNumber {
            get {
                return this.tCRNumberField;
            }
            set {
                this.tCRNumberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirExchangeReq : BaseReq {
        
        private AirReservationLocatorCode airReservationLocatorCodeField;
        
        private AirPricingInfo[] airPricingInfoField;
        
        private AirExchangeModifiers airExchangeModifiersField;
        
        private AirSegment[] airSegmentField;
        
        private AirExchangeBundle[] airExchangeBundleField;
        
        private TCRExchangeBundle[] tCRExchangeBundleField;
        
        private HostToken[] hostTokenField;
        
        private OptionalServices optionalServicesField;
        
        private FormOfPayment formOfPaymentField;
        
        private FormOfPaymentRef formOfPaymentRefField;
        
        private bool returnReservationField;
        
        public AirExchangeReq() {
            this.returnReservationField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AirReservationLocatorCode AirReservationLocatorCode {
            get {
                return this.airReservationLocatorCodeField;
            }
            set {
                this.airReservationLocatorCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirPricingInfo", Order=1)]
        public AirPricingInfo[] AirPricingInfo {
            get {
                return this.airPricingInfoField;
            }
            set {
                this.airPricingInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AirExchangeModifiers AirExchangeModifiers {
            get {
                return this.airExchangeModifiersField;
            }
            set {
                this.airExchangeModifiersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirSegment", Order=3)]
        public AirSegment[] AirSegment {
            get {
                return this.airSegmentField;
            }
            set {
                this.airSegmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirExchangeBundle", Order=4)]
        public AirExchangeBundle[] AirExchangeBundle {
            get {
                return this.airExchangeBundleField;
            }
            set {
                this.airExchangeBundleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TCRExchangeBundle", Order=5)]
        public TCRExchangeBundle[] TCRExchangeBundle {
            get {
                return this.tCRExchangeBundleField;
            }
            set {
                this.tCRExchangeBundleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("HostToken", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=6)]
        public HostToken[] HostToken {
            get {
                return this.hostTokenField;
            }
            set {
                this.hostTokenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public OptionalServices OptionalServices {
            get {
                return this.optionalServicesField;
            }
            set {
                this.optionalServicesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0", Order=8)]
        public FormOfPayment FormOfPayment {
            get {
                return this.formOfPaymentField;
            }
            set {
                this.formOfPaymentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0", Order=9)]
        public FormOfPaymentRef FormOfPaymentRef {
            get {
                return this.formOfPaymentRefField;
            }
            set {
                this.formOfPaymentRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReturnReservation {
            get {
                return this.returnReservationField;
            }
            set {
                this.returnReservationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirExchangeRsp : BaseRsp {
        
        private AirReservation airReservationField;
        
        private typeTicketFailureInfo[] exchangeFailureInfoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AirReservation AirReservation {
            get {
                return this.airReservationField;
            }
            set {
                this.airReservationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ExchangeFailureInfo", Order=1)]
        public typeTicketFailureInfo[] ExchangeFailureInfo {
            get {
                return this.exchangeFailureInfoField;
            }
            set {
                this.exchangeFailureInfoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class typeTicketFailureInfo {
        
        private object[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        private string[] bookingTravelerRefField;
        
        private string codeField;
        
        private string messageField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TCRNumber", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Name", typeof(Name), Namespace="http://www.fenvato.com/schema/common_v8_0", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TicketNumber", typeof(string), Namespace="http://www.fenvato.com/schema/common_v8_0", Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BookingTravelerRef", Order=2)]
        public string[] BookingTravelerRef {
            get {
                return this.bookingTravelerRefField;
            }
            set {
                this.bookingTravelerRefField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirExchangeTicketingReq : BaseReq {
        
        private AirReservationLocatorCode airReservationLocatorCodeField;
        
        private AirExchangeTicketBundle[] airExchangeTicketBundleField;
        
        private Commission[] commissionField;
        
        private bool bulkTicketField;
        
        public AirExchangeTicketingReq() {
            this.bulkTicketField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AirReservationLocatorCode AirReservationLocatorCode {
            get {
                return this.airReservationLocatorCodeField;
            }
            set {
                this.airReservationLocatorCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirExchangeTicketBundle", Order=1)]
        public AirExchangeTicketBundle[] AirExchangeTicketBundle {
            get {
                return this.airExchangeTicketBundleField;
            }
            set {
                this.airExchangeTicketBundleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Commission", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=2)]
        public Commission[] Commission {
            get {
                return this.commissionField;
            }
            set {
                this.commissionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool BulkTicket {
            get {
                return this.bulkTicketField;
            }
            set {
                this.bulkTicketField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirExchangeTicketBundle {
        
        private string ticketNumberField;
        
        private FormOfPayment[] formOfPaymentField;
        
        private FormOfPaymentRef formOfPaymentRefField;
        
        private WaiverCode waiverCodeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0", Order=0)]
        public string TicketNumber {
            get {
                return this.ticketNumberField;
            }
            set {
                this.ticketNumberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FormOfPayment", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=1)]
        public FormOfPayment[] FormOfPayment {
            get {
                return this.formOfPaymentField;
            }
            set {
                this.formOfPaymentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0", Order=2)]
        public FormOfPaymentRef FormOfPaymentRef {
            get {
                return this.formOfPaymentRefField;
            }
            set {
                this.formOfPaymentRefField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public WaiverCode WaiverCode {
            get {
                return this.waiverCodeField;
            }
            set {
                this.waiverCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirExchangeTicketingRsp : BaseRsp {
        
        private ETR[] eTRField;
        
        private TicketFailureInfo[] ticketFailureInfoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ETR", Order=0)]
        public ETR[] ETR {
            get {
                return this.eTRField;
            }
            set {
                this.eTRField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TicketFailureInfo", Order=1)]
        public TicketFailureInfo[] TicketFailureInfo {
            get {
                return this.ticketFailureInfoField;
            }
            set {
                this.ticketFailureInfoField = value;
            }
        }
    }
}
