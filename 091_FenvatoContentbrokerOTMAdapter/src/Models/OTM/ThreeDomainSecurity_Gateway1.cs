namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ThreeDomainSecurity_Gateway", Namespace="http://www.fenvato.com/schema/finance/v6")]
    [System.Xml.Serialization.XmlRootAttribute("ThreeDomainSecurity_Gateway", Namespace="http://www.fenvato.com/schema/finance/v6", IsNullable=false)]
    public class ThreeDomainSecurity_Gateway1 {
        
        private EncryptionToken authenticationVerificationField;
        
        private EncryptionToken passwordField;
        
        private ExtensionPoint extensionPointField;
        
        private string eCIField;
        
        private string merchantIDField;
        
        private string processorIDField;
        
        private string uRLField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
        public EncryptionToken AuthenticationVerification {
            get {
                return this.authenticationVerificationField;
            }
            set {
                this.authenticationVerificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
        public EncryptionToken Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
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
        public string eCI {
            get {
                return this.eCIField;
            }
            set {
                this.eCIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string merchantID {
            get {
                return this.merchantIDField;
            }
            set {
                this.merchantIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string processorID {
            get {
                return this.processorIDField;
            }
            set {
                this.processorIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string uRL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
    }
}
