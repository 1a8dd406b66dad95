namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    /// <summary>
    /// A PaymentCard without any details. 
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PaymentCard_Detail))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/finance/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/finance/v5", IsNullable=false)]
    public class PaymentCard {
        private Privacy privacyGroupField;
        private PaymentCardType cardTypeField;
        private string cardCodeField;
        private PaymentCardType_Issuer cardBrandField;
        private PaymentCardType_Issuer cardIssuerField;
        private string cardHolderNameField;
        private EncryptionToken cardNumberField;
        private EncryptionToken seriesCodeField;
        private EncryptionToken[] magneticStripeField;
        private ExtensionPoint extensionPoint_SummaryField;
        private string idField;
        private System.DateTime effectiveDateField;
        private bool effectiveDateFieldSpecified;
        private string expireDateField;
        private string approvalCodeField;
        private bool secureIndField;
        private bool secureIndFieldSpecified;
        /// <remarks/>
        public Privacy PrivacyGroup {
            get {
                return this.privacyGroupField;
            }
            set {
                this.privacyGroupField = value;
            }
        }
        /// <remarks/>
        public PaymentCardType CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
            }
        }
        /// <remarks/>
        public string CardCode {
            get {
                return this.cardCodeField;
            }
            set {
                this.cardCodeField = value;
            }
        }
        /// <remarks/>
        public PaymentCardType_Issuer CardBrand {
            get {
                return this.cardBrandField;
            }
            set {
                this.cardBrandField = value;
            }
        }
        /// <remarks/>
        public PaymentCardType_Issuer CardIssuer {
            get {
                return this.cardIssuerField;
            }
            set {
                this.cardIssuerField = value;
            }
        }
        /// <remarks/>
        public string CardHolderName {
            get {
                return this.cardHolderNameField;
            }
            set {
                this.cardHolderNameField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
        public EncryptionToken CardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
        public EncryptionToken SeriesCode {
            get {
                return this.seriesCodeField;
            }
            set {
                this.seriesCodeField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MagneticStripe", Namespace="http://www.fenvato.com/schema/common/v3")]
        public EncryptionToken[] MagneticStripe {
            get {
                return this.magneticStripeField;
            }
            set {
                this.magneticStripeField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary {
            get {
                return this.extensionPoint_SummaryField;
            }
            set {
                this.extensionPoint_SummaryField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime effectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool effectiveDateSpecified {
            get {
                return this.effectiveDateFieldSpecified;
            }
            set {
                this.effectiveDateFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string expireDate {
            get {
                return this.expireDateField;
            }
            set {
                this.expireDateField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string approvalCode {
            get {
                return this.approvalCodeField;
            }
            set {
                this.approvalCodeField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool secureInd {
            get {
                return this.secureIndField;
            }
            set {
                this.secureIndField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool secureIndSpecified {
            get {
                return this.secureIndFieldSpecified;
            }
            set {
                this.secureIndFieldSpecified = value;
            }
        }
    }
}
