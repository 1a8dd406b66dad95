namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TermsAndConditionsVehicle", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public class TermsAndConditions_Vehicle : TermsAndConditions {
        
        private TextTitleAndDescriptions[] termsAndConditionsSubCategoryField;
        
        private ExtensionPoint extensionPoint_CustomField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TermsAndConditionsSubCategory", Namespace="http://www.fenvato.com/schema/common/v3")]
        public TextTitleAndDescriptions[] TermsAndConditionsSubCategory {
            get {
                return this.termsAndConditionsSubCategoryField;
            }
            set {
                this.termsAndConditionsSubCategoryField = value;
            }
        }
        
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
    }
}
