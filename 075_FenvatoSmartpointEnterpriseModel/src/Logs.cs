/*
 * Records one log entry: required descriptive strings, optional counters and flags, start, end and
 * total values for several stages, an optional file identifier, exception message and memory
 * figure, and an optional link to the Rules row named by RuleId. It is the parent of
 * LogSBTransactions rows, which point back through Log_Id, and of LogMarkupTransactions rows.
 * Neither child collection is a data member, so a serialized log does not carry its child rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class Logs : BaseEntityAggregate
    {
        /// <summary>
        /// Both child collections start empty so that rows can be attached before the log is saved.
        /// </summary>
        public Logs()
        {
            LogMarkupTransactions = new HashSet<LogMarkupTransactions>();
            LogSBTransactions = new HashSet<LogSBTransactions>();
        }


        /// <summary>
        /// These six strings must be non-null under validation, but empty strings are accepted.
        /// </summary>
        [DataMember] [Required(AllowEmptyStrings = true)] public string RuleDescription { get; set; }

        [DataMember] [Required(AllowEmptyStrings = true)] public string PccToken { get; set; }

        [DataMember] [Required(AllowEmptyStrings = true)] public string PccUsedGWS { get; set; }

        [DataMember] [Required(AllowEmptyStrings = true)] public string Module { get; set; }

        [DataMember] [Required(AllowEmptyStrings = true)] public string Origin { get; set; }

        [DataMember] [Required(AllowEmptyStrings = true)] public string Destination { get; set; }

        /// <summary>
        /// The counters, flags and stage timings from here down are nullable, so a log can be saved
        /// with any of them left unset.
        /// </summary>
        [DataMember] public int? TransactionsGenerated { get; set; }

        [DataMember] public bool? MultiRequest { get; set; }

        [DataMember] public bool? CacheUsed { get; set; }

        [DataMember] public DateTime? TxSBStart { get; set; }

        [DataMember] public DateTime? TxGWSStart { get; set; }

        [DataMember] public DateTime? TxGWSEnd { get; set; }

        [DataMember] public long? TxGWSTotal { get; set; }

        [DataMember] public DateTime? TxMergeStart { get; set; }

        [DataMember] public DateTime? TxMergeEnd { get; set; }

        [DataMember] public long? TxMergeTotal { get; set; }

        [DataMember] public DateTime? TxRemoveDupStart { get; set; }

        [DataMember] public DateTime? TxRemoveDupEnd { get; set; }

        [DataMember] public long? TxRemoveDupTotal { get; set; }

        [DataMember] public DateTime? TxMarkupStart { get; set; }

        [DataMember] public DateTime? TxMarkupEnd { get; set; }

        [DataMember] public long? TxMarkupTotal { get; set; }

        [DataMember] public DateTime? TxSBEnd { get; set; }

        [DataMember] public long? TxSBTotal { get; set; }

        [DataMember] public Guid? FileIdentifier { get; set; }

        [DataMember] public string ExceptionMessage { get; set; }

        [DataMember] public long? MemoryUsed { get; set; }

        [DataMember] public string Client { get; set; }

        [DataMember] public bool InhibitHost { get; set; }

        [DataMember] public bool InhibitLcc { get; set; }
        /// <summary>
        /// A null RuleId leaves the log with no linked rule.
        /// </summary>
        [DataMember] public long? RuleId { get; set; }

        [ForeignKey("RuleId")] public virtual Rules Rule { get; set; }


        public virtual ICollection<LogMarkupTransactions> LogMarkupTransactions { get; set; }
        public virtual ICollection<LogSBTransactions> LogSBTransactions { get; set; }
    }
}
