namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PaymentCard_Detail", Namespace="http://www.fenvato.com/schema/finance/v6")]
    [System.Xml.Serialization.XmlRootAttribute("PaymentCardDetail", Namespace="http://www.fenvato.com/schema/finance/v6", IsNullable=false)]
    public class PaymentCard_Detail1 : Fenvato.Contentbroker.OTM.Adapter.Models.OTM.PaymentCard1 {
        private Identifier cardHolderIdField;
        
        private PersonName personNameField;
        
        private object itemField;
        
        private object[] itemsField;
        
        private Email1[] emailField;
        
        private CustomerLoyalty2[] customerLoyaltyField;
        
        private SignatureOnFile1 signatureOnFileField;
        
        private ThreeDomainSecurity1 threeDomainSecurityField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        private string countryOfIssueField;
        
        private string companyCardReferenceField;
        
        private string remarkField;
        
        private string bankNameField;
        
        private string bankCountryCodeField;
        
        private string bankStateCodeField;
        
        private bool extendedPaymentIndField;
        
        private bool extendedPaymentIndFieldSpecified;
        
        private bool enettIndField;
        
        private bool enettIndFieldSpecified;
        
        private bool thirdPartyIndField;
        
        private bool thirdPartyIndFieldSpecified;
        
        private bool acceptanceOverrideIndField;
        
        private bool acceptanceOverrideIndFieldSpecified;

        public Identifier CardHolderId {
            get {
                return this.cardHolderIdField;
            }
            set {
                this.cardHolderIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/person/v4")]
        public PersonName PersonName {
            get {
                return this.personNameField;
            }
            set {
                this.personNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Address", typeof(Address1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("AddressDetail", typeof(Address_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Address", typeof(Address), Namespace="http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("AddressDetail", typeof(Address_Detail), Namespace="http://www.fenvato.com/schema/common/v3")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Telephone", typeof(Telephone1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("TelephoneDetail", typeof(Telephone_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Telephone", typeof(Telephone), Namespace="http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("TelephoneDetail", typeof(Telephone_Detail), Namespace="http://www.fenvato.com/schema/common/v3")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Email")]
        public Email1[] Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CustomerLoyalty")]
        public CustomerLoyalty2[] CustomerLoyalty {
            get {
                return this.customerLoyaltyField;
            }
            set {
                this.customerLoyaltyField = value;
            }
        }
        
        public SignatureOnFile1 SignatureOnFile {
            get {
                return this.signatureOnFileField;
            }
            set {
                this.signatureOnFileField = value;
            }
        }
        
        public ThreeDomainSecurity1 ThreeDomainSecurity {
            get {
                return this.threeDomainSecurityField;
            }
            set {
                this.threeDomainSecurityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail {
            get {
                return this.extensionPoint_DetailField;
            }
            set {
                this.extensionPoint_DetailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string countryOfIssue {
            get {
                return this.countryOfIssueField;
            }
            set {
                this.countryOfIssueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string companyCardReference {
            get {
                return this.companyCardReferenceField;
            }
            set {
                this.companyCardReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bankName {
            get {
                return this.bankNameField;
            }
            set {
                this.bankNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bankCountryCode {
            get {
                return this.bankCountryCodeField;
            }
            set {
                this.bankCountryCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bankStateCode {
            get {
                return this.bankStateCodeField;
            }
            set {
                this.bankStateCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool extendedPaymentInd {
            get {
                return this.extendedPaymentIndField;
            }
            set {
                this.extendedPaymentIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool extendedPaymentIndSpecified {
            get {
                return this.extendedPaymentIndFieldSpecified;
            }
            set {
                this.extendedPaymentIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool enettInd {
            get {
                return this.enettIndField;
            }
            set {
                this.enettIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enettIndSpecified {
            get {
                return this.enettIndFieldSpecified;
            }
            set {
                this.enettIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool thirdPartyInd {
            get {
                return this.thirdPartyIndField;
            }
            set {
                this.thirdPartyIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool thirdPartyIndSpecified {
            get {
                return this.thirdPartyIndFieldSpecified;
            }
            set {
                this.thirdPartyIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool acceptanceOverrideInd {
            get {
                return this.acceptanceOverrideIndField;
            }
            set {
                this.acceptanceOverrideIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool acceptanceOverrideIndSpecified {
            get {
                return this.acceptanceOverrideIndFieldSpecified;
            }
            set {
                this.acceptanceOverrideIndFieldSpecified = value;
            }
        }
    }
}
