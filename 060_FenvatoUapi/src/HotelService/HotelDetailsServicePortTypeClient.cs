namespace Fenvato.Uapi.HotelService {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Xml.Serialization;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class HotelDetailsServicePortTypeClient : System.ServiceModel.ClientBase<HotelDetailsServicePortType>, Fenvato.Uapi.Interfaces.IFenvatoClient<HotelDetailsReq, HotelDetailsRsp>, HotelDetailsServicePortType {
    
    private BeginOperationDelegate onBeginserviceDelegate;
    
    private EndOperationDelegate onEndserviceDelegate;
    
    private System.Threading.SendOrPostCallback onserviceCompletedDelegate;
    
    public HotelDetailsServicePortTypeClient() {
    }
    
    public HotelDetailsServicePortTypeClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public HotelDetailsServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelDetailsServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelDetailsServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public event System.EventHandler<serviceCompletedEventArgs3> serviceCompleted;
    
[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse3 Fenvato.Uapi.HotelService.HotelDetailsServicePortType.service(serviceRequest3 request) {
        return base.Channel.service(request);
    }
    public HotelDetailsRsp service(HotelDetailsReq HotelDetailsReq) {
        serviceRequest3 inValue = new serviceRequest3();
        inValue.HotelDetailsReq = HotelDetailsReq;
        serviceResponse3 retVal = ((HotelDetailsServicePortType)(this)).service(inValue);
        return retVal.HotelDetailsRsp;
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Fenvato.Uapi.HotelService.HotelDetailsServicePortType.Beginservice(serviceRequest3 request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.Beginservice(request, callback, asyncState);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult Beginservice(HotelDetailsReq HotelDetailsReq, System.AsyncCallback callback, object asyncState) {
        serviceRequest3 inValue = new serviceRequest3();
        inValue.HotelDetailsReq = HotelDetailsReq;
        return ((HotelDetailsServicePortType)(this)).Beginservice(inValue, callback, asyncState);
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse3 Fenvato.Uapi.HotelService.HotelDetailsServicePortType.Endservice(System.IAsyncResult result) {
        return base.Channel.Endservice(result);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public HotelDetailsRsp Endservice(System.IAsyncResult result) {
        serviceResponse3 retVal = ((HotelDetailsServicePortType)(this)).Endservice(result);
        return retVal.HotelDetailsRsp;
    }

    private global::System.IAsyncResult OnBeginservice(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
        global::Fenvato.Uapi.HotelService.HotelDetailsReq HotelDetailsReq = ((global::Fenvato.Uapi.HotelService.HotelDetailsReq)(inValues[0]));
        return this.Beginservice(HotelDetailsReq, callback, asyncState);
    }
    
    private object[] OnEndservice(global::System.IAsyncResult result) {
        global::Fenvato.Uapi.HotelService.HotelDetailsRsp HotelDetailsRsp = this.Endservice(result);
        return new object[] {
                HotelDetailsRsp};
    }
    
    private void OnserviceCompleted(object state) {
        if ((this.serviceCompleted != null)) {
            InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
            this.serviceCompleted(this, new serviceCompletedEventArgs3(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void serviceAsync(HotelDetailsReq HotelDetailsReq) {
        this.serviceAsync(HotelDetailsReq, null);
    }
    
    public void serviceAsync(HotelDetailsReq HotelDetailsReq, object userState) {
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
                    HotelDetailsReq}, this.onEndserviceDelegate, this.onserviceCompletedDelegate, userState);
    }
    
    System.ServiceModel.Description.ServiceEndpoint Fenvato.Uapi.Interfaces.IFenvatoClient<HotelDetailsReq, HotelDetailsRsp>.Endpoint
    {
        get
        {
            return Endpoint;
        }
    }
    
    System.ServiceModel.IClientChannel Fenvato.Uapi.Interfaces.IFenvatoClient<HotelDetailsReq, HotelDetailsRsp>.InnerChannel
    {
        get
        {
            return InnerChannel;
        }
    }
}
}
