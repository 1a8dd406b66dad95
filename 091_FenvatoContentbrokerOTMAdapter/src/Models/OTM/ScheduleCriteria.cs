namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class ScheduleCriteria {
        
        private SpecifiedAirline[] specifiedAirlineField;
        
        private TimeRange departureTimeWindowField;
        
        private DateOrDateWindows departureDateWindowField;
        
        private ExtensionPoint extensionPointField;
        
        private DayOfWeek_Enum[] daysOfOperationField;
        
        private bool connectionIndField;
        
        private bool connectionIndFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("SpecifiedAirline")]
        public SpecifiedAirline[] SpecifiedAirline {
            get {
                return this.specifiedAirlineField;
            }
            set {
                this.specifiedAirlineField = value;
            }
        }
        
        public TimeRange DepartureTimeWindow {
            get {
                return this.departureTimeWindowField;
            }
            set {
                this.departureTimeWindowField = value;
            }
        }
        
        public DateOrDateWindows DepartureDateWindow {
            get {
                return this.departureDateWindowField;
            }
            set {
                this.departureDateWindowField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DayOfWeek_Enum[] daysOfOperation {
            get {
                return this.daysOfOperationField;
            }
            set {
                this.daysOfOperationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool connectionInd {
            get {
                return this.connectionIndField;
            }
            set {
                this.connectionIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool connectionIndSpecified {
            get {
                return this.connectionIndFieldSpecified;
            }
            set {
                this.connectionIndFieldSpecified = value;
            }
        }
    }
}
