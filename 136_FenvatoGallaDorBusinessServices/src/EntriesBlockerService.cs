/*
 * Serves the list of host entry blockers by passing the call straight to the blocker repository,
 * with no filtering or caching of its own.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class EntriesBlockerService : IEntriesBlockerService
    {
        private IHostEntryBlockerRepository hostEntryBlockerRepository;

        public EntriesBlockerService(IHostEntryBlockerRepository hostEntryBlockerRepository) 
        {
            this.hostEntryBlockerRepository = hostEntryBlockerRepository;
        }

        /// <summary>
        /// Each call reaches the repository, so the result reflects its current contents.
        /// </summary>
        public List<HostEntryBlocker> GetBlockedEntries()
        {
            return this.hostEntryBlockerRepository.GetBlockedEntries();
        }
    }
}
