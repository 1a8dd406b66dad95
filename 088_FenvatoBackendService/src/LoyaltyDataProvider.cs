using System.Xml;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.BackendService
{
    /// <summary>
    /// The loyalty programme data as the backend service gives it (from the server, else from its
    /// cache). The data is loaded by Initialize and held until Release.
    /// </summary>
    public class LoyaltyDataProvider : ILoyaltyDataProvider
    {
        private readonly IBackendService backendService;
        private XmlDocument loyaltyData;

        public LoyaltyDataProvider(IBackendService backendService)
        {
            this.backendService = backendService;
        }

        public ProviderType ProviderType => ProviderType.BackendService;

        public void Initialize()
        {
            loyaltyData = backendService.LoadLoyaltyData();
        }

        public XmlDocument GetLoyaltyData()
        {
            return loyaltyData;
        }

        public void Release()
        {
            loyaltyData = null;
        }
    }
}
