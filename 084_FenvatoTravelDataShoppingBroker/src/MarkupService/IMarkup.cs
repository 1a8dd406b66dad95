namespace Fenvato.TravelData.ShoppingBroker.MarkupService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MarkupService.IMarkup")]
    public interface IMarkup {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMarkup/MarkupForShoppingBroker", ReplyAction="http://tempuri.org/IMarkup/MarkupForShoppingBrokerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.MarkupService.MarkupFaultException), Action="http://tempuri.org/IMarkup/MarkupForShoppingBrokerMarkupFaultExceptionFault" +
            "", Name="MarkupFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.SmartFee.Service.Classes")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Fenvato.TravelData.ShoppingBroker.MarkupService.MarkupForShoppingBrokerResponse MarkupForShoppingBroker(Fenvato.TravelData.ShoppingBroker.MarkupService.MarkupForShoppingBrokerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMarkup/GetMarkup", ReplyAction="http://tempuri.org/IMarkup/GetMarkupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.MarkupService.MarkupFaultException), Action="http://tempuri.org/IMarkup/GetMarkupMarkupFaultExceptionFault", Name="MarkupFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.SmartFee.Service.Classes")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Fenvato.TravelData.ShoppingBroker.MarkupService.GetMarkupResponse GetMarkup(Fenvato.TravelData.ShoppingBroker.MarkupService.GetMarkupRequest request);
    }
}
