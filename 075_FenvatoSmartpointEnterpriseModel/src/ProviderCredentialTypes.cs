/*
 * Lookup entity for provider credential types, with its own Id key instead of a base class, and a
 * code and description that must both hold non-whitespace text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class ProviderCredentialTypes
    {
        [DataMember]
        [Key]
        public Int64 Id { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(20)]
        public string Code { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(50)]
        public string Description { get; set; }
    }
}
