/*
 * Wraps a sequence of cancel rules; the sequence is never initialized here, so it starts null.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System.Collections.Generic;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class CancelInfo : ICancelInfo
    {
        public IEnumerable<CancelRule> CancelRules { get; set; }
    }
}
