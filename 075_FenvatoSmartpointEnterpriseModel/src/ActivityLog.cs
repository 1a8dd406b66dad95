/*
 * Records one logged action: who did it, when, and a description of up to 500 characters. It can
 * link to a consuming application, an authorization, a service and a tenant. Each link is a
 * nullable id paired with a virtual navigation that EF resolves through ForeignKey, so a log row
 * can exist with none of them.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Runtime.Serialization;
  
	[DataContract]
	[Serializable]
	public class ActivityLog
	{
		[DataMember]
		[Key]
		public long Id { get; set; }

		/// <summary>
		/// Validation rejects null here but accepts an empty name, because empty strings are
		/// allowed.
		/// </summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
		public string UserName { get; set; }

		[DataMember]
		public DateTime? TimeStamp { get; set; }

		[DataMember]
		[Required(AllowEmptyStrings = true)]
		[MaxLength(500)]
		public string Description { get; set; }

		[DataMember]
		public long? ConsumingApplicationIdFky { get; set; }

		[DataMember]
		public long? AuthorizationId { get; set; }

		[DataMember]
		public long? ServiceId { get; set; }

		[DataMember]
		public long? TenantId { get; set; }

		[ForeignKey("ConsumingApplicationIdFky")]
		public virtual ConsumingApplication ConsumingApplication { get; set; }

		[ForeignKey("AuthorizationId")]
		public virtual Authorization Authorization { get; set; }

		[ForeignKey("ServiceId")]
		public virtual Service Service { get; set; }

		[ForeignKey("TenantId")]
		public virtual Tenant Tenant { get; set; }
	}
}
