/*
 * Reads menu flows from the inherited context and finds the one an account refers to through its
 * MenuFlowIdFky. Both methods handle a null context: the first returns an empty list, the second
 * null.
 */
using Fenvato.Smartpoint.Enterprise.Context;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

// ReSharper disable once CheckNamespace
namespace Fenvato.GallaDor.Data.Repositories
{
    public class MenuFlowRepository : BaseRepository, IMenuFlowRepository
    {
        public List<MenuFlow> GetMenuFlows()
        {
            if (context == null)
            {
                return new List<MenuFlow>();
            }
            return context.MenuFlow.ToList();
        }

        public MenuFlow GetMenuFlowByFlow(CorporateAccount flow)
        {
            // A null account, or one with no MenuFlowIdFky, leaves flowIdFk empty, so the query
            // below matches nothing and returns null.
            long? flowIdFk = flow?.MenuFlowIdFky;

            if (context == null)
            {
                return null;
            }
            return context.MenuFlow.FirstOrDefault(mf => flowIdFk.HasValue && mf.Id == flowIdFk);
        }
    }
}
