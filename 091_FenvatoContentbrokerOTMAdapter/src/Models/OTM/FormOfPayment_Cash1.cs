namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FormOfPayment_Cash", Namespace="http://www.fenvato.com/schema/finance/v6")]
    [System.Xml.Serialization.XmlRootAttribute("FormOfPaymentCash", Namespace="http://www.fenvato.com/schema/finance/v6", IsNullable=false)]
    public class FormOfPayment_Cash1 : FormOfPayment1 {
        
        private ExtensionPoint extensionPoint_CustomField;
        
        private bool cashIndField;
        
        private bool cashIndFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool cashInd {
            get {
                return this.cashIndField;
            }
            set {
                this.cashIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cashIndSpecified {
            get {
                return this.cashIndFieldSpecified;
            }
            set {
                this.cashIndFieldSpecified = value;
            }
        }
    }
}
