/*
 * Loads a tenant's configurations and their storage options in one query, then attaches each
 * option to its configuration and returns only the configurations.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public class TqConfigurationRepository : BaseRepository, ITqConfigurationRepository
    {
        public List<TqConfiguration> GetTqConfigurations(Tenant tenant)
        {
            // Use an eager-loading join to avoid a N+1 client hit with several DB
            // round trips if you have N configurations.
            var configurationList
                = context.TqConfiguration
                         .GroupJoin(context.TqStorageOption,
                            cfg => cfg.StorageOptionId,
                            so => so.Id,
                            (cfg, so) => new { cfg, so })
                         .Where(e => e.cfg.ReplicationServiceId == tenant.Id)
                         .ToList();

            // The joined pairs are already in memory here, so this assignment sends no further
            // queries to the database.
            configurationList.ForEach(x =>
            {
                // First throws when no storage option matches a configuration's StorageOptionId,
                // so every configuration needs one.
                x.cfg.TqStorageOption = x.so.First();
            });

            return configurationList.Select(x => x.cfg).ToList();
        }
    }
}
