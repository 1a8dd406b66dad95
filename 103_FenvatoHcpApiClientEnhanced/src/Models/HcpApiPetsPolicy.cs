namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	using System;
	using System.Collections.Generic;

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
	/// One pet policy. The amounts are strings, and DecimalPlaces tells how to read them.
	/// </summary>
	public class HcpApiPetsPolicy
    {
		/// <summary>
		/// The array is null when the key is absent, and empty when the JSON holds an empty list.
		/// </summary>
		[JsonProperty(PropertyName = "Description")]
		public HcpApiParagraphType[] Description { get; set; }

		/// <summary>
		/// A Pets Policy Code that represents a statement of assurance, a declaration of values that guides or restricts
		/// requests for services or goods.
		/// Valid Values:
		/// 1 - Advance Reservation Required, Limited Availability
		/// 2 - Advanced Reservation Required for Economy Smoking Rooms
		/// 3 - Advanced Reservation Required for Executive Level Rooms
		/// 4 - Advanced Reservation Required for Family Room
		/// 5 - Advance Reservation Rquired for Smoking Rooms
		/// 6 - Advanced Reservation Required for Suite
		/// 7 - Advance reservation required for accessible rooms
		/// 8 - Lodging is not provided due to liability, or lack of facilities.
		/// 9 - Lodging Is Not Provided Due To Liability Or Lack Of Facilities.
		/// 10 - Cameras
		/// 11 - Firearms
		/// 12 - Axe, jack knife, other bladed instrument
		/// 13 - Workout gear
		/// 14 - Bicycles Not Aloud In Hotel, Tag List May Need A Code, Good Example Of Something That Adds Value And
		/// Could Be Shared Across Multiple Hotels
		/// 15 - Other Protective Gear
		/// 16 - Skateboard
		/// 17 - Knives, Other Sharp Instruments, blades
		/// 18 - Camera
		/// 19 - Motorized Vehicles
		/// 20 - Bicycles
		/// 21 - Consideration Should Be Given To Guests
		/// 22 - In Room
		/// 23 - In Public Areas
		/// 24 - Some restrictions
		/// 25 - Some Restrictions, Within A Hotel The Value Provided By A Coded Entry In The List Could Be Enhanced Via
		/// Free Text
		/// 26 - Only In Public Rooms
		/// 27 - Under Close Supervision
		/// 28 - Well Behaved Pets Allowed Only In Deluxe Rooms
		/// 29 - Will be Charged
		/// 30 - Selected rooms are based on availability. Well behaved pets allowed.
		/// 31 - Comfortable Pet Carriers Are Available And Must Be Used.
		/// 32 - Well Behaved Pets Allowed - Restrictions Apply
		/// 33 - Calculated at check-in
		/// 34 - Pets permitted
		/// 35 - Cash only deposit and a damage waiver fee applies. Guarantee by credit card required.
		/// 36 - Prior arrangements are required. Cash only. Refundable.
		/// 37 - Cash deposit, no damage waiver fee. Multiple pet surcharge. Advanced reservation is required
		/// 38 - Pets are permitted with guaranteed reservation. Cash only. Refundable. Multiple pet surcharge.
		/// 39 - Credit card, cash and corporate accounts accepted. Reservation required. Full refund. Pets must be kept in cages at all times.
		/// 40 - Cash only, advanced reservation is required. Well behaved pets allowed.
		/// </summary>
		[JsonProperty(PropertyName = "PetsPolicyCode")]
		public string PetsPolicyCode { get; set; }

		/// <summary>
		/// Maximum number of pets.
		/// </summary>
		[JsonProperty(PropertyName = "MaxPetQuantity")]
		public int? MaxPetQuantity { get; set; }

		/// <summary>
		/// Amount of deposit refundable
		/// </summary>
		[JsonProperty(PropertyName = "RefundableDeposit")]
		public string RefundableDeposit { get; set; }

		/// <summary>
		/// Amount of deposit not refundable
		/// </summary>
		[JsonProperty(PropertyName = "NonRefundableFee")]
		public string NonRefundableFee { get; set; }

		/// <summary>
		/// Indicates whether the amount is billable, payable, damage, payment cash, etc.
		/// Valid Values:
		/// 8 - ADD
		/// 15 - Allowable
		/// 99 - Damage
		/// 129 - Payment In Cash
		/// </summary>
		[JsonProperty(PropertyName = "ChargeCode")]
		public string ChargeCode { get; set; }

		/// <summary>
		/// Indicates whether restrictions are included in the additional detail text for the limits of insurance.
		/// Valid Values:
		/// true
		/// false
		/// </summary>
		[JsonProperty(PropertyName = "RestrictionInd")]
		public bool? RestrictionInd { get; set; }

		/// <summary>
		/// Indicates the day calculation
		/// </summary>
		[JsonProperty(PropertyName = "MinUnitOfMeasureQuantity")]
		public string MinUnitOfMeasureQuantity { get; set; }

		/// <summary>
		/// Indicates the currency that applies to the amount being expressed. An undefined value will display the 
		/// default currency for the transaction
		/// </summary>
		[JsonProperty(PropertyName = "CurrencyCode")]
		public string CurrencyCode { get; set; }

		/// <summary>
		/// Decimal places that apply with the currency. Examples - USD 2 decimal places and HUF 0 decimal places.
		/// </summary>
		[JsonProperty(PropertyName = "DecimalPlaces")]
		public int? DecimalPlaces { get; set; }

		/// <summary>
		/// Indicates the day calculation
		/// </summary>
		[JsonProperty(PropertyName = "UnitOfMeasureQuantity")]
		public string UnitOfMeasureQuantity { get; set; }
		/// <summary>
		/// Carried through as the raw string from the response, with no check on its value.
		/// </summary>
		[JsonProperty(PropertyName = "UnitOfMeasure")]
		public string UnitOfMeasure { get; set; }

		/// <summary>
		/// Indicates the type of day calculation
		/// Valid Values:
		/// DAY - Day
		/// </summary>
		[JsonProperty(PropertyName = "UnitOfMeasureCode")]
		public string UnitOfMeasureCode { get; set; }
    }
	
}
