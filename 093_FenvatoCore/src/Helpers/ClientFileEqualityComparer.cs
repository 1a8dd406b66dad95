/*
 * Compares client files by PCC code, business title and personal title, ignoring case under the
 * invariant culture. One shared static instance serves as the comparer for hashed collections or
 * LINQ operators.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Helpers
{
    public sealed class ClientFileEqualityComparer : IEqualityComparer<IClientFile>
    {
        public static readonly IEqualityComparer<IClientFile> EqualityComparerInstance = new ClientFileEqualityComparer();

        public bool Equals(IClientFile x, IClientFile y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null)) return false;
            if (ReferenceEquals(y, null)) return false;
            // Objects of different runtime types are unequal even when all three fields match; two
            // null fields compare equal through string.Equals.
            if (x.GetType() != y.GetType()) return false;

            // Comparison ignores case, and GetHashCode uses case-insensitive string hashes to
            // match.
            return string.Equals(x.PccCode, y.PccCode, StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(x.BusinessTitle, y.BusinessTitle, StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(x.PersonalTitle, y.PersonalTitle, StringComparison.InvariantCultureIgnoreCase);
        }

        public int GetHashCode(IClientFile obj)
        {
            // Each field uses its case-insensitive hash, or 0 for null. The PCC hash is multiplied
            // by 397 before the XOR, since * binds tighter than ^. So "ab1" and "AB1" in the same
            // field give the same hash, as Equals requires.
            return (obj.PccCode != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.PccCode) : 0) * 397 ^
                   (obj.BusinessTitle != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.BusinessTitle) : 0) ^
                   (obj.PersonalTitle != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.PersonalTitle) : 0);
        }
    }
}
