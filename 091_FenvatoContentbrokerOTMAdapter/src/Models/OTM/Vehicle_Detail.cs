namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/vehicle/v3")]
    [System.Xml.Serialization.XmlRootAttribute("VehicleDetail", Namespace="http://www.fenvato.com/schema/catalog/vehicle/v3", IsNullable=false)]
    public partial class Vehicle_Detail : Vehicle {
        private VehicleMakeModel vehicleMakeModelField;
        
        private VehicleRentalFacility_ID vehicleRentalFacilitySubGrpField;
        
        private string pictureURLField;
        
        private IntendedLoad intendedLoadField;
        
        private SpecialEquipment1[] specialEquipmentField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        private TransmissionType_Enum transmissionTypeField;
        
        private bool transmissionTypeFieldSpecified;
        
        private VehicleFuelType_Enum fuelTypeField;
        
        private bool fuelTypeFieldSpecified;
        
        private string doorCountField;
        
        private string vehicleLocationField;
        
        private string counterLocationCodeField;
        
        private bool airConditioningIndField;
        
        private bool airConditioningIndFieldSpecified;
        
        /// <remarks/>
        public VehicleMakeModel VehicleMakeModel {
            get {
                return this.vehicleMakeModelField;
            }
            set {
                this.vehicleMakeModelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/organization/v4")]
        public VehicleRentalFacility_ID VehicleRentalFacilitySubGrp {
            get {
                return this.vehicleRentalFacilitySubGrpField;
            }
            set {
                this.vehicleRentalFacilitySubGrpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string PictureURL {
            get {
                return this.pictureURLField;
            }
            set {
                this.pictureURLField = value;
            }
        }
        
        /// <remarks/>
        public IntendedLoad IntendedLoad {
            get {
                return this.intendedLoadField;
            }
            set {
                this.intendedLoadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SpecialEquipment")]
        public SpecialEquipment1[] SpecialEquipment {
            get {
                return this.specialEquipmentField;
            }
            set {
                this.specialEquipmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail {
            get {
                return this.extensionPoint_DetailField;
            }
            set {
                this.extensionPoint_DetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TransmissionType_Enum transmissionType {
            get {
                return this.transmissionTypeField;
            }
            set {
                this.transmissionTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool transmissionTypeSpecified {
            get {
                return this.transmissionTypeFieldSpecified;
            }
            set {
                this.transmissionTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public VehicleFuelType_Enum fuelType {
            get {
                return this.fuelTypeField;
            }
            set {
                this.fuelTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fuelTypeSpecified {
            get {
                return this.fuelTypeFieldSpecified;
            }
            set {
                this.fuelTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string doorCount {
            get {
                return this.doorCountField;
            }
            set {
                this.doorCountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string vehicleLocation {
            get {
                return this.vehicleLocationField;
            }
            set {
                this.vehicleLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string counterLocationCode {
            get {
                return this.counterLocationCodeField;
            }
            set {
                this.counterLocationCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool airConditioningInd {
            get {
                return this.airConditioningIndField;
            }
            set {
                this.airConditioningIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool airConditioningIndSpecified {
            get {
                return this.airConditioningIndFieldSpecified;
            }
            set {
                this.airConditioningIndFieldSpecified = value;
            }
        }
    }
}
