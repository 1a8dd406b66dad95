namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("FlightDetail", Namespace = "http://www.fenvato.com/schema/catalog/air/v5", IsNullable = false)]
    public partial class Flight_Detail : Flight
    {
        public FlightOnTimePerformance OnTimePerformance { get; set; }

        public ProviderRequired_ID ProviderRequiredSubGrp { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string operatingCarrierFltNum { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string operatingCarrierName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string totalSegmentTime { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string totalGroundTime { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string journeyNumber { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ETicketing_Enum eTicketingEligibility { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eTicketingEligibilitySpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public System.DateTime effectiveDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool effectiveDateSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public System.DateTime discontinueDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discontinueDateSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SellAgreement_Enum linkSellAgreement { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool linkSellAgreementSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string generalTrafficRestrictions { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DayOfWeek_Enum[] flightFrequency { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool scheduleLevelCarrierInd { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool scheduleLevelCarrierIndSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool codeShareSrcInd { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codeShareSrcIndSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool displayOptionInd { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayOptionIndSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool changeOfGaugeInd { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool changeOfGaugeIndSpecified { get; set; }
    }
}
