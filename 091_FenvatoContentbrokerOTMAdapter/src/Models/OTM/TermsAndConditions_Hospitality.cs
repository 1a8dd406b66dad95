namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TermsAndConditionsHospitality", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public class TermsAndConditions_Hospitality : TermsAndConditions {
        
        private ExtensionPoint extensionPoint_CustomField;
        
        private bool guaranteeIndField;
        
        private bool guaranteeIndFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool guaranteeInd {
            get {
                return this.guaranteeIndField;
            }
            set {
                this.guaranteeIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool guaranteeIndSpecified {
            get {
                return this.guaranteeIndFieldSpecified;
            }
            set {
                this.guaranteeIndFieldSpecified = value;
            }
        }
    }
}
