/*
 * Maps the HotelRules_12 response document onto classes for XmlSerializer deserialization.
 * NativeRateRulesResponse holds one HtlRules element, which groups a hotel type, a common header,
 * currency info, a list of rule text entries, payment terms and an error block. Every leaf value
 * arrives as an unparsed string, so callers convert dates, counts and amounts themselves. An
 * element absent from the XML leaves its property null, and an element whose name matches no
 * property is skipped by the serializer instead of failing the read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenvato.SmartpointClient.Models.Responses
{
    [XmlRoot(ElementName = "HotelType")]
    public class HotelType
    {
        [XmlElement(ElementName = "HtlTypeInd")]
        public string HtlTypeInd { get; set; }
    }

    [XmlRoot(ElementName = "HotelCommonHeader")]
    public class HotelCommonHeader
    {
        [XmlElement(ElementName = "StartDt")]
        public string StartDt { get; set; }

        [XmlElement(ElementName = "EndDt")]
        public string EndDt { get; set; }

        [XmlElement(ElementName = "NumNights")]
        public string NumNights { get; set; }

        [XmlElement(ElementName = "Vnd")]
        public string Vnd { get; set; }

        [XmlElement(ElementName = "HtlPropNum")]
        public string HtlPropNum { get; set; }

        [XmlElement(ElementName = "BIC")]
        public string BIC { get; set; }

        [XmlElement(ElementName = "NumPersons")]
        public string NumPersons { get; set; }
    }

    [XmlRoot(ElementName = "HotelCurrencyInfo")]
    public class HotelCurrencyInfo
    {
        [XmlElement(ElementName = "StoredCurrency")]
        public string StoredCurrency { get; set; }

        /// <summary>
        /// StoredDecPos and AltDecPos stay as raw strings; no member here combines them with any
        /// amount.
        /// </summary>
        [XmlElement(ElementName = "StoredDecPos")]
        public string StoredDecPos { get; set; }

        [XmlElement(ElementName = "AltCurrency")]
        public string AltCurrency { get; set; }

        [XmlElement(ElementName = "AltDecPos")]
        public string AltDecPos { get; set; }

        [XmlElement(ElementName = "TotNumItems")]
        public string TotNumItems { get; set; }
    }

    [XmlRoot(ElementName = "HotelRuleTypeInfo")]
    public class HotelRuleTypeInfo
    {
        [XmlElement(ElementName = "RuleTypeInd")]
        public string RuleTypeInd { get; set; }

        [XmlElement(ElementName = "Text")]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "HotelPayment")]
    public class HotelPayment
    {
        /// <summary>
        /// The amount, date and time fields of the payment terms are raw strings, so an empty or
        /// malformed value only surfaces when a caller parses it.
        /// </summary>
        [XmlElement(ElementName = "IndexNum")]
        public string IndexNum { get; set; }

        [XmlElement(ElementName = "CredRequired")]
        public string CredRequired { get; set; }

        [XmlElement(ElementName = "AmtInd")]
        public string AmtInd { get; set; }

        [XmlElement(ElementName = "PmtDt")]
        public string PmtDt { get; set; }

        [XmlElement(ElementName = "PmtTm")]
        public string PmtTm { get; set; }

        [XmlElement(ElementName = "TmOffsetInd")]
        public string TmOffsetInd { get; set; }

        [XmlElement(ElementName = "TmOffset")]
        public string TmOffset { get; set; }

        [XmlElement(ElementName = "HoldExpTm")]
        public string HoldExpTm { get; set; }

        [XmlElement(ElementName = "Amt")]
        public string Amt { get; set; }
    }

    [XmlRoot(ElementName = "ErrMsg")]
    public class ErrMsg
    {
        [XmlElement(ElementName = "Msg")]
        public string Msg { get; set; }

        [XmlElement(ElementName = "Num")]
        public string Num { get; set; }

        [XmlElement(ElementName = "ErrSeverityInd")]
        public string ErrSeverityInd { get; set; }
    }

    [XmlRoot(ElementName = "ErrMsgAry")]
    public class ErrMsgAry
    {
        /// <summary>
        /// XmlElement on a List means there is no per-item wrapper: each repeated ErrMsg child
        /// becomes one list entry, in document order.
        /// </summary>
        [XmlElement(ElementName = "ErrMsg")]
        public List<ErrMsg> ErrMsg { get; set; }
    }

    [XmlRoot(ElementName = "HotelError")]
    public class HotelError
    {
        [XmlElement(ElementName = "ErrMsgAry")]
        public ErrMsgAry ErrMsgAry { get; set; }
    }

    [XmlRoot(ElementName = "HtlRules")]
    public class HtlRules
    {
        [XmlElement(ElementName = "HotelType")]
        public HotelType HotelType { get; set; }

        [XmlElement(ElementName = "HotelCommonHeader")]
        public HotelCommonHeader HotelCommonHeader { get; set; }

        [XmlElement(ElementName = "HotelCurrencyInfo")]
        public HotelCurrencyInfo HotelCurrencyInfo { get; set; }

        /// <summary>
        /// Repeated HotelRuleTypeInfo elements directly under HtlRules fill this list, one entry
        /// per element in document order, with no wrapper element around them.
        /// </summary>
        [XmlElement(ElementName = "HotelRuleTypeInfo")]
        public List<HotelRuleTypeInfo> HotelRuleTypeInfo { get; set; }
        [XmlElement(ElementName = "HotelPayment")]
        public HotelPayment HotelPayment { get; set; }

        /// <summary>
        /// HotelError sits beside the rule data in the same HtlRules element, so one response can
        /// carry both rules and error messages; nothing here chooses between them.
        /// </summary>
        [XmlElement(ElementName = "HotelError")]
        public HotelError HotelError { get; set; }
    }

    /// <summary>
    /// Uses the same HotelRules_12 root name as the request type, so that element name is read into
    /// this class when a response is deserialized.
    /// </summary>
    [XmlRoot(ElementName = "HotelRules_12")]
    public class NativeRateRulesResponse
    {
        [XmlElement(ElementName = "HtlRules")]
        public HtlRules HtlRules { get; set; }
    }
}
