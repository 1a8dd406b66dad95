namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("OfferDetail", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public class Offer_Detail : Offer {
        
        private PointOfSale item1Field;
        
        private Company_Name vendorField;
        
        private ExtensionPoint extensionPoint_DetailField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PointOfSale", typeof(PointOfSale))]
        [System.Xml.Serialization.XmlElementAttribute("PointOfSaleDetail", typeof(PointOfSale_Detail))]
        public PointOfSale Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
        
        /// <remarks/>
        public Company_Name Vendor {
            get {
                return this.vendorField;
            }
            set {
                this.vendorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail {
            get {
                return this.extensionPoint_DetailField;
            }
            set {
                this.extensionPoint_DetailField = value;
            }
        }
    }
}
