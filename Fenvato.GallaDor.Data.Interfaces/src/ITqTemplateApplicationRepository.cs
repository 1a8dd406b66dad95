using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of how a tenant applies its trip quote templates (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ITqTemplateApplicationRepository
    {
        List<TqTemplateApplication> GetTqTemplateApplications(Tenant tenant);
    }
}
