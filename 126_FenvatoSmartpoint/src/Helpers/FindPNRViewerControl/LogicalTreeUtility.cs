/*
 * Extension methods that list a dependency object's logical-tree children. They return either the
 * direct children only or all descendants gathered depth-first, and a generic form keeps only
 * items of a given type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Fenvato.Smartpoint.Helpers.FindPNRViewerControl
{
    public static class LogicalTreeUtility
    {
        public static IEnumerable GetChildren(this DependencyObject obj, bool allChildrenInHierachy)
        {
            if (!allChildrenInHierachy)
                return LogicalTreeHelper.GetChildren(obj);

            List<object> returnValues = new System.Collections.Generic.List<object>();
            RecursionReturnAllChildren(obj, returnValues);

            return returnValues;
        }

        public static IEnumerable<TReturnType> GetChildren<TReturnType>(this System.Windows.DependencyObject obj, bool allChildrenInHierachy)
        {
            // OfType filters after the whole walk, so nodes of other types are still descended
            // into and their matching descendants are kept.
            return LogicalTreeUtility.GetChildren(obj, allChildrenInHierachy).OfType<TReturnType>();
        }

        private static void RecursionReturnAllChildren(DependencyObject obj, ICollection<object> returnValues)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(obj))
            {
                // Each child is added before its own children, so results come in pre-order.
                // Children that are not DependencyObjects, such as plain strings, are kept but not
                // walked further.
                returnValues.Add(child);
                DependencyObject newParent = child as DependencyObject;
                    if (newParent != null)
                        RecursionReturnAllChildren(newParent, returnValues);
            }
        }
    }
}
