using System.CodeDom.Compiler;
using System.ServiceModel;
using Fenvato.TravelData.UniversalApiAir;
///Generated Code

namespace Fenvato.TravelData.UniversalApiAir
{
    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace="http://www.fenvato.com/service/air_v11_0", ConfigurationName="UniversalApiAir.AirAvailabilitySearchPortType")]
    public interface AirAvailabilitySearchPortType {
        [OperationContract(Action="", ReplyAction="*")]
		[ServiceKnownType(typeof(typeRemark))]
		[ServiceKnownType(typeof(typeErrorInfo))]
		[ServiceKnownType(typeof(Segment))]
		[ServiceKnownType(typeof(Location))]
		[ServiceKnownType(typeof(typeRailPricingSolution))]
		[ServiceKnownType(typeof(BaseReq))]
		[ServiceKnownType(typeof(BaseRsp))]
		[ServiceKnownType(typeof(FareRuleCategory[]))]
		[ServiceKnownType(typeof(AccountCode[]))]
		[ServiceKnownType(typeof(PointOfSale[]))]
		[ServiceKnownType(typeof(Provider[]))]
		[ServiceKnownType(typeof(Alliance[]))]
		[ServiceKnownType(typeof(Carrier[]))]
		[ServiceKnownType(typeof(CabinClass[]))]
		[ServiceKnownType(typeof(BookingCode[]))]
		[ServiceKnownType(typeof(ContractCode[]))]
		[FaultContract(typeof(ErrorInfo), Action="", Name="ErrorInfo", Namespace="http://www.fenvato.com/schema/common_v8_0")]
        [XmlSerializerFormat(SupportFaults=true)]
        serviceResponse6 service(serviceRequest6 request);
    }
}
