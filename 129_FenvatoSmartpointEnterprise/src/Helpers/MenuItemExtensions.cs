namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    /// <summary>
    /// Walks the menu trees the enterprise plug-ins build (the rail toolbar's menu).
    /// </summary>
    public static class MenuItemExtensions
    {
        /// <summary>
        /// The menu item followed by every menu item under it, depth first.
        /// </summary>
        public static IEnumerable<MenuItem> GetAllMenuItems(this MenuItem menuItem)
        {
            var menuItems = new List<MenuItem> { menuItem };
            foreach (MenuItem child in menuItem.Items.OfType<MenuItem>())
            {
                menuItems.AddRange(child.GetAllMenuItems());
            }

            return menuItems;
        }
    }
}
