namespace Fenvato.TravelData.UniversalApiAir {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.FlightInfoPortType")]
    public interface FlightInfoPortType {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.UniversalApiAir.ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.typeErrorInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.typeRailPricingSolution))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.BaseRsp))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.typeRemark))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.Location))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.Segment))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.BaseReq))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.BookingCode[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.FareRuleCategory[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.AccountCode[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.CabinClass[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.ContractCode[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.Carrier[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.Provider[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.Alliance[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.UniversalApiAir.PointOfSale[]))]
        Fenvato.TravelData.UniversalApiAir.serviceResponse24 service(Fenvato.TravelData.UniversalApiAir.serviceRequest24 request);
    }
}
