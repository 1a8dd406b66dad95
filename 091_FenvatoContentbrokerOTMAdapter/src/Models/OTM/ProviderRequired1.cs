namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    /// <summary>A reference to a set of mandatory attributes for booking the transportation service unit (such as flight) from a service provider</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ProviderRequiredID", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProviderRequired))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProviderRequired_Apollo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProviderRequired_Elsavan))]
    public partial class ProviderRequired_ID {
        
        private string idField;
        
        /// <remarks/>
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
    
    /// <summary>A set of mandatory attributes for booking the transportation service unit (such as flight) from a service provider</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProviderRequired_Apollo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProviderRequired_Elsavan))]
    public partial class ProviderRequired : ProviderRequired_ID {
        
        private object itemField;
        
        private SellType_Enum sellTypeField;
        
        private bool sellTypeFieldSpecified;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        private CabinClass_Enum cabinClassField;
        
        private bool cabinClassFieldSpecified;
        
        /// <summary>Booking status</summary>
        [System.Xml.Serialization.XmlElementAttribute("Status", typeof(Status1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Status", typeof(Status), Namespace="http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("StatusDetail", typeof(Status_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("StatusDetail", typeof(Status_Detail), Namespace="http://www.fenvato.com/schema/common/v3")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <summary>This attribute is used to indicate the recommended booking method (sell type) by the brand.  The values are NeedConvert (Convert the all but the first segments hold to Need activity), Sell (Sell all segments), NeedInstant (Convert all segments held to Instant Confirm after sell).</summary>
        public SellType_Enum SellType {
            get {
                return this.sellTypeField;
            }
            set {
                this.sellTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SellTypeSpecified {
            get {
                return this.sellTypeFieldSpecified;
            }
            set {
                this.sellTypeFieldSpecified = value;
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
        public CabinClass_Enum cabinClass {
            get {
                return this.cabinClassField;
            }
            set {
                this.cabinClassField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cabinClassSpecified {
            get {
                return this.cabinClassFieldSpecified;
            }
            set {
                this.cabinClassFieldSpecified = value;
            }
        }
    }
    
    /// <summary>An Apollo host specific set of attributes for the itinerary's flight segment</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ProviderRequiredApollo", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public partial class ProviderRequired_Apollo : ProviderRequired {
        
        private ExtensionPoint extensionPoint_CustomField;
        
        private bool availabilityBypassIndField;
        
        private bool availabilityBypassIndFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
        
        /// <summary>When present with value="true", indicator to pass "A" field value in delimited path.</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool availabilityBypassInd {
            get {
                return this.availabilityBypassIndField;
            }
            set {
                this.availabilityBypassIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool availabilityBypassIndSpecified {
            get {
                return this.availabilityBypassIndFieldSpecified;
            }
            set {
                this.availabilityBypassIndFieldSpecified = value;
            }
        }
    }
    
    /// <summary>A Elsavan specific set of attributes for the itinerary's flight segment</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ProviderRequiredElsavan", Namespace="http://www.fenvato.com/schema/catalog/air/v5", IsNullable=false)]
    public partial class ProviderRequired_Elsavan : ProviderRequired {
        
        private SponsoredFlightLine sponsoredFlightLineField;
        
        private StopoverIgnoreIndicator_Enum stopoverIgnoreIndicatorField;
        
        private bool stopoverIgnoreIndicatorFieldSpecified;
        
        private string sellValidityPeriodField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        private bool participantCarrierIndField;
        
        private bool participantCarrierIndFieldSpecified;
        
        /// <remarks/>
        public SponsoredFlightLine SponsoredFlightLine {
            get {
                return this.sponsoredFlightLineField;
            }
            set {
                this.sponsoredFlightLineField = value;
            }
        }
        
        /// <remarks/>
        public StopoverIgnoreIndicator_Enum StopoverIgnoreIndicator {
            get {
                return this.stopoverIgnoreIndicatorField;
            }
            set {
                this.stopoverIgnoreIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StopoverIgnoreIndicatorSpecified {
            get {
                return this.stopoverIgnoreIndicatorFieldSpecified;
            }
            set {
                this.stopoverIgnoreIndicatorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string SellValidityPeriod {
            get {
                return this.sellValidityPeriodField;
            }
            set {
                this.sellValidityPeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool participantCarrierInd {
            get {
                return this.participantCarrierIndField;
            }
            set {
                this.participantCarrierIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool participantCarrierIndSpecified {
            get {
                return this.participantCarrierIndFieldSpecified;
            }
            set {
                this.participantCarrierIndFieldSpecified = value;
            }
        }
    }
}
