namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PricingModifiersAir_Detail))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class PricingModifiersAir {
        
        private FareModifiers fareModifiersSubGrpField;
        
        private TicketingInfo ticketingInfoSubGrpField;
        
        private FareSelection fareSelectionSubGrpField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        public FareModifiers FareModifiersSubGrp {
            get {
                return this.fareModifiersSubGrpField;
            }
            set {
                this.fareModifiersSubGrpField = value;
            }
        }
        
        public TicketingInfo TicketingInfoSubGrp {
            get {
                return this.ticketingInfoSubGrpField;
            }
            set {
                this.ticketingInfoSubGrpField = value;
            }
        }
        
        public FareSelection FareSelectionSubGrp {
            get {
                return this.fareSelectionSubGrpField;
            }
            set {
                this.fareSelectionSubGrpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary {
            get {
                return this.extensionPoint_SummaryField;
            }
            set {
                this.extensionPoint_SummaryField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("PricingModifiersAirDetail", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public class PricingModifiersAir_Detail : PricingModifiersAir {
        
        private MultiGDSSearchInfo[] multiGDSSearchInfoField;
        
        private ExtensionPoint extensionPoint_DetailField;

        private InventoryRequest_Enum inventoryRequestTypeField;
        
        private bool inventoryRequestTypeFieldSpecified;
        
        private BrandModifier_Enum brandModifierField;
        
        private bool brandModifierFieldSpecified;
        
        private bool forceSegmentSelectIndField;
        
        private bool forceSegmentSelectIndFieldSpecified;
        
        private bool returnServicesIndField;
        
        private bool returnServicesIndFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("MultiGDSSearchInfo")]
        public MultiGDSSearchInfo[] MultiGDSSearchInfo {
            get {
                return this.multiGDSSearchInfoField;
            }
            set {
                this.multiGDSSearchInfoField = value;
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
        public InventoryRequest_Enum inventoryRequestType {
            get {
                return this.inventoryRequestTypeField;
            }
            set {
                this.inventoryRequestTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inventoryRequestTypeSpecified {
            get {
                return this.inventoryRequestTypeFieldSpecified;
            }
            set {
                this.inventoryRequestTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BrandModifier_Enum brandModifier {
            get {
                return this.brandModifierField;
            }
            set {
                this.brandModifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool brandModifierSpecified {
            get {
                return this.brandModifierFieldSpecified;
            }
            set {
                this.brandModifierFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool forceSegmentSelectInd {
            get {
                return this.forceSegmentSelectIndField;
            }
            set {
                this.forceSegmentSelectIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool forceSegmentSelectIndSpecified {
            get {
                return this.forceSegmentSelectIndFieldSpecified;
            }
            set {
                this.forceSegmentSelectIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool returnServicesInd {
            get {
                return this.returnServicesIndField;
            }
            set {
                this.returnServicesIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool returnServicesIndSpecified {
            get {
                return this.returnServicesIndFieldSpecified;
            }
            set {
                this.returnServicesIndFieldSpecified = value;
            }
        }
    }
}
