using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    public class MultiGDSSearchInfo
    {

        private FaresFilter typeField;

        private bool typeFieldSpecified;

        private string providerCodeField;

        private string[] privateFareCodeField;

        private bool defaultProviderIndField;

        private bool defaultProviderIndFieldSpecified;

        private bool privateFareCodeOnlyIndField;

        private bool privateFareCodeOnlyIndFieldSpecified;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FaresFilter type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string providerCode
        {
            get
            {
                return this.providerCodeField;
            }
            set
            {
                this.providerCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] privateFareCode
        {
            get
            {
                return this.privateFareCodeField;
            }
            set
            {
                this.privateFareCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool defaultProviderInd
        {
            get
            {
                return this.defaultProviderIndField;
            }
            set
            {
                this.defaultProviderIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defaultProviderIndSpecified
        {
            get
            {
                return this.defaultProviderIndFieldSpecified;
            }
            set
            {
                this.defaultProviderIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool privateFareCodeOnlyInd
        {
            get
            {
                return this.privateFareCodeOnlyIndField;
            }
            set
            {
                this.privateFareCodeOnlyIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool privateFareCodeOnlyIndSpecified
        {
            get
            {
                return this.privateFareCodeOnlyIndFieldSpecified;
            }
            set
            {
                this.privateFareCodeOnlyIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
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
