using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the HostEntryBlockerRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface IHostEntryBlockerRepository
    {
        List<HostEntryBlocker> GetBlockedEntries();
    }
}
