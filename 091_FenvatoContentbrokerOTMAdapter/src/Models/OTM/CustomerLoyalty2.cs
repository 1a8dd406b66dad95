namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CustomerLoyalty", Namespace="http://www.fenvato.com/schema/finance/v6")]
    public class CustomerLoyalty2 {
        
        private string idField;
        
        private string programIDField;
        
        private string membershipIDField;
        
        private string travelSectorField;
        
        private string[] vendorCodeField;
        
        private string allianceLoyaltyLevelNameField;
        
        private string customerTypeField;
        
        private string customerValueField;
        
        private string passwordField;
        
        private string loyalLevelField;
        
        private string loyalLevelCodeField;
        
        private SingleVendorInd1 singleVendorIndField;
        
        private bool singleVendorIndFieldSpecified;
        
        private System.DateTime signupDateField;
        
        private bool signupDateFieldSpecified;
        
        private System.DateTime effectiveDateField;
        
        private bool effectiveDateFieldSpecified;
        
        private System.DateTime expireDateField;
        
        private bool expireDateFieldSpecified;
        
        private Fenvato.Contentbroker.OTM.Adapter.Models.OTM.YesNoInherit_Enum shareMarketingField;
        
        private bool shareMarketingFieldSpecified;
        
        private Fenvato.Contentbroker.OTM.Adapter.Models.OTM.YesNoInherit_Enum shareSyncField;
        
        private bool shareSyncFieldSpecified;
        
        private Fenvato.Contentbroker.OTM.Adapter.Models.OTM.YesNoInherit_Enum optOutIndField;
        
        private bool optOutIndFieldSpecified;
        
        private OptInStatus_Enum optInStatusField;
        
        private bool optInStatusFieldSpecified;
        
        private System.DateTime optInDateField;
        
        private bool optInDateFieldSpecified;
        
        private System.DateTime optOutDateField;
        
        private bool optOutDateFieldSpecified;
        
        private bool expireDateExclusiveIndField;
        
        private bool expireDateExclusiveIndFieldSpecified;
        
        private bool primaryLoyaltyIndField;
        
        private bool primaryLoyaltyIndFieldSpecified;
        
        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string programID {
            get {
                return this.programIDField;
            }
            set {
                this.programIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string membershipID {
            get {
                return this.membershipIDField;
            }
            set {
                this.membershipIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string travelSector {
            get {
                return this.travelSectorField;
            }
            set {
                this.travelSectorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] vendorCode {
            get {
                return this.vendorCodeField;
            }
            set {
                this.vendorCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string allianceLoyaltyLevelName {
            get {
                return this.allianceLoyaltyLevelNameField;
            }
            set {
                this.allianceLoyaltyLevelNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string customerType {
            get {
                return this.customerTypeField;
            }
            set {
                this.customerTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string customerValue {
            get {
                return this.customerValueField;
            }
            set {
                this.customerValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loyalLevel {
            get {
                return this.loyalLevelField;
            }
            set {
                this.loyalLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string loyalLevelCode {
            get {
                return this.loyalLevelCodeField;
            }
            set {
                this.loyalLevelCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SingleVendorInd1 singleVendorInd {
            get {
                return this.singleVendorIndField;
            }
            set {
                this.singleVendorIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool singleVendorIndSpecified {
            get {
                return this.singleVendorIndFieldSpecified;
            }
            set {
                this.singleVendorIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime SignupDate {
            get {
                return this.signupDateField;
            }
            set {
                this.signupDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignupDateSpecified {
            get {
                return this.signupDateFieldSpecified;
            }
            set {
                this.signupDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime EffectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EffectiveDateSpecified {
            get {
                return this.effectiveDateFieldSpecified;
            }
            set {
                this.effectiveDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime ExpireDate {
            get {
                return this.expireDateField;
            }
            set {
                this.expireDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpireDateSpecified {
            get {
                return this.expireDateFieldSpecified;
            }
            set {
                this.expireDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Fenvato.Contentbroker.OTM.Adapter.Models.OTM.YesNoInherit_Enum shareMarketing {
            get {
                return this.shareMarketingField;
            }
            set {
                this.shareMarketingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shareMarketingSpecified {
            get {
                return this.shareMarketingFieldSpecified;
            }
            set {
                this.shareMarketingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Fenvato.Contentbroker.OTM.Adapter.Models.OTM.YesNoInherit_Enum shareSync {
            get {
                return this.shareSyncField;
            }
            set {
                this.shareSyncField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shareSyncSpecified {
            get {
                return this.shareSyncFieldSpecified;
            }
            set {
                this.shareSyncFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Fenvato.Contentbroker.OTM.Adapter.Models.OTM.YesNoInherit_Enum optOutInd {
            get {
                return this.optOutIndField;
            }
            set {
                this.optOutIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optOutIndSpecified {
            get {
                return this.optOutIndFieldSpecified;
            }
            set {
                this.optOutIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OptInStatus_Enum optInStatus {
            get {
                return this.optInStatusField;
            }
            set {
                this.optInStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optInStatusSpecified {
            get {
                return this.optInStatusFieldSpecified;
            }
            set {
                this.optInStatusFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime optInDate {
            get {
                return this.optInDateField;
            }
            set {
                this.optInDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optInDateSpecified {
            get {
                return this.optInDateFieldSpecified;
            }
            set {
                this.optInDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime optOutDate {
            get {
                return this.optOutDateField;
            }
            set {
                this.optOutDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optOutDateSpecified {
            get {
                return this.optOutDateFieldSpecified;
            }
            set {
                this.optOutDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool expireDateExclusiveInd {
            get {
                return this.expireDateExclusiveIndField;
            }
            set {
                this.expireDateExclusiveIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expireDateExclusiveIndSpecified {
            get {
                return this.expireDateExclusiveIndFieldSpecified;
            }
            set {
                this.expireDateExclusiveIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool primaryLoyaltyInd {
            get {
                return this.primaryLoyaltyIndField;
            }
            set {
                this.primaryLoyaltyIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool primaryLoyaltyIndSpecified {
            get {
                return this.primaryLoyaltyIndFieldSpecified;
            }
            set {
                this.primaryLoyaltyIndFieldSpecified = value;
            }
        }
        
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
