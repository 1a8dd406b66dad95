/*
 * Treats two fees as equal when code, sub-code and amount value all match; hashing uses only the
 * code, which stays consistent because equal fees always share a code.
 */
using System.Collections.Generic;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData.Helpers
{
    internal class FeeInfoEqualityComparer : IEqualityComparer<FeeInfo>
    {
        #region IEqualityComparer<FeeInfo> Members

        public bool Equals(FeeInfo x, FeeInfo y)
        {
            return (x.Code == y.Code && x.SubCode == y.SubCode && x.Amount.Value == y.Amount.Value);
        }

        public int GetHashCode(FeeInfo obj)
        {
            return obj.Code.GetHashCode();
        }

        #endregion
    }
}
