namespace Fenvato.AdvertisementClient.AdDataService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AdDataClient : System.ServiceModel.ClientBase<AdData>, AdData {
        private System.ServiceModel.ClientBase<AdData>.BeginOperationDelegate onBeginAdServiceDelegate;
        private System.ServiceModel.ClientBase<AdData>.EndOperationDelegate onEndAdServiceDelegate;
        private System.Threading.SendOrPostCallback onAdServiceCompletedDelegate;

        /// <remarks/>
        public AdDataClient() {
        }

        /// <remarks/>
        public AdDataClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        /// <remarks/>
        public AdDataClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <remarks/>
        public AdDataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <remarks/>
        public AdDataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        /// <remarks/>
        public event System.EventHandler<AdServiceCompletedEventArgs> AdServiceCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AdServiceResponse AdData.AdService(AdService request) {
            return base.Channel.AdService(request);
        }

        public void AdService(ref string errorCode, ref string errorResponse, ref AdServiceReq AdServiceReq, ref AdServiceRsp AdServiceRsp, ref string trackingId) {
            AdService inValue = new AdService();
            inValue.errorCode = errorCode;
            inValue.errorResponse = errorResponse;
            inValue.AdServiceReq = AdServiceReq;
            inValue.AdServiceRsp = AdServiceRsp;
            inValue.trackingId = trackingId;
            AdServiceResponse retVal = ((AdData)(this)).AdService(inValue);
            errorCode = retVal.errorCode;
            errorResponse = retVal.errorResponse;
            AdServiceReq = retVal.AdServiceReq;
            AdServiceRsp = retVal.AdServiceRsp;
            trackingId = retVal.trackingId;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AdData.BeginAdService(AdService request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAdService(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAdService(string errorCode, string errorResponse, AdServiceReq AdServiceReq, AdServiceRsp AdServiceRsp, string trackingId, System.AsyncCallback callback, object asyncState) {
            AdService inValue = new AdService();
            inValue.errorCode = errorCode;
            inValue.errorResponse = errorResponse;
            inValue.AdServiceReq = AdServiceReq;
            inValue.AdServiceRsp = AdServiceRsp;
            inValue.trackingId = trackingId;
            return ((AdData)(this)).BeginAdService(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AdServiceResponse AdData.EndAdService(System.IAsyncResult result) {
            return base.Channel.EndAdService(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndAdService(System.IAsyncResult result, out string errorResponse, out AdServiceReq AdServiceReq, out AdServiceRsp AdServiceRsp, out string trackingId) {
            AdServiceResponse retVal = ((AdData)(this)).EndAdService(result);
            errorResponse = retVal.errorResponse;
            AdServiceReq = retVal.AdServiceReq;
            AdServiceRsp = retVal.AdServiceRsp;
            trackingId = retVal.trackingId;
            return retVal.errorCode;
        }

        private System.IAsyncResult OnBeginAdService(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string errorCode = ((string)(inValues[0]));
            string errorResponse = ((string)(inValues[1]));
            AdServiceReq AdServiceReq = ((AdServiceReq)(inValues[2]));
            AdServiceRsp AdServiceRsp = ((AdServiceRsp)(inValues[3]));
            string trackingId = ((string)(inValues[4]));
            return this.BeginAdService(errorCode, errorResponse, AdServiceReq, AdServiceRsp, trackingId, callback, asyncState);
        }

        private object[] OnEndAdService(System.IAsyncResult result) {
            string errorResponse = this.GetDefaultValueForInitialization<string>();
            AdServiceReq AdServiceReq = this.GetDefaultValueForInitialization<AdServiceReq>();
            AdServiceRsp AdServiceRsp = this.GetDefaultValueForInitialization<AdServiceRsp>();
            string trackingId = this.GetDefaultValueForInitialization<string>();
            string retVal = this.EndAdService(result, out errorResponse, out AdServiceReq, out AdServiceRsp, out trackingId);
            return new object[] {
                    errorResponse,
                    AdServiceReq,
                    AdServiceRsp,
                    trackingId,
                    retVal};
        }

        private void OnAdServiceCompleted(object state) {
            if ((this.AdServiceCompleted != null)) {
                System.ServiceModel.ClientBase<AdData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AdData>.InvokeAsyncCompletedEventArgs)(state));
                this.AdServiceCompleted(this, new AdServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void AdServiceAsync(string errorCode, string errorResponse, AdServiceReq AdServiceReq, AdServiceRsp AdServiceRsp, string trackingId) {
            this.AdServiceAsync(errorCode, errorResponse, AdServiceReq, AdServiceRsp, trackingId, null);
        }

        /// <remarks/>
        public void AdServiceAsync(string errorCode, string errorResponse, AdServiceReq AdServiceReq, AdServiceRsp AdServiceRsp, string trackingId, object userState) {
            if ((this.onBeginAdServiceDelegate == null)) {
                this.onBeginAdServiceDelegate = new System.ServiceModel.ClientBase<AdData>.BeginOperationDelegate(this.OnBeginAdService);
            }
            if ((this.onEndAdServiceDelegate == null)) {
                this.onEndAdServiceDelegate = new System.ServiceModel.ClientBase<AdData>.EndOperationDelegate(this.OnEndAdService);
            }
            if ((this.onAdServiceCompletedDelegate == null)) {
                this.onAdServiceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdServiceCompleted);
            }
            base.InvokeAsync(this.onBeginAdServiceDelegate, new object[] {
                        errorCode,
                        errorResponse,
                        AdServiceReq,
                        AdServiceRsp,
                        trackingId}, this.onEndAdServiceDelegate, this.onAdServiceCompletedDelegate, userState);
        }
    }
}
