namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchModifiersAir_Detail))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class SearchModifiersAir {
        
        private GeneralSearchModifiersAir generalSearchModifiersAirSubGrpField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private bool prohibitChangeOfAirportIndField;
        
        private bool prohibitChangeOfAirportIndFieldSpecified;
        
        public GeneralSearchModifiersAir GeneralSearchModifiersAirSubGrp {
            get {
                return this.generalSearchModifiersAirSubGrpField;
            }
            set {
                this.generalSearchModifiersAirSubGrpField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool prohibitChangeOfAirportInd {
            get {
                return this.prohibitChangeOfAirportIndField;
            }
            set {
                this.prohibitChangeOfAirportIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prohibitChangeOfAirportIndSpecified {
            get {
                return this.prohibitChangeOfAirportIndFieldSpecified;
            }
            set {
                this.prohibitChangeOfAirportIndFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneralSearchModifiersAir_Detail))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class GeneralSearchModifiersAir {
        
        private FlightType flightTypeSubGrpField;
        
        private CarrierPreference carrierPreferenceField;
        
        private CabinPreference[] cabinPreferenceField;
        
        private MaxLayover[] maxLayoverField;
        
        private string maxConnectionDurationField;
        
        private string maxOvernightDurationField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private ExcludeGroundType_Enum excludeGroundField;
        
        private bool excludeGroundFieldSpecified;
        
        public FlightType FlightTypeSubGrp {
            get {
                return this.flightTypeSubGrpField;
            }
            set {
                this.flightTypeSubGrpField = value;
            }
        }
        
        public CarrierPreference CarrierPreference {
            get {
                return this.carrierPreferenceField;
            }
            set {
                this.carrierPreferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CabinPreference")]
        public CabinPreference[] CabinPreference {
            get {
                return this.cabinPreferenceField;
            }
            set {
                this.cabinPreferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MaxLayover")]
        public MaxLayover[] MaxLayover {
            get {
                return this.maxLayoverField;
            }
            set {
                this.maxLayoverField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string MaxConnectionDuration {
            get {
                return this.maxConnectionDurationField;
            }
            set {
                this.maxConnectionDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string MaxOvernightDuration {
            get {
                return this.maxOvernightDurationField;
            }
            set {
                this.maxOvernightDurationField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ExcludeGroundType_Enum excludeGround {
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlightType_Detail))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class FlightType {
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private ConnectionType_Enum connectionTypeField;
        
        private bool connectionTypeFieldSpecified;
        
        private bool excludeInterlineConnectionsIndField;
        
        private bool excludeInterlineConnectionsIndFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary {
            get {
                return this.extensionPoint_SummaryField;
            }
            set {
                this.extensionPoint_SummaryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ConnectionType_Enum connectionType {
            get {
                return this.connectionTypeField;
            }
            set {
                this.connectionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool connectionTypeSpecified {
            get {
                return this.connectionTypeFieldSpecified;
            }
            set {
                this.connectionTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool excludeInterlineConnectionsInd {
            get {
                return this.excludeInterlineConnectionsIndField;
            }
            set {
                this.excludeInterlineConnectionsIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excludeInterlineConnectionsIndSpecified {
            get {
                return this.excludeInterlineConnectionsIndFieldSpecified;
            }
            set {
                this.excludeInterlineConnectionsIndFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("FlightTypeDetail", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class FlightType_Detail : FlightType {
        
        private ExtensionPoint extensionPoint_DetailField;
        
        private string maxStopsField;
        
        private string maxConnectionsField;
        
        private bool prohibitMultiAirportConnectionIndField;
        
        private bool prohibitMultiAirportConnectionIndFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail {
            get {
                return this.extensionPoint_DetailField;
            }
            set {
                this.extensionPoint_DetailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string maxStops {
            get {
                return this.maxStopsField;
            }
            set {
                this.maxStopsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string maxConnections {
            get {
                return this.maxConnectionsField;
            }
            set {
                this.maxConnectionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool prohibitMultiAirportConnectionInd {
            get {
                return this.prohibitMultiAirportConnectionIndField;
            }
            set {
                this.prohibitMultiAirportConnectionIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prohibitMultiAirportConnectionIndSpecified {
            get {
                return this.prohibitMultiAirportConnectionIndFieldSpecified;
            }
            set {
                this.prohibitMultiAirportConnectionIndFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class CarrierPreference {
        
        private ExtensionPoint extensionPointField;
        
        private CarrierPreferenceType typeField;
        
        private string[] carriersField;
        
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
        public CarrierPreferenceType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] carriers {
            get {
                return this.carriersField;
            }
            set {
                this.carriersField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class CabinPreference {
        
        private ExtensionPoint extensionPointField;
        
        private CabinPreferenceType typeField;
        
        private bool typeFieldSpecified;
        
        private CabinAir_Enum[] cabinsField;
        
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
        public CabinPreferenceType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CabinAir_Enum[] cabins {
            get {
                return this.cabinsField;
            }
            set {
                this.cabinsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class MaxLayover {
        
        private ExtensionPoint extensionPointField;
        
        private MaxLayoverType_Enum typeField;
        
        private string durationField;
        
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
        public MaxLayoverType_Enum type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("GeneralSearchModifiersAirDetail", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class GeneralSearchModifiersAir_Detail : GeneralSearchModifiersAir {
        
        private ExtensionPoint extensionPoint_DetailField;
        
        private string maxConnectionTimeField;
        
        private string maxOvernightConnectionTimeField;
        
        private AllianceCode[] preferredAlliancesField;
        
        private AllianceCode[] disfavoredAlliancesField;
        
        private string[] permittedBookingCodesField;
        
        private string[] prohibitedBookingCodesField;
        
        private string maxJourneyTimeField;
        
        private bool prohibitOvernightLayoversIndField;
        
        private bool prohibitOvernightLayoversIndFieldSpecified;
        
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
        public string maxConnectionTime {
            get {
                return this.maxConnectionTimeField;
            }
            set {
                this.maxConnectionTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string maxOvernightConnectionTime {
            get {
                return this.maxOvernightConnectionTimeField;
            }
            set {
                this.maxOvernightConnectionTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AllianceCode[] preferredAlliances {
            get {
                return this.preferredAlliancesField;
            }
            set {
                this.preferredAlliancesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AllianceCode[] disfavoredAlliances {
            get {
                return this.disfavoredAlliancesField;
            }
            set {
                this.disfavoredAlliancesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] permittedBookingCodes {
            get {
                return this.permittedBookingCodesField;
            }
            set {
                this.permittedBookingCodesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] prohibitedBookingCodes {
            get {
                return this.prohibitedBookingCodesField;
            }
            set {
                this.prohibitedBookingCodesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string maxJourneyTime {
            get {
                return this.maxJourneyTimeField;
            }
            set {
                this.maxJourneyTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool prohibitOvernightLayoversInd {
            get {
                return this.prohibitOvernightLayoversIndField;
            }
            set {
                this.prohibitOvernightLayoversIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prohibitOvernightLayoversIndSpecified {
            get {
                return this.prohibitOvernightLayoversIndFieldSpecified;
            }
            set {
                this.prohibitOvernightLayoversIndFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("SearchModifiersAirDetail", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class SearchModifiersAir_Detail : SearchModifiersAir {
        
        private MaximumLayoverDuration maximumLayoverDurationField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        private string[] preferredProvidersField;
        
        private string[] disfavoredProvidersField;
        
        private string[] disfavoredCarriersField;
        
        private UnitOfDistance unitOfDistanceField;
        
        private bool unitOfDistanceFieldSpecified;
        
        private bool includeFlightDetailsIndField;
        
        private bool includeFlightDetailsIndFieldSpecified;
        
        private bool excludeOpenJawIndField;
        
        private bool excludeOpenJawIndFieldSpecified;

        public MaximumLayoverDuration MaximumLayoverDuration {
            get {
                return this.maximumLayoverDurationField;
            }
            set {
                this.maximumLayoverDurationField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] preferredProviders {
            get {
                return this.preferredProvidersField;
            }
            set {
                this.preferredProvidersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] disfavoredProviders {
            get {
                return this.disfavoredProvidersField;
            }
            set {
                this.disfavoredProvidersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] disfavoredCarriers {
            get {
                return this.disfavoredCarriersField;
            }
            set {
                this.disfavoredCarriersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UnitOfDistance unitOfDistance {
            get {
                return this.unitOfDistanceField;
            }
            set {
                this.unitOfDistanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitOfDistanceSpecified {
            get {
                return this.unitOfDistanceFieldSpecified;
            }
            set {
                this.unitOfDistanceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool includeFlightDetailsInd {
            get {
                return this.includeFlightDetailsIndField;
            }
            set {
                this.includeFlightDetailsIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeFlightDetailsIndSpecified {
            get {
                return this.includeFlightDetailsIndFieldSpecified;
            }
            set {
                this.includeFlightDetailsIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool excludeOpenJawInd {
            get {
                return this.excludeOpenJawIndField;
            }
            set {
                this.excludeOpenJawIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excludeOpenJawIndSpecified {
            get {
                return this.excludeOpenJawIndFieldSpecified;
            }
            set {
                this.excludeOpenJawIndFieldSpecified = value;
            }
        }
    }
}
