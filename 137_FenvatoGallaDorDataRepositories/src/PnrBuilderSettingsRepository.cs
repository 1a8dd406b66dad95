/*
 * Finds the first PnrBuilderSetting whose ReplicationServiceId equals the tenant id and whose Name
 * matches case-insensitively, or null when none does.
 */
using Autofac;
using Fenvato.Smartpoint.Enterprise.Context;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public sealed class PnrBuilderSettingsRepository : BaseRepository, IPnrBuilderSettingsRepository
    {
        public PnrBuilderSetting GetSettingByTenantIdAndName(long tenantId, string name)
        {
            return context.PnrBuilderSetting.FirstOrDefault(
                x => x.ReplicationServiceId.Equals(tenantId) &&
                     x.Name.Equals(name, System.StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
