using System;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.MultiWindow.SidebarMenuButtons
{
    /// <summary>
    /// A button of the multi-window layout's side bar that opens a menu (its view) of entries.
    /// </summary>
    public class SidebarMenuButton
    {
        /// <summary>
        /// The menu the button opens: a panel of menu items.
        /// </summary>
        public object View { get; set; }

        /// <summary>
        /// Puts <paramref name="menuItem"/> at <paramref name="position"/> of the menu panel (at
        /// its end when the panel has fewer items).
        /// </summary>
        public void AddMenuItem(Panel menuPanel, MenuItem menuItem, int position)
        {
            menuPanel.Children.Insert(Math.Min(position, menuPanel.Children.Count), menuItem);
        }
    }
}
