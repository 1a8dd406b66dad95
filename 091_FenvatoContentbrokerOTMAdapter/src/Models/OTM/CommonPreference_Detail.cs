namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute("CommonPreferenceDetail", Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class CommonPreference_Detail : CommonPreference {
        
        private System.DateTime bookingStartDateField;
        
        private bool bookingStartDateFieldSpecified;
        
        private System.DateTime bookingEndDateField;
        
        private bool bookingEndDateFieldSpecified;
        
        private GeoPoliticalArea geoPoliticalAreaField;
        
        private CurrencyAmount1 maxCostAmountField;
        
        private TicketFulfillmentPreference[] ticketFulfillmentPreferencesField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        private bool inclusiveIndField;
        
        private bool inclusiveIndFieldSpecified;
        
        private bool emphasisIndField;
        
        private bool emphasisIndFieldSpecified;
        
        private bool tripApprovalIndField;
        
        private bool tripApprovalIndFieldSpecified;
        
        private bool smokingIndField;
        
        private bool smokingIndFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime BookingStartDate {
            get {
                return this.bookingStartDateField;
            }
            set {
                this.bookingStartDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BookingStartDateSpecified {
            get {
                return this.bookingStartDateFieldSpecified;
            }
            set {
                this.bookingStartDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime BookingEndDate {
            get {
                return this.bookingEndDateField;
            }
            set {
                this.bookingEndDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BookingEndDateSpecified {
            get {
                return this.bookingEndDateFieldSpecified;
            }
            set {
                this.bookingEndDateFieldSpecified = value;
            }
        }
        
        public GeoPoliticalArea GeoPoliticalArea {
            get {
                return this.geoPoliticalAreaField;
            }
            set {
                this.geoPoliticalAreaField = value;
            }
        }
        
        public CurrencyAmount1 MaxCostAmount {
            get {
                return this.maxCostAmountField;
            }
            set {
                this.maxCostAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TicketFulfillmentPreferences")]
        public TicketFulfillmentPreference[] TicketFulfillmentPreferences {
            get {
                return this.ticketFulfillmentPreferencesField;
            }
            set {
                this.ticketFulfillmentPreferencesField = value;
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
        public bool inclusiveInd {
            get {
                return this.inclusiveIndField;
            }
            set {
                this.inclusiveIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inclusiveIndSpecified {
            get {
                return this.inclusiveIndFieldSpecified;
            }
            set {
                this.inclusiveIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool emphasisInd {
            get {
                return this.emphasisIndField;
            }
            set {
                this.emphasisIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emphasisIndSpecified {
            get {
                return this.emphasisIndFieldSpecified;
            }
            set {
                this.emphasisIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool tripApprovalInd {
            get {
                return this.tripApprovalIndField;
            }
            set {
                this.tripApprovalIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tripApprovalIndSpecified {
            get {
                return this.tripApprovalIndFieldSpecified;
            }
            set {
                this.tripApprovalIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool smokingInd {
            get {
                return this.smokingIndField;
            }
            set {
                this.smokingIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool smokingIndSpecified {
            get {
                return this.smokingIndFieldSpecified;
            }
            set {
                this.smokingIndFieldSpecified = value;
            }
        }
    }
}
