namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("AirTravelCriteriaGeneral", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class AirTravelCriteria_General : AirTravelCriteria {
        
        private GeneralInventoryCriteria generalInventoryCriteriaSubGrpField;
        
        private ExtensionPoint extensionPointField;
        
        public GeneralInventoryCriteria GeneralInventoryCriteriaSubGrp {
            get {
                return this.generalInventoryCriteriaSubGrpField;
            }
            set {
                this.generalInventoryCriteriaSubGrpField = value;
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
