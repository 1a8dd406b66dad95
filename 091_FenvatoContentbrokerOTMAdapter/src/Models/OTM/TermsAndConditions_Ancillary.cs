namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TermsAndConditionsAncillary", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public class TermsAndConditions_Ancillary : TermsAndConditions {
        
        private AncillaryRules_ID itemField;
        
        private Identifier travelerField;
        
        private ExtensionPoint extensionPoint_CustomField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AncillaryRules", typeof(AncillaryRules), Namespace="http://www.fenvato.com/schema/catalog/ancillary/v3")]
        [System.Xml.Serialization.XmlElementAttribute("AncillaryRulesID", typeof(AncillaryRules_ID), Namespace="http://www.fenvato.com/schema/catalog/ancillary/v3")]
        public AncillaryRules_ID Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        public Identifier Traveler {
            get {
                return this.travelerField;
            }
            set {
                this.travelerField = value;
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
