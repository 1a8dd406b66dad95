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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TicketingInfo_Detail))]
    public class TicketingInfo
    {

        private ExtensionPoint extensionPoint_SummaryField;

        private string currencyTypeField;

        private bool eTicketOnlyIndField;

        private bool eTicketOnlyIndFieldSpecified;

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
        public string currencyType
        {
            get
            {
                return this.currencyTypeField;
            }
            set
            {
                this.currencyTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool eTicketOnlyInd
        {
            get
            {
                return this.eTicketOnlyIndField;
            }
            set
            {
                this.eTicketOnlyIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eTicketOnlyIndSpecified
        {
            get
            {
                return this.eTicketOnlyIndFieldSpecified;
            }
            set
            {
                this.eTicketOnlyIndFieldSpecified = value;
            }
        }
    }
}
