using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Core.Helpers
{
	/// <summary>
	/// Extensions to working with IEnumerable
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Nulls safe check if one sequences are equal to another.
		/// </summary>
		/// <param name="sequence1">Source sequence.</param>
		/// <param name="sequence2">A sequence to compare to the source.</param>
		/// <typeparam name="T">Type of the sequence element</typeparam>
		public static bool SequenceEqualSafe<T>(this IEnumerable<T> sequence1, IEnumerable<T> sequence2)
		{
			// Two nulls compare equal through Equals; one null and one non-null compare unequal
			// instead of throwing.
			return sequence1 != null && sequence2 != null ? sequence1.SequenceEqual(sequence2) : Equals(sequence1, sequence2);
		}

		/// <summary>
		/// Creates a chunked array of the elements in the sequence.
		/// </summary>
		/// <param name="source">The original collection to partition</param>
		/// <param name="chunksize">The maximum number of elements to include in each chunked segment</param>
		/// <typeparam name="T">Type of the sequence element</typeparam>
		public static IEnumerable<IEnumerable<T>> Partition<T>(this IEnumerable<T> source, int chunksize)
		{
			// A zero or negative size would never shrink the source, so it is rejected up front.
			if (chunksize <= 0)
				throw new ArgumentException("Chunk size must be greater than zero.", "chunksize");

			// Each chunk is a deferred Take over a growing chain of Skips, so the source is
			// re-enumerated per chunk. Example: 5 items, size 2 gives chunks of 2, 2 and 1.
			while (source.Any())
			{
				yield return source.Take(chunksize);
				source = source.Skip(chunksize);
			}
		}

		/// <summary>
		/// Returns distinct elements from a sequence by using the specified selector to determine the value that is used to compare equality for elements.
		/// </summary>
		/// <param name="source">Source sequence.</param>
		/// <param name="keySelector">A mapping function to project each element of the source sequence into another sequence
		/// whose elements are used to determine equality.</param>
		/// <typeparam name="TSource">Type of the source elements.</typeparam>
		/// <typeparam name="TKey">Type of the mapped elements.</typeparam>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			// The first element for each key is kept and later duplicates are dropped, preserving
			// source order.
			var seenKeys = new HashSet<TKey>();
			foreach (var element in source)
				if (seenKeys.Add(keySelector(element)))
					yield return element;
		}
	}
}
