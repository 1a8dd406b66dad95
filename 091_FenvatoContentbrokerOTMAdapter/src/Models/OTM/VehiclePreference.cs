namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VehiclePreference))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute("VehiclePreferenceID", Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class VehiclePreference_ID {
        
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
    public class VehiclePreference : VehiclePreference_ID {
        
        private System.DateTime pickUpStartDateField;
        
        private bool pickUpStartDateFieldSpecified;
        
        private System.DateTime pickUpEndDateField;
        
        private bool pickUpEndDateFieldSpecified;
        
        private string[] rateCodesField;
        
        private MiscTravelType[] specialRequestMiscTravelTypeIdsField;
        
        private MiscTravelType[] vehicleMiscTravelTypeIdsField;
        
        private MiscTravelType[] equipmentMiscTravelTypeIdsField;
        
        private string vehicleTypeRefCategoryField;
        
        private ExtensionPoint extensionPointField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PickUpStartDate {
            get {
                return this.pickUpStartDateField;
            }
            set {
                this.pickUpStartDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PickUpStartDateSpecified {
            get {
                return this.pickUpStartDateFieldSpecified;
            }
            set {
                this.pickUpStartDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PickUpEndDate {
            get {
                return this.pickUpEndDateField;
            }
            set {
                this.pickUpEndDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PickUpEndDateSpecified {
            get {
                return this.pickUpEndDateFieldSpecified;
            }
            set {
                this.pickUpEndDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RateCodes")]
        public string[] RateCodes {
            get {
                return this.rateCodesField;
            }
            set {
                this.rateCodesField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("VehicleMiscTravelTypeIds")]
        public MiscTravelType[] VehicleMiscTravelTypeIds {
            get {
                return this.vehicleMiscTravelTypeIdsField;
            }
            set {
                this.vehicleMiscTravelTypeIdsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("EquipmentMiscTravelTypeIds")]
        public MiscTravelType[] EquipmentMiscTravelTypeIds {
            get {
                return this.equipmentMiscTravelTypeIdsField;
            }
            set {
                this.equipmentMiscTravelTypeIdsField = value;
            }
        }
        
        public string VehicleTypeRefCategory {
            get {
                return this.vehicleTypeRefCategoryField;
            }
            set {
                this.vehicleTypeRefCategoryField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    public class MiscTravelType {
        
        private string descriptionField;
        
        private int valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public int Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
