/*
 * Returns the canned rule categories of the current tenant: the tenant is fetched from the tenant
 * repository on every call and passed to the category repository.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TqCannedRuleCategoryService : ITqCannedRuleCategoryService
    {
        private readonly ITqCannedRuleCategoryRepository tqCannedRuleCategoryRepository;
        private readonly ITenantRepository tenantRepository;
  
        public TqCannedRuleCategoryService(ITqCannedRuleCategoryRepository cannedRuleCategoryRepository, ITenantRepository tenantRepository)
        {
            this.tqCannedRuleCategoryRepository = cannedRuleCategoryRepository;            
            this.tenantRepository = tenantRepository;
        }

        /// <summary>
        /// Returns null, rather than an empty list, when there is no current tenant. Callers must
        /// therefore handle both null and an empty result.
        /// </summary>
        public List<TqCannedRuleCategory> GetTqCannedRuleCategoryForCurrentTenant()
        {
            var currentTenant = tenantRepository.GetCurrentTenant();
            if (currentTenant == null)
            {
                return null;
            }
            return tqCannedRuleCategoryRepository.GetTqCannedRuleCategory(currentTenant);
        }
    }
}
