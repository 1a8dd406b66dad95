// Message and fault types of the LccPriceBookService reference (ILCCPriceBookManager): the request and response classes its
// operations exchange (XmlSerializer format, wrapped in the service namespace).
namespace Fenvato.TravelData.ShoppingBroker.LccPriceBookService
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
    /// Request of GetVendorSpecificData, with eight body members written inside a
    /// GetVendorSpecificData wrapper element in the order their Order values give.
    /// </summary>
    [MessageContract(WrapperName = "GetVendorSpecificData", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetVendorSpecificDataRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string vendor;

        /// <summary>
        /// Here tokenAry is an XmlElement passed through as raw XML, whereas the reporting
        /// service's requests send tokenAry as a string.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public XmlElement tokenAry;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        [XmlElement(IsNullable = true)]
        public string provider;

        /// <summary>
        /// bookingFile is also raw XML; nothing in this class shapes or validates it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        [XmlElement(IsNullable = true)]
        public XmlElement bookingFile;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        [XmlElement(IsNullable = true)]
        public string currency;

        /// <summary>
        /// A double has no null form, so it carries no IsNullable setting and is always sent. An
        /// instance made with the parameterless constructor sends 0 unless the field is set.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)]
        public double creditCardFee;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 6)]
        [XmlElement(IsNullable = true)]
        public string carrier;

        /// <summary>
        /// contentType is also always sent; if left unset it holds the enum's zero value.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 7)]
        public eNonHostContentType contentType;

        /// <summary>
        /// Used when a message is read back into an instance; code that builds requests can use the
        /// full constructor.
        /// </summary>
        public GetVendorSpecificDataRequest()
        {
        }

        /// <summary>
        /// Copies each argument into the field of the same name without checks. The parameter order
        /// matches Order 0 to 7, so vendor, provider, currency and carrier are the string arguments
        /// to keep apart.
        /// </summary>
        public GetVendorSpecificDataRequest(string vendor, XmlElement tokenAry, string provider, XmlElement bookingFile, string currency, double creditCardFee, string carrier, eNonHostContentType contentType)
        {
            this.vendor = vendor;
            this.tokenAry = tokenAry;
            this.provider = provider;
            this.bookingFile = bookingFile;
            this.currency = currency;
            this.creditCardFee = creditCardFee;
            this.carrier = carrier;
            this.contentType = contentType;
        }
    }

    [MessageContract(WrapperName = "GetVendorSpecificDataResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetVendorSpecificDataResponse
    {
        /// <summary>
        /// The vendor data comes back as one raw XML element for the caller to interpret.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement GetVendorSpecificDataResult;

        public GetVendorSpecificDataResponse()
        {
        }

        public GetVendorSpecificDataResponse(XmlElement GetVendorSpecificDataResult)
        {
            this.GetVendorSpecificDataResult = GetVendorSpecificDataResult;
        }
    }

    /// <summary>
    /// Request of PriceLCC, sent in this wire order: the price request, the tokens, the provider,
    /// extra information, the carrier and the content type.
    /// </summary>
    [MessageContract(WrapperName = "PriceLCC", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class PriceLCCRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement priceRequest;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public XmlElement tokenAry;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        [XmlElement(IsNullable = true)]
        public string provider;

        /// <summary>
        /// extraInformation is free-form XML; this class puts no structure on it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        [XmlElement(IsNullable = true)]
        public XmlElement extraInformation;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        [XmlElement(IsNullable = true)]
        public string carrier;

        /// <summary>
        /// As in the other requests, the enum member has no IsNullable setting and is always
        /// written.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)]
        public eNonHostContentType contentType;

        public PriceLCCRequest()
        {
        }

        /// <summary>
        /// Fields are set in parameter order, which matches their Order values 0 to 5.
        /// </summary>
        public PriceLCCRequest(XmlElement priceRequest, XmlElement tokenAry, string provider, XmlElement extraInformation, string carrier, eNonHostContentType contentType)
        {
            this.priceRequest = priceRequest;
            this.tokenAry = tokenAry;
            this.provider = provider;
            this.extraInformation = extraInformation;
            this.carrier = carrier;
            this.contentType = contentType;
        }
    }

    [MessageContract(WrapperName = "PriceLCCResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class PriceLCCResponse
    {
        /// <summary>
        /// The result of PriceLCC as raw XML.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement PriceLCCResult;

        public PriceLCCResponse()
        {
        }

        public PriceLCCResponse(XmlElement PriceLCCResult)
        {
            this.PriceLCCResult = PriceLCCResult;
        }
    }

    /// <summary>
    /// Request of BookLCC, the largest message here, with nine body members at Order 0 to 8. The
    /// two bools and contentType are value types, so they are always sent.
    /// </summary>
    [MessageContract(WrapperName = "BookLCC", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class BookLCCRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement bookRequest;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public XmlElement tokenAry;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        [XmlElement(IsNullable = true)]
        public string provider;

        /// <summary>
        /// action is a free string; this class defines no set of allowed values for it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        [XmlElement(IsNullable = true)]
        public string action;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        [XmlElement(IsNullable = true)]
        public XmlElement extraInformation;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)]
        [XmlElement(IsNullable = true)]
        public string carrier;

        /// <summary>
        /// bookOnHold and storeFare are false when an instance is made with the parameterless
        /// constructor and the fields are not set afterwards.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 6)]
        public bool bookOnHold;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 7)]
        public bool storeFare;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 8)]
        public eNonHostContentType contentType;

        public BookLCCRequest()
        {
        }

        /// <summary>
        /// The argument order matches the Order values, so a positional call must keep bookOnHold
        /// before storeFare. Swapping the two bool arguments compiles without error and changes the
        /// booking request.
        /// </summary>
        public BookLCCRequest(XmlElement bookRequest, XmlElement tokenAry, string provider, string action, XmlElement extraInformation, string carrier, bool bookOnHold, bool storeFare, eNonHostContentType contentType)
        {
            this.bookRequest = bookRequest;
            this.tokenAry = tokenAry;
            this.provider = provider;
            this.action = action;
            this.extraInformation = extraInformation;
            this.carrier = carrier;
            this.bookOnHold = bookOnHold;
            this.storeFare = storeFare;
            this.contentType = contentType;
        }
    }

    [MessageContract(WrapperName = "BookLCCResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class BookLCCResponse
    {
        /// <summary>
        /// The booking result as raw XML.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement BookLCCResult;

        public BookLCCResponse()
        {
        }

        public BookLCCResponse(XmlElement BookLCCResult)
        {
            this.BookLCCResult = BookLCCResult;
        }
    }
}
