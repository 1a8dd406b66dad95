/*
 * Keeps at most one item per name in a dictionary keyed by Name, so lookup and replacement go by
 * name and enumeration yields the stored items.
 */
using System.Collections;
using System.Collections.Generic;

namespace Fenvato.Marketplace.Instrumentation
{
    public class NamedItemCollection<T> : IEnumerable<T> where T : class, INamedItem
    {
        private readonly Dictionary<string, T> items;

        public NamedItemCollection()
        {
            items = new Dictionary<string, T>();
        }

        public IEnumerable<string> ItemsNames { get { return items.Keys; } }

        /// <summary>
        /// When the name is already present, the passed item is dropped and the stored one is
        /// returned, so callers should use the return value.
        /// </summary>
        internal T Add(T item)
        {
            if (!items.ContainsKey(item.Name))
            {
                items.Add(item.Name, item);
            }
            return items[item.Name];
        }

        internal T AddOrReplace(T item)
        {
            if (!items.ContainsKey(item.Name))
            {
                items.Add(item.Name, item);
            }
            else
            {
                items[item.Name] = item;
            }
            return item;
        }

        public T TryGet(string name)
        {
            // Because T is constrained to a class, a missing name yields null.
            return items.ContainsKey(name) ? items[name] : default(T);
        }

        public void AddRange(IEnumerable<T> values)
        {
            // This goes through Add, so for duplicate names the first item stored wins.
            foreach (var value in values) Add(value);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Clear()
        {
            items.Clear();
        }
    }
}
