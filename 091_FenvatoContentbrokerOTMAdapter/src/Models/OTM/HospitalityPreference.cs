namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HospitalityPreference))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute("HospitalityPreferenceID", Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class HospitalityPreference_ID {
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="ID")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class HospitalityPreference : HospitalityPreference_ID {
        
        private string[] rateCodesField;
        
        private string[] multiLevelRateCodesField;
        
        private decimal moneyField;
        
        private bool moneyFieldSpecified;
        
        private System.DateTime checkInStartDateField;
        
        private bool checkInStartDateFieldSpecified;
        
        private System.DateTime checkInEndDateField;
        
        private bool checkInEndDateFieldSpecified;
        
        private MiscTravelType[] bedTypeMiscTravelTypeIdsField;
        
        private MiscTravelType[] specialRequestMiscTravelTypeIdsField;
        
        private ExtensionPoint extensionPointField;
        
        [System.Xml.Serialization.XmlElementAttribute("RateCodes")]
        public string[] RateCodes {
            get {
                return this.rateCodesField;
            }
            set {
                this.rateCodesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MultiLevelRateCodes")]
        public string[] MultiLevelRateCodes {
            get {
                return this.multiLevelRateCodesField;
            }
            set {
                this.multiLevelRateCodesField = value;
            }
        }
        
        public decimal Money {
            get {
                return this.moneyField;
            }
            set {
                this.moneyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MoneySpecified {
            get {
                return this.moneyFieldSpecified;
            }
            set {
                this.moneyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime CheckInStartDate {
            get {
                return this.checkInStartDateField;
            }
            set {
                this.checkInStartDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CheckInStartDateSpecified {
            get {
                return this.checkInStartDateFieldSpecified;
            }
            set {
                this.checkInStartDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime CheckInEndDate {
            get {
                return this.checkInEndDateField;
            }
            set {
                this.checkInEndDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CheckInEndDateSpecified {
            get {
                return this.checkInEndDateFieldSpecified;
            }
            set {
                this.checkInEndDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BedTypeMiscTravelTypeIds")]
        public MiscTravelType[] BedTypeMiscTravelTypeIds {
            get {
                return this.bedTypeMiscTravelTypeIdsField;
            }
            set {
                this.bedTypeMiscTravelTypeIdsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SpecialRequestMiscTravelTypeIds")]
        public MiscTravelType[] SpecialRequestMiscTravelTypeIds {
            get {
                return this.specialRequestMiscTravelTypeIdsField;
            }
            set {
                this.specialRequestMiscTravelTypeIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint {
            get {
                return this.extensionPointField;
            }
            set {
                this.extensionPointField = value;
            }
        }
    }
}
