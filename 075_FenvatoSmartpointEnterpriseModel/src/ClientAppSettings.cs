/*
 * Stores one value of up to 500 characters for a MasterClientAppSettings entry. The non-nullable
 * MasterClientAppSettingsIdFky makes that link required. The master row carries the key, the
 * assembly name and a default value with the same 500 limit.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using Fenvato.Smartpoint.Enterprise.Model.Core;

    [DataContract]
    [Serializable]
    public class ClientAppSettings : BaseEntityAggregate
    {
        [DataMember]
        [MaxLength(500)]
        public string Value { get; set; }
        [DataMember]
        public long MasterClientAppSettingsIdFky { get; set; }

        [ForeignKey("MasterClientAppSettingsIdFky")]
        public virtual MasterClientAppSettings MasterClientAppSettings { get; set; }
    }
}
