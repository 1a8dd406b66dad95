namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Segment_Detail))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Segment : Segment_ID {
        private Transport itemField;
        
        private DepartureArrival departureField;
        
        private DepartureArrival arrivalField;
        
        private IntermediateStop[] intermediateStopField;
        
        private string descriptionField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private string distanceField;
        
        private string stopsField;
        
        private string durationField;
        
        private string changeOfDayField;
        
        private string segmentSequenceField;

        private bool ancillaryIndField;

        private bool ancillaryIndFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("TransportFlight", typeof(Transport_Flight))]
        [System.Xml.Serialization.XmlElementAttribute("TransportRail", typeof(Transport_Rail))]
        public Transport Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public DepartureArrival Departure {
            get {
                return this.departureField;
            }
            set {
                this.departureField = value;
            }
        }
        
        public DepartureArrival Arrival {
            get {
                return this.arrivalField;
            }
            set {
                this.arrivalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IntermediateStop")]
        public IntermediateStop[] IntermediateStop {
            get {
                return this.intermediateStopField;
            }
            set {
                this.intermediateStopField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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
        public string distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string stops {
            get {
                return this.stopsField;
            }
            set {
                this.stopsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string changeOfDay {
            get {
                return this.changeOfDayField;
            }
            set {
                this.changeOfDayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string segmentSequence {
            get {
                return this.segmentSequenceField;
            }
            set {
                this.segmentSequenceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ancillaryInd {
            get {
                return this.ancillaryIndField;
            }
            set {
                this.ancillaryIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ancillaryIndSpecified {
            get {
                return this.ancillaryIndFieldSpecified;
            }
            set {
                this.ancillaryIndFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TransportFlight", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Transport_Flight : Transport {
        private Flight flightSubGrpField;
        
        private ExtensionPoint extensionPointField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
        public Flight FlightSubGrp {
            get {
                return this.flightSubGrpField;
            }
            set {
                this.flightSubGrpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint {
            get {
                return this.extensionPointField;
            }
            set {
                this.extensionPointField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TransportRail", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Transport_Rail : Transport {
        private Train_ID itemField;
        
        private ExtensionPoint extensionPointField;
        
        [System.Xml.Serialization.XmlElementAttribute("Train", typeof(Train), Namespace="http://www.fenvato.com/schema/catalog/rail/v3")]
        [System.Xml.Serialization.XmlElementAttribute("TrainID", typeof(Train_ID), Namespace="http://www.fenvato.com/schema/catalog/rail/v3")]
        public Train_ID Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint {
            get {
                return this.extensionPointField;
            }
            set {
                this.extensionPointField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class DepartureArrival {
        private ExtensionPoint extensionPointField;
        
        private string locationField;
        
        private string terminalField;
        
        private System.DateTime dateField;
        
        private System.DateTime timeField;
        
        private decimal timeZoneOffsetField;

        private bool timeZoneOffsetFieldSpecified;
        
        private string countryField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint {
            get {
                return this.extensionPointField;
            }
            set {
                this.extensionPointField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string terminal {
            get {
                return this.terminalField;
            }
            set {
                this.terminalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="time")]
        public System.DateTime time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal timeZoneOffset {
            get {
                return this.timeZoneOffsetField;
            }
            set {
                this.timeZoneOffsetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timeZoneOffsetSpecified {
            get {
                return this.timeZoneOffsetFieldSpecified;
            }
            set {
                this.timeZoneOffsetFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Segment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Segment_Detail))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("SegmentID", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Segment_ID {
        private Identifier identifierField;
        
        private string idField;
        
        private string refField;
        
        public Identifier Identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREFS")]
        public string @ref {
            get {
                return this.refField;
            }
            set {
                this.refField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("SegmentDetail", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Segment_Detail : Segment {
        private object item1Field;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        [System.Xml.Serialization.XmlElementAttribute("Status", typeof(Status1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("StatusDetail", typeof(Status_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Status", typeof(Status), Namespace="http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("StatusDetail", typeof(Status_Detail), Namespace="http://www.fenvato.com/schema/common/v3")]
        public object Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail {
            get {
                return this.extensionPoint_DetailField;
            }
            set {
                this.extensionPoint_DetailField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ProductHospitality", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Product_Hospitality : Product {
        private RoomStay_ID roomStaySubGrpField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/catalog/hospitality/v3")]
        public RoomStay_ID RoomStaySubGrp {
            get {
                return this.roomStaySubGrpField;
            }
            set {
                this.roomStaySubGrpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ProductTransport", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Product_Transport : Product {
        private Connection[] itemsField;
        
        private Segment_ID[] items1Field;
        
        private CabinClass[] cabinClassField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        private string durationField;
        
        [System.Xml.Serialization.XmlElementAttribute("Connection", typeof(Connection))]
        [System.Xml.Serialization.XmlElementAttribute("ConnectionDetail", typeof(Connection_Detail))]
        public Connection[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Segment", typeof(Segment))]
        [System.Xml.Serialization.XmlElementAttribute("SegmentDetail", typeof(Segment_Detail))]
        [System.Xml.Serialization.XmlElementAttribute("SegmentID", typeof(Segment_ID))]
        public Segment_ID[] Items1 {
            get {
                return this.items1Field;
            }
            set {
                this.items1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CabinClass")]
        public CabinClass[] CabinClass {
            get {
                return this.cabinClassField;
            }
            set {
                this.cabinClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Connection_Detail))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Connection {
        private ExtensionPoint extensionPoint_SummaryField;
        
        private string inboundRefField;
        
        private string outboundRefField;
        
        private string durationField;
        
        private bool changeOfTransportIndField;

        private bool changeOfTransportIndFieldSpecified;
        
        private bool changeOfStationIndField;

        private bool changeOfStationIndFieldSpecified;
        
        private bool changeOfTerminalIndField;

        private bool changeOfTerminalIndFieldSpecified;
        
        private bool stopOverIndField;

        private bool stopOverIndFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary {
            get {
                return this.extensionPoint_SummaryField;
            }
            set {
                this.extensionPoint_SummaryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string inboundRef {
            get {
                return this.inboundRefField;
            }
            set {
                this.inboundRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string outboundRef {
            get {
                return this.outboundRefField;
            }
            set {
                this.outboundRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool changeOfTransportInd {
            get {
                return this.changeOfTransportIndField;
            }
            set {
                this.changeOfTransportIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool changeOfTransportIndSpecified {
            get {
                return this.changeOfTransportIndFieldSpecified;
            }
            set {
                this.changeOfTransportIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool changeOfStationInd {
            get {
                return this.changeOfStationIndField;
            }
            set {
                this.changeOfStationIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool changeOfStationIndSpecified {
            get {
                return this.changeOfStationIndFieldSpecified;
            }
            set {
                this.changeOfStationIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool changeOfTerminalInd {
            get {
                return this.changeOfTerminalIndField;
            }
            set {
                this.changeOfTerminalIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool changeOfTerminalIndSpecified {
            get {
                return this.changeOfTerminalIndFieldSpecified;
            }
            set {
                this.changeOfTerminalIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool stopOverInd {
            get {
                return this.stopOverIndField;
            }
            set {
                this.stopOverIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stopOverIndSpecified {
            get {
                return this.stopOverIndFieldSpecified;
            }
            set {
                this.stopOverIndFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ConnectionDetail", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Connection_Detail : Connection {
        private ExtensionPoint extensionPoint_DetailField;
        
        private string minConnectionTimeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail {
            get {
                return this.extensionPoint_DetailField;
            }
            set {
                this.extensionPoint_DetailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string minConnectionTime {
            get {
                return this.minConnectionTimeField;
            }
            set {
                this.minConnectionTimeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ProductVehicle", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Product_Vehicle : Product {
        private Vehicle_ID vehicleSubGrpField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/catalog/vehicle/v3")]
        public Vehicle_ID VehicleSubGrp {
            get {
                return this.vehicleSubGrpField;
            }
            set {
                this.vehicleSubGrpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Vehicle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Ancillary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Hospitality))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Air))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Itemized))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Price : Price_ID {
        private Amount totalPriceField;
        
        private NextSteps nextStepsField;
        
        private Result resultField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private string quantityField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/finance/v5")]
        public Amount TotalPrice {
            get {
                return this.totalPriceField;
            }
            set {
                this.totalPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
        public NextSteps NextSteps {
            get {
                return this.nextStepsField;
            }
            set {
                this.nextStepsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
        public Result Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Vehicle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Ancillary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Hospitality))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Air))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Price_Itemized))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("PriceID", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Price_ID {
        private Identifier identifierField;
        
        private string idField;
        
        public Identifier Identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("PriceAir", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Price_Air : Price {
        private AirPrice[] airPriceSubGrpField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        [System.Xml.Serialization.XmlElementAttribute("AirPriceSubGrp", Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
        public AirPrice[] AirPriceSubGrp {
            get {
                return this.airPriceSubGrpField;
            }
            set {
                this.airPriceSubGrpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("PriceAncillary", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Price_Ancillary : Price {
        private AncillaryPrice ancillaryPriceField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/catalog/ancillary/v3")]
        public AncillaryPrice AncillaryPrice {
            get {
                return this.ancillaryPriceField;
            }
            set {
                this.ancillaryPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("PriceHospitality", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Price_Hospitality : Price {
        private HospitalityPrice hospitalityPriceField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/catalog/hospitality/v3")]
        public HospitalityPrice HospitalityPrice {
            get {
                return this.hospitalityPriceField;
            }
            set {
                this.hospitalityPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("PriceItemized", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Price_Itemized : Price {
        private AirPrice[] airPriceSubGrpField;
        
        private AncillaryPrice[] ancillaryPriceField;
        
        private HospitalityPrice[] hospitalityPriceField;
        
        private VehiclePrice[] vehiclePriceField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        [System.Xml.Serialization.XmlElementAttribute("AirPriceSubGrp", Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
        public AirPrice[] AirPriceSubGrp {
            get {
                return this.airPriceSubGrpField;
            }
            set {
                this.airPriceSubGrpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AncillaryPrice", Namespace="http://www.fenvato.com/schema/catalog/ancillary/v3")]
        public AncillaryPrice[] AncillaryPrice {
            get {
                return this.ancillaryPriceField;
            }
            set {
                this.ancillaryPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("HospitalityPrice", Namespace="http://www.fenvato.com/schema/catalog/hospitality/v3")]
        public HospitalityPrice[] HospitalityPrice {
            get {
                return this.hospitalityPriceField;
            }
            set {
                this.hospitalityPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("VehiclePrice", Namespace="http://www.fenvato.com/schema/catalog/vehicle/v3")]
        public VehiclePrice[] VehiclePrice {
            get {
                return this.vehiclePriceField;
            }
            set {
                this.vehiclePriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("PriceVehicle", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public partial class Price_Vehicle : Price {
        private VehiclePrice vehiclePriceField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/catalog/vehicle/v3")]
        public VehiclePrice VehiclePrice {
            get {
                return this.vehiclePriceField;
            }
            set {
                this.vehiclePriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
}
