namespace Fenvato.TravelData.ShoppingBroker.LccPriceBookService
{
    using System.ServiceModel;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LccPriceBookService.ILCCPriceBookManager")]
    public interface ILCCPriceBookManager
    {
    
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCPriceBookManager/GetVendorSpecificData", ReplyAction="http://tempuri.org/ILCCPriceBookManager/GetVendorSpecificDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccPriceBookService.LccFaultException), Action="http://tempuri.org/ILCCPriceBookManager/GetVendorSpecificDataLccFaultExceptionFau" +
            "lt", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetVendorSpecificDataResponse GetVendorSpecificData(GetVendorSpecificDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCPriceBookManager/PriceLCC", ReplyAction="http://tempuri.org/ILCCPriceBookManager/PriceLCCResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccPriceBookService.LccFaultException), Action="http://tempuri.org/ILCCPriceBookManager/PriceLCCLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PriceLCCResponse PriceLCC(PriceLCCRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCPriceBookManager/BookLCC", ReplyAction="http://tempuri.org/ILCCPriceBookManager/BookLCCResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LccPriceBookService.LccFaultException), Action="http://tempuri.org/ILCCPriceBookManager/BookLCCLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        BookLCCResponse BookLCC(BookLCCRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Fenvato.Smartpoint.Enterprise.Utilities.Enums" +
        ".NonHostContent")]
    public enum eNonHostContentType
    {
        
        RAIL,
        
        AIR,
    }
}
