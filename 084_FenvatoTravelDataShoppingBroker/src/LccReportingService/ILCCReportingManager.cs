namespace Fenvato.TravelData.ShoppingBroker.LccReportingService
{
    using System.ServiceModel;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LccReportingService.ILCCReportingManager")]
    public interface ILCCReportingManager
    {
    
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCReportingManager/AddLowCostBookings", ReplyAction="http://tempuri.org/ILCCReportingManager/AddLowCostBookingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccReportingService.LccFaultException), Action="http://tempuri.org/ILCCReportingManager/AddLowCostBookingsLccFaultExceptionFault" +
            "", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddLowCostBookingsResponse AddLowCostBookings(AddLowCostBookingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCReportingManager/GetLowCostBookings", ReplyAction="http://tempuri.org/ILCCReportingManager/GetLowCostBookingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccReportingService.LccFaultException), Action="http://tempuri.org/ILCCReportingManager/GetLowCostBookingsLccFaultExceptionFault" +
            "", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLowCostBookingsResponse GetLowCostBookings(GetLowCostBookingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCReportingManager/GetLowCostBookingsPerName", ReplyAction="http://tempuri.org/ILCCReportingManager/GetLowCostBookingsPerNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccReportingService.LccFaultException), Action="http://tempuri.org/ILCCReportingManager/GetLowCostBookingsPerNameLccFaultExceptio" +
            "nFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLowCostBookingsPerNameResponse GetLowCostBookingsPerName(GetLowCostBookingsPerNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCReportingManager/AttachToPNR", ReplyAction="http://tempuri.org/ILCCReportingManager/AttachToPNRResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccReportingService.LccFaultException), Action="http://tempuri.org/ILCCReportingManager/AttachToPNRLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AttachToPNRResponse AttachToPNR(AttachToPNRRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Fenvato.Smartpoint.Enterprise.Utilities.Enums" +
        ".NonHostContent")]
    public enum eNonHostContentType {
        
        RAIL,
        
        AIR,
    }
}
