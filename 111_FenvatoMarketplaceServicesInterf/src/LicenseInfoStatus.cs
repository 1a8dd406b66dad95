/*
 * Two-state license status, marked so WCF data-contract serialization carries both members by
 * name.
 */
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface

{
    [DataContract]
    public enum LicenseInfoStatus
    {
        [EnumMember]
        Disabled,

        [EnumMember]
        Enabled
    }
}
