namespace Fenvato.GallaDor.Framework.Extensions
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Dependency Object extensions.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Returns the child object of respected type from supplied parent object in visual tree.
        /// </summary>
        /// <typeparam name="T">Return type.</typeparam>
        /// <param name="dependencyObject">Supplied parent dependency object.</param>
        /// <returns>Returns the first found child object.</returns>
        public static T GetChildOfType<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            // A null start object yields null rather than throwing.
            if (dependencyObject == null)
            {
                return null;
            }

            // The search is depth-first: each child is tested, then its whole subtree, before the
            // next sibling. The start object itself is never tested.
            for (int cnt = 0; cnt < VisualTreeHelper.GetChildrenCount(dependencyObject); cnt++)
            {
                var childObject = VisualTreeHelper.GetChild(dependencyObject, cnt);

                // Recursion depth follows the depth of the visual tree.
                T results = childObject as T ?? childObject.GetChildOfType<T>();
                if (results != null)
                {
                    return results;
                }
            }

            return null;
        }
    }
}
