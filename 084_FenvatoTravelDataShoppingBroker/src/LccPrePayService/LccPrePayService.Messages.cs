// Message and fault types of the LccPrePayService reference (ILCCPrePayManager): the request and response classes its
// operations exchange (XmlSerializer format, wrapped in the service namespace).
namespace Fenvato.TravelData.ShoppingBroker.LccPrePayService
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
    /// The operation takes no parameters, so the body is just an empty GetPrePayProviders wrapper
    /// element and the class has no members.
    /// </summary>
    [MessageContract(WrapperName = "GetPrePayProviders", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetPrePayProvidersRequest
    {
        public GetPrePayProvidersRequest()
        {
        }
    }

    [MessageContract(WrapperName = "GetPrePayProvidersResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetPrePayProvidersResponse
    {
        /// <summary>
        /// Wire element names come from the field names, so renaming a public field here changes
        /// the message the service sees.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string[] GetPrePayProvidersResult;

        /// <summary>
        /// Used when a message is read back into an instance; code that builds a message uses the
        /// constructor taking the result.
        /// </summary>
        public GetPrePayProvidersResponse()
        {
        }

        public GetPrePayProvidersResponse(string[] GetPrePayProvidersResult)
        {
            this.GetPrePayProvidersResult = GetPrePayProvidersResult;
        }
    }

    [MessageContract(WrapperName = "GetPrePayNumber", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetPrePayNumberRequest
    {
        /// <summary>
        /// Order fixes each field's position inside the wrapper, from travelerName at 0 to
        /// providerName at 3. Changing an Order value or inserting a member shifts the sequence the
        /// other side expects.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string travelerName;

        /// <summary>
        /// IsNullable makes a null string travel as an element marked nil instead of being left out
        /// of the body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public string loyaltyCard;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        [XmlElement(IsNullable = true)]
        public string prePayCard;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        [XmlElement(IsNullable = true)]
        public string providerName;

        public GetPrePayNumberRequest()
        {
        }

        /// <summary>
        /// Assigns the four arguments to the fields of the same names with no checks. All four are
        /// strings, so passing them in the wrong order still compiles.
        /// </summary>
        public GetPrePayNumberRequest(string travelerName, string loyaltyCard, string prePayCard, string providerName)
        {
            this.travelerName = travelerName;
            this.loyaltyCard = loyaltyCard;
            this.prePayCard = prePayCard;
            this.providerName = providerName;
        }
    }

    [MessageContract(WrapperName = "GetPrePayNumberResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetPrePayNumberResponse
    {
        /// <summary>
        /// The result arrives as a raw XmlElement that no type here checks, so callers must read
        /// the XML themselves.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement GetPrePayNumberResult;

        public GetPrePayNumberResponse()
        {
        }

        public GetPrePayNumberResponse(XmlElement GetPrePayNumberResult)
        {
            this.GetPrePayNumberResult = GetPrePayNumberResult;
        }
    }

    /// <summary>
    /// Request of GetPrePayNumberMultiPrePayCards: several card numbers in one call plus the
    /// provider name. Unlike GetPrePayNumberRequest, it has no traveler name or loyalty card.
    /// </summary>
    [MessageContract(WrapperName = "GetPrePayNumberMultiPrePayCards", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetPrePayNumberMultiPrePayCardsRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string[] prePayCards;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public string providerName;

        public GetPrePayNumberMultiPrePayCardsRequest()
        {
        }

        /// <summary>
        /// The array is stored as given, not copied, so later changes to it by the caller show in
        /// the request.
        /// </summary>
        public GetPrePayNumberMultiPrePayCardsRequest(string[] prePayCards, string providerName)
        {
            this.prePayCards = prePayCards;
            this.providerName = providerName;
        }
    }
}
