namespace Fenvato.TravelData.UniversalApiAir {
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.fenvato.com/schema/air_v11_0", AnonymousType=true)]
    public enum AirRefundBundleRefundType {
        
        /// <remarks/>
        Auto,
        
        /// <remarks/>
        Manual,
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirLowFareSearchPortType")]
    public interface AirLowFareSearchPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse2 service(serviceRequest2 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirLowFareSearchAsynchPortType")]
    public interface AirLowFareSearchAsynchPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse3 service(serviceRequest3 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirPricePortType")]
    public interface AirPricePortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse7 service(serviceRequest7 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirRepriceSearchPortType")]
    public interface AirRepriceSearchPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse8 service(serviceRequest8 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirExchangeProcessPortType")]
    public interface AirExchangeProcessPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse11 service(serviceRequest11 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirExchangeQuotePortType")]
    public interface AirExchangeQuotePortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse10 service(serviceRequest10 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirRefundQuotePortType")]
    public interface AirRefundQuotePortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse13 service(serviceRequest13 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirRefundTicketPortType")]
    public interface AirRefundTicketPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse14 service(serviceRequest14 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirCancelPortType")]
    public interface AirCancelPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse19 service(serviceRequest19 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirCreateReservationPortType")]
    public interface AirCreateReservationPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [FaultContractAttribute(typeof(AvailabilityErrorInfo), Action="", Name="AvailabilityErrorInfo", Namespace="http://www.fenvato.com/schema/air_v11_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse service(serviceRequest request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirExchangeTicketingPortType")]
    public interface AirExchangeTicketingPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse12 service(serviceRequest12 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirFareDisplayPortType")]
    public interface AirFareDisplayPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse15 service(serviceRequest15 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirFareRulesPortType")]
    public interface AirFareRulesPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse16 service(serviceRequest16 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirMerchandisingFulfillmentPortType")]
    public interface AirMerchandisingFulfillmentPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse22 service(serviceRequest22 request);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirMerchandisingOfferAvailabilityPortType")]
    public interface AirMerchandisingOfferAvailabilityPortType {
        
        [OperationContractAttribute(Action="", ReplyAction="*")]
        [FaultContractAttribute(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [ServiceKnownTypeAttribute(typeof(typeErrorInfo))]
        [ServiceKnownTypeAttribute(typeof(typeRailPricingSolution))]
        [ServiceKnownTypeAttribute(typeof(BaseRsp))]
        [ServiceKnownTypeAttribute(typeof(typeRemark))]
        [ServiceKnownTypeAttribute(typeof(Location))]
        [ServiceKnownTypeAttribute(typeof(Segment))]
        [ServiceKnownTypeAttribute(typeof(BaseReq))]
        [ServiceKnownTypeAttribute(typeof(BookingCode[]))]
        [ServiceKnownTypeAttribute(typeof(FareRuleCategory[]))]
        [ServiceKnownTypeAttribute(typeof(AccountCode[]))]
        [ServiceKnownTypeAttribute(typeof(CabinClass[]))]
        [ServiceKnownTypeAttribute(typeof(ContractCode[]))]
        [ServiceKnownTypeAttribute(typeof(Carrier[]))]
        [ServiceKnownTypeAttribute(typeof(Provider[]))]
        [ServiceKnownTypeAttribute(typeof(Alliance[]))]
        [ServiceKnownTypeAttribute(typeof(PointOfSale[]))]
        serviceResponse21 service(serviceRequest21 request);
    }
}
