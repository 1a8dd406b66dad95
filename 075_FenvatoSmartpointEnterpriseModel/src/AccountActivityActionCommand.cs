/*
 * Stores one command that belongs to an AccountActivityAction, with per-command Gds, empty-field
 * and editability settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
	[DataContract]
	[Serializable]
	public class AccountActivityActionCommand : BaseEntityAggregate
	{
		[DataMember]
		public string Command { get; set; }

		[DataMember]
		public int Gds { get; set; }

		[DataMember]
		[MaxLength(500)]
		public string EmptyFieldAction { get; set; }

		[DataMember]
		public eEditable IsEditable { get; set; }

		/// <summary>
		/// This key is non-nullable, so every command must belong to an action, and InverseProperty
		/// binds it to that action's AccountActivityActionCommand list.
		/// </summary>
		[DataMember]
		public Int64 AccountActivityActionIdFky { get; set; }


		#region " Navigation Properties "

		[ForeignKey("AccountActivityActionIdFky")]
		[InverseProperty("AccountActivityActionCommand")]
		public virtual AccountActivityAction AccountActivityAction { get; set; }

		#endregion
	}
}
