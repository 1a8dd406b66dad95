using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("AccountDetail", Namespace = "http://www.fenvato.com/schema/catalog/air/v5", IsNullable = false)]
    public class Account_Detail : Account
    {

        private ExtensionPoint extensionPoint_DetailField;

        private string descriptionField;

        private string providerCodeField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail
        {
            get
            {
                return this.extensionPoint_DetailField;
            }
            set
            {
                this.extensionPoint_DetailField = value;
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
    }
}
