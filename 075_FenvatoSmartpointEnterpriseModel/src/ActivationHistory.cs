/*
 * Records one activation event as a user name, an action, a description and a timestamp, with no
 * links to other entities.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
	[DataContract]
	[Serializable]
	public class ActivationHistory : BaseEntity
    {  
		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public string Action { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public DateTime DateTime { get; set; }
    }
}
