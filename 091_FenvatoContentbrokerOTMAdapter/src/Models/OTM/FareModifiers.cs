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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FareModifiers_Detail))]
    public class FareModifiers
    {

        private Account[] accountSummaryField;

        private ExtensionPoint extensionPoint_SummaryField;

        [System.Xml.Serialization.XmlElementAttribute("AccountSummary")]
        public Account[] AccountSummary
        {
            get
            {
                return this.accountSummaryField;
            }
            set
            {
                this.accountSummaryField = value;
            }
        }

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
    }
}
