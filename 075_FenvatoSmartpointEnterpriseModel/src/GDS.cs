/*
 * Defines a GDS by code and description. Both are Required with empty strings disallowed, so null,
 * empty and whitespace-only values fail validation.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;
	using Fenvato.Smartpoint.Enterprise.Model.Core;

	[DataContract]
	[Serializable]
	public class GDS : BaseEntity
	{
		[DataMember]
		[Required(AllowEmptyStrings = false)]
		public string Description { get; set; }

		[DataMember]
		[Required(AllowEmptyStrings = false)]
		public string Code { get; set; }
	}
}
