namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    /// <summary>Elsavan specific flight line data</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    public partial class SponsoredFlightLine {
        
        private int sponsoredFlightLineNumberField;
        
        private bool sponsoredFlightLineNumberFieldSpecified;
        
        private int neutralFlightLineNumberField;
        
        private bool neutralFlightLineNumberFieldSpecified;
        
        private string sponsoredFlightDatabaseIdentifierField;
        
        private bool sponsoredFlightIndField;
        
        private bool sponsoredFlightIndFieldSpecified;
        
        private string valueField;
        
        /// <summary>Elsavan specific flight line number for sponsored itineraries</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int sponsoredFlightLineNumber {
            get {
                return this.sponsoredFlightLineNumberField;
            }
            set {
                this.sponsoredFlightLineNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sponsoredFlightLineNumberSpecified {
            get {
                return this.sponsoredFlightLineNumberFieldSpecified;
            }
            set {
                this.sponsoredFlightLineNumberFieldSpecified = value;
            }
        }
        
        /// <summary>Elsavan specific flight line number for neutral itineraries</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int neutralFlightLineNumber {
            get {
                return this.neutralFlightLineNumberField;
            }
            set {
                this.neutralFlightLineNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool neutralFlightLineNumberSpecified {
            get {
                return this.neutralFlightLineNumberFieldSpecified;
            }
            set {
                this.neutralFlightLineNumberFieldSpecified = value;
            }
        }
        
        /// <summary>Identifier, that is passed throughout a sponsored booking path and subsequent booking action to identify that a sponsored flight has been requested</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sponsoredFlightDatabaseIdentifier {
            get {
                return this.sponsoredFlightDatabaseIdentifierField;
            }
            set {
                this.sponsoredFlightDatabaseIdentifierField = value;
            }
        }
        
        /// <summary>Indicates that a flight line has been obtained from a sponsored database on the Host</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool sponsoredFlightInd {
            get {
                return this.sponsoredFlightIndField;
            }
            set {
                this.sponsoredFlightIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sponsoredFlightIndSpecified {
            get {
                return this.sponsoredFlightIndFieldSpecified;
            }
            set {
                this.sponsoredFlightIndFieldSpecified = value;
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
