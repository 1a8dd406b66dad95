/*
 * Returns the rule categories straight from the repository. No tenant is passed, even though a
 * tenant repository is accepted by the constructor.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TqRuleCategoryService : ITqRuleCategoryService
    {
        private readonly ITqRuleCategoryRepository tqRuleCategoryRepository;

        public TqRuleCategoryService(ITqRuleCategoryRepository tqRuleCategoryRepository, ITenantRepository tenantRepository)
        {
            this.tqRuleCategoryRepository = tqRuleCategoryRepository;
        }

        /// <summary>
        /// The repository's result is returned unchanged.
        /// </summary>
        public List<TqRuleCategory> GetTqRuleCategories()
        {
            return tqRuleCategoryRepository.GetTqRuleCategories();
        }
    }
}
