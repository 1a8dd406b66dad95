namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common/v2")]
    public class Email {
        
        private string idField;
        
        private string emailTypeField;
        
        private string remarkField;
        
        private string preferredFormatField;
        
        private YesNoInherit_Enum1 shareMarketingField;
        
        private bool shareMarketingFieldSpecified;
        
        private YesNoInherit_Enum1 shareSyncField;
        
        private bool shareSyncFieldSpecified;
        
        private YesNoInherit_Enum1 optOutIndField;
        
        private bool optOutIndFieldSpecified;
        
        private OptInStatus_Enum1 optInStatusField;
        
        private bool optInStatusFieldSpecified;
        
        private System.DateTime optInDateField;
        
        private bool optInDateFieldSpecified;
        
        private System.DateTime optOutDateField;
        
        private bool optOutDateFieldSpecified;
        
        private bool validIndField;
        
        private bool validIndFieldSpecified;
        
        private bool provisionedIndField;
        
        private bool provisionedIndFieldSpecified;
        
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
        public string emailType {
            get {
                return this.emailTypeField;
            }
            set {
                this.emailTypeField = value;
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
        public string preferredFormat {
            get {
                return this.preferredFormatField;
            }
            set {
                this.preferredFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoInherit_Enum1 shareMarketing {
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
        public YesNoInherit_Enum1 shareSync {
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
        public YesNoInherit_Enum1 optOutInd {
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
        public OptInStatus_Enum1 optInStatus {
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
        public bool validInd {
            get {
                return this.validIndField;
            }
            set {
                this.validIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validIndSpecified {
            get {
                return this.validIndFieldSpecified;
            }
            set {
                this.validIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool provisionedInd {
            get {
                return this.provisionedIndField;
            }
            set {
                this.provisionedIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool provisionedIndSpecified {
            get {
                return this.provisionedIndFieldSpecified;
            }
            set {
                this.provisionedIndFieldSpecified = value;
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
