/*
 * Records an admin application version by name and URL, with IsLastVersion stored as a plain
 * column that marks a row as the latest.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using Fenvato.Smartpoint.Enterprise.Model.Core;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [Serializable]
    public class CustomerFacingAdminAppVersion : BaseEntity
    {
        [DataMember]
        public string VersionName { get; set; }

        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public bool IsLastVersion { get; set; }
    }
}
