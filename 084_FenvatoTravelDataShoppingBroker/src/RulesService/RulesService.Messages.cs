// Message and fault types of the RulesService reference (IShoppingBrokerRules): the request and response classes its
// operations exchange (XmlSerializer format, wrapped in the service namespace).
namespace Fenvato.TravelData.ShoppingBroker.RulesService
{
    using System;
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Detail of the fault the service returns.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Fenvato.SmartShop.Service.Contracts")]
    public class WcfFaultException
    {
    }

    [MessageContract(WrapperName = "getRule", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getRuleRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string token;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        [XmlElement(IsNullable = true)]
        public XmlElement request;

        public getRuleRequest()
        {
        }

        public getRuleRequest(string token, XmlElement request)
        {
            this.token = token;
            this.request = request;
        }
    }

    [MessageContract(WrapperName = "getRuleResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getRuleResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement getRuleResult;

        public getRuleResponse()
        {
        }

        public getRuleResponse(XmlElement getRuleResult)
        {
            this.getRuleResult = getRuleResult;
        }
    }
}
