namespace Fenvato.Uapi.HotelService {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Xml.Serialization;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class HotelMediaLinksServicePortTypeClient : System.ServiceModel.ClientBase<HotelMediaLinksServicePortType>, Fenvato.Uapi.Interfaces.IFenvatoClient<HotelMediaLinksReq, HotelMediaLinksRsp>, HotelMediaLinksServicePortType {
    
    private BeginOperationDelegate onBeginserviceDelegate;
    
    private EndOperationDelegate onEndserviceDelegate;
    
    private System.Threading.SendOrPostCallback onserviceCompletedDelegate;
    
    public HotelMediaLinksServicePortTypeClient() {
    }
    
    public HotelMediaLinksServicePortTypeClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public HotelMediaLinksServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelMediaLinksServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelMediaLinksServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public event System.EventHandler<serviceCompletedEventArgs1> serviceCompleted;
    
[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse1 Fenvato.Uapi.HotelService.HotelMediaLinksServicePortType.service(serviceRequest1 request) {
        return base.Channel.service(request);
    }
    public HotelMediaLinksRsp service(HotelMediaLinksReq HotelMediaLinksReq) {
        serviceRequest1 inValue = new serviceRequest1();
        inValue.HotelMediaLinksReq = HotelMediaLinksReq;
        serviceResponse1 retVal = ((HotelMediaLinksServicePortType)(this)).service(inValue);
        return retVal.HotelMediaLinksRsp;
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Fenvato.Uapi.HotelService.HotelMediaLinksServicePortType.Beginservice(serviceRequest1 request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.Beginservice(request, callback, asyncState);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult Beginservice(HotelMediaLinksReq HotelMediaLinksReq, System.AsyncCallback callback, object asyncState) {
        serviceRequest1 inValue = new serviceRequest1();
        inValue.HotelMediaLinksReq = HotelMediaLinksReq;
        return ((HotelMediaLinksServicePortType)(this)).Beginservice(inValue, callback, asyncState);
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse1 Fenvato.Uapi.HotelService.HotelMediaLinksServicePortType.Endservice(System.IAsyncResult result) {
        return base.Channel.Endservice(result);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public HotelMediaLinksRsp Endservice(System.IAsyncResult result) {
        serviceResponse1 retVal = ((HotelMediaLinksServicePortType)(this)).Endservice(result);
        return retVal.HotelMediaLinksRsp;
    }

    private global::System.IAsyncResult OnBeginservice(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
        global::Fenvato.Uapi.HotelService.HotelMediaLinksReq HotelMediaLinksReq = ((global::Fenvato.Uapi.HotelService.HotelMediaLinksReq)(inValues[0]));
        return this.Beginservice(HotelMediaLinksReq, callback, asyncState);
    }
    
    private object[] OnEndservice(global::System.IAsyncResult result) {
        global::Fenvato.Uapi.HotelService.HotelMediaLinksRsp HotelMediaLinksRsp = this.Endservice(result);
        return new object[] {
                HotelMediaLinksRsp};
    }
    
    private void OnserviceCompleted(object state) {
        if ((this.serviceCompleted != null)) {
            InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
            this.serviceCompleted(this, new serviceCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void serviceAsync(HotelMediaLinksReq HotelMediaLinksReq) {
        this.serviceAsync(HotelMediaLinksReq, null);
    }
    
    public void serviceAsync(HotelMediaLinksReq HotelMediaLinksReq, object userState) {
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
                    HotelMediaLinksReq}, this.onEndserviceDelegate, this.onserviceCompletedDelegate, userState);
    }
    
    System.ServiceModel.Description.ServiceEndpoint Fenvato.Uapi.Interfaces.IFenvatoClient<HotelMediaLinksReq, HotelMediaLinksRsp>.Endpoint
    {
        get
        {
            return Endpoint;
        }
    }
    
    System.ServiceModel.IClientChannel Fenvato.Uapi.Interfaces.IFenvatoClient<HotelMediaLinksReq, HotelMediaLinksRsp>.InnerChannel
    {
        get
        {
            return InnerChannel;
        }
    }
}
}
