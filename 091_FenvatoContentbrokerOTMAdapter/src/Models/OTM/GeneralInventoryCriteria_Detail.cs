namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("GeneralInventoryCriteriaDetail", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class GeneralInventoryCriteria_Detail : GeneralInventoryCriteria {
        
        private ConnectionModifier midpointSpecificationField;
        
        private AirportOrCity[] midpointField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        private string journeyNumberField;
        
        private string seqNumInJourneyField;
        
        public ConnectionModifier MidpointSpecification {
            get {
                return this.midpointSpecificationField;
            }
            set {
                this.midpointSpecificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Midpoint")]
        public AirportOrCity[] Midpoint {
            get {
                return this.midpointField;
            }
            set {
                this.midpointField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail {
            get {
                return this.extensionPoint_DetailField;
            }
            set {
                this.extensionPoint_DetailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string journeyNumber {
            get {
                return this.journeyNumberField;
            }
            set {
                this.journeyNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string seqNumInJourney {
            get {
                return this.seqNumInJourneyField;
            }
            set {
                this.seqNumInJourneyField = value;
            }
        }
    }
}
