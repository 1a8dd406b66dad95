using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// Walks the visual tree of an element for the plug-ins' views and behaviours.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The visual descendants of <paramref name="parent"/> of type <typeparamref name="T"/>, in
        /// visual order (each element before its own descendants); none for a null parent.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                yield break;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                {
                    yield return found;
                }

                foreach (T descendant in child.FindVisualChildren<T>())
                {
                    yield return descendant;
                }
            }
        }
    }
}
