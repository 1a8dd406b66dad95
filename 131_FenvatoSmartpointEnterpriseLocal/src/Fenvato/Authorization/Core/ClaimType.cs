/*
 * Claim kinds marked with DataContract and EnumMember, so each value is serialized by its name.
 */
using System.Runtime.Serialization;

namespace Fenvato.Authorization.Core
{
    [DataContract]
    public enum ClaimType
    {
        [EnumMember]
        AuthorizedProduct,

        [EnumMember]
        Expires,

        [EnumMember]
        LicenseKey
    }
}
