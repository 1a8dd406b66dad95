namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RailPreference))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute("RailPreferenceID", Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class RailPreference_ID {
        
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
    public class RailPreference : RailPreference_ID {
        
        private GeoPoliticalArea departureGeoPoliticalAreaField;
        
        private GeoPoliticalArea arrivalGeoPoliticalAreaField;
        
        private GeoPoliticalArea connectionGeoPoliticalAreaField;
        
        private int maxEmployeesPerTrainField;
        
        private bool maxEmployeesPerTrainFieldSpecified;
        
        private int domesticTripJourneyHoursField;
        
        private bool domesticTripJourneyHoursFieldSpecified;
        
        private int internationalTripJourneyHoursField;
        
        private bool internationalTripJourneyHoursFieldSpecified;
        
        private string startTrainNumberField;
        
        private string endTrainNumberField;
        
        private RailSeatType_Enum[] railSeatTypesField;
        
        private RailSeatFeature_Enum[] railSeatFeaturesField;
        
        private Gender_Enum[] railGenderCompartmentsField;
        
        private RailCoachCompartmentType_Enum[] railCoachCompartmentTypesField;
        
        private ExtensionPoint extensionPointField;

        public GeoPoliticalArea DepartureGeoPoliticalArea {
            get {
                return this.departureGeoPoliticalAreaField;
            }
            set {
                this.departureGeoPoliticalAreaField = value;
            }
        }

        public GeoPoliticalArea ArrivalGeoPoliticalArea {
            get {
                return this.arrivalGeoPoliticalAreaField;
            }
            set {
                this.arrivalGeoPoliticalAreaField = value;
            }
        }

        public GeoPoliticalArea ConnectionGeoPoliticalArea {
            get {
                return this.connectionGeoPoliticalAreaField;
            }
            set {
                this.connectionGeoPoliticalAreaField = value;
            }
        }

        public int MaxEmployeesPerTrain {
            get {
                return this.maxEmployeesPerTrainField;
            }
            set {
                this.maxEmployeesPerTrainField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxEmployeesPerTrainSpecified {
            get {
                return this.maxEmployeesPerTrainFieldSpecified;
            }
            set {
                this.maxEmployeesPerTrainFieldSpecified = value;
            }
        }

        public int DomesticTripJourneyHours {
            get {
                return this.domesticTripJourneyHoursField;
            }
            set {
                this.domesticTripJourneyHoursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DomesticTripJourneyHoursSpecified {
            get {
                return this.domesticTripJourneyHoursFieldSpecified;
            }
            set {
                this.domesticTripJourneyHoursFieldSpecified = value;
            }
        }
        
        public int InternationalTripJourneyHours {
            get {
                return this.internationalTripJourneyHoursField;
            }
            set {
                this.internationalTripJourneyHoursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InternationalTripJourneyHoursSpecified {
            get {
                return this.internationalTripJourneyHoursFieldSpecified;
            }
            set {
                this.internationalTripJourneyHoursFieldSpecified = value;
            }
        }

        public string StartTrainNumber {
            get {
                return this.startTrainNumberField;
            }
            set {
                this.startTrainNumberField = value;
            }
        }

        public string EndTrainNumber {
            get {
                return this.endTrainNumberField;
            }
            set {
                this.endTrainNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RailSeatTypes")]
        public RailSeatType_Enum[] RailSeatTypes {
            get {
                return this.railSeatTypesField;
            }
            set {
                this.railSeatTypesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RailSeatFeatures")]
        public RailSeatFeature_Enum[] RailSeatFeatures {
            get {
                return this.railSeatFeaturesField;
            }
            set {
                this.railSeatFeaturesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RailGenderCompartments")]
        public Gender_Enum[] RailGenderCompartments {
            get {
                return this.railGenderCompartmentsField;
            }
            set {
                this.railGenderCompartmentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RailCoachCompartmentTypes")]
        public RailCoachCompartmentType_Enum[] RailCoachCompartmentTypes {
            get {
                return this.railCoachCompartmentTypesField;
            }
            set {
                this.railCoachCompartmentTypesField = value;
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
