using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface
{
    /// <summary>
    /// Answer of the Smartpoint incremental update service: the updates to reach the latest
    /// version.
    /// </summary>
    [DataContract]
    public class SmartpointIncrementalUpdateResponse
    {
        [DataMember]
        public List<IncrementalUpdatePackageInfo> IncrementalUpdatesList { get; set; }
    }

    /// <summary>
    /// One incremental update: its guid, version, install order, the MD5 (base64) of its
    /// binaries.zip, and where to download it (set by the client).
    /// </summary>
    [DataContract]
    public class IncrementalUpdatePackageInfo
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public Version Version { get; set; }

        [DataMember]
        public int OrderIndex { get; set; }

        [DataMember]
        public string IntegrityHash { get; set; }

        [DataMember]
        public string Url { get; set; }
    }
}
