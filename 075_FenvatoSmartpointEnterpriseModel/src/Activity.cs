/*
 * Defines an activity with a name, a description, marking element and text pairs, run-once notepad
 * settings and a group type. It is the parent for AccountActivity records. It also owns triggers,
 * access groups and agent access entries. The constructor starts all four collections as empty
 * sets, so callers can add to them without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.LightLogin;

namespace Fenvato.Smartpoint.Enterprise.Model
{
	[DataContract]
	[Serializable]
	public class Activity : AuditInfo
	{
		public Activity()
		{
            this.AccountActivity = new HashSet<AccountActivity>();
            this.ActivityTrigger = new HashSet<ActivityTrigger>();
            this.AgentAccess = new HashSet<AgentAccess>();
            this.ActivityAccessGroup = new HashSet<ActivityAccessGroup>();
        }

        /// <summary>
        /// Capped at 100 characters, which is shorter than the 500 allowed for
        /// AccountActivity.ActivityName.
        /// </summary>
        [DataMember]
		[MaxLength(100)]
		public string ActivityName { get; set; }

		[DataMember]
		[MaxLength(500)]
		public string Description { get; set; }

		/// <summary>
		/// Elsavan and Apollo each have their own element and text, limited to 500 characters.
		/// </summary>
		[DataMember]
		[MaxLength(500)]
		public string ElsavanMarkingElement { get; set; }

		[DataMember]
		[MaxLength(500)]
		public string ElsavanMarkingText { get; set; }

		[DataMember]
		[MaxLength(500)]
		public string ApolloMarkingElement { get; set; }

		[DataMember]
		[MaxLength(500)]
		public string ApolloMarkingText { get; set; }

		/// <summary>
		/// The four RunOnceNotePad strings that follow have no length attribute, unlike the marking
		/// fields, which are limited to 500 characters.
		/// </summary>
		[DataMember]
		public bool RunOnceNotePad { get; set; }

		[DataMember]
		public string RunOnceNotePadMessageGalElement { get; set; }

		[DataMember]
		public string RunOnceNotePadMessageGal { get; set; }

		[DataMember]
		public string RunOnceNotePadMessageApoElement { get; set; }

		[DataMember]
		public string RunOnceNotePadMessageApo { get; set; }

		[DataMember]
		public eActivityGroup GroupType { get; set; }

		/// <summary>
		/// This is the only collection here marked [DataMember], so triggers travel with a
		/// serialized Activity and the other three collections do not.
		/// </summary>
		[DataMember]
		public virtual ICollection<ActivityTrigger> ActivityTrigger { get; set; }

		public virtual ICollection<AccountActivity> AccountActivity { get; set; }

		public virtual ICollection<ActivityAccessGroup> ActivityAccessGroup { get; set; }

		public virtual ICollection<AgentAccess> AgentAccess { get; set; }
	}
}
