/*
 * Lookup entity naming a booking assistant area; validation rejects a Description that is null or
 * empty.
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
    public class BookingAssistantArea : BaseEntity
    {
        [DataMember()]
        [Required]
        public string Description { get; set; }
    }
}
