using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// A source that fills a control automatically, per tenant (see AutoPopulateSourceMap).
    /// </summary>
    [Serializable]
    [DataContract]
    public class AutoPopulateSource : BaseEntityAggregate
    {
        public AutoPopulateSource()
        {
            Controls = new HashSet<Control>();
        }

        [DataMember]
        public long? ControlIdFky { get; set; }

        public virtual Control Control { get; set; }

        public virtual ICollection<Control> Controls { get; set; }
    }
}
