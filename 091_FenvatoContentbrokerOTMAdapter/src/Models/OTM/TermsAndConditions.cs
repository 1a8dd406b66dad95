namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TermsAndConditions", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_TransportDetail))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_Transport))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_Ancillary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_Vehicle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_Hospitality))]
    public class TermsAndConditions : TermsAndConditions_ID {
        
        private TextParagraph[] textParagraphField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TextParagraph", Namespace="http://www.fenvato.com/schema/common/v3")]
        public TextParagraph[] TextParagraph {
            get {
                return this.textParagraphField;
            }
            set {
                this.textParagraphField = value;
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TermsAndConditionsID", Namespace="http://www.fenvato.com/schema/catalog/v5", IsNullable=false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_TransportDetail))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_Transport))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_Ancillary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_Vehicle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TermsAndConditions_Hospitality))]
    public class TermsAndConditions_ID {
        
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
}
