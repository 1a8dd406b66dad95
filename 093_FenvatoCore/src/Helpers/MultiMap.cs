/*
 * Maps each key to a list of values and creates each list on first use. Enumeration yields the
 * underlying dictionary's entries, which pair each key with its whole value list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Fenvato.Core.Helpers
{
    public class MultiMap<TKey, TValue> : IEnumerable
    {
        private readonly Dictionary<TKey, List<TValue>> dictionary = new Dictionary<TKey, List<TValue>>();

        public IEnumerable<TKey> Keys
        {
            get { return dictionary.Keys; }
        }

        /// <summary>
        /// Reading a missing key stores and returns a new empty list, so a read changes the map and
        /// makes ContainsKey true afterwards. The returned list is the stored one, so edits to it
        /// show up in the map.
        /// </summary>
        public List<TValue> this[TKey key]
        {
            get
            {
                List<TValue> value;
                if (dictionary.TryGetValue(key, out value))
                {
                    return value;
                }

                value = new List<TValue>();
                dictionary[key] = value;
                return value;
            }
        }

        /// <summary>
        /// Duplicate values are kept, and each key's values stay in the order they were added.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            List<TValue> valueList;
            if (dictionary.TryGetValue(key, out valueList))
            {
                valueList.Add(value);
            }
            else
            {
                valueList = new List<TValue> { value };
                dictionary[key] = valueList;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return dictionary.GetEnumerator();
        }

        public bool ContainsKey(TKey key)
        {
            return dictionary.ContainsKey(key);
        }
    }
}
