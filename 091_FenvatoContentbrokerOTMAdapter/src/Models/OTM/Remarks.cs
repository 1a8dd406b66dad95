namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common/v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/common/v2", IsNullable=false)]
    public class Remarks {
        
        private Remark1[] remarkField;
        
        private ExtensionPoint extensionPointField;
        
        [System.Xml.Serialization.XmlElementAttribute("Remark")]
        public Remark1[] Remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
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
