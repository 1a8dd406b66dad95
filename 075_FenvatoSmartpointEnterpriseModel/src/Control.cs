using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// A designer control of a tenant; it may be filled from an auto-populate source (see ControlMap).
    /// </summary>
    [Serializable]
    [DataContract]
    public class Control : BaseEntityAggregate
    {
        public Control()
        {
            AutoPopulateSources = new HashSet<AutoPopulateSource>();
        }

        [DataMember]
        public long? AutoPopulateSourceIdFky { get; set; }

        public virtual AutoPopulateSource AutoPopulateSource { get; set; }

        public virtual ICollection<AutoPopulateSource> AutoPopulateSources { get; set; }
    }
}
