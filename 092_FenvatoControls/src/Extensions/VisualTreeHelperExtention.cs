using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Fenvato.Controls.Extensions
{
    /// <summary>
    /// Searches of the element tree: up to a parent of a type, down to a child of a type or name.
    /// Going down follows the visual tree, and the logical tree where an element has no visual
    /// children (a popup's child, content not shown yet); going up follows the visual parent, else
    /// the logical one, so a search from inside a popup reaches the popup.
    /// </summary>
    public static class VisualTreeHelperExtention
    {
        /// <summary>The nearest parent of the type, or null.</summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = GetParent(child);
            while (parent != null)
            {
                if (parent is T found)
                {
                    return found;
                }

                parent = GetParent(parent);
            }

            return null;
        }

        /// <summary>The first child (depth first) of the type, or null.</summary>
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            return parent.GetChildrenOfType<T>().FirstOrDefault();
        }

        /// <summary>Every child of the type, depth first.</summary>
        public static IEnumerable<T> GetChildrenOfType<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                yield break;
            }

            foreach (DependencyObject child in GetChildren(parent))
            {
                if (child is T match)
                {
                    yield return match;
                }

                foreach (T descendant in child.GetChildrenOfType<T>())
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>The first child element (depth first) with the name, or null.</summary>
        public static FrameworkElement FindChildByName(this DependencyObject parent, string name)
        {
            return parent.GetChildrenOfType<FrameworkElement>().FirstOrDefault(element => element.Name == name);
        }

        private static IEnumerable<DependencyObject> GetChildren(DependencyObject parent)
        {
            int count = parent is Visual || parent is Visual3D ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }

                yield break;
            }

            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is DependencyObject dependencyObject)
                {
                    yield return dependencyObject;
                }
            }
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            if (child is ContentElement contentElement)
            {
                DependencyObject contentParent = ContentOperations.GetParent(contentElement);
                return contentParent ?? (contentElement as FrameworkContentElement)?.Parent;
            }

            DependencyObject visualParent = child is Visual || child is Visual3D ? VisualTreeHelper.GetParent(child) : null;
            return visualParent ?? LogicalTreeHelper.GetParent(child);
        }
    }
}
