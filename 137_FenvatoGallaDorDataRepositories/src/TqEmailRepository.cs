/*
 * Returns every email record whose replication service id equals the given tenant's id, read
 * through the inherited data context.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public class TqEmailRepository : BaseRepository, ITqEmailRepository
    {
        public List<TqEmail> GetTqEmails(Tenant tenant)
        {
            return context.TqEmail.Where(e => e.ReplicationServiceId == tenant.Id).ToList();
        }
    }
}
