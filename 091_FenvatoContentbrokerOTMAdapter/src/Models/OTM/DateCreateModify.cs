namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
    public class DateCreateModify
    {

        private string creatorIDField;

        private System.DateTime lastModifyField;

        private bool lastModifyFieldSpecified;

        private string lastModifierIDField;

        private System.DateTime purgeField;

        private bool purgeFieldSpecified;

        private System.DateTime valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string creatorID
        {
            get
            {
                return this.creatorIDField;
            }
            set
            {
                this.creatorIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime lastModify
        {
            get
            {
                return this.lastModifyField;
            }
            set
            {
                this.lastModifyField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastModifySpecified
        {
            get
            {
                return this.lastModifyFieldSpecified;
            }
            set
            {
                this.lastModifyFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lastModifierID
        {
            get
            {
                return this.lastModifierIDField;
            }
            set
            {
                this.lastModifierIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public System.DateTime purge
        {
            get
            {
                return this.purgeField;
            }
            set
            {
                this.purgeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool purgeSpecified
        {
            get
            {
                return this.purgeFieldSpecified;
            }
            set
            {
                this.purgeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public System.DateTime Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
