using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    /// <summary>
    /// The current tenant (the agency whose license the enterprise data was loaded for) and its
    /// settings; a tenant's own records carry its id as their ReplicationServiceId.
    /// </summary>
    public class TenantRepository : BaseRepository, ITenantRepository
    {
        /// <summary>The tenant of the customer the loaded authorizations belong to; null when none (also before any enterprise data is loaded).</summary>
        public Tenant GetCurrentTenant()
        {
            return this.context?.Authorization
                .Select(a => a.Customer)
                .Where(c => c != null && c.Tenant != null)
                .Select(c => c.Tenant)
                .FirstOrDefault();
        }

        /// <summary>Whether the global values are enabled for the pseudo city <paramref name="currentPCC"/> on the host <paramref name="currentGds"/> (a <see cref="Gds"/> value).</summary>
        public bool IsGlobalValuesDisplayed(string currentPCC, int currentGds)
        {
            var gdsCode = GdsCode((Gds)currentGds);
            return this.context.GlobalValuesActivation.Any(g =>
                g.IsEnabled
                && string.Equals(g.Pcc, currentPCC, StringComparison.InvariantCultureIgnoreCase)
                && g.Gds != null && g.Gds.Code == gdsCode);
        }

        /// <summary>The current tenant's pseudo cities whose parent (active) pseudo city is <paramref name="pcc"/> on the host <paramref name="gds"/>.</summary>
        public List<PseudoCity> GetPseudoCitiesByParent(string pcc, Gds gds)
        {
            var tenant = this.GetCurrentTenant();
            if (tenant == null || tenant.PseudoCity == null)
            {
                return new List<PseudoCity>();
            }

            var gdsCode = GdsCode(gds);
            return tenant.PseudoCity.Where(p =>
                    p.PseudoCityCode != null
                    && p.ActivePcc != null && p.ActivePcc.PseudoCityCode != null
                    && string.Equals(p.ActivePcc.PseudoCityCode.Pcc, pcc, StringComparison.InvariantCultureIgnoreCase)
                    && (p.PseudoCityCode.Gds == null || p.PseudoCityCode.Gds.Code == gdsCode))
                .ToList();
        }

        /// <summary>The tenant's value of the application setting <paramref name="setting"/> (its key), else the setting's default; null when there is no such setting.</summary>
        public string GetClientAppSetting(Tenant tenant, string setting)
        {
            var master = this.context.MasterClientAppSettings.FirstOrDefault(m => !m.Deleted && m.SettingKey == setting);
            return master == null ? null : this.GetClientAppSettingValue(tenant, master);
        }

        /// <summary>The tenant's value of <paramref name="masterSetting"/>, else its default value.</summary>
        public string GetClientAppSettingValue(Tenant tenant, MasterClientAppSettings masterSetting)
        {
            var own = this.GetAllClientAppSettings(tenant).FirstOrDefault(s => s.MasterClientAppSettingsIdFky == masterSetting.Id);
            return own != null ? own.Value : masterSetting.DefaultValue;
        }

        /// <summary>The tenant's own application settings.</summary>
        public List<ClientAppSettings> GetAllClientAppSettings(Tenant tenant)
        {
            return this.context.ClientAppSettings.Where(s => s.ReplicationServiceId == tenant.Id).ToList();
        }

        /// <summary>Every application setting that is not deleted.</summary>
        public List<MasterClientAppSettings> GetAllMasterClientAppSettings()
        {
            return this.context.MasterClientAppSettings.Where(m => !m.Deleted).ToList();
        }

        /// <summary>The tenant's client configuration entries.</summary>
        public IEnumerable<AppClientConfig> GetAllAppClientConfig(Tenant tenant)
        {
            return tenant.AppClientConfig ?? new List<AppClientConfig>();
        }

        /// <summary>The tenant's e-mail field mappings.</summary>
        public List<EmailFieldsMapping> GetEmailFieldsMappings(Tenant tenant)
        {
            return this.context.EmailFieldsMapping.Where(m => m.ReplicationServiceId == tenant.Id).ToList();
        }

        /// <summary>The host code the enterprise data names a host by ("1V" Apollo, "1G" Elsavan).</summary>
        private static string GdsCode(Gds gds)
        {
            switch (gds)
            {
                case Gds.Apollo:
                    return "1V";
                case Gds.Elsavan:
                    return "1G";
                default:
                    return string.Empty;
            }
        }
    }
}
