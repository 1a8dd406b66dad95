using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Helpers
{
	public sealed class NextResultReferenceInfoEqualityComparer : IEqualityComparer<NextResultReferenceInfo>
	{
		/// <summary>
		/// The singleton comparer instance.
		/// </summary>
		public static readonly IEqualityComparer<NextResultReferenceInfo> EqualityComparerInstance = new NextResultReferenceInfoEqualityComparer();

		/// <summary>
		/// Compares the specified Next Result references for equality.
		/// </summary>
		/// <param name="x">First Next Result reference to compare.</param>
		/// <param name="y">Second Next Result reference to compare.</param>
		public bool Equals(NextResultReferenceInfo x, NextResultReferenceInfo y)
		{
			// Identical references, including two nulls, are equal.
			if (ReferenceEquals(x, y))
			{
				return true;
			}

			if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
			{
				return false;
			}

			// A subclass instance never equals a base instance even with matching fields.
			if (x.GetType() != y.GetType())
			{
				return false;
			}

			// Two properties provide unique value
			return string.Equals(x.ProviderCode, y.ProviderCode) &&
					string.Equals(x.Value, y.Value);
		}

		/// <summary>
		/// Gets hash code of the specified product identifier.
		/// </summary>
		/// <param name="obj">Product identifier to get hash code for.</param>
		/// <returns>Hash code of the specified product identifier.</returns>
		public int GetHashCode(NextResultReferenceInfo obj)
		{
			// Must use the same two fields as Equals, with null giving 0, so equal items hash
			// alike.
			return ((obj.ProviderCode != null ? obj.ProviderCode.GetHashCode() : 0) * 397) ^
				   (obj.Value != null ? obj.Value.GetHashCode() : 0);
		}

		public NextResultReferenceInfoEqualityComparer()
		{
		}
	}
}
