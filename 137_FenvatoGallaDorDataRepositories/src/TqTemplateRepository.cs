using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    /// <summary>
    /// A tenant's trip quote templates: the ones it created, the default ones and the one it
    /// selected by default.
    /// </summary>
    public class TqTemplateRepository : BaseRepository, ITqTemplateRepository
    {
        /// <summary>The templates the tenant created (not default ones), not deleted.</summary>
        public List<TqTemplate> GetTqTemplatesCreated(Tenant tenant)
        {
            return Templates(tenant).Where(t => !t.IsDefault).ToList();
        }

        /// <summary>The tenant's default templates, not deleted.</summary>
        public List<TqTemplate> GetDefaultTqTemplates(Tenant tenant)
        {
            return Templates(tenant).Where(t => t.IsDefault).ToList();
        }

        /// <summary>The template the tenant selected by default (its DefaultTqTemplateId); null when none.</summary>
        public TqTemplate GetTqTemplateSelectedByDefault(Tenant tenant)
        {
            return Templates(tenant).FirstOrDefault(t => t.Id == tenant.DefaultTqTemplateId);
        }

        private static IEnumerable<TqTemplate> Templates(Tenant tenant)
        {
            return (tenant.TqTemplates ?? new List<TqTemplate>()).Where(t => !t.Deleted);
        }
    }
}
