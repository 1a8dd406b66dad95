namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    /// <summary>An accommodation class or cabin configuration option available during a carrier's transportation service event (e.g. transportation partner's flight) -- a first class cabin, business class cabin, economy class cabin, or sleeper rail car (compartment, roomette, etc.).</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    public partial class CabinClass {
        
        private string segmentRefField;
        
        private string classOfServiceField;
        
        private CabinAir_Enum valueField;
        
        /// <summary>A reference to one or more carrier service units, such as flight/rail segments or cruise sail segments</summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREFS")]
        public string segmentRef {
            get {
                return this.segmentRefField;
            }
            set {
                this.segmentRefField = value;
            }
        }
        
        /// <summary>An internal use identifier used to uniquely identify a specific combination of &quot;Cabin Class&quot; and &quot;Booking Class.&quot;</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string classOfService {
            get {
                return this.classOfServiceField;
            }
            set {
                this.classOfServiceField = value;
            }
        }
        
        /// <summary>The type of space that is available for use to passengers during a carrier's event / service date unit (e.g., a flight or flight segment)</summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public CabinAir_Enum Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
