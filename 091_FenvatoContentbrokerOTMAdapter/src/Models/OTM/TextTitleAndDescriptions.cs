namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/common/v3", IsNullable = false)]
    public class TextTitleAndDescriptions
    {

        private string[] textField;

        private ExtensionPoint extensionPointField;

        private string titleField;

        private TextFormat_Enum textFormat_EnumField;

        private bool textFormat_EnumFieldSpecified;

        private string[] languagesField;

        private string descriptionField;

        [System.Xml.Serialization.XmlElementAttribute("Text")]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint
        {
            get
            {
                return this.extensionPointField;
            }
            set
            {
                this.extensionPointField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextFormat_Enum textFormat_Enum
        {
            get
            {
                return this.textFormat_EnumField;
            }
            set
            {
                this.textFormat_EnumField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool textFormat_EnumSpecified
        {
            get
            {
                return this.textFormat_EnumFieldSpecified;
            }
            set
            {
                this.textFormat_EnumFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "language")]
        public string[] languages
        {
            get
            {
                return this.languagesField;
            }
            set
            {
                this.languagesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    }
}
