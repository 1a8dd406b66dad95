namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/finance/v5")]
    public class PaymentCardType_Issuer {
        private List_PaymentCardIssuer_Enum_Base paymentCardIssuersField;
        private bool paymentCardIssuersFieldSpecified;
        private string paymentCardIssuersExtensionField;
        private string codeField;
        private string descriptionField;
        private string descriptionDetailField;
        private string sourceNameField;
        private string sourceURLField;
        private string resourceNameField;
        private string resourceURLField;
        private string uniqueIDField;
        private bool removalIndField;
        private bool removalIndFieldSpecified;
        private string valueField;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public List_PaymentCardIssuer_Enum_Base paymentCardIssuers {
            get {
                return this.paymentCardIssuersField;
            }
            set {
                this.paymentCardIssuersField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentCardIssuersSpecified {
            get {
                return this.paymentCardIssuersFieldSpecified;
            }
            set {
                this.paymentCardIssuersFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentCardIssuersExtension {
            get {
                return this.paymentCardIssuersExtensionField;
            }
            set {
                this.paymentCardIssuersExtensionField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string descriptionDetail {
            get {
                return this.descriptionDetailField;
            }
            set {
                this.descriptionDetailField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sourceName {
            get {
                return this.sourceNameField;
            }
            set {
                this.sourceNameField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string sourceURL {
            get {
                return this.sourceURLField;
            }
            set {
                this.sourceURLField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string resourceName {
            get {
                return this.resourceNameField;
            }
            set {
                this.resourceNameField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string resourceURL {
            get {
                return this.resourceURLField;
            }
            set {
                this.resourceURLField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool removalInd {
            get {
                return this.removalIndField;
            }
            set {
                this.removalIndField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool removalIndSpecified {
            get {
                return this.removalIndFieldSpecified;
            }
            set {
                this.removalIndFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
