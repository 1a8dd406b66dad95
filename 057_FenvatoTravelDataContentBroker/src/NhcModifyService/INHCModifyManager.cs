namespace Fenvato.TravelData.ContentBroker.NhcModifyService {
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml.Linq;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="NhcModifyService.INHCModifyManager")]
    public interface INHCModifyManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCModifyManager/RetrieveNonHostContentBooking", ReplyAction="http://tempuri.org/INHCModifyManager/RetrieveNonHostContentBookingResponse")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/INHCModifyManager/RetrieveNonHostContentBookingLccFaultExcepti" +
            "onFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        XElement RetrieveNonHostContentBooking(XElement tokenAry, string vendor, string providerLocatorCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCModifyManager/RetrieveNonHostContentBooking", ReplyAction="http://tempuri.org/INHCModifyManager/RetrieveNonHostContentBookingResponse")]
        Task<XElement> RetrieveNonHostContentBookingAsync(XElement tokenAry, string vendor, string providerLocatorCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCModifyManager/ModifyNonHostContentBooking", ReplyAction="http://tempuri.org/INHCModifyManager/ModifyNonHostContentBookingResponse")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/INHCModifyManager/ModifyNonHostContentBookingLccFaultException" +
            "Fault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        XElement ModifyNonHostContentBooking(XElement tokenAry, string vendor, XElement modifyRequest);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCModifyManager/ModifyNonHostContentBooking", ReplyAction="http://tempuri.org/INHCModifyManager/ModifyNonHostContentBookingResponse")]
        Task<XElement> ModifyNonHostContentBookingAsync(XElement tokenAry, string vendor, XElement modifyRequest);
    }
}
