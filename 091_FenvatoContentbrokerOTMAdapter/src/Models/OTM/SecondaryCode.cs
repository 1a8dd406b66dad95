namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/ancillary/v3")]
    public class SecondaryCode {
        
        private string secondaryOptionNameField;
        
        private string codeContextField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string secondaryOptionName {
            get {
                return this.secondaryOptionNameField;
            }
            set {
                this.secondaryOptionNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeContext {
            get {
                return this.codeContextField;
            }
            set {
                this.codeContextField = value;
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
