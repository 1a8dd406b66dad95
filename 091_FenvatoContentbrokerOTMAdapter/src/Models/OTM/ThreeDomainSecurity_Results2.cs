namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ThreeDomainSecurity_Results", Namespace="http://www.fenvato.com/schema/finance/v4")]
    [System.Xml.Serialization.XmlRootAttribute("ThreeDomainSecurity_Results", Namespace="http://www.fenvato.com/schema/finance/v4", IsNullable=false)]
    public class ThreeDomainSecurity_Results2 {
        private ExtensionPoint extensionPointField;
        private string cAVVField;
        private string pAResStatusField;
        private string signatureVerficationField;
        private string transactionIDField;
        private string xIDField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint {
            get {
                return this.extensionPointField;
            }
            set {
                this.extensionPointField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cAVV {
            get {
                return this.cAVVField;
            }
            set {
                this.cAVVField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pAResStatus {
            get {
                return this.pAResStatusField;
            }
            set {
                this.pAResStatusField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signatureVerfication {
            get {
                return this.signatureVerficationField;
            }
            set {
                this.signatureVerficationField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string transactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xID {
            get {
                return this.xIDField;
            }
            set {
                this.xIDField = value;
            }
        }
    }
}
