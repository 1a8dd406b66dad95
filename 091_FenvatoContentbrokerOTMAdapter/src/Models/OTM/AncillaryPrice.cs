namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/ancillary/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/ancillary/v3", IsNullable = false)]
    public class AncillaryPrice
    {

        private CurrencyAmount unitTotalField;

        private CurrencyAmount unitBaseField;

        private ExtensionPoint extensionPointField;

        private string descriptionField;

        private bool aproximateIndField;

        private bool aproximateIndFieldSpecified;

        private bool negativeIndField;

        private bool negativeIndFieldSpecified;

        public CurrencyAmount UnitTotal
        {
            get
            {
                return this.unitTotalField;
            }
            set
            {
                this.unitTotalField = value;
            }
        }

        public CurrencyAmount UnitBase
        {
            get
            {
                return this.unitBaseField;
            }
            set
            {
                this.unitBaseField = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool aproximateInd
        {
            get
            {
                return this.aproximateIndField;
            }
            set
            {
                this.aproximateIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool aproximateIndSpecified
        {
            get
            {
                return this.aproximateIndFieldSpecified;
            }
            set
            {
                this.aproximateIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool negativeInd
        {
            get
            {
                return this.negativeIndField;
            }
            set
            {
                this.negativeIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool negativeIndSpecified
        {
            get
            {
                return this.negativeIndFieldSpecified;
            }
            set
            {
                this.negativeIndFieldSpecified = value;
            }
        }
    }
}
