using System;
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface
{
    /// <summary>
    /// One package of a callback home answer: what it is, its latest version, and the user's
    /// licence for it (the signed licence XML, present only when LicenseStatus is Enabled).
    /// </summary>
    [DataContract]
    public class AppPackageInfo
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string PackageType { get; set; }

        [DataMember]
        public LicenseInfoStatus LicenseStatus { get; set; }

        [DataMember]
        public string License { get; set; }
    }
}
