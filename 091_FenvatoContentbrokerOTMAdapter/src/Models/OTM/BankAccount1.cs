namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BankAccount", Namespace="http://www.fenvato.com/schema/finance/v6")]
    public class BankAccount1 {
        
        private List_BankAccountType_Enum_Base1 listBankAccountTypeField;
        
        private bool listBankAccountTypeFieldSpecified;
        
        private string listBankAccountTypeExtensionField;
        
        private string codeField;
        
        private string descriptionField;
        
        private string descriptionDetailField;
        
        private string sourceNameField;
        
        private string sourceURLField;
        
        private string resourceNameField;
        
        private string resourceURLField;
        
        private string uniqueIDField;
        
        private bool removalIndField;
        
        private bool removalIndFieldSpecified;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public List_BankAccountType_Enum_Base1 listBankAccountType {
            get {
                return this.listBankAccountTypeField;
            }
            set {
                this.listBankAccountTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool listBankAccountTypeSpecified {
            get {
                return this.listBankAccountTypeFieldSpecified;
            }
            set {
                this.listBankAccountTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string listBankAccountTypeExtension {
            get {
                return this.listBankAccountTypeExtensionField;
            }
            set {
                this.listBankAccountTypeExtensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string descriptionDetail {
            get {
                return this.descriptionDetailField;
            }
            set {
                this.descriptionDetailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sourceName {
            get {
                return this.sourceNameField;
            }
            set {
                this.sourceNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string sourceURL {
            get {
                return this.sourceURLField;
            }
            set {
                this.sourceURLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string resourceName {
            get {
                return this.resourceNameField;
            }
            set {
                this.resourceNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string resourceURL {
            get {
                return this.resourceURLField;
            }
            set {
                this.resourceURLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool removalInd {
            get {
                return this.removalIndField;
            }
            set {
                this.removalIndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool removalIndSpecified {
            get {
                return this.removalIndFieldSpecified;
            }
            set {
                this.removalIndFieldSpecified = value;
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
