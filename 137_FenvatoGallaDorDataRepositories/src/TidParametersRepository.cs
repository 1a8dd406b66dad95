/*
 * Returns every TIDCode row from the inherited context as a list, without filtering; an empty
 * table yields an empty list.
 */
using Fenvato.Smartpoint.Enterprise.Context;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public class TidParametersRepository : BaseRepository, ITidParametersRepository
    {
        public List<TIDCode> GetTidCodes()
        {
            return context.TIDCode.ToList();
        }

    }
}
