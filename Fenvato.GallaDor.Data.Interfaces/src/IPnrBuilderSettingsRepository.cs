using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the PnrBuilderSettingsRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface IPnrBuilderSettingsRepository
    {
        PnrBuilderSetting GetSettingByTenantIdAndName(long tenantId, string name);
    }
}
