/*
 * Returns the template applications of the current tenant, fetching the tenant from the tenant
 * repository on every call and passing it to the application repository.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TqTemplateApplicationService : ITqTemplateApplicationService
    {
        private readonly ITqTemplateApplicationRepository tqTemplateApplicationRepository;
        private readonly ITenantRepository tenantRepository;


        public TqTemplateApplicationService(ITqTemplateApplicationRepository templateApplicationRepository, ITenantRepository tenantRepository)
        {
            tqTemplateApplicationRepository = templateApplicationRepository;
            this.tenantRepository = tenantRepository;
        }

        /// <summary>
        /// Returns null when no current tenant exists, so a null result means "no tenant" rather
        /// than an empty set from the repository.
        /// </summary>
        public List<TqTemplateApplication> GetTqTemplateApplicationsForCurrentTenant()
        {
            var currentTenant = tenantRepository.GetCurrentTenant();
            if (currentTenant == null)
            {
                return null;
            }
            return tqTemplateApplicationRepository.GetTqTemplateApplications(currentTenant);
        }
    }
}
