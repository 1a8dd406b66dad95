namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("FareModifiersDetail", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class FareModifiers_Detail : FareModifiers {
        
        private Account[] contractSummaryField;
        
        private Promotion[] promotionField;
        
        private ExemptTaxes exemptTaxesField;
        
        private ManualFareAdjustment[] manualFareAdjustmentField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        private FormOfPaymentType_Enum formOfPaymentTypeField;
        
        private bool formOfPaymentTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("ContractSummary")]
        public Account[] ContractSummary {
            get {
                return this.contractSummaryField;
            }
            set {
                this.contractSummaryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Promotion")]
        public Promotion[] Promotion {
            get {
                return this.promotionField;
            }
            set {
                this.promotionField = value;
            }
        }
        
        public ExemptTaxes ExemptTaxes {
            get {
                return this.exemptTaxesField;
            }
            set {
                this.exemptTaxesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ManualFareAdjustment")]
        public ManualFareAdjustment[] ManualFareAdjustment {
            get {
                return this.manualFareAdjustmentField;
            }
            set {
                this.manualFareAdjustmentField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FormOfPaymentType_Enum formOfPaymentType {
            get {
                return this.formOfPaymentTypeField;
            }
            set {
                this.formOfPaymentTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool formOfPaymentTypeSpecified {
            get {
                return this.formOfPaymentTypeFieldSpecified;
            }
            set {
                this.formOfPaymentTypeFieldSpecified = value;
            }
        }
    }
}
