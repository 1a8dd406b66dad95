using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the TqCannedRuleCategoryRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ITqCannedRuleCategoryRepository
    {
        List<TqCannedRuleCategory> GetTqCannedRuleCategory(Tenant tenant);
    }
}
