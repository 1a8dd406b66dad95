namespace Fenvato.Marketplace.ClientLibrary.MPConfigurationService {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MPConfigurationService.IConfigurationService")]
    public interface IConfigurationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetConfigurationString", ReplyAction="http://tempuri.org/IConfigurationService/GetConfigurationStringResponse")]
        string GetConfigurationString(string pcc, string clientId, string countryCode, string smartpointVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetConfiguration", ReplyAction="http://tempuri.org/IConfigurationService/GetConfigurationResponse")]
        Fenvato.Marketplace.Services.Interface.GetConfigurationResponse GetConfiguration(Fenvato.Marketplace.Services.Interface.GetConfigurationRequest request);
    }
}
