using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("OfferID", Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offer_Detail))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offer_Confirmed))]
    public class Offer_ID
    {

        private Identifier identifierField;

        private ProviderLocator providerLocatorField;

        private string idField;

        private string refField;

        public Identifier Identifier
        {
            get
            {
                return this.identifierField;
            }
            set
            {
                this.identifierField = value;
            }
        }

        public ProviderLocator ProviderLocator
        {
            get
            {
                return this.providerLocatorField;
            }
            set
            {
                this.providerLocatorField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "IDREF")]
        public string @ref
        {
            get
            {
                return this.refField;
            }
            set
            {
                this.refField = value;
            }
        }
    }
}
