namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Profile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Profile_UniversalProfile))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/profile/v2")]
    [System.Xml.Serialization.XmlRootAttribute("ProfileID", Namespace="http://www.fenvato.com/schema/person/profile/v2", IsNullable=false)]
    public class Profile_ID {
        
        private Identifier1 profileIdentifierField;
        
        private Identifier1 externalIdentifierField;
        
        private string idField;
        
        public Identifier1 ProfileIdentifier {
            get {
                return this.profileIdentifierField;
            }
            set {
                this.profileIdentifierField = value;
            }
        }
        
        public Identifier1 ExternalIdentifier {
            get {
                return this.externalIdentifierField;
            }
            set {
                this.externalIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
