namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    public class FlightCategoryModifiers {
        
        private FlightTypeSearch_Enum flightTypeCritriaField;
        
        private bool flightTypeCritriaFieldSpecified;
        
        private string flightTypePreferenceField;
        
        private string maxNumFlightsField;
        
        private IncludeExclude_Enum incNonStopDirectsField;
        
        private bool incNonStopDirectsFieldSpecified;
        
        private IncludeExclude_Enum incStopDirectsField;
        
        private bool incStopDirectsFieldSpecified;
        
        private IncludeExclude_Enum incSingleOnlineConnectionsIndField;
        
        private bool incSingleOnlineConnectionsIndFieldSpecified;
        
        private IncludeExclude_Enum incDoubleOnlineConxIndField;
        
        private bool incDoubleOnlineConxIndFieldSpecified;
        
        private IncludeExclude_Enum incTripleOnlineConxIndField;
        
        private bool incTripleOnlineConxIndFieldSpecified;
        
        private IncludeExclude_Enum incSingleInterlineConxIndField;
        
        private bool incSingleInterlineConxIndFieldSpecified;
        
        private IncludeExclude_Enum incDoubleInterlineConxIndField;
        
        private bool incDoubleInterlineConxIndFieldSpecified;
        
        private IncludeExclude_Enum incTripleInterlineConxIndField;
        
        private bool incTripleInterlineConxIndFieldSpecified;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FlightTypeSearch_Enum flightTypeCritria {
            get {
                return this.flightTypeCritriaField;
            }
            set {
                this.flightTypeCritriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool flightTypeCritriaSpecified {
            get {
                return this.flightTypeCritriaFieldSpecified;
            }
            set {
                this.flightTypeCritriaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string flightTypePreference {
            get {
                return this.flightTypePreferenceField;
            }
            set {
                this.flightTypePreferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string maxNumFlights {
            get {
                return this.maxNumFlightsField;
            }
            set {
                this.maxNumFlightsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IncludeExclude_Enum incNonStopDirects {
            get {
                return this.incNonStopDirectsField;
            }
            set {
                this.incNonStopDirectsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incNonStopDirectsSpecified {
            get {
                return this.incNonStopDirectsFieldSpecified;
            }
            set {
                this.incNonStopDirectsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IncludeExclude_Enum incStopDirects {
            get {
                return this.incStopDirectsField;
            }
            set {
                this.incStopDirectsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incStopDirectsSpecified {
            get {
                return this.incStopDirectsFieldSpecified;
            }
            set {
                this.incStopDirectsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IncludeExclude_Enum incSingleOnlineConnectionsInd {
            get {
                return this.incSingleOnlineConnectionsIndField;
            }
            set {
                this.incSingleOnlineConnectionsIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incSingleOnlineConnectionsIndSpecified {
            get {
                return this.incSingleOnlineConnectionsIndFieldSpecified;
            }
            set {
                this.incSingleOnlineConnectionsIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IncludeExclude_Enum incDoubleOnlineConxInd {
            get {
                return this.incDoubleOnlineConxIndField;
            }
            set {
                this.incDoubleOnlineConxIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incDoubleOnlineConxIndSpecified {
            get {
                return this.incDoubleOnlineConxIndFieldSpecified;
            }
            set {
                this.incDoubleOnlineConxIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IncludeExclude_Enum incTripleOnlineConxInd {
            get {
                return this.incTripleOnlineConxIndField;
            }
            set {
                this.incTripleOnlineConxIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incTripleOnlineConxIndSpecified {
            get {
                return this.incTripleOnlineConxIndFieldSpecified;
            }
            set {
                this.incTripleOnlineConxIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IncludeExclude_Enum incSingleInterlineConxInd {
            get {
                return this.incSingleInterlineConxIndField;
            }
            set {
                this.incSingleInterlineConxIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incSingleInterlineConxIndSpecified {
            get {
                return this.incSingleInterlineConxIndFieldSpecified;
            }
            set {
                this.incSingleInterlineConxIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IncludeExclude_Enum incDoubleInterlineConxInd {
            get {
                return this.incDoubleInterlineConxIndField;
            }
            set {
                this.incDoubleInterlineConxIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incDoubleInterlineConxIndSpecified {
            get {
                return this.incDoubleInterlineConxIndFieldSpecified;
            }
            set {
                this.incDoubleInterlineConxIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IncludeExclude_Enum incTripleInterlineConxInd {
            get {
                return this.incTripleInterlineConxIndField;
            }
            set {
                this.incTripleInterlineConxIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incTripleInterlineConxIndSpecified {
            get {
                return this.incTripleInterlineConxIndFieldSpecified;
            }
            set {
                this.incTripleInterlineConxIndFieldSpecified = value;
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
