/*
 * Declares the reads of the current Tenant and of what hangs on it: whether global values show for
 * a PCC and host number, the child pseudo cities of a PCC, and the tenant's client app settings,
 * master settings, app client configuration and email field mappings. Every member is a query.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the current tenant (the agency of the license) and its settings (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ITenantRepository
    {
        Tenant GetCurrentTenant();

        bool IsGlobalValuesDisplayed(string currentPCC, int currentGds);

        List<PseudoCity> GetPseudoCitiesByParent(string pcc, Gds gds);

        string GetClientAppSetting(Tenant tenant, string setting);

        string GetClientAppSettingValue(Tenant tenant, MasterClientAppSettings masterSetting);

        List<ClientAppSettings> GetAllClientAppSettings(Tenant tenant);

        List<MasterClientAppSettings> GetAllMasterClientAppSettings();

        IEnumerable<AppClientConfig> GetAllAppClientConfig(Tenant tenant);

        List<EmailFieldsMapping> GetEmailFieldsMappings(Tenant tenant);
    }
}
