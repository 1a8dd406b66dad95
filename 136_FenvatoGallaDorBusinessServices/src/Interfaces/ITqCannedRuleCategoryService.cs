using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.TqCannedRuleCategoryService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ITqCannedRuleCategoryService
    {
        /// <summary>Returns null, not an empty list, when there is no current tenant. Callers must tell that case apart from a tenant with no categories.</summary>
        List<TqCannedRuleCategory> GetTqCannedRuleCategoryForCurrentTenant();
    }
}
