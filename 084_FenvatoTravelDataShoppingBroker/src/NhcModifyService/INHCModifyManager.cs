namespace Fenvato.TravelData.ShoppingBroker.NhcModifyService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="NhcModifyService.INHCModifyManager")]
    public interface INHCModifyManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCModifyManager/RetrieveNonHostContentBooking", ReplyAction="http://tempuri.org/INHCModifyManager/RetrieveNonHostContentBookingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.NhcModifyService.LccFaultException), Action="http://tempuri.org/INHCModifyManager/RetrieveNonHostContentBookingLccFaultExce" +
            "ptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement RetrieveNonHostContentBooking(System.Xml.Linq.XElement tokenAry, string vendor, string providerLocatorCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCModifyManager/ModifyNonHostContentBooking", ReplyAction="http://tempuri.org/INHCModifyManager/ModifyNonHostContentBookingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.NhcModifyService.LccFaultException), Action="http://tempuri.org/INHCModifyManager/ModifyNonHostContentBookingLccFaultExcept" +
            "ionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement ModifyNonHostContentBooking(System.Xml.Linq.XElement tokenAry, string vendor, System.Xml.Linq.XElement modifyRequest);
    }
}
