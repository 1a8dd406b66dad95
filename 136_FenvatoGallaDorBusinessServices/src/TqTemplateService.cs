/*
 * Serves three views of the templates of the current tenant: the templates created for it, its
 * default templates and the one selected by default. Each method fetches the tenant from the
 * tenant repository anew and hands it to the template repository.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TqTemplateService : ITqTemplateService
    {
        private readonly ITqTemplateRepository tqTemplateRepository;
        private readonly ITenantRepository tenantRepository;

        public TqTemplateService(ITqTemplateRepository templateRepository, ITenantRepository tenantRepository)
        {
            tqTemplateRepository = templateRepository;
            this.tenantRepository = tenantRepository;
        }

        /// <summary>
        /// Returns null when there is no current tenant. Otherwise it returns the created
        /// templates.
        /// </summary>
        public List<TqTemplate> GetTqTemplatesForCurrentTenant()
        {
            var currentTenant = tenantRepository.GetCurrentTenant();
            if (currentTenant == null)
            {
                return null;
            }
            return tqTemplateRepository.GetTqTemplatesCreated(currentTenant);
        }

        /// <summary>
        /// Same tenant guard. It asks the repository for the default templates instead of the
        /// created ones.
        /// </summary>
        public List<TqTemplate> GetDefaultTqTemplatesForCurrentTenant()
        {
            var currentTenant = tenantRepository.GetCurrentTenant();
            if (currentTenant == null)
            {
                return null;
            }
            return tqTemplateRepository.GetDefaultTqTemplates(currentTenant);
        }

        /// <summary>
        /// Returns a single template, or null when no tenant is current or the repository has none
        /// selected.
        /// </summary>
        public TqTemplate GetTqTemplateSelectedForCurrentTenant()
        {
            var currentTenant = tenantRepository.GetCurrentTenant();
            if (currentTenant == null)
            {
                return null;
            }

            return tqTemplateRepository.GetTqTemplateSelectedByDefault(currentTenant);
        }
    }
}
