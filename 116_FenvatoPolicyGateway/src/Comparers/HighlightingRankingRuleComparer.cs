/*
 * Gives ranking rules value equality over rank, status, level and vendor code, so hashed
 * collections and Distinct treat matching rules as one.
 */
using System.Collections.Generic;
using Fenvato.PolicyGateway.Models.Highlighting;

namespace Fenvato.PolicyGateway.Comparers
{
    public class HighlightingRankingRuleComparer : IEqualityComparer<HighlightingRankingRuleModel>
    {
        public bool Equals(HighlightingRankingRuleModel x, HighlightingRankingRuleModel y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x is null || y is null)
                return false;
            // A null Level or VendorCode on x throws here.
            return x.Rank.Equals(y.Rank) && x.Status.Equals(y.Status) && x.Level.Equals(y.Level) && x.VendorCode.Equals(y.VendorCode);
        }

        public int GetHashCode(HighlightingRankingRuleModel value)
        {
            if (value is null) return 0;

            int hashVendorCode = value.VendorCode.GetHashCode();
            int hashRank = value.Rank.GetHashCode();
            int hashStatus = value.Status.GetHashCode();

            // Level is left out of the hash, so rules that differ only by Level share a hash but
            // still compare unequal.
            return hashVendorCode ^ hashRank ^ hashStatus;
        }
    }
}
