using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    /// <summary>
    /// The rules of the trip quote templates, as the rule categories hold them.
    /// </summary>
    public class TqTemplateRulesRepository : BaseRepository, ITqTemplateRulesRepository
    {
        public List<TqTemplateRules> GetTqTemplateRules()
        {
            return this.context.TqRuleCategory
                .Where(c => c.TemplateRules != null)
                .SelectMany(c => c.TemplateRules)
                .Distinct()
                .ToList();
        }
    }
}
