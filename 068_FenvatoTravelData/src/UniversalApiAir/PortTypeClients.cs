// Clients of the port types that the Universal API factory calls.
namespace Fenvato.TravelData.UniversalApiAir {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AirCreateReservationPortTypeClient : System.ServiceModel.ClientBase<AirCreateReservationPortType>, AirCreateReservationPortType {
        
        public AirCreateReservationPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse AirCreateReservationPortType.service(serviceRequest request) {
            return base.Channel.service(request);
        }
        
        public AirCreateReservationRsp service(SupportedVersions SupportedVersions, AirCreateReservationReq AirCreateReservationReq) {
            serviceRequest inValue = new serviceRequest();
            inValue.SupportedVersions = SupportedVersions;
            inValue.AirCreateReservationReq = AirCreateReservationReq;
            serviceResponse retVal = ((AirCreateReservationPortType)(this)).service(inValue);
            return retVal.AirCreateReservationRsp;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AirAvailabilitySearchPortTypeClient : System.ServiceModel.ClientBase<AirAvailabilitySearchPortType>, AirAvailabilitySearchPortType {
        
        public AirAvailabilitySearchPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse6 AirAvailabilitySearchPortType.service(serviceRequest6 request) {
            return base.Channel.service(request);
        }
        
        public AvailabilitySearchRsp service(AvailabilitySearchReq AvailabilitySearchReq) {
            serviceRequest6 inValue = new serviceRequest6();
            inValue.AvailabilitySearchReq = AvailabilitySearchReq;
            serviceResponse6 retVal = ((AirAvailabilitySearchPortType)(this)).service(inValue);
            return retVal.AvailabilitySearchRsp;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AirLowFareSearchPortTypeClient : System.ServiceModel.ClientBase<AirLowFareSearchPortType>, AirLowFareSearchPortType {
        
        public AirLowFareSearchPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse2 AirLowFareSearchPortType.service(serviceRequest2 request) {
            return base.Channel.service(request);
        }
        
        public LowFareSearchRsp service(LowFareSearchReq LowFareSearchReq) {
            serviceRequest2 inValue = new serviceRequest2();
            inValue.LowFareSearchReq = LowFareSearchReq;
            serviceResponse2 retVal = ((AirLowFareSearchPortType)(this)).service(inValue);
            return retVal.LowFareSearchRsp;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AirPricePortTypeClient : System.ServiceModel.ClientBase<AirPricePortType>, AirPricePortType {
        
        public AirPricePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse7 AirPricePortType.service(serviceRequest7 request) {
            return base.Channel.service(request);
        }
        
        public AirPriceRsp service(AirPriceReq AirPriceReq) {
            serviceRequest7 inValue = new serviceRequest7();
            inValue.AirPriceReq = AirPriceReq;
            serviceResponse7 retVal = ((AirPricePortType)(this)).service(inValue);
            return retVal.AirPriceRsp;
        }
    }
}
