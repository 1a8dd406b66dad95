using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;
using Fenvato.Uapi.HotelService;

namespace Fenvato.Uapi.HotelService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract (Namespace = "http://www.fenvato.com/service/hotel_v37_0",
        ConfigurationName = "HotelService.HotelKeywordsServicePortType")]
    public interface HotelKeywordsServicePortType
    {
        [OperationContract (Action = "http://localhost:8080/kestrel/HotelService", ReplyAction = "*")]
        [FaultContract (typeof(ErrorInfo), Action = "http://localhost:8080/kestrel/HotelService", Name = "ErrorInfo",
            Namespace = "http://www.fenvato.com/schema/common_v37_0")]
        [XmlSerializerFormat (SupportFaults = true)]
        [ServiceKnownType (typeof(typeFeeInfo))]
        [ServiceKnownType (typeof(typeTax))]
        [ServiceKnownType (typeof(typeProviderReservationDetail))]
        [ServiceKnownType (typeof(BaseAsyncProviderSpecificResponse))]
        [ServiceKnownType (typeof(typeErrorInfo))]
        [ServiceKnownType (typeof(typeBookingTransactionsAllowed))]
        [ServiceKnownType (typeof(typeOTAKeyword))]
        [ServiceKnownType (typeof(typeKeyword))]
        [ServiceKnownType (typeof(typeAgencyHierarchyReference))]
        [ServiceKnownType (typeof(typeDateRange))]
        [ServiceKnownType (typeof(typeProfileRef))]
        [ServiceKnownType (typeof(typeLocation))]
        [ServiceKnownType (typeof(ServiceRuleType))]
        [ServiceKnownType (typeof(typePassengerType))]
        [ServiceKnownType (typeof(typeTimeSpec))]
        [ServiceKnownType (typeof(typeSearchLocation))]
        [ServiceKnownType (typeof(typeRateDescription))]
        [ServiceKnownType (typeof(typeSearchTimeSpec))]
        [ServiceKnownType (typeof(typeAgentInfo))]
        [ServiceKnownType (typeof(Segment))]
        [ServiceKnownType (typeof(typeTaxInfo))]
        [ServiceKnownType (typeof(MCOInformation))]
        [ServiceKnownType (typeof(BaseReservation))]
        [ServiceKnownType (typeof(typeGuaranteeInformation))]
        [ServiceKnownType (typeof(typeVoucherInformation))]
        [ServiceKnownType (typeof(typeAdaptedRoomGuestAllocation))]
        [ServiceKnownType (typeof(typeHotelDetails))]
        [ServiceKnownType (typeof(typeResultMessage))]
        [ServiceKnownType (typeof(BaseRsp))]
        [ServiceKnownType (typeof(typePaymentCard))]
        [ServiceKnownType (typeof(typeRemark))]
        [ServiceKnownType (typeof(typeRemarkWithTravelerRef))]
        [ServiceKnownType (typeof(SeatAssignment))]
        [ServiceKnownType (typeof(Location))]
        [ServiceKnownType (typeof(typeVendorLocation))]
        [ServiceKnownType (typeof(BaseCoreReq))]
        [ServiceKnownType (typeof(HotelChain[]))]
        [ServiceKnownType (typeof(Amenity[]))]
        serviceResponse7 service (serviceRequest7 request);

        [OperationContract (AsyncPattern = true, Action = "http://localhost:8080/kestrel/HotelService",
            ReplyAction = "*")]
        IAsyncResult Beginservice (serviceRequest7 request, AsyncCallback callback, object asyncState);

        serviceResponse7 Endservice (IAsyncResult result);
    }
}
