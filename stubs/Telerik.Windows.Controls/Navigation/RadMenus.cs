// Stand-in for Telerik UI for WPF (Navigation): RadTabItem, RadMenuItem and RadContextMenu.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>A tab; the WPF TabItem does the work.</summary>
    public class RadTabItem : TabItem
    {
    }

    /// <summary>A menu item that knows the menu it belongs to.</summary>
    public class RadMenuItem : MenuItem
    {
        /// <summary>The menu (for example a <see cref="RadContextMenu"/>) at the top of this item's parents.</summary>
        public ItemsControl Menu
        {
            get
            {
                ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(this);
                while (owner is MenuItem parentItem && ItemsControl.ItemsControlFromItemContainer(parentItem) is ItemsControl next)
                {
                    owner = next;
                }
                return owner;
            }
        }
    }

    /// <summary>A context menu that remembers which element it was opened over.</summary>
    public class RadContextMenu : ContextMenu
    {
        private DependencyObject clickedElement;

        /// <summary>The element of type T (or its nearest ancestor of that type) the menu was opened over, or null.</summary>
        public T GetClickedElement<T>() where T : DependencyObject
        {
            var element = clickedElement;
            while (element != null)
            {
                if (element is T found)
                {
                    return found;
                }
                element = ParentOfTypeExtensions.GetParent(element);
            }
            return null;
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            clickedElement = null;
            if (PlacementTarget is UIElement target)
            {
                clickedElement = target.InputHitTest(Mouse.GetPosition(target)) as DependencyObject;
            }
            base.OnOpened(e);
        }
    }
}
