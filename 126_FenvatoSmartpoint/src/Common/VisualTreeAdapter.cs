/*
 * Wraps a DependencyObject so that ILinqTree queries can walk the WPF visual tree. Parent and
 * Children ask VisualTreeHelper on every call and cache nothing.
 */
using System.Windows;
using System.Windows.Media;

namespace Fenvato.Smartpoint.Common
{
    public class VisualTreeAdapter : ILinqTree<DependencyObject>
    {
        private readonly DependencyObject _item;

        public VisualTreeAdapter(DependencyObject item)
        {
            _item = item;
        }

        public DependencyObject Parent
        {
            get { return VisualTreeHelper.GetParent(_item); }
        }

        /// <summary>
        /// Children are yielded lazily, and the child count is read when enumeration starts, not
        /// when Children is called.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DependencyObject> Children()
        {
            int count = VisualTreeHelper.GetChildrenCount(_item);
            for (int i = 0; i < count; i++)
                yield return VisualTreeHelper.GetChild(_item, i);
        }
    }
}
