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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Account_Detail))]
    public class Account
    {

        private ExtensionPoint extensionPoint_SummaryField;

        private string[] codeField;

        private string supplierCodeField;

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
        public string[] code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string supplierCode
        {
            get
            {
                return this.supplierCodeField;
            }
            set
            {
                this.supplierCodeField = value;
            }
        }
    }
}
