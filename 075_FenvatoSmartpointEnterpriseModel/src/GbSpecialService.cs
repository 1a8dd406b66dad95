/*
 * Joins a traveller to an SSR code, with up to 500 characters of text. Both keys are nullable. The
 * SsrCode navigation carries DataMember and is serialized with the entry, but the Traveller
 * navigation is not.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    public class GbSpecialService : BaseEntity
    {
        [DataMember]
        public long? Traveller_Id { get; set; }

        [DataMember]
        public long? SsrCode_Id { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string Text { get; set; }

        [DataMember]
        [ForeignKey("SsrCode_Id")]
        public virtual GbSsrCode SsrCode { get; set; }

        [ForeignKey("Traveller_Id")]
        public virtual GbTraveller Traveller { get; set; }

    }
}
