using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface
{
    /// <summary>
    /// Callback home: the marketplace user and the products installed on this machine, by guid
    /// with their installed version.
    /// </summary>
    [DataContract]
    public class NewUpdatesRequest
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public Dictionary<Guid, string> InstalledProducts { get; set; }
    }
}
