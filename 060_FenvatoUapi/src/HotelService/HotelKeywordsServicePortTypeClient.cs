namespace Fenvato.Uapi.HotelService {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Xml.Serialization;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class HotelKeywordsServicePortTypeClient : System.ServiceModel.ClientBase<HotelKeywordsServicePortType>, Fenvato.Uapi.Interfaces.IFenvatoClient<HotelKeywordReq, HotelKeywordRsp>, HotelKeywordsServicePortType {
    
    private BeginOperationDelegate onBeginserviceDelegate;
    
    private EndOperationDelegate onEndserviceDelegate;
    
    private System.Threading.SendOrPostCallback onserviceCompletedDelegate;
    
    public HotelKeywordsServicePortTypeClient() {
    }
    
    public HotelKeywordsServicePortTypeClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public HotelKeywordsServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelKeywordsServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public HotelKeywordsServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public event System.EventHandler<serviceCompletedEventArgs7> serviceCompleted;
    
[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse7 Fenvato.Uapi.HotelService.HotelKeywordsServicePortType.service(serviceRequest7 request) {
        return base.Channel.service(request);
    }
    public HotelKeywordRsp service(HotelKeywordReq HotelKeywordReq) {
        serviceRequest7 inValue = new serviceRequest7();
        inValue.HotelKeywordReq = HotelKeywordReq;
        serviceResponse7 retVal = ((HotelKeywordsServicePortType)(this)).service(inValue);
        return retVal.HotelKeywordRsp;
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult Fenvato.Uapi.HotelService.HotelKeywordsServicePortType.Beginservice(serviceRequest7 request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.Beginservice(request, callback, asyncState);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult Beginservice(HotelKeywordReq HotelKeywordReq, System.AsyncCallback callback, object asyncState) {
        serviceRequest7 inValue = new serviceRequest7();
        inValue.HotelKeywordReq = HotelKeywordReq;
        return ((HotelKeywordsServicePortType)(this)).Beginservice(inValue, callback, asyncState);
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    serviceResponse7 Fenvato.Uapi.HotelService.HotelKeywordsServicePortType.Endservice(System.IAsyncResult result) {
        return base.Channel.Endservice(result);
    }
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public HotelKeywordRsp Endservice(System.IAsyncResult result) {
        serviceResponse7 retVal = ((HotelKeywordsServicePortType)(this)).Endservice(result);
        return retVal.HotelKeywordRsp;
    }

    private global::System.IAsyncResult OnBeginservice(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
        global::Fenvato.Uapi.HotelService.HotelKeywordReq HotelKeywordReq = ((global::Fenvato.Uapi.HotelService.HotelKeywordReq)(inValues[0]));
        return this.Beginservice(HotelKeywordReq, callback, asyncState);
    }
    
    private object[] OnEndservice(global::System.IAsyncResult result) {
        global::Fenvato.Uapi.HotelService.HotelKeywordRsp HotelKeywordRsp = this.Endservice(result);
        return new object[] {
                HotelKeywordRsp};
    }
    
    private void OnserviceCompleted(object state) {
        if ((this.serviceCompleted != null)) {
            InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
            this.serviceCompleted(this, new serviceCompletedEventArgs7(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    public void serviceAsync(HotelKeywordReq HotelKeywordReq) {
        this.serviceAsync(HotelKeywordReq, null);
    }
    
    public void serviceAsync(HotelKeywordReq HotelKeywordReq, object userState) {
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
                    HotelKeywordReq}, this.onEndserviceDelegate, this.onserviceCompletedDelegate, userState);
    }
    
    System.ServiceModel.Description.ServiceEndpoint Fenvato.Uapi.Interfaces.IFenvatoClient<HotelKeywordReq, HotelKeywordRsp>.Endpoint
    {
        get
        {
            return Endpoint;
        }
    }
    
    System.ServiceModel.IClientChannel Fenvato.Uapi.Interfaces.IFenvatoClient<HotelKeywordReq, HotelKeywordRsp>.InnerChannel
    {
        get
        {
            return InnerChannel;
        }
    }
}
}
