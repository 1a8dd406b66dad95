namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommonPreference_Detail))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class CommonPreference : CommonPreference_ID {
        
        private TravelOrganization_ID itemField;
        
        private CustomerLoyalty customerLoyaltyField;
        
        private string corporateNumberField;
        
        private string generalPreferenceField;
        
        private Remarks remarksField;
        
        private PreferencePurpose_Enum preferencePurposeField;
        
        private PaymentMethodType[] paymentMethodTypeField;
        
        private string currencyCodeField;
        
        private string formOfPaymentRefField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        [System.Xml.Serialization.XmlElementAttribute("TravelSupplier", typeof(TravelOrganization), Namespace="http://www.fenvato.com/schema/organization/v3")]
        [System.Xml.Serialization.XmlElementAttribute("TravelSupplierAgentMembers", typeof(TravelOrganization_AgentMembers), Namespace="http://www.fenvato.com/schema/organization/v3")]
        [System.Xml.Serialization.XmlElementAttribute("TravelSupplierDetail", typeof(TravelOrganization_Detail), Namespace="http://www.fenvato.com/schema/organization/v3")]
        [System.Xml.Serialization.XmlElementAttribute("TravelSupplierID", typeof(TravelOrganization_ID), Namespace="http://www.fenvato.com/schema/organization/v3")]
        [System.Xml.Serialization.XmlElementAttribute("TravelSupplierTravelerMembers", typeof(TravelOrganization_TravelerMembers), Namespace="http://www.fenvato.com/schema/organization/v3")]
        public TravelOrganization_ID Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public CustomerLoyalty CustomerLoyalty {
            get {
                return this.customerLoyaltyField;
            }
            set {
                this.customerLoyaltyField = value;
            }
        }
        
        public string CorporateNumber {
            get {
                return this.corporateNumberField;
            }
            set {
                this.corporateNumberField = value;
            }
        }
        
        public string GeneralPreference {
            get {
                return this.generalPreferenceField;
            }
            set {
                this.generalPreferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v2")]
        public Remarks Remarks {
            get {
                return this.remarksField;
            }
            set {
                this.remarksField = value;
            }
        }
        
        public PreferencePurpose_Enum PreferencePurpose {
            get {
                return this.preferencePurposeField;
            }
            set {
                this.preferencePurposeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PaymentMethodType")]
        public PaymentMethodType[] PaymentMethodType {
            get {
                return this.paymentMethodTypeField;
            }
            set {
                this.paymentMethodTypeField = value;
            }
        }
        
        public string CurrencyCode {
            get {
                return this.currencyCodeField;
            }
            set {
                this.currencyCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="IDREF")]
        public string FormOfPaymentRef {
            get {
                return this.formOfPaymentRefField;
            }
            set {
                this.formOfPaymentRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary {
            get {
                return this.extensionPoint_SummaryField;
            }
            set {
                this.extensionPoint_SummaryField = value;
            }
        }
    }
}
