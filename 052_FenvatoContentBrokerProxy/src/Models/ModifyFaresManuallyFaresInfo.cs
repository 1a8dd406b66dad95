/*
 * A fare description with its detail lines; FareDetails, as an IEnumerable, may be evaluated anew
 * on each enumeration.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ModifyFaresManuallyFaresInfo
    {
        public string FareDescription { get; set; }
        public IEnumerable<ModifyFaresManuallyDetails> FareDetails { get; set; }
    }
}
