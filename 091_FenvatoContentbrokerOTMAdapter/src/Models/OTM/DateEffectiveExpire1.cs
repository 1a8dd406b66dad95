namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DateEffectiveExpire", Namespace="http://www.fenvato.com/schema/finance/v6")]
    public class DateEffectiveExpire1 {
        
        private System.DateTime effectiveField;
        
        private bool effectiveFieldSpecified;
        
        private System.DateTime expireField;
        
        private bool expireFieldSpecified;
        
        private bool expireDateExclusiveIndField;
        
        private bool expireDateExclusiveIndFieldSpecified;
        
        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime effective {
            get {
                return this.effectiveField;
            }
            set {
                this.effectiveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool effectiveSpecified {
            get {
                return this.effectiveFieldSpecified;
            }
            set {
                this.effectiveFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime expire {
            get {
                return this.expireField;
            }
            set {
                this.expireField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expireSpecified {
            get {
                return this.expireFieldSpecified;
            }
            set {
                this.expireFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool expireDateExclusiveInd {
            get {
                return this.expireDateExclusiveIndField;
            }
            set {
                this.expireDateExclusiveIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expireDateExclusiveIndSpecified {
            get {
                return this.expireDateExclusiveIndFieldSpecified;
            }
            set {
                this.expireDateExclusiveIndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
