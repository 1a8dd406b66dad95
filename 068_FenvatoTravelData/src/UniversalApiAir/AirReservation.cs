namespace Fenvato.TravelData.UniversalApiAir
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public class AirReservation : BaseReservation {
        
        private OptionalService[] optionalServiceField;
        
        private SupplierLocator[] supplierLocatorField;
        
        private DocumentInfo documentInfoField;
        
        private ActionStatus[] actionStatusField;
        
        private BookingTravelerRef[] bookingTravelerRefField;
        
        private AirSegment[] airSegmentField;
        
        private AirPricingInfo[] airPricingInfoField;
        
        private FormOfPayment[] formOfPaymentField;
        
        private Payment[] paymentField;
        
        private CreditCardAuth[] creditCardAuthField;
        
        private FareNote[] fareNoteField;
        
        private FeeInfo[] feeInfoField;
        
        private TicketingModifiers[] ticketingModifiersField;
        
        private AssociatedRemark[] associatedRemarkField;
        
        [System.Xml.Serialization.XmlElementAttribute("OptionalService", Order=0)]
        public OptionalService[] OptionalService {
            get {
                return this.optionalServiceField;
            }
            set {
                this.optionalServiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SupplierLocator", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=1)]
        public SupplierLocator[] SupplierLocator {
            get {
                return this.supplierLocatorField;
            }
            set {
                this.supplierLocatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DocumentInfo DocumentInfo {
            get {
                return this.documentInfoField;
            }
            set {
                this.documentInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ActionStatus", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=3)]
        public ActionStatus[] ActionStatus {
            get {
                return this.actionStatusField;
            }
            set {
                this.actionStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BookingTravelerRef", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=4)]
        public BookingTravelerRef[] BookingTravelerRef {
            get {
                return this.bookingTravelerRefField;
            }
            set {
                this.bookingTravelerRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AirSegment", Order=5)]
        public AirSegment[] AirSegment {
            get {
                return this.airSegmentField;
            }
            set {
                this.airSegmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AirPricingInfo", Order=6)]
        public AirPricingInfo[] AirPricingInfo {
            get {
                return this.airPricingInfoField;
            }
            set {
                this.airPricingInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FormOfPayment", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=7)]
        public FormOfPayment[] FormOfPayment {
            get {
                return this.formOfPaymentField;
            }
            set {
                this.formOfPaymentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Payment", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=8)]
        public Payment[] Payment {
            get {
                return this.paymentField;
            }
            set {
                this.paymentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CreditCardAuth", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=9)]
        public CreditCardAuth[] CreditCardAuth {
            get {
                return this.creditCardAuthField;
            }
            set {
                this.creditCardAuthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FareNote", Order=10)]
        public FareNote[] FareNote {
            get {
                return this.fareNoteField;
            }
            set {
                this.fareNoteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FeeInfo", Order=11)]
        public FeeInfo[] FeeInfo {
            get {
                return this.feeInfoField;
            }
            set {
                this.feeInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TicketingModifiers", Order=12)]
        public TicketingModifiers[] TicketingModifiers {
            get {
                return this.ticketingModifiersField;
            }
            set {
                this.ticketingModifiersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AssociatedRemark", Order=13)]
        public AssociatedRemark[] AssociatedRemark {
            get {
                return this.associatedRemarkField;
            }
            set {
                this.associatedRemarkField = value;
            }
        }
    }
}
