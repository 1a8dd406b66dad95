/*
 * Top of a manual fare summary: base, tax and total plus per-fare info; Total is stored, not
 * summed here.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ModifyFaresManuallyModel
    {
        public double Base { get; set; }
        public double Tax { get; set; }
        public double Total { get; set; }
        public IEnumerable<ModifyFaresManuallyFaresInfo> FaresInfo { get; set; }
    }
}
