using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A rate access code to search with, where it came from and how it is to be used.
    /// </summary>
    public class RateAccessCode : IRateAccessCode
    {
        public RateAccessCode()
        {
        }

        public RateAccessCode(string code, RateAccessCodeSource source, bool isMasterCode)
        {
            Code = code;
            Source = source;
            IsMasterCode = isMasterCode;
        }

        public string Code { get; set; }
        public bool IsMasterCode { get; set; }
        public List<string> SubCodes { get; set; }
        public RateAccessCodeSource Source { get; set; }
        public RateAccessCodeUsageType UsageType { get; set; }
    }
}
