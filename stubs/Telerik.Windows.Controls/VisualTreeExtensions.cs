// Stand-in for Telerik UI for WPF: the ParentOfType / ChildrenOfType tree helpers.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>Finds the nearest ancestor of a type.</summary>
    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// Walks up the visual tree (and the logical tree where the visual one ends, as at the root
        /// of a popup) and returns the first ancestor of type T, or null.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            var current = element == null ? null : GetParent(element);
            while (current != null)
            {
                if (current is T found)
                {
                    return found;
                }
                current = GetParent(current);
            }
            return null;
        }

        /// <summary>The visual parent, except that the content of a popup goes on to the popup itself.</summary>
        internal static DependencyObject GetParent(DependencyObject element)
        {
            var logical = (element as FrameworkElement)?.Parent ?? (element as FrameworkContentElement)?.Parent;
            if (logical is System.Windows.Controls.Primitives.Popup)
            {
                return logical;
            }
            DependencyObject parent = null;
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                parent = VisualTreeHelper.GetParent(element);
            }
            return parent ?? logical ?? LogicalTreeHelper.GetParent(element);
        }
    }

    /// <summary>Finds the descendants of a type.</summary>
    public static class ChildrenOfTypeExtensions
    {
        /// <summary>All visual descendants of type T, depth first, in tree order.</summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null || !(element is Visual || element is System.Windows.Media.Media3D.Visual3D))
            {
                yield break;
            }
            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match)
                {
                    yield return match;
                }
                foreach (var descendant in child.ChildrenOfType<T>())
                {
                    yield return descendant;
                }
            }
        }
    }
}
