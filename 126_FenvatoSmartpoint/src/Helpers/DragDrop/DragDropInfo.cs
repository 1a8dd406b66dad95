using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Fenvato.Smartpoint.Helpers.DragDrop
{
    /// <summary>
    /// What is being dragged: the items taken from the source, the data put on the drag and the
    /// effects it allows.
    /// </summary>
    public class DragInfo
    {
        public DragInfo(IEnumerable sourceItems)
        {
            this.SourceItems = sourceItems ?? Enumerable.Empty<object>();
        }

        public IEnumerable SourceItems { get; private set; }

        public object Data { get; set; }

        public DragDropEffects Effects { get; set; }
    }

    /// <summary>
    /// Where the drag is over or dropped: the dragged data and the target position.
    /// </summary>
    public class DropInfo
    {
        public DropInfo(object data, object targetItem, int insertIndex)
        {
            this.Data = data;
            this.TargetItem = targetItem;
            this.InsertIndex = insertIndex;
        }

        public object Data { get; private set; }

        public object TargetItem { get; private set; }

        public int InsertIndex { get; private set; }

        public DragDropEffects Effects { get; set; }
    }
}

namespace Fenvato.Smartpoint.Helpers.DragDrop.Utilities
{
    /// <summary>
    /// Type helpers of the drag and drop.
    /// </summary>
    public static class TypeUtilities
    {
        /// <summary>
        /// A list typed with the most specific type the items share.
        /// </summary>
        public static IEnumerable CreateDynamicallyTypedList(IEnumerable source)
        {
            var items = source.Cast<object>().ToList();
            Type type = items.Count == 0 ? typeof(object) : items.Select(i => i.GetType()).Aggregate(CommonBase);
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            foreach (object item in items)
            {
                list.Add(item);
            }

            return list;
        }

        private static Type CommonBase(Type first, Type second)
        {
            for (Type type = first; type != null; type = type.BaseType)
            {
                if (type.IsAssignableFrom(second))
                {
                    return type;
                }
            }

            return typeof(object);
        }
    }
}
