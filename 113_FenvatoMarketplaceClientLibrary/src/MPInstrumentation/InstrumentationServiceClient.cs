namespace Fenvato.Marketplace.ClientLibrary.MPInstrumentation {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class InstrumentationServiceClient : System.ServiceModel.ClientBase<IInstrumentationService>, IInstrumentationService {
        
        public InstrumentationServiceClient() {
        }
        
        public InstrumentationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public InstrumentationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public InstrumentationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public InstrumentationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public bool SendInstrumentationValues(Fenvato.Marketplace.Services.Interface.SendInstrumentationRequest request) {
            return base.Channel.SendInstrumentationValues(request);
        }
    }
}
