// Service-reference types of the Universal API air services that the port types, the
// UniversalApi factory helpers and the model name. Only the members that the code reads or
// writes are declared; the other types are carried by the messages and read by nothing.
namespace Fenvato.TravelData.UniversalApiAir {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirSegment : Segment {
        
        private CodeshareInfo codeshareInfoField;
        
        private FlightDetailsRef[] flightDetailsRefField;
        
        private string keyField;
        
        private int groupField;
        
        private string carrierField;
        
        private string flightNumberField;
        
        private string originField;
        
        private string destinationField;
        
        private string departureTimeField;
        
        private string arrivalTimeField;
        
        private string flightTimeField;
        
        private string classOfServiceField;
        
        private string providerCodeField;
        
        private string hostTokenRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CodeshareInfo CodeshareInfo {
            get {
                return this.codeshareInfoField;
            }
            set {
                this.codeshareInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FlightDetailsRef", Order=1)]
        public FlightDetailsRef[] FlightDetailsRef {
            get {
                return this.flightDetailsRefField;
            }
            set {
                this.flightDetailsRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FlightNumber {
            get {
                return this.flightNumberField;
            }
            set {
                this.flightNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Destination {
            get {
                return this.destinationField;
            }
            set {
                this.destinationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DepartureTime {
            get {
                return this.departureTimeField;
            }
            set {
                this.departureTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ArrivalTime {
            get {
                return this.arrivalTimeField;
            }
            set {
                this.arrivalTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FlightTime {
            get {
                return this.flightTimeField;
            }
            set {
                this.flightTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ClassOfService {
            get {
                return this.classOfServiceField;
            }
            set {
                this.classOfServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProviderCode {
            get {
                return this.providerCodeField;
            }
            set {
                this.providerCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostTokenRef {
            get {
                return this.hostTokenRefField;
            }
            set {
                this.hostTokenRefField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class CodeshareInfo {
        
        private string operatingCarrierField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OperatingCarrier {
            get {
                return this.operatingCarrierField;
            }
            set {
                this.operatingCarrierField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class FlightDetailsRef {
        
        private string keyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class FlightDetails {
        
        private string keyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirSegmentRef {
        
        private string keyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class Connection {
        
        private int segmentIndexField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SegmentIndex {
            get {
                return this.segmentIndexField;
            }
            set {
                this.segmentIndexField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirItinerarySolution {
        
        private AirSegmentRef[] airSegmentRefField;
        
        private Connection[] connectionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirSegmentRef", Order=0)]
        public AirSegmentRef[] AirSegmentRef {
            get {
                return this.airSegmentRefField;
            }
            set {
                this.airSegmentRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Connection", Order=1)]
        public Connection[] Connection {
            get {
                return this.connectionField;
            }
            set {
                this.connectionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirItinerary {
        
        private AirSegment[] airSegmentField;
        
        private HostToken[] hostTokenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirSegment", Order=0)]
        public AirSegment[] AirSegment {
            get {
                return this.airSegmentField;
            }
            set {
                this.airSegmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("HostToken", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=1)]
        public HostToken[] HostToken {
            get {
                return this.hostTokenField;
            }
            set {
                this.hostTokenField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirPricingSolution {
        
        private AirSegment[] airSegmentField;
        
        private AirSegmentRef[] airSegmentRefField;
        
        private AirPricingInfo[] airPricingInfoField;
        
        private FareNote[] fareNoteField;
        
        private FeeInfo[] feeInfoField;
        
        private Connection[] connectionField;
        
        private HostToken[] hostTokenField;
        
        private OptionalServices optionalServicesField;
        
        private string keyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirSegment", Order=0)]
        public AirSegment[] AirSegment {
            get {
                return this.airSegmentField;
            }
            set {
                this.airSegmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirSegmentRef", Order=1)]
        public AirSegmentRef[] AirSegmentRef {
            get {
                return this.airSegmentRefField;
            }
            set {
                this.airSegmentRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirPricingInfo", Order=2)]
        public AirPricingInfo[] AirPricingInfo {
            get {
                return this.airPricingInfoField;
            }
            set {
                this.airPricingInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FareNote", Order=3)]
        public FareNote[] FareNote {
            get {
                return this.fareNoteField;
            }
            set {
                this.fareNoteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FeeInfo", Order=4)]
        public FeeInfo[] FeeInfo {
            get {
                return this.feeInfoField;
            }
            set {
                this.feeInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Connection", Order=5)]
        public Connection[] Connection {
            get {
                return this.connectionField;
            }
            set {
                this.connectionField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class FareNote {
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class OptionalServices {
        
        private OptionalService[] optionalServiceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OptionalService", Order=0)]
        public OptionalService[] OptionalService {
            get {
                return this.optionalServiceField;
            }
            set {
                this.optionalServiceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class OptionalService {
        
        private ServiceData[] serviceDataField;
        
        private ServiceInfo serviceInfoField;
        
        private TaxInfo[] taxInfoField;
        
        private typeMerchandisingService typeField;
        
        private string secondaryTypeField;
        
        private string providerCodeField;
        
        private string supplierCodeField;
        
        private typeServiceStatus serviceStatusField;
        
        private bool serviceStatusFieldSpecified;
        
        private string quantityField;
        
        private string totalPriceField;
        
        private string basePriceField;
        
        private string equivalentBasePriceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ServiceData", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=0)]
        public ServiceData[] ServiceData {
            get {
                return this.serviceDataField;
            }
            set {
                this.serviceDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0", Order=1)]
        public ServiceInfo ServiceInfo {
            get {
                return this.serviceInfoField;
            }
            set {
                this.serviceInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxInfo", Order=2)]
        public TaxInfo[] TaxInfo {
            get {
                return this.taxInfoField;
            }
            set {
                this.taxInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeMerchandisingService Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecondaryType {
            get {
                return this.secondaryTypeField;
            }
            set {
                this.secondaryTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProviderCode {
            get {
                return this.providerCodeField;
            }
            set {
                this.providerCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SupplierCode {
            get {
                return this.supplierCodeField;
            }
            set {
                this.supplierCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeServiceStatus ServiceStatus {
            get {
                return this.serviceStatusField;
            }
            set {
                this.serviceStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceStatusSpecified {
            get {
                return this.serviceStatusFieldSpecified;
            }
            set {
                this.serviceStatusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TotalPrice {
            get {
                return this.totalPriceField;
            }
            set {
                this.totalPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BasePrice {
            get {
                return this.basePriceField;
            }
            set {
                this.basePriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EquivalentBasePrice {
            get {
                return this.equivalentBasePriceField;
            }
            set {
                this.equivalentBasePriceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", IsNullable=false)]
    public partial class AirPriceReq : BaseReq {
        
        private AirItinerary airItineraryField;
        
        private AirPricingModifiers airPricingModifiersField;
        
        private SearchPassenger[] searchPassengerField;
        
        private AirPricingCommand[] airPricingCommandField;
        
        private OptionalServices optionalServicesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AirItinerary AirItinerary {
            get {
                return this.airItineraryField;
            }
            set {
                this.airItineraryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AirPricingModifiers AirPricingModifiers {
            get {
                return this.airPricingModifiersField;
            }
            set {
                this.airPricingModifiersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SearchPassenger", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=2)]
        public SearchPassenger[] SearchPassenger {
            get {
                return this.searchPassengerField;
            }
            set {
                this.searchPassengerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirPricingCommand", Order=3)]
        public AirPricingCommand[] AirPricingCommand {
            get {
                return this.airPricingCommandField;
            }
            set {
                this.airPricingCommandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public OptionalServices OptionalServices {
            get {
                return this.optionalServicesField;
            }
            set {
                this.optionalServicesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", IsNullable=false)]
    public partial class AirPriceRsp : BaseRsp {
        
        private AirItinerary airItineraryField;
        
        private AirPriceResult[] airPriceResultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AirItinerary AirItinerary {
            get {
                return this.airItineraryField;
            }
            set {
                this.airItineraryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirPriceResult", Order=1)]
        public AirPriceResult[] AirPriceResult {
            get {
                return this.airPriceResultField;
            }
            set {
                this.airPriceResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirPriceResult {
        
        private AirPricingSolution airPricingSolutionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AirPricingSolution AirPricingSolution {
            get {
                return this.airPricingSolutionField;
            }
            set {
                this.airPricingSolutionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirPricingCommand {
        
        private AirSegmentPricingModifiers[] airSegmentPricingModifiersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirSegmentPricingModifiers", Order=0)]
        public AirSegmentPricingModifiers[] AirSegmentPricingModifiers {
            get {
                return this.airSegmentPricingModifiersField;
            }
            set {
                this.airSegmentPricingModifiersField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirSegmentPricingModifiers {
        
        private string airSegmentRefField;
        
        private string fareBasisCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AirSegmentRef {
            get {
                return this.airSegmentRefField;
            }
            set {
                this.airSegmentRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FareBasisCode {
            get {
                return this.fareBasisCodeField;
            }
            set {
                this.fareBasisCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirPricingModifiers {
        
        private AccountCode[] accountCodesField;
        
        private ContractCode[] contractCodesField;
        
        private typeFaresIndicator faresIndicatorField;
        
        private bool accountCodeFaresOnlyField;
        
        private bool prohibitRestrictedFaresField;
        
        private bool prohibitAdvancePurchaseFaresField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("AccountCode", Namespace="http://www.fenvato.com/schema/common_v8_0", IsNullable=false)]
        public AccountCode[] AccountCodes {
            get {
                return this.accountCodesField;
            }
            set {
                this.accountCodesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ContractCode", Namespace="http://www.fenvato.com/schema/common_v8_0", IsNullable=false)]
        public ContractCode[] ContractCodes {
            get {
                return this.contractCodesField;
            }
            set {
                this.contractCodesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeFaresIndicator FaresIndicator {
            get {
                return this.faresIndicatorField;
            }
            set {
                this.faresIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AccountCodeFaresOnly {
            get {
                return this.accountCodeFaresOnlyField;
            }
            set {
                this.accountCodeFaresOnlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ProhibitRestrictedFares {
            get {
                return this.prohibitRestrictedFaresField;
            }
            set {
                this.prohibitRestrictedFaresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ProhibitAdvancePurchaseFares {
            get {
                return this.prohibitAdvancePurchaseFaresField;
            }
            set {
                this.prohibitAdvancePurchaseFaresField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirSearchModifiers {
        
        private Provider[] preferredProvidersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Provider", Namespace="http://www.fenvato.com/schema/common_v8_0", IsNullable=false)]
        public Provider[] PreferredProviders {
            get {
                return this.preferredProvidersField;
            }
            set {
                this.preferredProvidersField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class SearchAirLeg {
        
        private typeSearchLocation[] searchOriginField;
        
        private typeSearchLocation[] searchDestinationField;
        
        private typeSearchTime searchDepTimeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SearchOrigin", Order=0)]
        public typeSearchLocation[] SearchOrigin {
            get {
                return this.searchOriginField;
            }
            set {
                this.searchOriginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SearchDestination", Order=1)]
        public typeSearchLocation[] SearchDestination {
            get {
                return this.searchDestinationField;
            }
            set {
                this.searchDestinationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public typeSearchTime SearchDepTime {
            get {
                return this.searchDepTimeField;
            }
            set {
                this.searchDepTimeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class typeSearchTime {
        
        private string preferredTimeField;
        
        private string timeWindowStartField;
        
        private string timeWindowEndField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PreferredTime {
            get {
                return this.preferredTimeField;
            }
            set {
                this.preferredTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TimeWindowStart {
            get {
                return this.timeWindowStartField;
            }
            set {
                this.timeWindowStartField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TimeWindowEnd {
            get {
                return this.timeWindowEndField;
            }
            set {
                this.timeWindowEndField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", IsNullable=false)]
    public partial class AvailabilitySearchReq : BaseReq {
        
        private SearchAirLeg[] searchAirLegField;
        
        private AirSearchModifiers airSearchModifiersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SearchAirLeg", Order=0)]
        public SearchAirLeg[] SearchAirLeg {
            get {
                return this.searchAirLegField;
            }
            set {
                this.searchAirLegField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AirSearchModifiers AirSearchModifiers {
            get {
                return this.airSearchModifiersField;
            }
            set {
                this.airSearchModifiersField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", IsNullable=false)]
    public partial class AvailabilitySearchRsp : BaseRsp {
        
        private FlightDetails[] flightDetailsListField;
        
        private AirSegment[] airSegmentListField;
        
        private AirItinerarySolution[] airItinerarySolutionField;
        
        private HostToken[] hostTokenListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FlightDetails", IsNullable=false)]
        public FlightDetails[] FlightDetailsList {
            get {
                return this.flightDetailsListField;
            }
            set {
                this.flightDetailsListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("AirSegment", IsNullable=false)]
        public AirSegment[] AirSegmentList {
            get {
                return this.airSegmentListField;
            }
            set {
                this.airSegmentListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirItinerarySolution", Order=2)]
        public AirItinerarySolution[] AirItinerarySolution {
            get {
                return this.airItinerarySolutionField;
            }
            set {
                this.airItinerarySolutionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("HostToken", Namespace="http://www.fenvato.com/schema/common_v8_0", IsNullable=false)]
        public HostToken[] HostTokenList {
            get {
                return this.hostTokenListField;
            }
            set {
                this.hostTokenListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", IsNullable=false)]
    public partial class LowFareSearchReq : BaseReq {
        
        private SearchAirLeg[] searchAirLegField;
        
        private AirSearchModifiers airSearchModifiersField;
        
        private SearchPassenger[] searchPassengerField;
        
        private AirPricingModifiers airPricingModifiersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SearchAirLeg", Order=0)]
        public SearchAirLeg[] SearchAirLeg {
            get {
                return this.searchAirLegField;
            }
            set {
                this.searchAirLegField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AirSearchModifiers AirSearchModifiers {
            get {
                return this.airSearchModifiersField;
            }
            set {
                this.airSearchModifiersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SearchPassenger", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=2)]
        public SearchPassenger[] SearchPassenger {
            get {
                return this.searchPassengerField;
            }
            set {
                this.searchPassengerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AirPricingModifiers AirPricingModifiers {
            get {
                return this.airPricingModifiersField;
            }
            set {
                this.airPricingModifiersField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", IsNullable=false)]
    public partial class LowFareSearchRsp : BaseRsp {
        
        private FlightDetails[] flightDetailsListField;
        
        private AirSegment[] airSegmentListField;
        
        private FareInfo[] fareInfoListField;
        
        private Route[] routeListField;
        
        private AirItinerarySolution[] airItinerarySolutionField;
        
        private AirPricingSolution[] airPricingSolutionField;
        
        private HostToken[] hostTokenListField;
        
        private RailSegment[] railSegmentListField;
        
        private RailJourney[] railJourneyListField;
        
        private RailFare[] railFareListField;
        
        private RailPricingSolution[] railPricingSolutionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FlightDetails", IsNullable=false)]
        public FlightDetails[] FlightDetailsList {
            get {
                return this.flightDetailsListField;
            }
            set {
                this.flightDetailsListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("AirSegment", IsNullable=false)]
        public AirSegment[] AirSegmentList {
            get {
                return this.airSegmentListField;
            }
            set {
                this.airSegmentListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FareInfo", IsNullable=false)]
        public FareInfo[] FareInfoList {
            get {
                return this.fareInfoListField;
            }
            set {
                this.fareInfoListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Route", IsNullable=false)]
        public Route[] RouteList {
            get {
                return this.routeListField;
            }
            set {
                this.routeListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirItinerarySolution", Order=4)]
        public AirItinerarySolution[] AirItinerarySolution {
            get {
                return this.airItinerarySolutionField;
            }
            set {
                this.airItinerarySolutionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirPricingSolution", Order=5)]
        public AirPricingSolution[] AirPricingSolution {
            get {
                return this.airPricingSolutionField;
            }
            set {
                this.airPricingSolutionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute("HostToken", Namespace="http://www.fenvato.com/schema/common_v8_0", IsNullable=false)]
        public HostToken[] HostTokenList {
            get {
                return this.hostTokenListField;
            }
            set {
                this.hostTokenListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RailSegment", Namespace="http://www.fenvato.com/schema/rail_v5_0", IsNullable=false)]
        public RailSegment[] RailSegmentList {
            get {
                return this.railSegmentListField;
            }
            set {
                this.railSegmentListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RailJourney", Namespace="http://www.fenvato.com/schema/rail_v5_0", IsNullable=false)]
        public RailJourney[] RailJourneyList {
            get {
                return this.railJourneyListField;
            }
            set {
                this.railJourneyListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RailFare", Namespace="http://www.fenvato.com/schema/rail_v5_0", IsNullable=false)]
        public RailFare[] RailFareList {
            get {
                return this.railFareListField;
            }
            set {
                this.railFareListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RailPricingSolution", Namespace="http://www.fenvato.com/schema/rail_v5_0", Order=10)]
        public RailPricingSolution[] RailPricingSolution {
            get {
                return this.railPricingSolutionField;
            }
            set {
                this.railPricingSolutionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class Route {
        
        private Leg[] legField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Leg", Order=0)]
        public Leg[] Leg {
            get {
                return this.legField;
            }
            set {
                this.legField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class Leg {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class FareInfo {
        
        private FareTicketDesignator[] fareTicketDesignatorField;
        
        private FareRuleKey fareRuleKeyField;
        
        private string keyField;
        
        private string passengerTypeCodeField;
        
        private string originField;
        
        private string destinationField;
        
        private string fareBasisField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FareTicketDesignator", Order=0)]
        public FareTicketDesignator[] FareTicketDesignator {
            get {
                return this.fareTicketDesignatorField;
            }
            set {
                this.fareTicketDesignatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FareRuleKey FareRuleKey {
            get {
                return this.fareRuleKeyField;
            }
            set {
                this.fareRuleKeyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PassengerTypeCode {
            get {
                return this.passengerTypeCodeField;
            }
            set {
                this.passengerTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Destination {
            get {
                return this.destinationField;
            }
            set {
                this.destinationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FareBasis {
            get {
                return this.fareBasisField;
            }
            set {
                this.fareBasisField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class FareTicketDesignator {
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class FareRuleKey {
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AvailabilityErrorInfo : typeErrorInfo {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirExchangeBundle {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirExchangeModifiers {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirFareDisplayModifiers {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirFareDisplayRuleKey {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AirPricingInfoRef {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class ETR {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class TicketFailureInfo {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class DocumentInfo {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class TicketingModifiers {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class TicketingModifiersRef {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class AssociatedRemark {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public enum typeTCRStatus {
    }
}
