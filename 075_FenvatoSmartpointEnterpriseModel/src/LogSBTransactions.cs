/*
 * Captures one logged transaction: the request, any error response, fare flags, an account code,
 * start and end times with a total, and cache and success flags. The non-nullable Log_Id key means
 * every row belongs to exactly one Logs entry.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class LogSBTransactions : BaseEntityAggregate
    {
        /// <summary>
        /// AllowEmptyStrings lets an empty request or error response pass validation, while null
        /// still fails.
        /// </summary>
        [DataMember] [Required(AllowEmptyStrings = true)] public string Request { get; set; }

        [DataMember] [Required(AllowEmptyStrings = true)] public string ErrorResponse { get; set; }

        [DataMember] public bool PublishFares { get; set; }

        [DataMember] public bool PrivateFares { get; set; }

        [DataMember] public bool NetFares { get; set; }

        [DataMember] public bool TourPtc { get; set; }

        [DataMember] public bool OriginalQuery { get; set; }

        [DataMember] [Required(AllowEmptyStrings = true)] public string AccountCode { get; set; }

        [DataMember] public DateTime TxElsavanStart { get; set; }

        [DataMember] public DateTime TxElsavanEnd { get; set; }

        [DataMember] public int TxElsavanTotal { get; set; }

        [DataMember] public bool CacheUsed { get; set; }

        [DataMember] public bool TxSuccess { get; set; }

        [DataMember] public long Log_Id { get; set; }
        /// <summary>
        /// This property is not a data member, so a serialized row carries Log_Id but not the
        /// parent log.
        /// </summary>
        [ForeignKey("Log_Id")] public virtual Logs Log { get; set; }
    }
}
