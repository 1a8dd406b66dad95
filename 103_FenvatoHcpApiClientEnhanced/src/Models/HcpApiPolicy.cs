namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	using RestSharp;
	using Fenvato.Core;
	using Newtonsoft.Json;
	using RestSharp.Serializers;
	using Fenvato.Hcp.ApiClientEnhanced;
	using Fenvato.Hcp.ApiClientEnhanced.Model;
	using Fenvato.Hcp.ApiClientEnhanced.Client;
	using Fenvato.Hcp.ApiClientEnhanced.Http;
	using Fenvato.Hcp.ApiClientEnhanced.Models;

	/// <summary>
	/// A single policy with its sub-policies, an effective window and weekday flags. Every
	/// sub-object is null when its key is missing from the response.
	/// </summary>
	public class HcpApiPolicy
    {
		/// <summary>
		/// Null when the response carries no CancelPolicy object.
		/// </summary>
		[JsonProperty(PropertyName = "CancelPolicy")]
		public HcpApiCancelPolicy CancelPolicy { get; set; }

		/// <summary>
		/// Null when the response carries no GuaranteePaymentPolicy object.
		/// </summary>
		[JsonProperty(PropertyName = "GuaranteePaymentPolicy")]
		public HcpApiGuaranteePaymentPolicy GuaranteePaymentPolicy { get; set; }

		/// <summary>
		/// Null when the response carries no PolicyInfoCodes object.
		/// </summary>
		[JsonProperty(PropertyName = "PolicyInfoCodes")]
		public HcpApiPolicyInfoCodes PolicyInfoCodes { get; set; }

		/// <summary>
		/// Null when the response carries no CheckoutCharges object.
		/// </summary>
		[JsonProperty(PropertyName = "CheckoutCharges")]
		public HcpApiCheckoutCharges CheckoutCharges { get; set; }

		/// <summary>
		/// Null when the response carries no PolicyInfo object.
		/// </summary>
		[JsonProperty(PropertyName = "PolicyInfo")]
		public HcpApiPolicyInfo PolicyInfo { get; set; }

		/// <summary>
		/// Null when the response carries no TaxPolicies object.
		/// </summary>
		[JsonProperty(PropertyName = "TaxPolicies")]
		public HcpApiTaxPolicies TaxPolicies { get; set; }

		/// <summary>
		/// Null when the response carries no PetsPolicies object.
		/// </summary>
		[JsonProperty(PropertyName = "PetsPolicies")]
		public HcpApiPetsPolicies PetsPolicies { get; set; }

		/// <summary>
		/// Null when the response carries no StayRequirements object.
		/// </summary>
		[JsonProperty(PropertyName = "StayRequirements")]
		public HcpApiStayRequirements StayRequirements { get; set; }

		/// <summary>
		/// Null when the response carries no CommissionPolicy object.
		/// </summary>
		[JsonProperty(PropertyName = "CommissionPolicy")]
		public HcpApiCommissionPolicy CommissionPolicy { get; set; }

		/// <summary>
		/// Null when the response carries no FeePolicies object.
		/// </summary>
		[JsonProperty(PropertyName = "FeePolicies")]
		public HcpApiFeePolicies FeePolicies { get; set; }

		/// <summary>
		/// This is the default amount of minutes in the Booking message that determines the beginning of the period during
		/// which a successful booking will be accepted.
		/// </summary>
		[JsonProperty(PropertyName = "DefaultValidBookingMinOffset")]
		public int? DefaultValidBookingMinOffset { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "Code")]
		public string Code { get; set; }

		/// <summary>
		/// Date/Time this Policy was last updated
		/// </summary>
		[JsonProperty(PropertyName = "LastUpdated")]
		public string LastUpdated { get; set; }

		/// <summary>
		/// Indicates the date the description becomes effective and the date to begin to listen for the response to a 
		/// request.
		/// </summary>
		[JsonProperty(PropertyName = "Start")]
		public string Start { get; set; }

		/// <summary>
		/// Length of the period Supplier is requesting for the effective period or length of time for which the request 
		/// is to be applicable.
		/// </summary>
		[JsonProperty(PropertyName = "Duration")]
		public string Duration { get; set; }

		/// <summary>
		/// Indicates the date the description is no longer effective or the date to stop listen for the response to 
		/// a request.
		/// </summary>
		[JsonProperty(PropertyName = "End")]
		public string End { get; set; }
		/// <summary>
		/// The day flags are nullable, so null means the response did not say, which differs from
		/// false. Note that the JSON keys are "Weds" and "Thur".
		/// </summary>
		[JsonProperty(PropertyName = "Mon")]
		public bool? Mon { get; set; }
		[JsonProperty(PropertyName = "Tue")]
		public bool? Tue { get; set; }
		[JsonProperty(PropertyName = "Weds")]
		public bool? Weds { get; set; }
		[JsonProperty(PropertyName = "Thur")]
		public bool? Thur { get; set; }
		[JsonProperty(PropertyName = "Fri")]
		public bool? Fri { get; set; }
		[JsonProperty(PropertyName = "Sat")]
		public bool? Sat { get; set; }
		[JsonProperty(PropertyName = "Sun")]
		public bool? Sun { get; set; }

		/// <summary>
		/// Description ID of a paragraph type
		/// </summary>
		[JsonProperty(PropertyName = "CodeDetail")]
		public string CodeDetail { get; set; }

		/// <summary>
		/// Indicates whether the policy has been deleted.
		/// </summary>
		[JsonProperty(PropertyName = "Removal")]
		public bool? Removal { get; set; }
    }
	
}
