// Message and fault types of the LccReportingService reference (ILCCReportingManager): the request and response classes its
// operations exchange (XmlSerializer format, wrapped in the service namespace).
namespace Fenvato.TravelData.ShoppingBroker.LccReportingService
{
    using System;
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Detail of the fault the service returns.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
    public class LccFaultException
    {
    }

    /// <summary>
    /// Request of AddLowCostBookings: a token, three locators, the provider name, XML details and
    /// the content type, in Order 0 to 6.
    /// </summary>
    [MessageContract(WrapperName = "AddLowCostBookings", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AddLowCostBookingsRequest
    {
        /// <summary>
        /// In this request the token field is named token and holds a single string, while the
        /// other requests of this service name it tokenAry, also as a string.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string token;

        /// <summary>
        /// elsavanLocator, providerLocator and vendorLocator are three distinct strings that the
        /// wire tells apart only by element name and position.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public string elsavanLocator;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        [XmlElement(IsNullable = true)]
        public string providerLocator;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        [XmlElement(IsNullable = true)]
        public string providerName;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        [XmlElement(IsNullable = true)]
        public string vendorLocator;

        /// <summary>
        /// details is raw XML; this class does not check its shape.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)]
        [XmlElement(IsNullable = true)]
        public XmlElement details;

        /// <summary>
        /// Always sent; left unset, it holds the enum's zero value.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 6)]
        public eNonHostContentType contentType;

        public AddLowCostBookingsRequest()
        {
        }

        /// <summary>
        /// The first five parameters are all strings, so the compiler cannot catch them being
        /// passed in the wrong order. Their order here matches Order 0 to 4.
        /// </summary>
        public AddLowCostBookingsRequest(string token, string elsavanLocator, string providerLocator, string providerName, string vendorLocator, XmlElement details, eNonHostContentType contentType)
        {
            this.token = token;
            this.elsavanLocator = elsavanLocator;
            this.providerLocator = providerLocator;
            this.providerName = providerName;
            this.vendorLocator = vendorLocator;
            this.details = details;
            this.contentType = contentType;
        }
    }

    [MessageContract(WrapperName = "AddLowCostBookingsResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AddLowCostBookingsResponse
    {
        /// <summary>
        /// The result is a plain bool with no IsNullable setting.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool AddLowCostBookingsResult;

        public AddLowCostBookingsResponse()
        {
        }

        public AddLowCostBookingsResponse(bool AddLowCostBookingsResult)
        {
            this.AddLowCostBookingsResult = AddLowCostBookingsResult;
        }
    }

    /// <summary>
    /// Request of GetLowCostBookings: tokens, two locators, an optional date range and the content
    /// type.
    /// </summary>
    [MessageContract(WrapperName = "GetLowCostBookings", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetLowCostBookingsRequest
    {
        /// <summary>
        /// tokenAry is a string here, not the XML element that the price book service sends.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string tokenAry;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public string elsavanLocator;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        [XmlElement(IsNullable = true)]
        public string providerLocator;

        /// <summary>
        /// fromDate and toDate are optional and either may be null. Nothing in this class requires
        /// fromDate to come before toDate.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public DateTime? fromDate;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        public DateTime? toDate;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)]
        public eNonHostContentType contentType;

        public GetLowCostBookingsRequest()
        {
        }

        /// <summary>
        /// Both dates are passed through as given, null included; the parameter order matches Order
        /// 0 to 5.
        /// </summary>
        public GetLowCostBookingsRequest(string tokenAry, string elsavanLocator, string providerLocator, DateTime? fromDate, DateTime? toDate, eNonHostContentType contentType)
        {
            this.tokenAry = tokenAry;
            this.elsavanLocator = elsavanLocator;
            this.providerLocator = providerLocator;
            this.fromDate = fromDate;
            this.toDate = toDate;
            this.contentType = contentType;
        }
    }

    [MessageContract(WrapperName = "GetLowCostBookingsResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetLowCostBookingsResponse
    {
        /// <summary>
        /// The bookings come back as one raw XML element for the caller to read.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement GetLowCostBookingsResult;

        public GetLowCostBookingsResponse()
        {
        }

        public GetLowCostBookingsResponse(XmlElement GetLowCostBookingsResult)
        {
            this.GetLowCostBookingsResult = GetLowCostBookingsResult;
        }
    }

    /// <summary>
    /// Request of GetLowCostBookingsPerName: tokens, then firstName and lastName as separate
    /// strings, then the content type.
    /// </summary>
    [MessageContract(WrapperName = "GetLowCostBookingsPerName", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetLowCostBookingsPerNameRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string tokenAry;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public string firstName;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        [XmlElement(IsNullable = true)]
        public string lastName;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public eNonHostContentType contentType;

        public GetLowCostBookingsPerNameRequest()
        {
        }

        /// <summary>
        /// firstName comes before lastName both in the parameters and on the wire. Both are
        /// strings, so a swap still compiles.
        /// </summary>
        public GetLowCostBookingsPerNameRequest(string tokenAry, string firstName, string lastName, eNonHostContentType contentType)
        {
            this.tokenAry = tokenAry;
            this.firstName = firstName;
            this.lastName = lastName;
            this.contentType = contentType;
        }
    }

    [MessageContract(WrapperName = "GetLowCostBookingsPerNameResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetLowCostBookingsPerNameResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement GetLowCostBookingsPerNameResult;

        public GetLowCostBookingsPerNameResponse()
        {
        }

        public GetLowCostBookingsPerNameResponse(XmlElement GetLowCostBookingsPerNameResult)
        {
            this.GetLowCostBookingsPerNameResult = GetLowCostBookingsPerNameResult;
        }
    }

    /// <summary>
    /// Request of AttachToPNR: two locators and the provider name. Unlike the service's other
    /// requests, it has no token member.
    /// </summary>
    [MessageContract(WrapperName = "AttachToPNR", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AttachToPNRRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string elsavanLocator;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public string providerLocator;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        [XmlElement(IsNullable = true)]
        public string providerName;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public eNonHostContentType contentType;

        public AttachToPNRRequest()
        {
        }

        /// <summary>
        /// Parameter order matches Order 0 to 3; the three strings can be swapped without a compile
        /// error.
        /// </summary>
        public AttachToPNRRequest(string elsavanLocator, string providerLocator, string providerName, eNonHostContentType contentType)
        {
            this.elsavanLocator = elsavanLocator;
            this.providerLocator = providerLocator;
            this.providerName = providerName;
            this.contentType = contentType;
        }
    }

    [MessageContract(WrapperName = "AttachToPNRResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AttachToPNRResponse
    {
        /// <summary>
        /// The service answers with a plain bool, which is always present in the body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool AttachToPNRResult;

        public AttachToPNRResponse()
        {
        }

        public AttachToPNRResponse(bool AttachToPNRResult)
        {
            this.AttachToPNRResult = AttachToPNRResult;
        }
    }
}
