namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Email", Namespace="http://www.fenvato.com/schema/common/v3")]
    public class Email1 {
        private string idField;
        private string emailTypeField;
        private string remarkField;
        private string preferredFormatField;
        private YesNoInherit_Enum shareMarketingField;
        private bool shareMarketingFieldSpecified;
        private YesNoInherit_Enum shareSyncField;
        private bool shareSyncFieldSpecified;
        private YesNoInherit_Enum optOutIndField;
        private bool optOutIndFieldSpecified;
        private OptInStatus_Enum optInStatusField;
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string emailType {
            get {
                return this.emailTypeField;
            }
            set {
                this.emailTypeField = value;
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
        public string preferredFormat {
            get {
                return this.preferredFormatField;
            }
            set {
                this.preferredFormatField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoInherit_Enum shareMarketing {
            get {
                return this.shareMarketingField;
            }
            set {
                this.shareMarketingField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shareMarketingSpecified {
            get {
                return this.shareMarketingFieldSpecified;
            }
            set {
                this.shareMarketingFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoInherit_Enum shareSync {
            get {
                return this.shareSyncField;
            }
            set {
                this.shareSyncField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shareSyncSpecified {
            get {
                return this.shareSyncFieldSpecified;
            }
            set {
                this.shareSyncFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoInherit_Enum optOutInd {
            get {
                return this.optOutIndField;
            }
            set {
                this.optOutIndField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optOutIndSpecified {
            get {
                return this.optOutIndFieldSpecified;
            }
            set {
                this.optOutIndFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OptInStatus_Enum optInStatus {
            get {
                return this.optInStatusField;
            }
            set {
                this.optInStatusField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optInStatusSpecified {
            get {
                return this.optInStatusFieldSpecified;
            }
            set {
                this.optInStatusFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime optInDate {
            get {
                return this.optInDateField;
            }
            set {
                this.optInDateField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optInDateSpecified {
            get {
                return this.optInDateFieldSpecified;
            }
            set {
                this.optInDateFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime optOutDate {
            get {
                return this.optOutDateField;
            }
            set {
                this.optOutDateField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optOutDateSpecified {
            get {
                return this.optOutDateFieldSpecified;
            }
            set {
                this.optOutDateFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool validInd {
            get {
                return this.validIndField;
            }
            set {
                this.validIndField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validIndSpecified {
            get {
                return this.validIndFieldSpecified;
            }
            set {
                this.validIndFieldSpecified = value;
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
