using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the trip quote template rules (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ITqTemplateRulesRepository
    {
        List<TqTemplateRules> GetTqTemplateRules();
    }
}
