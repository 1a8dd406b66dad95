/*
 * Form of payment lookup entity: Code and Description are each required and capped at 50
 * characters, so an empty or 51-character value fails validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.NonHostContent
{
    [Serializable]
    [DataContract()]
    public class FormOfPayment : BaseEntity
    {
        [MaxLength(50)]
        [Required]
        [DataMember]
        public string Code { get; set; }

        [MaxLength(50)]
        [Required]
        [DataMember()]
        public string Description { get; set; }

        [DataMember()]
        public bool IsDebit { get; set; }
    }
}
