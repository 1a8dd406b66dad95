namespace Fenvato.TravelData.ShoppingBroker.NhcCancelRefundService {
    using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="NhcCancelRefundService.INHCRefundManager")]
    public interface INHCRefundManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCRefundManager/QuoteRefundNhcAirSegments", ReplyAction="http://tempuri.org/INHCRefundManager/QuoteRefundNhcAirSegmentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.NhcCancelRefundService.LccFaultException), Action="http://tempuri.org/INHCRefundManager/QuoteRefundNhcAirSegmentsLccFaultExceptionFa" +
            "ult", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement QuoteRefundNhcAirSegments(System.Xml.Linq.XElement tokenAry, string provider, string tcrNumber, string Vendor, Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType contentType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INHCRefundManager/RefundNhcAirSegments", ReplyAction="http://tempuri.org/INHCRefundManager/RefundNhcAirSegmentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.NhcCancelRefundService.LccFaultException), Action="http://tempuri.org/INHCRefundManager/RefundNhcAirSegmentsLccFaultException" +
            "Fault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement RefundNhcAirSegments(System.Xml.Linq.XElement tokenAry, string provider, string AgentID, string Vendor, System.Xml.Linq.XElement extraDatainformation, Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType contentType);
    }
}
