namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class TravelPreferences {
        
        private AirportOrCity boardPointField;
        
        private AirportOrCity offPointField;
        
        private ExtensionPoint extensionPointField;
        
        private TravelPreference_Enum travelTypeField;
        
        private bool travelTypeFieldSpecified;
        
        private string avoidCityField;
        
        private string upgradeHoursField;
        
        private string upgradeClassField;
        
        private string connectionCityField;
        
        private string preferredClassField;
        
        private bool carrierPreferenceIndField;
        
        private bool carrierPreferenceIndFieldSpecified;
        
        private bool upgradePreferenceIndField;
        
        private bool upgradePreferenceIndFieldSpecified;
        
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
        public ExtensionPoint ExtensionPoint {
            get {
                return this.extensionPointField;
            }
            set {
                this.extensionPointField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TravelPreference_Enum travelType {
            get {
                return this.travelTypeField;
            }
            set {
                this.travelTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool travelTypeSpecified {
            get {
                return this.travelTypeFieldSpecified;
            }
            set {
                this.travelTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string avoidCity {
            get {
                return this.avoidCityField;
            }
            set {
                this.avoidCityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string upgradeHours {
            get {
                return this.upgradeHoursField;
            }
            set {
                this.upgradeHoursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string upgradeClass {
            get {
                return this.upgradeClassField;
            }
            set {
                this.upgradeClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string connectionCity {
            get {
                return this.connectionCityField;
            }
            set {
                this.connectionCityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string preferredClass {
            get {
                return this.preferredClassField;
            }
            set {
                this.preferredClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool carrierPreferenceInd {
            get {
                return this.carrierPreferenceIndField;
            }
            set {
                this.carrierPreferenceIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool carrierPreferenceIndSpecified {
            get {
                return this.carrierPreferenceIndFieldSpecified;
            }
            set {
                this.carrierPreferenceIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool upgradePreferenceInd {
            get {
                return this.upgradePreferenceIndField;
            }
            set {
                this.upgradePreferenceIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool upgradePreferenceIndSpecified {
            get {
                return this.upgradePreferenceIndFieldSpecified;
            }
            set {
                this.upgradePreferenceIndFieldSpecified = value;
            }
        }
    }
}
