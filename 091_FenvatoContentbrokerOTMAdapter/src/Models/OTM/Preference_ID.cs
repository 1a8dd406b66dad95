namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Ancillary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Rail))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Activity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Vehicle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Hospitality))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Air))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Detail))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute("PreferenceID", Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class Preference_ID {
        
        private Identifier1 identifierField;
        
        private string idField;
        
        public Identifier1 Identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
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
}
