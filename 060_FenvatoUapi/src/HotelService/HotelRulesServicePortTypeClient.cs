namespace Fenvato.Uapi.HotelService {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Xml.Serialization;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class HotelRulesServicePortTypeClient : System.ServiceModel.ClientBase<HotelRulesServicePortType>, Fenvato.Uapi.Interfaces.IFenvatoClient<HotelRulesReq, HotelRulesRsp>, HotelRulesServicePortType {
    
    private BeginOperationDelegate onBeginserviceDelegate;
    
    private EndOperationDelegate onEndserviceDelegate;
    
    private System.Threading.SendOrPostCallback onserviceCompletedDelegate;
    
    public HotelRulesServicePortTypeClient() {
    }
    
    public HotelRulesServicePortTypeClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public HotelRulesServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelRulesServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelRulesServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public event System.EventHandler<serviceCompletedEventArgs5> serviceCompleted;
    
[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse5 Fenvato.Uapi.HotelService.HotelRulesServicePortType.service(serviceRequest5 request) {
        return base.Channel.service(request);
    }
    public HotelRulesRsp service(HotelRulesReq HotelRulesReq) {
        serviceRequest5 inValue = new serviceRequest5();
        inValue.HotelRulesReq = HotelRulesReq;
        serviceResponse5 retVal = ((HotelRulesServicePortType)(this)).service(inValue);
        return retVal.HotelRulesRsp;
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Fenvato.Uapi.HotelService.HotelRulesServicePortType.Beginservice(serviceRequest5 request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.Beginservice(request, callback, asyncState);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult Beginservice(HotelRulesReq HotelRulesReq, System.AsyncCallback callback, object asyncState) {
        serviceRequest5 inValue = new serviceRequest5();
        inValue.HotelRulesReq = HotelRulesReq;
        return ((HotelRulesServicePortType)(this)).Beginservice(inValue, callback, asyncState);
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse5 Fenvato.Uapi.HotelService.HotelRulesServicePortType.Endservice(System.IAsyncResult result) {
        return base.Channel.Endservice(result);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public HotelRulesRsp Endservice(System.IAsyncResult result) {
        serviceResponse5 retVal = ((HotelRulesServicePortType)(this)).Endservice(result);
        return retVal.HotelRulesRsp;
    }

    private global::System.IAsyncResult OnBeginservice(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
        global::Fenvato.Uapi.HotelService.HotelRulesReq HotelRulesReq = ((global::Fenvato.Uapi.HotelService.HotelRulesReq)(inValues[0]));
        return this.Beginservice(HotelRulesReq, callback, asyncState);
    }
    
    private object[] OnEndservice(global::System.IAsyncResult result) {
        global::Fenvato.Uapi.HotelService.HotelRulesRsp HotelRulesRsp = this.Endservice(result);
        return new object[] {
                HotelRulesRsp};
    }
    
    private void OnserviceCompleted(object state) {
        if ((this.serviceCompleted != null)) {
            InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
            this.serviceCompleted(this, new serviceCompletedEventArgs5(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void serviceAsync(HotelRulesReq HotelRulesReq) {
        this.serviceAsync(HotelRulesReq, null);
    }
    
    public void serviceAsync(HotelRulesReq HotelRulesReq, object userState) {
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
                    HotelRulesReq}, this.onEndserviceDelegate, this.onserviceCompletedDelegate, userState);
    }
    
    System.ServiceModel.Description.ServiceEndpoint Fenvato.Uapi.Interfaces.IFenvatoClient<HotelRulesReq, HotelRulesRsp>.Endpoint
    {
        get
        {
            return Endpoint;
        }
    }
    
    System.ServiceModel.IClientChannel Fenvato.Uapi.Interfaces.IFenvatoClient<HotelRulesReq, HotelRulesRsp>.InnerChannel
    {
        get
        {
            return InnerChannel;
        }
    }
}
}
