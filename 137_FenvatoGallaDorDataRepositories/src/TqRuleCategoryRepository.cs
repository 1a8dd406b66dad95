/*
 * Returns all rule categories with no tenant filter, unlike the tenant-scoped repositories beside
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public class TqRuleCategoryRepository : BaseRepository, ITqRuleCategoryRepository
    {
        public List<TqRuleCategory> GetTqRuleCategories()
        {
            // ToList loads the whole table in one query.
            return context.TqRuleCategory.ToList();
        }
    }
}
