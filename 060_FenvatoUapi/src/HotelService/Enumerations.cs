using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Fenvato.Uapi.HotelService
{
    [GeneratedCode("System.Xml", "4.7.2558.0")]
    [Serializable]
    [XmlType (AnonymousType = true, Namespace = "http://www.fenvato.com/schema/common_v37_0")]
    public enum BookingSourceType
    {
        PseudoCityCode,
        ArcNumber,
        IataNumber,
        CustomerId,
        BookingSourceOverride,
    }

    [GeneratedCode("System.Xml", "4.7.2558.0")]
    [Serializable]
    [XmlType (AnonymousType = true, Namespace = "http://www.fenvato.com/schema/common_v37_0")]
    public enum DistanceUnits
    {
        MI,
        KM,
    }

    [GeneratedCode("System.Xml", "4.7.2558.0")]
    [Serializable]
    [XmlType (AnonymousType = true, Namespace = "http://www.fenvato.com/schema/common_v37_0")]
    public enum EmailNotificationRecipients
    {
        All,
        Default,
        Specific,
    }

    [GeneratedCode("System.Xml", "4.7.2558.0")]
    [Serializable]
    [XmlType (AnonymousType = true, Namespace = "http://www.fenvato.com/schema/common_v37_0")]
    public enum FormattedTextTextTypeTextFormat
    {
        PlainText,
        HTML,
    }

    [GeneratedCode("System.Xml", "4.7.2558.0")]
    [Serializable]
    [XmlType (AnonymousType = true, Namespace = "http://www.fenvato.com/schema/hotel_v37_0")]
    public enum GuaranteeInfoGuaranteeType
    {
        Deposit,
        Guarantee,
        Prepayment,
    }

    [GeneratedCode("System.Xml", "4.7.2558.0")]
    [Serializable]
    [XmlType (AnonymousType = true, Namespace = "http://www.fenvato.com/schema/common_v37_0")]
    public enum GuaranteeType
    {
        Guarantee,
        Deposit,
    }

    [GeneratedCode("System.Xml", "4.7.2558.0")]
    [Serializable]
    [XmlType (AnonymousType = true, Namespace = "http://www.fenvato.com/schema/hotel_v37_0")]
    public enum HotelRulesReqHotelRulesLookupRulesDetailReqd
    {
        Rules,
        Details,
        All,
    }
}
