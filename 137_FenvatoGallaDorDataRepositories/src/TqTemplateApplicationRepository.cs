/*
 * Reads a tenant's trip quote template applications.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    /// <summary>
    /// How a tenant applies its trip quote templates.
    /// </summary>
    public class TqTemplateApplicationRepository : BaseRepository, ITqTemplateApplicationRepository
    {
        public List<TqTemplateApplication> GetTqTemplateApplications(Tenant tenant)
        {
            // A null collection yields an empty list. ToList always builds a new list, so callers
            // may change the result without touching the tenant. A null tenant throws.
            return (tenant.TqTemplateApplications ?? new List<TqTemplateApplication>()).ToList();
        }
    }
}
