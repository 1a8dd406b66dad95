using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.LocalModels;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the ProvidersRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface IProvidersRepository
    {
        List<NonHostProviderModel> GetNonHostProviders();
    }
}
