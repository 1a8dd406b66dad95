/*
 * WCF contract exposing one operation that answers a GetConfigurationRequest with a
 * GetConfigurationResponse.
 */
using System.ServiceModel;

namespace Fenvato.Marketplace.Services.Interface
{
    [ServiceContract]
    public interface IConfigurationService
    {
        [OperationContract]
        GetConfigurationResponse GetConfiguration(GetConfigurationRequest request);
    }
}
