namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offer_Confirmed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offer_Detail))]
    public partial class Offer : Offer_ID
    {
        [System.Xml.Serialization.XmlElementAttribute("Products")]
        public Products[] Products { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Price", typeof(Price))]
        [System.Xml.Serialization.XmlElementAttribute("PriceAir", typeof(Price_Air))]
        [System.Xml.Serialization.XmlElementAttribute("PriceAncillary", typeof(Price_Ancillary))]
        [System.Xml.Serialization.XmlElementAttribute("PriceHospitality", typeof(Price_Hospitality))]
        [System.Xml.Serialization.XmlElementAttribute("PriceID", typeof(Price_ID))]
        [System.Xml.Serialization.XmlElementAttribute("PriceItemized", typeof(Price_Itemized))]
        [System.Xml.Serialization.XmlElementAttribute("PriceVehicle", typeof(Price_Vehicle))]
        public Price_ID Item { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("TermsAndConditions", typeof(TermsAndConditions))]
        [System.Xml.Serialization.XmlElementAttribute("TermsAndConditionsAncillary", typeof(TermsAndConditions_Ancillary))]
        [System.Xml.Serialization.XmlElementAttribute("TermsAndConditionsHospitality", typeof(TermsAndConditions_Hospitality))]
        [System.Xml.Serialization.XmlElementAttribute("TermsAndConditionsID", typeof(TermsAndConditions_ID))]
        [System.Xml.Serialization.XmlElementAttribute("TermsAndConditionsTransport", typeof(TermsAndConditions_Transport))]
        [System.Xml.Serialization.XmlElementAttribute("TermsAndConditionsTransportDetail", typeof(TermsAndConditions_TransportDetail))]
        [System.Xml.Serialization.XmlElementAttribute("TermsAndConditionsVehicle", typeof(TermsAndConditions_Vehicle))]
        public TermsAndConditions_ID[] Items { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
        public NextSteps NextSteps { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nextResultReference { get; set; }
    }
}
