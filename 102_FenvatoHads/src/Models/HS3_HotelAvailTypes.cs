/*
 * These types shape the HS3 hotel availability request and the response parts for
 * System.Xml.Serialization. Every type is bound to the HS3 namespace, so element names must match
 * it on both reading and writing. The request root carries the searching agency and a
 * HotelSearchCriteriaType, and the response's HotelStays repeats that same type as SearchCriteria.
 * The answer nests HotelStay, then RoomStays, then RoomStay, then one RatePlanType, which holds
 * its price, commission, guarantee and cancel parts. Properties marked XmlAttribute map to XML
 * attributes, and the rest map to child elements.
 */
using System;
using System.Xml.Serialization;

namespace Fenvato.Hads.Models
{
    // The availability request (HS3_HotelAvailRQ) and the parts of the response that
    // HS3_HotelAvailRSModel.cs names but does not hold. All elements are in the HS3 namespace.

    /// <summary>
    /// Availability request: the requesting agency (Source) and what is searched for.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    [XmlRoot(Namespace = "http://www.fenvato.com/HS3", IsNullable = false)]
    public class HS3_HotelAvailRQ
    {
        public SourceType Source { get; set; }

        public HotelSearchCriteriaType HotelSearchCriteria { get; set; }

        [XmlAttribute]
        public string EchoToken { get; set; }

        /// <summary>
        /// The serializer writes the enum member's name, "Test" or "Production"; any other text
        /// fails deserialization.
        /// </summary>
        [XmlAttribute]
        public HS3_HotelAvailRQTarget Target { get; set; }

        /// <summary>
        /// Value-type attributes with no matching Specified property are always written, so Version
        /// 0 and false flags still appear in the XML.
        /// </summary>
        [XmlAttribute]
        public decimal Version { get; set; }

        [XmlAttribute]
        public bool ExactMatchOnly { get; set; }

        [XmlAttribute]
        public bool SearchLiveOnly { get; set; }

        /// <summary>
        /// How long the service may wait for the hotels' answers, in milliseconds.
        /// </summary>
        [XmlAttribute]
        public int MaxWaitTime { get; set; }

        /// <summary>
        /// A byte holds 0 to 255, so a value such as 300 in a reply fails to deserialize rather
        /// than wrapping.
        /// </summary>
        [XmlAttribute]
        public byte NumberOfRatePlans { get; set; }

        [XmlAttribute]
        public string CorrelationId { get; set; }
    }

    /// <summary>
    /// The request and response targets are separate anonymous types with the same two members; a
    /// value passes from one to the other only by name or by cast.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public enum HS3_HotelAvailRQTarget
    {
        Test,
        Production
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public enum HS3_HotelAvailRSTarget
    {
        Test,
        Production
    }

    /// <summary>
    /// Written and read as the literal member names "Yes" and "No".
    /// </summary>
    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public enum YesNoType
    {
        Yes,
        No
    }

    /// <summary>
    /// The hotels, the stay, the room and the rate plans searched for. The response repeats it.
    /// </summary>
    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class HotelSearchCriteriaType
    {
        /// <summary>
        /// With XmlElement on an array, each hotel is a repeated HotelRef element directly under
        /// the criteria, with no wrapper; a null array writes no element.
        /// </summary>
        [XmlElement("HotelRef")]
        public HotelRefType[] HotelRef { get; set; }

        public DateRangeType StayDateRange { get; set; }

        public RoomStayCandidateType RoomStayCandidate { get; set; }

        /// <summary>
        /// XmlArrayItem gives a RatePlanCandidates wrapper element holding one RatePlanCandidate
        /// child per entry.
        /// </summary>
        [XmlArrayItem("RatePlanCandidate", IsNullable = false)]
        public RatePlanCandidateType[] RatePlanCandidates { get; set; }
    }

    /// <summary>
    /// A hotel by chain and hotel code; MoreRateToken asks for the next page of its rates.
    /// </summary>
    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class HotelRefType
    {
        [XmlAttribute]
        public string ChainCode { get; set; }

        [XmlAttribute]
        public string HotelCode { get; set; }

        [XmlAttribute]
        public string MoreRateToken { get; set; }
    }

    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class DateRangeType
    {
        /// <summary>
        /// DataType "date" writes only the date part, and the time of day of the DateTime is
        /// dropped.
        /// </summary>
        [XmlAttribute(DataType = "date")]
        public DateTime Start { get; set; }

        [XmlAttribute(DataType = "date")]
        public DateTime End { get; set; }
    }

    /// <summary>
    /// A rate access code (RatePlanCode) or a rate category (RatePlanType) asked for.
    /// </summary>
    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class RatePlanCandidateType
    {
        [XmlAttribute]
        public string RatePlanCode { get; set; }

        [XmlAttribute]
        public string RatePlanType { get; set; }
    }

    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class RoomAmenityType
    {
        [XmlAttribute]
        public string Code { get; set; }

        /// <summary>
        /// Quantity is kept as the raw attribute text and is not parsed as a number.
        /// </summary>
        [XmlAttribute]
        public string Quantity { get; set; }
    }

    /// <summary>
    /// The hotels answered, with the search criteria they were answered for.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class HS3_HotelAvailRSHotelStays
    {
        /// <summary>
        /// Each hotel answered is a repeated HotelStay element with no wrapper, matched to this
        /// array in document order.
        /// </summary>
        [XmlElement("HotelStay")]
        public HotelStaysTypeHotelStay[] HotelStay { get; set; }

        /// <summary>
        /// This has the same type as the request's criteria, so the criteria that came back can be
        /// compared field by field with those sent.
        /// </summary>
        public HotelSearchCriteriaType SearchCriteria { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class HotelStaysTypeHotelStay
    {
        public HotelStaysTypeHotelStayHotelInfo HotelInfo { get; set; }

        public HotelStaysTypeHotelStayRoomStays RoomStays { get; set; }

        /// <summary>
        /// Errors for this hotel; code "102" means its answer timed out.
        /// </summary>
        [XmlArrayItem("Exception", IsNullable = false)]
        public ExceptionMessagesTypeException[] ExceptionMessages { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class HotelStaysTypeHotelStayHotelInfo
    {
        [XmlAttribute]
        public string ChainCode { get; set; }

        [XmlAttribute]
        public string HotelCode { get; set; }
    }

    /// <summary>
    /// The rates of a hotel. MoreRatesExistInd "Y" says that MoreRateToken gives the next page.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class HotelStaysTypeHotelStayRoomStays
    {
        [XmlElement("RoomStay")]
        public HotelStaysTypeHotelStayRoomStaysRoomStay[] RoomStay { get; set; }

        /// <summary>
        /// NumOfRates is the raw attribute text; it need not equal the length of the RoomStay
        /// array.
        /// </summary>
        [XmlAttribute]
        public string NumOfRates { get; set; }

        [XmlAttribute]
        public string MoreRatesExistInd { get; set; }

        [XmlAttribute]
        public string MoreRateToken { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class HotelStaysTypeHotelStayRoomStaysRoomStay
    {
        /// <summary>
        /// Each RoomStay holds a single rate plan, so several rates arrive as several RoomStay
        /// elements.
        /// </summary>
        public RatePlanType RatePlans { get; set; }
    }

    /// <summary>
    /// One rate: its codes, what it includes, its price, commission, guarantee, beds and
    /// cancellation.
    /// </summary>
    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class RatePlanType
    {
        public RatePlanTypeInclusions Inclusions { get; set; }

        public RatePlanTypeRate Rate { get; set; }

        public RatePlanTypeCommission Commission { get; set; }

        /// <summary>
        /// Guarantee, RoomAmenity and Cancel are repeated elements with no wrapper, so a rate with
        /// none of them leaves the array null.
        /// </summary>
        [XmlElement("Guarantee")]
        public RatePlanTypeGuarantee[] Guarantee { get; set; }

        [XmlElement("RoomAmenity")]
        public RoomAmenityType[] RoomAmenity { get; set; }

        [XmlElement("Cancel")]
        public RatePlanTypeCancel[] Cancel { get; set; }

        [XmlAttribute]
        public string BookingCode { get; set; }

        [XmlAttribute]
        public string RatePlanCode { get; set; }

        [XmlAttribute]
        public string RatePlanID { get; set; }

        /// <summary>
        /// The rate category.
        /// </summary>
        [XmlAttribute("RatePlanType")]
        public string RatePlanType1 { get; set; }

        /// <summary>
        /// The indicator is kept as raw text and is not parsed into a flag.
        /// </summary>
        [XmlAttribute]
        public string RateChangeIndicator { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class RatePlanTypeInclusions
    {
        /// <summary>
        /// This is read as an XML boolean, so "true", "false", "1" or "0" are accepted; other text
        /// fails deserialization.
        /// </summary>
        [XmlAttribute]
        public bool SmokingRoomIndicator { get; set; }

        /// <summary>
        /// Unlike the smoking flag, this stays as the raw string sent.
        /// </summary>
        [XmlAttribute]
        public string BreakfastIncluded { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class RatePlanTypeRate
    {
        /// <summary>
        /// Each RateDescription element's text becomes one entry, in document order.
        /// </summary>
        [XmlElement("RateDescription")]
        public string[] RateDescriptions { get; set; }

        public RatePlanTypeRateTotal Total { get; set; }

        /// <summary>
        /// The nightly amounts, each for its number of nights.
        /// </summary>
        [XmlElement("Base")]
        public AmountTypeBase[] Base { get; set; }

        [XmlAttribute]
        public string ISOCurrency { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class RatePlanTypeRateTotal
    {
        public TaxesType Taxes { get; set; }

        /// <summary>
        /// Both totals are parsed as decimals in XML number form, without regard to the currency's
        /// decimal places.
        /// </summary>
        [XmlAttribute]
        public decimal AmountBeforeTax { get; set; }

        [XmlAttribute]
        public decimal AmountAfterTax { get; set; }
    }

    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class TaxesType
    {
        /// <summary>
        /// The total taxes are held on their own attribute and are not derived from the two totals
        /// above.
        /// </summary>
        [XmlAttribute]
        public decimal TotalTaxes { get; set; }
    }

    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class AmountTypeBase
    {
        [XmlAttribute]
        public decimal AmountBeforeTax { get; set; }

        /// <summary>
        /// DecimalPlaces and NumberOfNights stay as raw strings, and the serializer does not apply
        /// them to AmountBeforeTax.
        /// </summary>
        [XmlAttribute]
        public string DecimalPlaces { get; set; }

        [XmlAttribute]
        public string NumberOfNights { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class RatePlanTypeCommission
    {
        [XmlAttribute]
        public YesNoType Indicator { get; set; }

        /// <summary>
        /// Percent is parsed as a decimal only when the attribute is present.
        /// </summary>
        [XmlAttribute]
        public decimal Percent { get; set; }

        /// <summary>
        /// This follows the serializer's Specified convention. When it is false, Percent is not
        /// written; for example, Percent 10 with PercentSpecified false writes no Percent
        /// attribute. On reading, it turns true only when the attribute exists.
        /// </summary>
        [XmlIgnore]
        public bool PercentSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class RatePlanTypeGuarantee
    {
        /// <summary>
        /// The attribute is always written, with None as the default value, and incoming text must
        /// match a member name exactly.
        /// </summary>
        [XmlAttribute]
        public RatePlanTypeGuaranteeGuaranteeType GuaranteeType { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public enum RatePlanTypeGuaranteeGuaranteeType
    {
        None,
        GuaranteeRequired,
        DepositRequired,
        Deposit,
        PrePay
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class RatePlanTypeCancel
    {
        /// <summary>
        /// "N" when the rate can be cancelled.
        /// </summary>
        [XmlAttribute]
        public string NonRefundable { get; set; }
    }

    /// <summary>
    /// A conversion of the rates' currency into the currency asked for.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class HS3_HotelAvailRSCurrencyConversion
    {
        [XmlAttribute]
        public string SourceCurrencyCode { get; set; }

        [XmlAttribute]
        public string RequestedCurrencyCode { get; set; }

        /// <summary>
        /// RateConversion is a decimal factor; DecimalPlaces below is kept as raw text.
        /// </summary>
        [XmlAttribute]
        public decimal RateConversion { get; set; }

        [XmlAttribute]
        public string DecimalPlaces { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class HS3_HotelAvailRSExceptions
    {
        /// <summary>
        /// Unlike the per-hotel ExceptionMessages wrapper, this form repeats ExceptionMessages
        /// elements, and each one repeats its own Exception elements with no inner wrapper.
        /// </summary>
        [XmlElement("ExceptionMessages")]
        public ExceptionMessagesType[] ExceptionMessages { get; set; }
    }

    [XmlType(Namespace = "http://www.fenvato.com/HS3")]
    public class ExceptionMessagesType
    {
        [XmlElement("Exception")]
        public ExceptionMessagesTypeException[] Exception { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class ExceptionMessagesTypeException
    {
        /// <summary>
        /// Code is compared as text, so "102" is the string and not a number.
        /// </summary>
        [XmlAttribute]
        public string Code { get; set; }

        /// <summary>
        /// XmlText maps the Exception element's text content to Message.
        /// </summary>
        [XmlText]
        public string Message { get; set; }
    }
}
