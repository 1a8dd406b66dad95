namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/common/v3", IsNullable=false)]
    public class EncryptionToken {
        private string plainTextField;
        private object itemField;
        private ExtensionPoint extensionPointField;
        private string encryptionKeyField;
        private string encryptionKeyMethodField;
        private string encryptionMethodField;
        private string encryptedValueField;
        private string maskField;
        private string tokenField;
        private string tokenProviderIDField;
        private EncryptionTokenTypeAuthenticationMethod authenticationMethodField;
        private bool authenticationMethodFieldSpecified;
        /// <remarks/>
        public string PlainText {
            get {
                return this.plainTextField;
            }
            set {
                this.plainTextField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ErrorWarning", typeof(ErrorWarning1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("ErrorWarningDetail", typeof(ErrorWarning_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("ErrorWarning", typeof(ErrorWarning))]
        [System.Xml.Serialization.XmlElementAttribute("ErrorWarningDetail", typeof(ErrorWarning_Detail))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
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
        public string encryptionKey {
            get {
                return this.encryptionKeyField;
            }
            set {
                this.encryptionKeyField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string encryptionKeyMethod {
            get {
                return this.encryptionKeyMethodField;
            }
            set {
                this.encryptionKeyMethodField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string encryptionMethod {
            get {
                return this.encryptionMethodField;
            }
            set {
                this.encryptionMethodField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string encryptedValue {
            get {
                return this.encryptedValueField;
            }
            set {
                this.encryptedValueField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mask {
            get {
                return this.maskField;
            }
            set {
                this.maskField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tokenProviderID {
            get {
                return this.tokenProviderIDField;
            }
            set {
                this.tokenProviderIDField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EncryptionTokenTypeAuthenticationMethod authenticationMethod {
            get {
                return this.authenticationMethodField;
            }
            set {
                this.authenticationMethodField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool authenticationMethodSpecified {
            get {
                return this.authenticationMethodFieldSpecified;
            }
            set {
                this.authenticationMethodFieldSpecified = value;
            }
        }
    }
}
