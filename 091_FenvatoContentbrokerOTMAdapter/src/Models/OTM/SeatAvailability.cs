namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    /// <summary>The availability of a carrier's transportation service (e.g. rail segment) for a given 'seat / space type / booking class' combination or passenger count</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    public partial class SeatAvailability {
        
        private SeatAvailability_Enum seatAvailabilityStatusField;
        
        private bool seatAvailabilityStatusFieldSpecified;
        
        private string codeContextField;
        
        private string[] textField;
        
        /// <summary>The availability of seating options in a carrier's transportation service (e.g. seats in an airplane)</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SeatAvailability_Enum seatAvailabilityStatus {
            get {
                return this.seatAvailabilityStatusField;
            }
            set {
                this.seatAvailabilityStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool seatAvailabilityStatusSpecified {
            get {
                return this.seatAvailabilityStatusFieldSpecified;
            }
            set {
                this.seatAvailabilityStatusFieldSpecified = value;
            }
        }
        
        /// <summary>Used to identify the code type of the AvailabilityCode attribute or element.  This is the only standard attribute aside from "name" and "extension"  that may be used on an OTA_CodeType - the use of other attributes is never permitted.</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeContext {
            get {
                return this.codeContextField;
            }
            set {
                this.codeContextField = value;
            }
        }
        
        /// <summary>Text / Code in a carrier's native system associated with the the transportation service and/or its pricing</summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
}
