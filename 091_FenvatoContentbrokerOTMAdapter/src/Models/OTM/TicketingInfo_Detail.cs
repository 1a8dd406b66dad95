using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("TicketingInfoDetail", Namespace = "http://www.fenvato.com/schema/catalog/air/v5", IsNullable = false)]
    public class TicketingInfo_Detail : TicketingInfo
    {

        private ExtensionPoint extensionPoint_DetailField;

        private string filedCurrencyField;

        private string countryOfSalesField;

        private string countryOfTicketingField;

        private string overrideCarrierField;

        private Eticketability_Enum eTicketabilityField;

        private bool eTicketabilityFieldSpecified;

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
        public string filedCurrency
        {
            get
            {
                return this.filedCurrencyField;
            }
            set
            {
                this.filedCurrencyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string countryOfSales
        {
            get
            {
                return this.countryOfSalesField;
            }
            set
            {
                this.countryOfSalesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string countryOfTicketing
        {
            get
            {
                return this.countryOfTicketingField;
            }
            set
            {
                this.countryOfTicketingField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string overrideCarrier
        {
            get
            {
                return this.overrideCarrierField;
            }
            set
            {
                this.overrideCarrierField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Eticketability_Enum eTicketability
        {
            get
            {
                return this.eTicketabilityField;
            }
            set
            {
                this.eTicketabilityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eTicketabilitySpecified
        {
            get
            {
                return this.eTicketabilityFieldSpecified;
            }
            set
            {
                this.eTicketabilityFieldSpecified = value;
            }
        }
    }



}
