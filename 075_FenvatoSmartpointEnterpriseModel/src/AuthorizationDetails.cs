/*
 * Holds the client, application version and corporate identifiers for one authorization. It links
 * to a pseudo city code, a consuming application and the parent Authorization.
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
	public class AuthorizationDetails : BaseAuthorizationEntity
    {
		/// <summary>
		/// Required uses its default of AllowEmptyStrings false, so a null, empty or whitespace
		/// value fails validation, and StringLength caps each of these three strings at 30
		/// characters.
		/// </summary>
		[DataMember]
		[StringLength(30)]
		[Required]
		public string ClientId { get; set; }

		[DataMember]
		[StringLength(30)]
		[Required]
		public string AppVersion { get; set; }

		[DataMember]
		public bool Authorized { get; set; }

		[DataMember]
		[StringLength(30)]
		[Required]
		public string CorporateId { get; set; }

		[DataMember]
		public Int64 ConsumingApplicationIdFky { get; set; }	

		[DataMember]
		public Int64 AuthorizationIdFky { get; set; }

		[DataMember]
		public Int64 PseudoCityCodeIdFky { get; set; }

		#region " Navigation Properties "

		[ForeignKey("PseudoCityCodeIdFky")]
		public virtual PseudoCityCodes PseudoCityCode { get; set; }

		[ForeignKey("ConsumingApplicationIdFky")]
		public virtual ConsumingApplication ConsumingApplication { get; set; }

		/// <summary>
		/// Unlike the other two navigations, this one carries [DataMember], so it is serialized.
		/// </summary>
		[DataMember]
		[ForeignKey("AuthorizationIdFky")]
		public virtual Authorization Authorization { get; set; }

		#endregion
	}
}
