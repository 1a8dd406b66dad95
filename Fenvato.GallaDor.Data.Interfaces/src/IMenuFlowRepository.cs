using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the MenuFlowRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface IMenuFlowRepository
    {
        MenuFlow GetMenuFlowByFlow(CorporateAccount flow);
    }
}
