namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneralInventoryCriteria_Detail))]
    public class GeneralInventoryCriteria {
        
        private DateOrDateWindows departureDateWindowField;
        
        private TimeRange departureTimeWindowField;
        
        private DateOrDateWindows arrivalDateWindowField;
        
        private TimeRange arrivalTimeWindowField;
        
        private SpecifiedAirline[] specifiedAirlineField;
        
        private FlightCategoryModifiers flightCategoryModifiersField;
        
        private BookingClassPref[] bookingClassPrefField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private string numberInPartyField;
        
        private CabinClass_Enum cabinClassField;
        
        private bool cabinClassFieldSpecified;
        
        private string journeyTimeField;
        
        private DateTimeSort_Enum dataSequenceField;
        
        private bool dataSequenceFieldSpecified;
        
        private ExcludeGround_Enum excludeGroundField;
        
        private bool excludeGroundFieldSpecified;
        
        private bool travelScreenPrefIndField;
        
        private bool travelScreenPrefIndFieldSpecified;
        
        private bool widenSearchWndIndField;
        
        private bool widenSearchWndIndFieldSpecified;
        
        private bool incScheduleLevelCarriersIndField;
        
        private bool incScheduleLevelCarriersIndFieldSpecified;
        
        private bool inhibitLinkStatusIndField;
        
        private bool inhibitLinkStatusIndFieldSpecified;
        
        public DateOrDateWindows DepartureDateWindow {
            get {
                return this.departureDateWindowField;
            }
            set {
                this.departureDateWindowField = value;
            }
        }
        
        public TimeRange DepartureTimeWindow {
            get {
                return this.departureTimeWindowField;
            }
            set {
                this.departureTimeWindowField = value;
            }
        }
        
        public DateOrDateWindows ArrivalDateWindow {
            get {
                return this.arrivalDateWindowField;
            }
            set {
                this.arrivalDateWindowField = value;
            }
        }
        
        public TimeRange ArrivalTimeWindow {
            get {
                return this.arrivalTimeWindowField;
            }
            set {
                this.arrivalTimeWindowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SpecifiedAirline")]
        public SpecifiedAirline[] SpecifiedAirline {
            get {
                return this.specifiedAirlineField;
            }
            set {
                this.specifiedAirlineField = value;
            }
        }
        
        public FlightCategoryModifiers FlightCategoryModifiers {
            get {
                return this.flightCategoryModifiersField;
            }
            set {
                this.flightCategoryModifiersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BookingClassPref")]
        public BookingClassPref[] BookingClassPref {
            get {
                return this.bookingClassPrefField;
            }
            set {
                this.bookingClassPrefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary {
            get {
                return this.extensionPoint_SummaryField;
            }
            set {
                this.extensionPoint_SummaryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string numberInParty {
            get {
                return this.numberInPartyField;
            }
            set {
                this.numberInPartyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CabinClass_Enum cabinClass {
            get {
                return this.cabinClassField;
            }
            set {
                this.cabinClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cabinClassSpecified {
            get {
                return this.cabinClassFieldSpecified;
            }
            set {
                this.cabinClassFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string journeyTime {
            get {
                return this.journeyTimeField;
            }
            set {
                this.journeyTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DateTimeSort_Enum dataSequence {
            get {
                return this.dataSequenceField;
            }
            set {
                this.dataSequenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataSequenceSpecified {
            get {
                return this.dataSequenceFieldSpecified;
            }
            set {
                this.dataSequenceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ExcludeGround_Enum excludeGround {
            get {
                return this.excludeGroundField;
            }
            set {
                this.excludeGroundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excludeGroundSpecified {
            get {
                return this.excludeGroundFieldSpecified;
            }
            set {
                this.excludeGroundFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool travelScreenPrefInd {
            get {
                return this.travelScreenPrefIndField;
            }
            set {
                this.travelScreenPrefIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool travelScreenPrefIndSpecified {
            get {
                return this.travelScreenPrefIndFieldSpecified;
            }
            set {
                this.travelScreenPrefIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool widenSearchWndInd {
            get {
                return this.widenSearchWndIndField;
            }
            set {
                this.widenSearchWndIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool widenSearchWndIndSpecified {
            get {
                return this.widenSearchWndIndFieldSpecified;
            }
            set {
                this.widenSearchWndIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool incScheduleLevelCarriersInd {
            get {
                return this.incScheduleLevelCarriersIndField;
            }
            set {
                this.incScheduleLevelCarriersIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incScheduleLevelCarriersIndSpecified {
            get {
                return this.incScheduleLevelCarriersIndFieldSpecified;
            }
            set {
                this.incScheduleLevelCarriersIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool inhibitLinkStatusInd {
            get {
                return this.inhibitLinkStatusIndField;
            }
            set {
                this.inhibitLinkStatusIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inhibitLinkStatusIndSpecified {
            get {
                return this.inhibitLinkStatusIndFieldSpecified;
            }
            set {
                this.inhibitLinkStatusIndFieldSpecified = value;
            }
        }
    }
}
