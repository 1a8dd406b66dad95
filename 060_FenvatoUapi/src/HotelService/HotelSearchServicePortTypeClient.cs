namespace Fenvato.Uapi.HotelService {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Xml.Serialization;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class HotelSearchServicePortTypeClient : System.ServiceModel.ClientBase<HotelSearchServicePortType>, Fenvato.Uapi.Interfaces.IFenvatoClient<HotelSearchAvailabilityReq, BaseHotelSearchRsp>, HotelSearchServicePortType {
    
    private BeginOperationDelegate onBeginserviceDelegate;
    
    private EndOperationDelegate onEndserviceDelegate;
    
    private System.Threading.SendOrPostCallback onserviceCompletedDelegate;
    
    public HotelSearchServicePortTypeClient() {
    }
    
    public HotelSearchServicePortTypeClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public HotelSearchServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelSearchServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelSearchServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public event System.EventHandler<serviceCompletedEventArgs> serviceCompleted;
    
[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse Fenvato.Uapi.HotelService.HotelSearchServicePortType.service(serviceRequest request) {
        return base.Channel.service(request);
    }
    public BaseHotelSearchRsp service(HotelSearchAvailabilityReq HotelSearchAvailabilityReq) {
        serviceRequest inValue = new serviceRequest();
        inValue.HotelSearchAvailabilityReq = HotelSearchAvailabilityReq;
        serviceResponse retVal = ((HotelSearchServicePortType)(this)).service(inValue);
        return retVal.HotelSearchAvailabilityRsp;
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Fenvato.Uapi.HotelService.HotelSearchServicePortType.Beginservice(serviceRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.Beginservice(request, callback, asyncState);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult Beginservice(HotelSearchAvailabilityReq HotelSearchAvailabilityReq, System.AsyncCallback callback, object asyncState) {
        serviceRequest inValue = new serviceRequest();
        inValue.HotelSearchAvailabilityReq = HotelSearchAvailabilityReq;
        return ((HotelSearchServicePortType)(this)).Beginservice(inValue, callback, asyncState);
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse Fenvato.Uapi.HotelService.HotelSearchServicePortType.Endservice(System.IAsyncResult result) {
        return base.Channel.Endservice(result);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public BaseHotelSearchRsp Endservice(System.IAsyncResult result) {
        serviceResponse retVal = ((HotelSearchServicePortType)(this)).Endservice(result);
        return retVal.HotelSearchAvailabilityRsp;
    }

    private global::System.IAsyncResult OnBeginservice(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
        global::Fenvato.Uapi.HotelService.HotelSearchAvailabilityReq HotelSearchAvailabilityReq = ((global::Fenvato.Uapi.HotelService.HotelSearchAvailabilityReq)(inValues[0]));
        return this.Beginservice(HotelSearchAvailabilityReq, callback, asyncState);
    }
    
    private object[] OnEndservice(global::System.IAsyncResult result) {
        global::Fenvato.Uapi.HotelService.BaseHotelSearchRsp HotelSearchAvailabilityRsp = this.Endservice(result);
        return new object[] {
                HotelSearchAvailabilityRsp};
    }
    
    private void OnserviceCompleted(object state) {
        if ((this.serviceCompleted != null)) {
            InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
            this.serviceCompleted(this, new serviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void serviceAsync(HotelSearchAvailabilityReq HotelSearchAvailabilityReq) {
        this.serviceAsync(HotelSearchAvailabilityReq, null);
    }
    
    public void serviceAsync(HotelSearchAvailabilityReq HotelSearchAvailabilityReq, object userState) {
        if ((this.onBeginserviceDelegate == null)) {
            this.onBeginserviceDelegate = new BeginOperationDelegate(this.OnBeginservice);
        }
        if ((this.onEndserviceDelegate == null)) {
            this.onEndserviceDelegate = new EndOperationDelegate(this.OnEndservice);
        }
        if ((this.onserviceCompletedDelegate == null)) {
            this.onserviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnserviceCompleted);
        }
        base.InvokeAsync(this.onBeginserviceDelegate, new object[] {
                    HotelSearchAvailabilityReq}, this.onEndserviceDelegate, this.onserviceCompletedDelegate, userState);
    }
    
    System.ServiceModel.Description.ServiceEndpoint Fenvato.Uapi.Interfaces.IFenvatoClient<HotelSearchAvailabilityReq, BaseHotelSearchRsp>.Endpoint
    {
        get
        {
            return Endpoint;
        }
    }
    
    System.ServiceModel.IClientChannel Fenvato.Uapi.Interfaces.IFenvatoClient<HotelSearchAvailabilityReq, BaseHotelSearchRsp>.InnerChannel
    {
        get
        {
            return InnerChannel;
        }
    }
}
}
