/*
 * Returns every HostEntryBlocker row from the inherited context as a list, unfiltered; an empty
 * table gives an empty list.
 */
using Fenvato.Smartpoint.Enterprise.Context;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

// ReSharper disable once CheckNamespace
namespace Fenvato.GallaDor.Data.Repositories
{
    public class HostEntryBlockerRepository : BaseRepository, IHostEntryBlockerRepository
    {
        public List<HostEntryBlocker> GetBlockedEntries()
        {
            return context.HostEntryBlocker.ToList();
        }
    }
}
