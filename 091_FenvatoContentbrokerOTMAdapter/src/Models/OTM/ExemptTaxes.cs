using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5", IsNullable = false)]
    public class ExemptTaxes
    {

        private string[] taxCategoryField;

        private string taxTerritoryField;

        private string[] countryCodesField;

        private string companyNameField;

        private bool allTaxesIndField;

        private bool allTaxesIndFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute("TaxCategory")]
        public string[] TaxCategory
        {
            get
            {
                return this.taxCategoryField;
            }
            set
            {
                this.taxCategoryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string taxTerritory
        {
            get
            {
                return this.taxTerritoryField;
            }
            set
            {
                this.taxTerritoryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] countryCodes
        {
            get
            {
                return this.countryCodesField;
            }
            set
            {
                this.countryCodesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string companyName
        {
            get
            {
                return this.companyNameField;
            }
            set
            {
                this.companyNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool allTaxesInd
        {
            get
            {
                return this.allTaxesIndField;
            }
            set
            {
                this.allTaxesIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allTaxesIndSpecified
        {
            get
            {
                return this.allTaxesIndFieldSpecified;
            }
            set
            {
                this.allTaxesIndFieldSpecified = value;
            }
        }
    }
}
