namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SignatureOnFile", Namespace="http://www.fenvato.com/schema/finance/v6")]
    [System.Xml.Serialization.XmlRootAttribute("SignatureOnFile", Namespace="http://www.fenvato.com/schema/finance/v6", IsNullable=false)]
    public class SignatureOnFile1 {
        
        private DateEffectiveExpire1 date_EffectiveExpireField;
        
        private ExtensionPoint extensionPointField;
        
        private bool signatureOnFileIndField;
        
        private bool signatureOnFileIndFieldSpecified;

        public DateEffectiveExpire1 Date_EffectiveExpire {
            get {
                return this.date_EffectiveExpireField;
            }
            set {
                this.date_EffectiveExpireField = value;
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
        public bool signatureOnFileInd {
            get {
                return this.signatureOnFileIndField;
            }
            set {
                this.signatureOnFileIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool signatureOnFileIndSpecified {
            get {
                return this.signatureOnFileIndFieldSpecified;
            }
            set {
                this.signatureOnFileIndFieldSpecified = value;
            }
        }
    }
}
