using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the TqConfigurationRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ITqConfigurationRepository
    {
        List<TqConfiguration> GetTqConfigurations(Tenant tenant);
    }
}
