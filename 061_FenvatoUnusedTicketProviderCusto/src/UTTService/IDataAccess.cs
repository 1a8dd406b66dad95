namespace Fenvato.UnusedTicketProvider.Custom.UTTService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UTTService.IDataAccess")]
    public interface IDataAccess {
        
        // CODEGEN: Generating message contract since the wrapper name (SendData) of message GetDataResponse does not match the default value (GetData)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataAccess/GetData", ReplyAction="http://tempuri.org/IDataAccess/GetDataResponse")]
        Fenvato.UnusedTicketProvider.Custom.UTTService.SendData GetData(Fenvato.UnusedTicketProvider.Custom.UTTService.RequestData req);
    }
}
