namespace Fenvato.TravelData.ShoppingBroker.LccPrePayService
{
    using System.ServiceModel;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LccPrePayService.ILCCPrePayManager")]
    public interface ILCCPrePayManager
    {
    
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCPrePayManager/GetPrePayProviders", ReplyAction="http://tempuri.org/ILCCPrePayManager/GetPrePayProvidersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccPrePayService.LccFaultException), Action="http://tempuri.org/ILCCPrePayManager/GetPrePayProvidersLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPrePayProvidersResponse GetPrePayProviders(GetPrePayProvidersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCPrePayManager/GetPrePayNumber", ReplyAction="http://tempuri.org/ILCCPrePayManager/GetPrePayNumberResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccPrePayService.LccFaultException), Action="http://tempuri.org/ILCCPrePayManager/GetPrePayNumberLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPrePayNumberResponse GetPrePayNumber(GetPrePayNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCPrePayManager/GetPrePayNumberMultiPrePayCards", ReplyAction="http://tempuri.org/ILCCPrePayManager/GetPrePayNumberMultiPrePayCardsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccPrePayService.LccFaultException), Action="http://tempuri.org/ILCCPrePayManager/GetPrePayNumberMultiPrePayCardsLccFaultExce" +
            "ptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPrePayNumberMultiPrePayCardsResponse GetPrePayNumberMultiPrePayCards(GetPrePayNumberMultiPrePayCardsRequest request);
    }
}
