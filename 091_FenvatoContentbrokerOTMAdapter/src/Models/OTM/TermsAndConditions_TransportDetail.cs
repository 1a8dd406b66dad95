namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TermsAndConditionsTransportDetail", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public class TermsAndConditions_TransportDetail : TermsAndConditions {
        
        private BaggageAllowance[] baggageAllowanceField;
        
        private string validatingCarrierField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        private bool paperTicketOnlyIndField;
        
        private bool paperTicketOnlyIndFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BaggageAllowance")]
        public BaggageAllowance[] BaggageAllowance {
            get {
                return this.baggageAllowanceField;
            }
            set {
                this.baggageAllowanceField = value;
            }
        }
        
        /// <remarks/>
        public string ValidatingCarrier {
            get {
                return this.validatingCarrierField;
            }
            set {
                this.validatingCarrierField = value;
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
        public bool paperTicketOnlyInd {
            get {
                return this.paperTicketOnlyIndField;
            }
            set {
                this.paperTicketOnlyIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paperTicketOnlyIndSpecified {
            get {
                return this.paperTicketOnlyIndFieldSpecified;
            }
            set {
                this.paperTicketOnlyIndFieldSpecified = value;
            }
        }
    }
}
