/*
 * Marking values per BookingDetails row, holding a code and a value for each of two sets;
 * BookingDetailsIdFky is non-nullable, so each row needs its BookingDetails.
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
    public class MarkingConfiguration : BaseEntity
    {
        public MarkingConfiguration()
        {
        }

        [DataMember()]
        public long BookingDetailsIdFky { get; set; }

        [ForeignKey("BookingDetailsIdFky")]
        public virtual BookingDetails BookingDetails { get; set; }

        /// <summary>
        /// None of the four strings is Required, so null passes; MaxLength caps codes at 5
        /// characters and values at 50, so a six-character code fails validation.
        /// </summary>
        [DataMember()]
        [MaxLength(5)]
        public string ElsavanCode { get; set; }

        [DataMember()]
        [MaxLength(50)]
        public string ElsavanValue { get; set; }

        [DataMember()]
        [MaxLength(5)]
        public string ApolloCode { get; set; }

        [DataMember()]
        [MaxLength(50)]
        public string ApolloValue { get; set; }
    }
}
