/*
 * Returns the rule formats straight from the repository. No tenant takes part in the query,
 * although the constructor takes a tenant repository.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TqRuleFormatService : ITqRuleFormatService
    {
        private readonly ITqRuleFormatRepository tqRuleFormatRepository;

        public TqRuleFormatService(ITqRuleFormatRepository tqRuleFormatRepository, ITenantRepository tenantRepository)
        {
            this.tqRuleFormatRepository = tqRuleFormatRepository;         
        }

        /// <summary>
        /// The list is handed back as the repository returns it.
        /// </summary>
        public List<TqRuleFormat> GetTqRuleFormats()
        {

           return  tqRuleFormatRepository.GetTqRuleFormats();
        }
    }
}
