/*
 * Catalogue row describing a placeholder. It holds a Code of up to 50 characters, a Path of up to
 * 500, a Description of up to 100 and an optional Length. Its flags say which repeating item it is
 * produced for and whether it opens or closes a block.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class FileFinishingPlaceHolder : BaseEntity
    {
        [DataMember]
        [MaxLength(50)]
        public string Code { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string Path { get; set; }

        [DataMember]
        [MaxLength(100)]
        public string Description { get; set; }

        /// <summary>
        /// Length is nullable, so a missing value stays distinct from zero.
        /// </summary>
        [DataMember]
        public int? Length { get; set; }

        [DataMember]
        public bool PerPassenger { get; set; }

        [DataMember]
        public bool PerDiscountCard { get; set; }

        [DataMember]
        public bool PerLoyaltyCard { get; set; }

        [DataMember]
        public bool PerCorporateCard { get; set; }

        [DataMember]
        public bool PerTicket { get; set; }

        [DataMember]
        public bool PerAllocation { get; set; }

        [DataMember]
        public bool PerRefund { get; set; }

        [DataMember]
        public bool PerFare { get; set; }

        /// <summary>
        /// IsStartingBlock and IsEndingBlock are independent booleans, and nothing here stops both
        /// from being true.
        /// </summary>
        [DataMember]
        public bool IsStartingBlock { get; set; }

        [DataMember]
        public bool IsEndingBlock { get; set; }

        [DataMember]
        public bool FirstSegmentOnly { get; set; }
    }
}
