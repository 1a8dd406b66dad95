/*
 * Lookup entity naming a kind of booking assistant configuration detail; its Description must be
 * non-null and non-empty.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;

namespace Fenvato.Smartpoint.Enterprise.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class BookingAssistantConfigurationType : BaseEntity
    {
        [DataMember()]
        [Required]
        public string Description { get; set; }
    }
}
