namespace Fenvato.Marketplace.ClientLibrary.MPCallbackHome {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CallBackHomeServiceClient : System.ServiceModel.ClientBase<ICallBackHomeService>, ICallBackHomeService {
        
        public CallBackHomeServiceClient() {
        }
        
        public CallBackHomeServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CallBackHomeServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CallBackHomeServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CallBackHomeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public Fenvato.Marketplace.Services.Interface.NewUpdatesResponse CheckForNewUpdates(Fenvato.Marketplace.Services.Interface.NewUpdatesRequest request) {
            return base.Channel.CheckForNewUpdates(request);
        }
        
        public Fenvato.Marketplace.Services.Interface.SmartpointUpdateResponse CheckForSmartpointUpdate(string currentVersion) {
            return base.Channel.CheckForSmartpointUpdate(currentVersion);
        }
    }
}
