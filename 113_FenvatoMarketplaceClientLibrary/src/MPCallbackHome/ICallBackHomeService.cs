namespace Fenvato.Marketplace.ClientLibrary.MPCallbackHome {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MPCallbackHome.ICallBackHomeService")]
    public interface ICallBackHomeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICallBackHomeService/CheckForNewUpdates", ReplyAction="http://tempuri.org/ICallBackHomeService/CheckForNewUpdatesResponse")]
        Fenvato.Marketplace.Services.Interface.NewUpdatesResponse CheckForNewUpdates(Fenvato.Marketplace.Services.Interface.NewUpdatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICallBackHomeService/CheckForSmartpointUpdate", ReplyAction="http://tempuri.org/ICallBackHomeService/CheckForSmartpointUpdateResponse")]
        Fenvato.Marketplace.Services.Interface.SmartpointUpdateResponse CheckForSmartpointUpdate(string currentVersion);
    }
}
