namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AirTravelCriteria_SpecificFlight))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AirTravelCriteria_SpecificAirline))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AirTravelCriteria_Schedule))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AirTravelCriteria_General))]
    public abstract class AirTravelCriteria {
        
        private TravelPreferences[] travelPreferencesField;
        
        private AirportOrCity boardPointField;
        
        private AirportOrCity offPointField;
        
        private ExtensionPoint extensionPoint_SharedField;
        
        private string maxNumberResultsField;
        
        private string resultsPerPageField;
        
        [System.Xml.Serialization.XmlElementAttribute("TravelPreferences")]
        public TravelPreferences[] TravelPreferences {
            get {
                return this.travelPreferencesField;
            }
            set {
                this.travelPreferencesField = value;
            }
        }
        
        public AirportOrCity BoardPoint {
            get {
                return this.boardPointField;
            }
            set {
                this.boardPointField = value;
            }
        }
        
        public AirportOrCity OffPoint {
            get {
                return this.offPointField;
            }
            set {
                this.offPointField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Shared {
            get {
                return this.extensionPoint_SharedField;
            }
            set {
                this.extensionPoint_SharedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string maxNumberResults {
            get {
                return this.maxNumberResultsField;
            }
            set {
                this.maxNumberResultsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string resultsPerPage {
            get {
                return this.resultsPerPageField;
            }
            set {
                this.resultsPerPageField = value;
            }
        }
    }
}
