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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FormOfPayment", Namespace="http://www.fenvato.com/schema/finance/v4")]
    [System.Xml.Serialization.XmlRootAttribute("FormOfPayment", Namespace="http://www.fenvato.com/schema/finance/v4", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_BSP2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_AgencyAccount2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_Ticket2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_MiscChargeOrder2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_Voucher2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_DirectBill2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_LoyaltyRedemption2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_BankAccount2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_PaymentCard2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormOfPayment_Cash2))]
    public partial class FormOfPayment2 : FormOfPayment_ID2 {
        
        private Privacy1 privacyField;
        
        private Amount2 amountField;
        
        private Result1 resultField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private string costCenterIDField;
        
        private PaymentTransactionTypeCode2 paymentTransactionTypeCodeField;
        
        private bool paymentTransactionTypeCodeFieldSpecified;
        
        private string guaranteeTypeCodeField;
        
        private GuaranteeType_Enum2 guaranteeTypeField;
        
        private bool guaranteeTypeFieldSpecified;
        
        private string guaranteeIDField;
        
        private string remarkField;
        
        private string numberField;
        
        private string billingReferenceField;
        
        private bool guaranteeIndicatorIndField;
        
        private bool guaranteeIndicatorIndFieldSpecified;
        
        private bool reusableIndField;
        
        private bool reusableIndFieldSpecified;

        /// <remarks/>
        public Privacy1 Privacy {
            get {
                return this.privacyField;
            }
            set {
                this.privacyField = value;
            }
        }
        
        /// <remarks/>
        public Amount2 Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v2")]
        public Result1 Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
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
        public string costCenterID {
            get {
                return this.costCenterIDField;
            }
            set {
                this.costCenterIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PaymentTransactionTypeCode2 paymentTransactionTypeCode {
            get {
                return this.paymentTransactionTypeCodeField;
            }
            set {
                this.paymentTransactionTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentTransactionTypeCodeSpecified {
            get {
                return this.paymentTransactionTypeCodeFieldSpecified;
            }
            set {
                this.paymentTransactionTypeCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string guaranteeTypeCode {
            get {
                return this.guaranteeTypeCodeField;
            }
            set {
                this.guaranteeTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GuaranteeType_Enum2 guaranteeType {
            get {
                return this.guaranteeTypeField;
            }
            set {
                this.guaranteeTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool guaranteeTypeSpecified {
            get {
                return this.guaranteeTypeFieldSpecified;
            }
            set {
                this.guaranteeTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string guaranteeID {
            get {
                return this.guaranteeIDField;
            }
            set {
                this.guaranteeIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string billingReference {
            get {
                return this.billingReferenceField;
            }
            set {
                this.billingReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool guaranteeIndicatorInd {
            get {
                return this.guaranteeIndicatorIndField;
            }
            set {
                this.guaranteeIndicatorIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool guaranteeIndicatorIndSpecified {
            get {
                return this.guaranteeIndicatorIndFieldSpecified;
            }
            set {
                this.guaranteeIndicatorIndFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool reusableInd {
            get {
                return this.reusableIndField;
            }
            set {
                this.reusableIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reusableIndSpecified {
            get {
                return this.reusableIndFieldSpecified;
            }
            set {
                this.reusableIndFieldSpecified = value;
            }
        }
    }
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Amount", Namespace="http://www.fenvato.com/schema/finance/v4")]
    [System.Xml.Serialization.XmlRootAttribute("Amount", Namespace="http://www.fenvato.com/schema/finance/v4", IsNullable=false)]
    public partial class Amount2 {
        
        private Currency1 currencyField;
        
        private CurrencyAmount1 baseField;
        
        private Taxes2 taxesField;
        
        private Fees2 feesField;
        
        private CurrencyAmount1 totalField;
        
        private ExtensionPoint extensionPointField;
        
        private bool repriceIndField;
        
        private bool repriceIndFieldSpecified;

        /// <remarks/>
        public Currency1 Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
        
        /// <remarks/>
        public CurrencyAmount1 Base {
            get {
                return this.baseField;
            }
            set {
                this.baseField = value;
            }
        }
        
        /// <remarks/>
        public Taxes2 Taxes {
            get {
                return this.taxesField;
            }
            set {
                this.taxesField = value;
            }
        }
        
        /// <remarks/>
        public Fees2 Fees {
            get {
                return this.feesField;
            }
            set {
                this.feesField = value;
            }
        }
        
        /// <remarks/>
        public CurrencyAmount1 Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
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
        public bool repriceInd {
            get {
                return this.repriceIndField;
            }
            set {
                this.repriceIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool repriceIndSpecified {
            get {
                return this.repriceIndFieldSpecified;
            }
            set {
                this.repriceIndFieldSpecified = value;
            }
        }
    }
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Taxes", Namespace="http://www.fenvato.com/schema/finance/v4")]
    [System.Xml.Serialization.XmlRootAttribute("Taxes", Namespace="http://www.fenvato.com/schema/finance/v4", IsNullable=false)]
    public partial class Taxes2 {
        
        private Tax2[] taxField;
        
        private ExtensionPoint extensionPointField;
        
        private decimal totalTaxesField;
        
        private bool totalTaxesFieldSpecified;
        
        private string codeField;
        
        private string minorUnitField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Tax")]
        public Tax2[] Tax {
            get {
                return this.taxField;
            }
            set {
                this.taxField = value;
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
        public decimal totalTaxes {
            get {
                return this.totalTaxesField;
            }
            set {
                this.totalTaxesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalTaxesSpecified {
            get {
                return this.totalTaxesFieldSpecified;
            }
            set {
                this.totalTaxesFieldSpecified = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string minorUnit {
            get {
                return this.minorUnitField;
            }
            set {
                this.minorUnitField = value;
            }
        }
    }
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Tax", Namespace="http://www.fenvato.com/schema/finance/v4")]
    public partial class Tax2 {
        
        private string codeField;
        
        private string minorUnitField;
        
        private string taxCodeField;
        
        private string reportingAuthorityField;
        
        private string purposeField;
        
        private string descriptionField;
        
        private decimal valueField;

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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string minorUnit {
            get {
                return this.minorUnitField;
            }
            set {
                this.minorUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string taxCode {
            get {
                return this.taxCodeField;
            }
            set {
                this.taxCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string reportingAuthority {
            get {
                return this.reportingAuthorityField;
            }
            set {
                this.reportingAuthorityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string purpose {
            get {
                return this.purposeField;
            }
            set {
                this.purposeField = value;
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
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
