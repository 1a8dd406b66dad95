using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    public class ReturnBrandedFares
    {

        private bool includeUpsellOptionsIndField;

        private bool includeUpsellOptionsIndFieldSpecified;

        private bool valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool includeUpsellOptionsInd
        {
            get
            {
                return this.includeUpsellOptionsIndField;
            }
            set
            {
                this.includeUpsellOptionsIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeUpsellOptionsIndSpecified
        {
            get
            {
                return this.includeUpsellOptionsIndFieldSpecified;
            }
            set
            {
                this.includeUpsellOptionsIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public bool Value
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
