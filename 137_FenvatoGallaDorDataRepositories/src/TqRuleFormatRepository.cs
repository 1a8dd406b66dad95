/*
 * Returns every rule format, unfiltered, read through the inherited data context.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public class TqRuleFormatRepository : BaseRepository, ITqRuleFormatRepository
    {
        public List<TqRuleFormat> GetTqRuleFormats()
        {
            // The full table is loaded into memory on each call.
            return context.TqRuleFormat.ToList();
        }
    }
}
