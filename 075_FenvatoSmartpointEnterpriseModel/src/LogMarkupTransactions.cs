/*
 * Records one markup transaction tied to a log entry and a rule. It keeps the rule description,
 * vendor, passenger type, cabin class and the response text.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]

    public class LogMarkupTransactions : BaseEntityAggregate
    {
        #region Properties
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string RuleDescription { get; set; }
        /// <summary>
        /// Vendor, Ptc and CabinClass are stored as text, not as keys to Vendors,
        /// PassengerTypeCodes or CabinClasses. The 4-character limit fits Vendors.Code and
        /// CabinClasses.Code, both capped at 4, and PassengerTypeCodes.Ptc, capped at 3.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(4)]
        public string Vendor { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(4)]
        public string Ptc { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(4)]
        public string CabinClass { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string TxMarkupResponse { get; set; }

        /// <summary>
        /// Both keys are non-nullable, so every row must point at a rule and a log.
        /// </summary>
        [DataMember]
        public long RuleId { get; set; }
        [DataMember]
        public long Log_Id { get; set; }
        #endregion
        #region Navigation Properties
        [ForeignKey("Log_Id")]
        public virtual Logs Log { get; set; }
        [ForeignKey("RuleId")]
        public virtual Rules Rule { get; set; }
        #endregion
    }
}
