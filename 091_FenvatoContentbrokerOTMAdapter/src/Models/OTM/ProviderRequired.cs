namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    /// <summary>An airlines-specific status code specific to the itinerary's flight segment</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Status", Namespace="http://www.fenvato.com/schema/common/v2")]
    [System.Xml.Serialization.XmlRootAttribute("Status", Namespace="http://www.fenvato.com/schema/common/v2", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Status_Detail1))]
    public partial class Status1 {
        
        private Status_Fenvato1 fenvatoStatusField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        /// <summary>Airline-specific booking status (Fenvato specific implementation)</summary>
        public Status_Fenvato1 FenvatoStatus {
            get {
                return this.fenvatoStatusField;
            }
            set {
                this.fenvatoStatusField = value;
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
    }
    
    /// <summary>Detail status of an itinerary's flight segment</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Status_Detail", Namespace="http://www.fenvato.com/schema/common/v2")]
    [System.Xml.Serialization.XmlRootAttribute("StatusDetail", Namespace="http://www.fenvato.com/schema/common/v2", IsNullable=false)]
    public partial class Status_Detail1 : Status1 {
        
        private Status_Provider1 providerStatusField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        /// <summary>Provider specific booking status</summary>
        public Status_Provider1 ProviderStatus {
            get {
                return this.providerStatusField;
            }
            set {
                this.providerStatusField = value;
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
    
    /// <summary>An airlines-specific status code specific to the itinerary's flight segment</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/common/v3", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Status_Detail))]
    public partial class Status {
        
        private Status_Fenvato fenvatoStatusField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        /// <summary>Airline-specific booking status (Fenvato specific implementation)</summary>
        public Status_Fenvato FenvatoStatus {
            get {
                return this.fenvatoStatusField;
            }
            set {
                this.fenvatoStatusField = value;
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
    }
    
    /// <summary>Detail status of an itinerary's flight segment</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
    [System.Xml.Serialization.XmlRootAttribute("StatusDetail", Namespace="http://www.fenvato.com/schema/common/v3", IsNullable=false)]
    public partial class Status_Detail : Status {
        
        private Status_Provider providerStatusField;
        
        private ExtensionPoint extensionPoint_DetailField;
        
        /// <summary>Provider specific booking status</summary>
        public Status_Provider ProviderStatus {
            get {
                return this.providerStatusField;
            }
            set {
                this.providerStatusField = value;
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
