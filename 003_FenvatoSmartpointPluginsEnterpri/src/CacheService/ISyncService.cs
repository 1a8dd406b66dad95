namespace Fenvato.Smartpoint.Plugins.EnterpriseStartUp.CacheService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CacheService.ISyncService")]
    public interface ISyncService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncService/GetData", ReplyAction="http://tempuri.org/ISyncService/GetDataResponse")]
        System.IO.Stream GetData(string applicationName, string tenantToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ISyncService/GetDataUsingDataContractResponse")]
        CompositeType GetDataUsingDataContract(CompositeType composite);
    }
}
