// Message and fault types of the MarkupService reference (IMarkup): the request and response classes its
// operations exchange (XmlSerializer format, wrapped in the service namespace).
namespace Fenvato.TravelData.ShoppingBroker.MarkupService
{
    using System;
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Detail of the fault the service returns.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Fenvato.SmartFee.Service.Classes")]
    public class MarkupFaultException
    {
    }

    /// <summary>
    /// The wrapper element named in WrapperName encloses the body, and since this contract declares
    /// no body members, the request goes out as an empty wrapper element.
    /// </summary>
    [MessageContract(WrapperName = "MarkupForShoppingBroker", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class MarkupForShoppingBrokerRequest
    {
        public MarkupForShoppingBrokerRequest()
        {
        }
    }

    /// <summary>
    /// Like its request, this reply declares no body members, so a caller gets nothing from it
    /// beyond the call having returned without a fault.
    /// </summary>
    [MessageContract(WrapperName = "MarkupForShoppingBrokerResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class MarkupForShoppingBrokerResponse
    {
        public MarkupForShoppingBrokerResponse()
        {
        }
    }

    /// <summary>
    /// Body members go out in their Order values, token first and request second, both inside the
    /// GetMarkup wrapper.
    /// </summary>
    [MessageContract(WrapperName = "GetMarkup", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetMarkupRequest
    {
        /// <summary>
        /// IsNullable = true writes a null token as an element marked nil instead of leaving the
        /// element out.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string token;

        /// <summary>
        /// The request travels as a raw XmlElement, so nothing here checks its content against a
        /// type; the caller builds the whole element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public XmlElement request;

        public GetMarkupRequest()
        {
        }

        public GetMarkupRequest(string token, XmlElement request)
        {
            this.token = token;
            this.request = request;
        }
    }

    [MessageContract(WrapperName = "GetMarkupResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetMarkupResponse
    {
        /// <summary>
        /// The result also comes back as a raw XmlElement, and a nil element gives null here, so
        /// callers must check before they read it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement GetMarkupResult;

        public GetMarkupResponse()
        {
        }

        public GetMarkupResponse(XmlElement GetMarkupResult)
        {
            this.GetMarkupResult = GetMarkupResult;
        }
    }
}
