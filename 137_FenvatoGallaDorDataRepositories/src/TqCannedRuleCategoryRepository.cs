/*
 * Reads a tenant's canned rule categories through the inherited data context, keeping rows whose
 * replication service id equals the tenant id.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public class TqCannedRuleCategoryRepository : BaseRepository, ITqCannedRuleCategoryRepository
    {
        public List<TqCannedRuleCategory> GetTqCannedRuleCategory(Tenant tenant)
        {
            // Rows flagged Deleted are dropped, and ToList runs the query.
            return context.TqCannedRuleCategory.Where(
                ruleCategory => ruleCategory.ReplicationServiceId == tenant.Id 
                             && (bool)ruleCategory.Deleted != true).ToList();
        }
    }
}
