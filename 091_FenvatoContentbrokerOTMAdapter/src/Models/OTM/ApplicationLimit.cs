namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/ancillary/v3")]
    public class ApplicationLimit {
        
        private ApplicableLevel_Enum applicableLevel_EnumField;
        
        private bool applicableLevel_EnumFieldSpecified;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ApplicableLevel_Enum applicableLevel_Enum {
            get {
                return this.applicableLevel_EnumField;
            }
            set {
                this.applicableLevel_EnumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool applicableLevel_EnumSpecified {
            get {
                return this.applicableLevel_EnumFieldSpecified;
            }
            set {
                this.applicableLevel_EnumFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute(DataType="positiveInteger")]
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
