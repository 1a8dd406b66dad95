// Message and fault types of the LccShopService reference (ILCCShopManager): the operations whose
// messages are not plain parameters carry these request, body and response classes.
namespace Fenvato.TravelData.ContentBroker.LccShopService
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Detail of the fault the non-host-content integrator service returns.
    /// </summary>
    [DataContract(Name = "LccFaultException", Namespace = "http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
    public class LccFaultException
    {
    }

    /// <summary>
    /// A list of XML elements as the service sends it.
    /// </summary>
    [CollectionDataContract(Name = "ArrayOfXmlElement", Namespace = "http://schemas.datacontract.org/2004/07/System.Xml")]
    public class ArrayOfXmlElement : List<XmlElement>
    {
    }

    /// <summary>
    /// Answer of SearchOffers.
    /// </summary>
    [DataContract(Name = "OffersResponse", Namespace = "http://tempuri.org/")]
    public class OffersResponse
    {
    }

    /// <summary>
    /// Body of a rail fare search: the serialized search, the additional modifiers and the
    /// flexibility criteria.
    /// </summary>
    [DataContract(Name = "SearchNonHostContentRailFaresNoWrap", Namespace = "http://tempuri.org/")]
    public class SearchNonHostContentRailFaresNoWrap
    {
        /// <summary>
        /// Order fixes each member's position in the serialized body: token, then request,
        /// additionalModifiers and flexibilityCriteria. Changing an Order changes the XML the
        /// service receives.
        /// </summary>
        [DataMember(Order = 0)]
        public string token { get; set; }

        /// <summary>
        /// Typed as XElement, so the search travels as raw XML rather than as a typed contract.
        /// </summary>
        [DataMember(Order = 1)]
        public XElement request { get; set; }

        [DataMember(Order = 2)]
        public XElement additionalModifiers { get; set; }

        /// <summary>
        /// Unlike the two XML members before it, this one is plain text.
        /// </summary>
        [DataMember(Order = 3)]
        public string flexibilityCriteria { get; set; }
    }

    /// <summary>
    /// Unwrapped: no operation wrapper element is added, so the body member below is itself the
    /// outermost element of the request body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SearchNonHostContentRailFaresNoWrapRequest
    {
        /// <summary>
        /// The element takes this Name and Namespace, not the field's name.
        /// </summary>
        [MessageBodyMember(Name = "SearchNonHostContentRailFaresNoWrap", Namespace = "http://tempuri.org/", Order = 0)]
        public SearchNonHostContentRailFaresNoWrap SearchNonHostContentRailFaresNoWrap;

        /// <summary>
        /// Leaves the body null until the field is assigned.
        /// </summary>
        public SearchNonHostContentRailFaresNoWrapRequest()
        {
        }

        /// <summary>
        /// The parameter has the same name as the field, so the this. prefix is what tells them
        /// apart.
        /// </summary>
        public SearchNonHostContentRailFaresNoWrapRequest(SearchNonHostContentRailFaresNoWrap SearchNonHostContentRailFaresNoWrap)
        {
            this.SearchNonHostContentRailFaresNoWrap = SearchNonHostContentRailFaresNoWrap;
        }
    }

    /// <summary>
    /// Wrapped: the result element sits inside a SearchNonHostContentRailFaresNoWrapResponse
    /// element in the tempuri namespace.
    /// </summary>
    [MessageContract(WrapperName = "SearchNonHostContentRailFaresNoWrapResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class SearchNonHostContentRailFaresNoWrapResponse
    {
        /// <summary>
        /// With no Name given, the element takes the field's name,
        /// SearchNonHostContentRailFaresNoWrapResult.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public XElement SearchNonHostContentRailFaresNoWrapResult;

        public SearchNonHostContentRailFaresNoWrapResponse()
        {
        }

        public SearchNonHostContentRailFaresNoWrapResponse(XElement SearchNonHostContentRailFaresNoWrapResult)
        {
            this.SearchNonHostContentRailFaresNoWrapResult = SearchNonHostContentRailFaresNoWrapResult;
        }
    }

    /// <summary>
    /// Body of a rail price request: the web token, the original search and the price request.
    /// </summary>
    [DataContract(Name = "SearchNonHostContentRailPriceNoWrap", Namespace = "http://tempuri.org/")]
    public class SearchNonHostContentRailPriceNoWrap
    {
        /// <summary>
        /// Here the token member is named jsonWebToken, while the fare search body names it token.
        /// Element names follow member names, so the two bodies are not interchangeable.
        /// </summary>
        [DataMember(Order = 0)]
        public string jsonWebToken { get; set; }

        /// <summary>
        /// The earlier search, sent along with the price request as XML.
        /// </summary>
        [DataMember(Order = 1)]
        public XElement lowCostFareSearch { get; set; }

        [DataMember(Order = 2)]
        public XElement request { get; set; }
    }

    /// <summary>
    /// The same unwrapped shape as the fare search request: the body member is the outermost
    /// element.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SearchNonHostContentRailPriceNoWrapRequest
    {
        [MessageBodyMember(Name = "SearchNonHostContentRailPriceNoWrap", Namespace = "http://tempuri.org/", Order = 0)]
        public SearchNonHostContentRailPriceNoWrap SearchNonHostContentRailPriceNoWrap;

        public SearchNonHostContentRailPriceNoWrapRequest()
        {
        }

        public SearchNonHostContentRailPriceNoWrapRequest(SearchNonHostContentRailPriceNoWrap SearchNonHostContentRailPriceNoWrap)
        {
            this.SearchNonHostContentRailPriceNoWrap = SearchNonHostContentRailPriceNoWrap;
        }
    }

    /// <summary>
    /// The same wrapped shape as the fare search response.
    /// </summary>
    [MessageContract(WrapperName = "SearchNonHostContentRailPriceNoWrapResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class SearchNonHostContentRailPriceNoWrapResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public XElement SearchNonHostContentRailPriceNoWrapResult;

        public SearchNonHostContentRailPriceNoWrapResponse()
        {
        }

        public SearchNonHostContentRailPriceNoWrapResponse(XElement SearchNonHostContentRailPriceNoWrapResult)
        {
            this.SearchNonHostContentRailPriceNoWrapResult = SearchNonHostContentRailPriceNoWrapResult;
        }
    }

    /// <summary>
    /// Body of the request for the rail enumerators (discount cards, stations).
    /// </summary>
    [DataContract(Name = "GetNonHostContentRailEnumerators", Namespace = "http://tempuri.org/")]
    public class GetNonHostContentRailEnumerators
    {
        /// <summary>
        /// The only member, so this body carries nothing but the token.
        /// </summary>
        [DataMember(Order = 0)]
        public string token { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetNonHostContentRailEnumeratorsRequest
    {
        [MessageBodyMember(Name = "GetNonHostContentRailEnumerators", Namespace = "http://tempuri.org/", Order = 0)]
        public GetNonHostContentRailEnumerators GetNonHostContentRailEnumerators;

        public GetNonHostContentRailEnumeratorsRequest()
        {
        }

        public GetNonHostContentRailEnumeratorsRequest(GetNonHostContentRailEnumerators GetNonHostContentRailEnumerators)
        {
            this.GetNonHostContentRailEnumerators = GetNonHostContentRailEnumerators;
        }
    }

    [MessageContract(WrapperName = "GetNonHostContentRailEnumeratorsResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetNonHostContentRailEnumeratorsResponse
    {
        /// <summary>
        /// This result is an XmlElement from the System.Xml DOM, while the fare and price results
        /// are XElement. Code reading the three answers must handle the two types separately.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public XmlElement GetNonHostContentRailEnumeratorsResult;

        public GetNonHostContentRailEnumeratorsResponse()
        {
        }

        public GetNonHostContentRailEnumeratorsResponse(XmlElement GetNonHostContentRailEnumeratorsResult)
        {
            this.GetNonHostContentRailEnumeratorsResult = GetNonHostContentRailEnumeratorsResult;
        }
    }
}
