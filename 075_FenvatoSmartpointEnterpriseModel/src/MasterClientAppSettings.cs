/*
 * Defines a client app setting: a key of up to 100 characters, an assembly name, and a default
 * value and description of up to 500 each. ClientAppSettings rows hold values against it through
 * MasterClientAppSettingsIdFky, and the Deleted flag is stored as a plain column.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using Fenvato.Smartpoint.Enterprise.Model.Core;
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;

    [DataContract]
    [Serializable]
    public class MasterClientAppSettings : BaseEntity
    {
        [DataMember]
        [MaxLength(100)]
        public string SettingKey { get; set; }

        [DataMember]
        [MaxLength(200)]
        public string AssemblyName { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string DefaultValue { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string Description { get; set; }

        [DataMember]
        public bool Deleted { get; set; }
    }
}
