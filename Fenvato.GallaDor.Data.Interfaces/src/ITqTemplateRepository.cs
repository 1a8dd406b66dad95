using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of a tenant's trip quote templates (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ITqTemplateRepository
    {
        List<TqTemplate> GetTqTemplatesCreated(Tenant tenant);

        List<TqTemplate> GetDefaultTqTemplates(Tenant tenant);

        TqTemplate GetTqTemplateSelectedByDefault(Tenant tenant);
    }
}
