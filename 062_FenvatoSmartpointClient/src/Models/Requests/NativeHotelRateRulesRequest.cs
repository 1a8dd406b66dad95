/*
 * Describes the XML request tree HotelRules_12, then HtlRulesMods, then RulesRequest, for
 * XmlSerializer. Every leaf value is carried as a string, so the caller formats dates, counts and
 * amounts itself. Only NativeRateRulesRequest's XmlRoot names the document element. The nested
 * classes' XmlRoot attributes apply only when those classes are serialized on their own; inside
 * the tree, their element names come from the XmlElement attributes on the parent properties.
 */
using System.Xml.Serialization;

namespace Fenvato.SmartpointClient.Models.Requests
{
    [XmlRoot(ElementName = "RulesRequest")]
    public class RulesRequest
    {
        /// <summary>
        /// A property left null is omitted from the serialized output rather than written as an
        /// empty element.
        /// </summary>
        [XmlElement(ElementName = "StartDt")]
        public string StartDt { get; set; }

        [XmlElement(ElementName = "EndDt")]
        public string EndDt { get; set; }

        [XmlElement(ElementName = "NumNights")]
        public string NumNights { get; set; }

        [XmlElement(ElementName = "NumPersons")]
        public string NumPersons { get; set; }

        [XmlElement(ElementName = "Vnd")]
        public string Vnd { get; set; }

        [XmlElement(ElementName = "HtlPropNum")]
        public string HtlPropNum { get; set; }

        [XmlElement(ElementName = "HtlCity")]
        public string HtlCity { get; set; }

        [XmlElement(ElementName = "BIC")]
        public string BIC { get; set; }

        [XmlElement(ElementName = "StoredCurrency")]
        public string StoredCurrency { get; set; }

        [XmlElement(ElementName = "StoredRateAmt")]
        public string StoredRateAmt { get; set; }

        [XmlElement(ElementName = "AltCurrency")]
        public string AltCurrency { get; set; }

        [XmlElement(ElementName = "CDNum")]
        public string CDNum { get; set; }

        [XmlElement(ElementName = "RateAccess")]
        public string RateAccess { get; set; }

        [XmlElement(ElementName = "RetHOVIInd")]
        public string RetHOVIInd { get; set; }

        [XmlElement(ElementName = "ConfNum")]
        public string ConfNum { get; set; }

        [XmlElement(ElementName = "RateCatInd")]
        public string RateCatInd { get; set; }
    }

    [XmlRoot(ElementName = "HtlRulesMods")]
    public class HtlRulesMods
    {
        [XmlElement(ElementName = "RulesRequest")]
        public RulesRequest RulesRequest { get; set; }
    }

    [XmlRoot(ElementName = "HotelRules_12")]
    public class NativeRateRulesRequest
    {
        [XmlElement(ElementName = "HtlRulesMods")]
        public HtlRulesMods HtlRulesMods { get; set; }
    }
}
