/*
 * Returns the emails of the current tenant, fetching that tenant again from the tenant repository
 * on each call.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TqEmailService : ITqEmailService
    {
        private readonly ITqEmailRepository tqEmailRepository;
        private readonly ITenantRepository tenantRepository;

        public TqEmailService(ITqEmailRepository tqEmailRepository, ITenantRepository tenantRepository)
        {
            this.tqEmailRepository = tqEmailRepository;
            this.tenantRepository = tenantRepository;
        }

        /// <summary>
        /// Returns null when no tenant is current. Otherwise it returns the repository's list for
        /// that tenant.
        /// </summary>
        public List<TqEmail> GetTqEmailsForCurrentTenant()
        {
            var currentTenant = tenantRepository.GetCurrentTenant();
            if (currentTenant == null)
            {
                return null;
            }

            return tqEmailRepository.GetTqEmails(currentTenant);
        }
    }
}
