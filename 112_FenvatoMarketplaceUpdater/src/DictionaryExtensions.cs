namespace Fenvato.Marketplace.Updater
{
    using System.Collections.Generic;

    public static class DictionaryExtensions
    {
        /// <summary>
        /// Returns null as default value
        /// </summary>
        /// <typeparam name="K"></typeparam>
        /// <typeparam name="V"></typeparam>
        /// <param name="dict"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static V GetValueOrDefault<K, V>(this IDictionary<K, V> dict, K key)
        {
            if (!dict.ContainsKey(key))
            {
                return default(V);
            }

            return dict[key];
        }
    }
}
