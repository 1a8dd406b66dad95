namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ThreeDomainSecurity", Namespace="http://www.fenvato.com/schema/finance/v6")]
    [System.Xml.Serialization.XmlRootAttribute("ThreeDomainSecurity", Namespace="http://www.fenvato.com/schema/finance/v6", IsNullable=false)]
    public class ThreeDomainSecurity1 {
        
        private ThreeDomainSecurity_Gateway1 threeDomainSecurity_GatewayField;
        
        private ThreeDomainSecurity_Results1 threeDomainSecurity_ResultsField;
        
        private ExtensionPoint extensionPointField;

        public ThreeDomainSecurity_Gateway1 ThreeDomainSecurity_Gateway {
            get {
                return this.threeDomainSecurity_GatewayField;
            }
            set {
                this.threeDomainSecurity_GatewayField = value;
            }
        }
        
        public ThreeDomainSecurity_Results1 ThreeDomainSecurity_Results {
            get {
                return this.threeDomainSecurity_ResultsField;
            }
            set {
                this.threeDomainSecurity_ResultsField = value;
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
