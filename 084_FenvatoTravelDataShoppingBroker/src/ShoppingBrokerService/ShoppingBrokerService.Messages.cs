// Message and fault types of the ShoppingBrokerService reference (IXmlSelectSoap): the request and response classes its
// operations exchange (XmlSerializer format, wrapped in the service namespace).
namespace Fenvato.TravelData.ShoppingBroker.ShoppingBrokerService
{
    using System;
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    [MessageContract(WrapperName = "SubmitXml", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class SubmitXmlRequest
    {
        public SubmitXmlRequest()
        {
        }
    }

    [MessageContract(WrapperName = "SubmitXmlResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class SubmitXmlResponse
    {
        public SubmitXmlResponse()
        {
        }
    }
}
