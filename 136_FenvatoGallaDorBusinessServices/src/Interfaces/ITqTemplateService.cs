using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.TqTemplateService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ITqTemplateService
    {
        /// <summary>Null means there is no current tenant. Otherwise returns the templates the tenant created, as opposed to its defaults.</summary>
        List<TqTemplate> GetTqTemplatesForCurrentTenant();

        /// <summary>Returns the tenant's default templates, or null when no tenant is current.</summary>
        List<TqTemplate> GetDefaultTqTemplatesForCurrentTenant();

        /// <summary>Returns the single template marked as selected by default for the tenant, or null when no tenant is current.</summary>
        TqTemplate GetTqTemplateSelectedForCurrentTenant();
    }
}
