namespace Fenvato.TravelData.ShoppingBroker.ShoppingBrokerService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://webservices.elsavan.com", ConfigurationName="ShoppingBrokerService.IXmlSelectSoap")]
    public interface IXmlSelectSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.elsavan.com/SubmitXml", ReplyAction="http://webservices.elsavan.com/IXmlSelectSoap/SubmitXmlResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Fenvato.TravelData.ShoppingBroker.ShoppingBrokerService.SubmitXmlResponse SubmitXml(Fenvato.TravelData.ShoppingBroker.ShoppingBrokerService.SubmitXmlRequest request);
    }
}
