/*
 * Treats two codes as equal when they match case-insensitively after a leading zero is dropped
 * from a four-character code, so "0AB1" equals "ab1" but "0AB12" keeps its zero.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.Comparers
{
    public class SamePCC : IEqualityComparer<string>
    {
        #region IEqualityComparer implementation

        public bool Equals(string x, string y)
        {
            string pcc = TrimPCC(x);
            string otherPCC = TrimPCC(y);
            return pcc.Equals(otherPCC, StringComparison.InvariantCultureIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            // Hashes only the trimmed length, so codes that Equals matches share a bucket.
            return TrimPCC(obj).Length.GetHashCode();
        }
        #endregion

        private string TrimPCC(string currentPCC)
        {
            string pcc = currentPCC;
            if ((currentPCC.Length == 4) && (currentPCC.StartsWith("0")))
            {
                pcc = currentPCC.Substring(1, currentPCC.Length-1);
            }
            return pcc;
        }
    }
}
