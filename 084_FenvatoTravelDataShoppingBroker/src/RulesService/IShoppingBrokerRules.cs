namespace Fenvato.TravelData.ShoppingBroker.RulesService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RulesService.IShoppingBrokerRules")]
    public interface IShoppingBrokerRules {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IShoppingBrokerRules/getRule", ReplyAction="http://tempuri.org/IShoppingBrokerRules/getRuleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.RulesService.WcfFaultException), Action="http://tempuri.org/IShoppingBrokerRules/getRuleWcfFaultExceptionFault", Name="WcfFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.SmartShop.Service.Contracts")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Fenvato.TravelData.ShoppingBroker.RulesService.getRuleResponse getRule(Fenvato.TravelData.ShoppingBroker.RulesService.getRuleRequest request);
    }
}
