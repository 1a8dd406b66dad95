using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace Fenvato.Smartpoint.MPCryptographicService
{
    [ServiceContractAttribute(ConfigurationName = "MPCryptographicService.ICryptographicService")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface ICryptographicService
    {
        [OperationContract(Action = "http://tempuri.org/ICryptographicService/GetDigitalSignature", ReplyAction = "http://tempuri.org/ICryptographicService/GetDigitalSignatureResponse")]
        byte[] GetDigitalSignature(string message);

    }
}
