using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface
{
    /// <summary>
    /// The packages the marketplace offers the user, and the guids of those it pushes (to be
    /// installed without asking).
    /// </summary>
    [DataContract]
    public class NewUpdatesResponse
    {
        [DataMember]
        public List<AppPackageInfo> AppPackages { get; set; }

        [DataMember]
        public List<Guid> PushUpdates { get; set; }
    }
}
