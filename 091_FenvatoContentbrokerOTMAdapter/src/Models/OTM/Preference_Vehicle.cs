namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute("PreferenceVehicle", Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class Preference_Vehicle : Preference {
        
        private VehiclePreference_ID vehiclePreferenceSubGrpField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        public VehiclePreference_ID VehiclePreferenceSubGrp {
            get {
                return this.vehiclePreferenceSubGrpField;
            }
            set {
                this.vehiclePreferenceSubGrpField = value;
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
