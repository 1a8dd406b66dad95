using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.Smartpoint.CommonLibrary.ExtensionMethods
{
    public static class CollectionExtensions
    {
        /// <summary>True for a null or empty sequence (a string is a sequence of characters).</summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>A new observable collection holding the items, in order.</summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source.ToList());
        }
    }
}
