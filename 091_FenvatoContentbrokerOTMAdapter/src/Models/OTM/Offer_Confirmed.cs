namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("OfferConfirmed", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public class Offer_Confirmed : Offer {
        
        private string descriptionField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        private string confirmationIdField;
        
        private System.DateTime confirmedDateField;
        
        private bool confirmedDateFieldSpecified;

        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string confirmationId {
            get {
                return this.confirmationIdField;
            }
            set {
                this.confirmationIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime confirmedDate {
            get {
                return this.confirmedDateField;
            }
            set {
                this.confirmedDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool confirmedDateSpecified {
            get {
                return this.confirmedDateFieldSpecified;
            }
            set {
                this.confirmedDateFieldSpecified = value;
            }
        }
    }
}
