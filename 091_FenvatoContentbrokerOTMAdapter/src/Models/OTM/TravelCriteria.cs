namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TravelCriteriaID", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TravelCriteria))]
    public class TravelCriteria_ID {
        
        private Identifier identifierField;
        
        private string idField;

        /// <remarks/>
        public Identifier Identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
        /// <remarks/>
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

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
	public class TravelCriteria : TravelCriteria_ID {
        
        private AirTravelCriteria[] airTravelCriteriaField;
        
        private VehicleTravelCriteria[] vehicleTravelCriteriaField;
        
        private ExtensionPoint extensionPointField;
        
        private string[] languagesField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AirTravelCriteria", Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
        public AirTravelCriteria[] AirTravelCriteria {
            get {
                return this.airTravelCriteriaField;
            }
            set {
                this.airTravelCriteriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("VehicleTravelCriteria", Namespace="http://www.fenvato.com/schema/catalog/vehicle/v3")]
        public VehicleTravelCriteria[] VehicleTravelCriteria {
            get {
                return this.vehicleTravelCriteriaField;
            }
            set {
                this.vehicleTravelCriteriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint {
            get {
                return this.extensionPointField;
            }
            set {
                this.extensionPointField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="language")]
        public string[] languages {
            get {
                return this.languagesField;
            }
            set {
                this.languagesField = value;
            }
        }
    }
}
