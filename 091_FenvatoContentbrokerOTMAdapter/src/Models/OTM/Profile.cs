using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/profile/v2")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Profile_UniversalProfile))]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/person/profile/v2", IsNullable=false)]
    public partial class Profile : Profile_ID {
        
        private ProfileType profileTypeField;
        
        private object[] itemsField;
        
        private object[] items1Field;
        
        private Email[] emailField;
        
        private Remark1[] remarkField;
        
        private CustomerLoyalty[] customerLoyaltyField;
        
        private object[] items2Field;
        
        private Preference_ID[] preferenceSubGrpField;
        
        private NextSteps1 nextStepsField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private bool provisionedIndField;
        
        private bool provisionedIndFieldSpecified;

        /// <remarks/>
        public ProfileType ProfileType {
            get {
                return this.profileTypeField;
            }
            set {
                this.profileTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address", typeof(Address1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("AddressDetail", typeof(Address_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Address", typeof(Address), Namespace="http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("AddressDetail", typeof(Address_Detail), Namespace="http://www.fenvato.com/schema/common/v3")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Telephone", typeof(Telephone1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("TelephoneDetail", typeof(Telephone_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Telephone", typeof(Telephone), Namespace="http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("TelephoneDetail", typeof(Telephone_Detail), Namespace="http://www.fenvato.com/schema/common/v3")]
        public object[] Items1 {
            get {
                return this.items1Field;
            }
            set {
                this.items1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Email")]
        public Email[] Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Remark")]
        public Remark1[] Remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CustomerLoyalty")]
        public CustomerLoyalty[] CustomerLoyalty {
            get {
                return this.customerLoyaltyField;
            }
            set {
                this.customerLoyaltyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FormOfPayment", typeof(FormOfPayment2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentAgencyAccount", typeof(FormOfPayment_AgencyAccount2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentBSP", typeof(FormOfPayment_BSP2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentBankAccount", typeof(FormOfPayment_BankAccount2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentCash", typeof(FormOfPayment_Cash2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentDirectBill", typeof(FormOfPayment_DirectBill2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentID", typeof(FormOfPayment_ID2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentLoyaltyRedemption", typeof(FormOfPayment_LoyaltyRedemption2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentMiscChargeOrder", typeof(FormOfPayment_MiscChargeOrder2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentPaymentCard", typeof(FormOfPayment_PaymentCard2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentTicket", typeof(FormOfPayment_Ticket2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentVoucher", typeof(FormOfPayment_Voucher2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPayment", typeof(FormOfPayment), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentAgencyAccount", typeof(FormOfPayment_AgencyAccount), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentBSP", typeof(FormOfPayment_BSP), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentBankAccount", typeof(FormOfPayment_BankAccount), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentCash", typeof(FormOfPayment_Cash), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentDirectBill", typeof(FormOfPayment_DirectBill), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentID", typeof(FormOfPayment_ID), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentLoyaltyRedemption", typeof(FormOfPayment_LoyaltyRedemption), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentMiscChargeOrder", typeof(FormOfPayment_MiscChargeOrder), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentPaymentCard", typeof(FormOfPayment_PaymentCard), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentTicket", typeof(FormOfPayment_Ticket), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentVoucher", typeof(FormOfPayment_Voucher), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPayment", typeof(FormOfPayment1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentAgencyAccount", typeof(FormOfPayment_AgencyAccount1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentBSP", typeof(FormOfPayment_BSP1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentBankAccount", typeof(FormOfPayment_BankAccount1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentCash", typeof(FormOfPayment_Cash1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentDirectBill", typeof(FormOfPayment_DirectBill1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentID", typeof(FormOfPayment_ID1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentLoyaltyRedemption", typeof(FormOfPayment_LoyaltyRedemption1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentMiscChargeOrder", typeof(FormOfPayment_MiscChargeOrder1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentPaymentCard", typeof(FormOfPayment_PaymentCard1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentTicket", typeof(FormOfPayment_Ticket1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        [System.Xml.Serialization.XmlElementAttribute("FormOfPaymentVoucher", typeof(FormOfPayment_Voucher1), Namespace="http://www.fenvato.com/schema/finance/v6")]
        public object[] Items2 {
            get {
                return this.items2Field;
            }
            set {
                this.items2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreferenceSubGrp", Namespace="http://www.fenvato.com/schema/person/preference/v2")]
        public Preference_ID[] PreferenceSubGrp {
            get {
                return this.preferenceSubGrpField;
            }
            set {
                this.preferenceSubGrpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v2")]
        public NextSteps1 NextSteps {
            get {
                return this.nextStepsField;
            }
            set {
                this.nextStepsField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool provisionedInd {
            get {
                return this.provisionedIndField;
            }
            set {
                this.provisionedIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool provisionedIndSpecified {
            get {
                return this.provisionedIndFieldSpecified;
            }
            set {
                this.provisionedIndFieldSpecified = value;
            }
        }
    }
}
