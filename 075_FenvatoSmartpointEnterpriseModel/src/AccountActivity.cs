/*
 * Defines a per-account activity record that Entity Framework data annotations map to the database
 * and that data contract serialization exposes. Each record points to one required Activity
 * through ActivityIdFky. It may also point to a corporate account and to a parent AccountActivity,
 * so records can form a tree. Actions refer to it from two sides, actions that start here and
 * actions that lead here, and these are kept in separate collections. Only scalar properties
 * marked [DataMember] are serialized, so navigation properties stay out of the data contract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class AccountActivity : BaseEntityAggregate, IBaseNullableFlow
    {
        /// <summary>
        /// Four collections start empty so callers can add without null checks.
        /// </summary>
        public AccountActivity()
        {
            AccountActivityAction = new HashSet<AccountActivityAction>();
            SourceAccountActivityAction = new HashSet<AccountActivityAction>();
            AccountActivityGroup = new HashSet<AccountActivityGroup>();
            ConfigurationParameter = new HashSet<ConfigurationParameter>();
        }

        [DataMember]
        public Int64 ActivityIdFky { get; set; }

        [DataMember]
        public bool? IsActive { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string Description { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string ActivityName { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string SubmitButtonLabel { get; set; }

        [DataMember]
        public Int64? CorporateAccountIdFky { get; set; }

        [DataMember]
        public Int64? ParentAccountActivityIdFky { get; set; }

        [DataMember]
        public bool TabStyle { get; set; }

        #region " Navigation Properties "

        [ForeignKey("ActivityIdFky")]
        public virtual Activity Activity { get; set; }

        [ForeignKey("CorporateAccountIdFky")]
        public virtual CorporateAccount CorporateAccount { get; set; }

        /// <summary>
        /// Self-reference, so a null ParentAccountActivityIdFky marks a top-level record.
        /// </summary>
        [ForeignKey("ParentAccountActivityIdFky")]
        public virtual AccountActivity ParentAccountActivity { get; set; }

        /// <summary>
        /// InverseProperty pairs this with AccountActivityAction.TargetAccountActivity, so it holds
        /// the actions that lead to this activity, not the ones that start from it.
        /// </summary>
        public virtual ICollection<AccountActivityAction> AccountActivityAction { get; set; }

        /// <summary>
        /// Pairs with AccountActivityAction.AccountActivity through AccountActivityIdFky, so it
        /// holds the actions that start from this activity.
        /// </summary>
        public virtual ICollection<AccountActivityAction> SourceAccountActivityAction { get; set; }

        public virtual ICollection<ConfigurationParameter> ConfigurationParameter { get; set; }

        public virtual ICollection<AccountActivityGroup> AccountActivityGroup { get; set; }

        #endregion
    }
}
