/*
 * Walks WPF element trees. FindChildren lists every descendant of a given type, asking
 * GetChildObjects for each node's children, and FindAncestor climbs visual parents to the nearest
 * object of a type.
 */
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;


namespace Fenvato.Smartpoint.Admin.code
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Depth-first and pre-order: each match is yielded before its own descendants, and
        /// recursion also continues through children that do not match.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject source) where T : DependencyObject
        {
            if (source != null)
            {
                var childs = GetChildObjects(source);
                foreach (DependencyObject child in childs)
                {
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (var v in FindChildren<T>(child))
                    {
                        yield return v;
                    }
                }
            }
        }

        public static IEnumerable<DependencyObject> GetChildObjects(this DependencyObject parent)
        {
            if (parent == null) yield break;

            // Logical children can include plain objects such as strings; those are skipped below
            // because they are not DependencyObjects.
            if (parent is ContentElement || parent is FrameworkElement)
            {
                //Use the Logical Tree for Content / Framework Elements
                foreach (object obj in LogicalTreeHelper.GetChildren(parent))
                {
                    var depObj = obj as DependencyObject;
                    if (depObj != null) yield return depObj;
                }
            }
            else
            {
                //use the Visual Tree per default 
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }
            }
        }

        public static T FindAncestor<T>(DependencyObject obj) where T : DependencyObject
        {
            // The start object itself counts, so an object already of type T is returned
            // unchanged; null comes back once the root is passed without a match.
            while (obj != null)
            {
                T o = obj as T;
                if (o != null)
                    return o;

                obj = VisualTreeHelper.GetParent(obj);
            }

            return null;
        }


        /// <summary>
        /// Overload for UIElement callers that also limits T to UIElement types.
        /// </summary>
        public static T FindAncestor<T>(this UIElement obj) where T : UIElement
        {
            return FindAncestor<T>((DependencyObject)obj);
        }
    }

}
