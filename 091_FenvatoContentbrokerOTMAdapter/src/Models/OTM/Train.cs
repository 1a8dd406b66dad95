namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>An identifier used to identify a provider's train service</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/rail/v3")]
    [System.Xml.Serialization.XmlRootAttribute("TrainID", Namespace="http://www.fenvato.com/schema/catalog/rail/v3", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Train))]
    public partial class Train_ID {
        
        private Identifier identifierField;
        
        private string idField;
        
        /// <summary>Common standard identifier format for identifying a transportation service</summary>
        public Identifier Identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
        /// <summary>An identifier used to represent a train service unit</summary>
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
    
    /// <summary>Common container element for characteristics that are unique to a transportation product type, such as an airline, hotel, car rental, or rail</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/rail/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/catalog/rail/v3", IsNullable=false)]
    public partial class Train : Train_ID {
        
        private Company_Name vendorField;
        
        private ExtensionPoint extensionPointField;
        
        /// <summary>The transportation provider (e.g. Amtrak, Metra)</summary>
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
