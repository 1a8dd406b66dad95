using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The token for loading the next page of a hotel's rates, with the rate access codes the
    /// page was requested with.
    /// </summary>
    public class RateReference
    {
        public string NextResultReference { get; set; }
        public List<string> RateAccessCodeList { get; set; }
    }
}
