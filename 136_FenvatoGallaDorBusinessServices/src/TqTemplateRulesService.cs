/*
 * Returns the template rules straight from the repository. No tenant is used, though one is
 * offered to the constructor.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TqTemplateRulesService : ITqTemplateRulesService
    {
        private readonly ITqTemplateRulesRepository tqTemplateRulesRepository;

        public TqTemplateRulesService(ITqTemplateRulesRepository tqTemplateRulesRepository, ITenantRepository tenantRepository)
        {
            this.tqTemplateRulesRepository = tqTemplateRulesRepository;
        }

        /// <summary>
        /// The repository's list is returned unchanged.
        /// </summary>
        public List<TqTemplateRules> GetTqTemplateRules()
        {
          return  tqTemplateRulesRepository.GetTqTemplateRules();
        }
    }
}
