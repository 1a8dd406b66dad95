/*
 * Returns the configurations of the current tenant: the tenant is fetched from the tenant
 * repository on every call and used as the repository query key.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TqConfigurationService : ITqConfigurationService
    {
        private readonly ITqConfigurationRepository tqConfigurationRepository;
        private readonly ITenantRepository tenantRepository;

        public TqConfigurationService(ITqConfigurationRepository tqConfigurationRepository, ITenantRepository tenantRepository)
        {
            this.tqConfigurationRepository = tqConfigurationRepository;
            this.tenantRepository = tenantRepository;
        }

        /// <summary>
        /// Returns null when no tenant is current, without querying the configuration repository.
        /// </summary>
        public List<TqConfiguration> GetTqConfigurationsForCurrentTenant()
        {
            var currentTenant = tenantRepository.GetCurrentTenant();
            if (currentTenant == null)
            {
                return null;
            }
            return tqConfigurationRepository.GetTqConfigurations(currentTenant);
        }
    }
}
