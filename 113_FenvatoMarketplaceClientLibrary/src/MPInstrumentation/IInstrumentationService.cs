namespace Fenvato.Marketplace.ClientLibrary.MPInstrumentation {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MPInstrumentation.IInstrumentationService")]
    public interface IInstrumentationService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInstrumentationService/SendInstrumentationValues", ReplyAction="http://tempuri.org/IInstrumentationService/SendInstrumentationValuesResponse")]
        bool SendInstrumentationValues(Fenvato.Marketplace.Services.Interface.SendInstrumentationRequest request);
    }
}
