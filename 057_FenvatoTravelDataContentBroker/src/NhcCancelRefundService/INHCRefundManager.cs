namespace Fenvato.TravelData.ContentBroker.NhcCancelRefundService {
    using System.ServiceModel;
    using System.Xml.Linq;
    using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="NhcCancelRefundService.INHCRefundManager")]
    public interface INHCRefundManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCRefundManager/QuoteRefundNhcAirSegments", ReplyAction="http://tempuri.org/INHCRefundManager/QuoteRefundNhcAirSegmentsResponse")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/INHCRefundManager/QuoteRefundNhcAirSegmentsLccFaultExceptionFau" +
            "lt", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        XElement QuoteRefundNhcAirSegments(XElement tokenAry, string provider, string tcrNumber, string Vendor, eNonHostContentType contentType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCRefundManager/RefundNhcAirSegments", ReplyAction="http://tempuri.org/INHCRefundManager/RefundNhcAirSegmentsResponse")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/INHCRefundManager/RefundNhcAirSegmentsLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service" +
            "")]
        XElement RefundNhcAirSegments(XElement tokenAry, string provider, string AgentID, string Vendor, XElement extraDatainformation, eNonHostContentType contentType);
    }
}
