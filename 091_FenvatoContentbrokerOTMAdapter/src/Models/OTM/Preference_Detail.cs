namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute("PreferenceDetail", Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class Preference_Detail : Preference {
        
        private NameValuePair1[] nameValuePairField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        [System.Xml.Serialization.XmlElementAttribute("NameValuePair")]
        public NameValuePair1[] NameValuePair {
            get {
                return this.nameValuePairField;
            }
            set {
                this.nameValuePairField = value;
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
}
