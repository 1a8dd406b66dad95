namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute("PreferenceAncillary", Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class Preference_Ancillary : Preference {
        
        private AncillaryPreference_ID ancillaryPreferenceSubGrpField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        public AncillaryPreference_ID AncillaryPreferenceSubGrp {
            get {
                return this.ancillaryPreferenceSubGrpField;
            }
            set {
                this.ancillaryPreferenceSubGrpField = value;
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
