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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FareSelection_Detail))]
    public class FareSelection
    {

        private ExtensionPoint extensionPoint_SummaryField;

        private FaresFilter fareTypeField;

        private bool fareTypeFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary
        {
            get
            {
                return this.extensionPoint_SummaryField;
            }
            set
            {
                this.extensionPoint_SummaryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FaresFilter fareType
        {
            get
            {
                return this.fareTypeField;
            }
            set
            {
                this.fareTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fareTypeSpecified
        {
            get
            {
                return this.fareTypeFieldSpecified;
            }
            set
            {
                this.fareTypeFieldSpecified = value;
            }
        }
    }
}
