/*
 * Describes one action that goes from a source AccountActivity to a target AccountActivity. It can
 * also link to a corporate account, an external connection and a code snippet. Every key is a
 * nullable Int64, so any of these links may be absent. The action's commands are held in the
 * AccountActivityActionCommand list.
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
	public class AccountActivityAction : BaseEntityAggregate, IBaseNullableFlow
	{
		[DataMember]
		[MaxLength(500)]
		public string Action { get; set; }

		[DataMember]
		public string Condition { get; set; }

		[DataMember]
		[MaxLength(500)]
		public string Description { get; set; }

		[DataMember]
		public Int64? AccountActivityIdFky { get; set; }

		[DataMember]
		public Int64? CorporateAccountIdFky { get; set; }

		[DataMember]
		public Int64? ExternalConnectionIdFky { get; set; }

		[DataMember]
		public Int64? TargetAccountActivityIdFky { get; set; }

		[DataMember]
		public Int64? CodeSnippetIdFky { get; set; }

		#region " Navigation Properties "

		[ForeignKey("AccountActivityIdFky")]
		[InverseProperty("SourceAccountActivityAction")]
		public virtual AccountActivity AccountActivity { get; set; }

		[ForeignKey("CorporateAccountIdFky")]
		public virtual CorporateAccount CorporateAccount { get; set; }

		[ForeignKey("ExternalConnectionIdFky")]
		public virtual ExternalConnection ExternalConnection { get; set; }

		[ForeignKey("TargetAccountActivityIdFky")]
		[InverseProperty("AccountActivityAction")]
		public virtual AccountActivity TargetAccountActivity { get; set; }

		[ForeignKey("CodeSnippetIdFky")]
		public virtual CodeSnippet CodeSnippet { get; set; }

		/// <summary>
		/// No constructor sets this list, so on an object built with new it is null until it is
		/// assigned or loaded.
		/// </summary>
		public virtual List<AccountActivityActionCommand> AccountActivityActionCommand { get; set; }

		/// <summary>
		/// It is not stored in the database, and without [DataMember] it is not part of the data
		/// contract, so it only carries a value in memory.
		/// </summary>
		[NotMapped]
		public bool ConditionResult { get; set; }

		#endregion
	}
}
