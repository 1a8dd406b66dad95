namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PointOfSale_Detail))]
    public class PointOfSale {
        
        private Currency defaultCurrencyField;
        
        private AirportOrCity agencyCityField;
        
        private string tierLevelField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private string pseudoCityCodeField;
        
        private string providerCodeField;
        
        private string agentSignOnField;
        
        private int erspUserIDField;
        
        private bool erspUserIDFieldSpecified;
        
        private string airlineVendorField;
        
        private string countryField;
        
        private string agencyCode_IATAField;
        
        private bool overridePCCIndField;
        
        private bool overridePCCIndFieldSpecified;

        /// <remarks/>
        public Currency DefaultCurrency {
            get {
                return this.defaultCurrencyField;
            }
            set {
                this.defaultCurrencyField = value;
            }
        }
        
        /// <remarks/>
        public AirportOrCity AgencyCity {
            get {
                return this.agencyCityField;
            }
            set {
                this.agencyCityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string TierLevel {
            get {
                return this.tierLevelField;
            }
            set {
                this.tierLevelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary {
            get {
                return this.extensionPoint_SummaryField;
            }
            set {
                this.extensionPoint_SummaryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pseudoCityCode {
            get {
                return this.pseudoCityCodeField;
            }
            set {
                this.pseudoCityCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string providerCode {
            get {
                return this.providerCodeField;
            }
            set {
                this.providerCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string agentSignOn {
            get {
                return this.agentSignOnField;
            }
            set {
                this.agentSignOnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int erspUserID {
            get {
                return this.erspUserIDField;
            }
            set {
                this.erspUserIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool erspUserIDSpecified {
            get {
                return this.erspUserIDFieldSpecified;
            }
            set {
                this.erspUserIDFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string airlineVendor {
            get {
                return this.airlineVendorField;
            }
            set {
                this.airlineVendorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string agencyCode_IATA {
            get {
                return this.agencyCode_IATAField;
            }
            set {
                this.agencyCode_IATAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool overridePCCInd {
            get {
                return this.overridePCCIndField;
            }
            set {
                this.overridePCCIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool overridePCCIndSpecified {
            get {
                return this.overridePCCIndFieldSpecified;
            }
            set {
                this.overridePCCIndFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("PointOfSaleDetail", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    public class PointOfSale_Detail : PointOfSale {
        
        private POS_BookingChannel_ID itemField;
        
        private POS_Requestor_ID item1Field;
        
        private ExtensionPoint extensionPoint_DetailField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("POS_BookingChannel", typeof(POS_BookingChannel))]
        [System.Xml.Serialization.XmlElementAttribute("POS_BookingChannelID", typeof(POS_BookingChannel_ID))]
        public POS_BookingChannel_ID Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("POS_Requestor", typeof(POS_Requestor))]
        [System.Xml.Serialization.XmlElementAttribute("POS_RequestorID", typeof(POS_Requestor_ID))]
        public POS_Requestor_ID Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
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
