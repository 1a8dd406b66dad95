using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the MenuItemRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface IMenuItemRepository
    {
        List<MenuItem> GetMenuItemsByMenuFlow(MenuFlow menuFlow);
    }
}
