/*
 * Reads menu items from the inherited context and picks those belonging to a given menu flow. The
 * filter goes through GetMenuItems, so a null context also gives an empty list there.
 */
using Fenvato.Smartpoint.Enterprise.Context;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

// ReSharper disable once CheckNamespace
namespace Fenvato.GallaDor.Data.Repositories
{
    public class MenuItemRepository : BaseRepository, IMenuItemRepository
    {
        public List<MenuItem> GetMenuItems()
        {
            if (context == null)
            {
                return new List<MenuItem>();
            }
            return context.MenuItems.ToList();
        }

        public List<MenuItem> GetMenuItemsByMenuFlow(MenuFlow menuFlow)
        {
            // Returned unchanged when menuFlow is null.
            var menuItems = new List<MenuItem>();
            if (menuFlow != null)
            {
                // Filters in memory after loading every item; items with no MenuFlowIdFky never
                // match.
                menuItems = GetMenuItems().Where(mi => mi.MenuFlowIdFky.HasValue && mi.MenuFlowIdFky.Value == menuFlow.Id).ToList();
            }

            return menuItems;
        }
    }
}
