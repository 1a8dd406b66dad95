namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	using System.Linq;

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
	/// Payment card details as delivered in the response. The full number, the security code and
	/// the masked number are held side by side as plain strings.
	/// </summary>
	public class HcpApiPaymentCard
    {
		/// <summary>
		/// Please provide cardholder name associated with Credit Card Info.
		/// </summary>
		[JsonProperty(PropertyName = "CardHolderName")]
		public string CardHolderName { get; set; }

		/// <summary>
		/// Null when the response carries no CardIssuerName object.
		/// </summary>
		[JsonProperty(PropertyName = "CardIssuerName")]
		public HcpApiCardIssuerName CardIssuerName { get; set; }

		/// <summary>
		/// Null when the response carries no Address object.
		/// </summary>
		[JsonProperty(PropertyName = "Address")]
		public HcpApiAddress Address { get; set; }

		/// <summary>
		/// The array is null when the key is absent, and empty when the JSON holds an empty list.
		/// </summary>
		[JsonProperty(PropertyName = "Telephone")]
		public HcpApiTelephone[] Telephone { get; set; }

		/// <summary>
		/// The array is null when the key is absent, and empty when the JSON holds an empty list.
		/// </summary>
		[JsonProperty(PropertyName = "Email")]
		public HcpApiEmail[] Email { get; set; }

		/// <summary>
		/// The array is null when the key is absent, and empty when the JSON holds an empty list.
		/// </summary>
		[JsonProperty(PropertyName = "CustLoyalty")]
		public HcpApiCustLoyalty[] CustLoyalty { get; set; }

		/// <summary>
		/// Null when the response carries no SignatureOnFile object. This is separate from the
		/// SignatureOnFileIndicator flag further down.
		/// </summary>
		[JsonProperty(PropertyName = "SignatureOnFile")]
		public HcpApiSignatureOnFile SignatureOnFile { get; set; }

		/// <summary>
		/// Null when the response carries no MagneticStripe object.
		/// </summary>
		[JsonProperty(PropertyName = "MagneticStripe")]
		public HcpApiMagneticStripe MagneticStripe { get; set; }

		/// <summary>
		/// Used to specify the type of credit card.
		/// Note: A company card is a billing arrangement made directly with a company, it is not mutually exclusive with 
		/// the card types (credit, debit, charge, courtesy); it is an additional data element.
		/// Valid Values: 
		/// C - Charge
		/// K - Calling Card
		/// T - Coupon Card
		/// P - Prepayment
		/// S - Additional companions
		/// G - Group member card
		/// L - Frequent guest card
		/// D - Debit Card
		/// 71 - Company Card
		/// </summary>
		[JsonProperty(PropertyName = "CardType")]
		public string CardType { get; set; }

		/// <summary>
		/// ISO 4217 assigned designators;
		/// All of the codes in the six series from ABA through ACQ
		/// Enterprise Currency Codes
		/// Terms of Exchange - CXX
		/// Credit Card Payment Codes
		/// Valid Values:
		/// VI - Visa Credit card
		/// VD - Visa Debit card
		/// MC - MasterCard Credit card
		/// MD - Mastercard debit card
		/// AX - American Express credit card
		/// DC - Diner's Club
		/// JC - JCB Card
		/// UP - China Union Pay Card
		/// Note: In SISA, JC means JCB card only and not JCB corporate card
		/// </summary>
		[JsonProperty(PropertyName = "CardCode")]
		public string CardCode { get; set; }
		/// <summary>
		/// Held as a string, so leading zeros and any formatting from the response are kept
		/// unchanged.
		/// </summary>
		[JsonProperty(PropertyName = "CardNumber")]
		public string CardNumber { get; set; }

		/// <summary>
		/// Security number which appears on the card
		/// </summary>
		[JsonProperty(PropertyName = "SeriesCode")]
		public string SeriesCode { get; set; }

		/// <summary>
		/// Provide masked credit card number.
		/// e.g. *********1234
		/// </summary>
		[JsonProperty(PropertyName = "MaskedCardNumber")]
		public string MaskedCardNumber { get; set; }

		/// <summary>
		/// Reference to Cardholder's name in the PersonName tag
		/// </summary>
		[JsonProperty(PropertyName = "CardHolderRPH")]
		public string CardHolderRph { get; set; }

		/// <summary>
		/// Extended Payment
		/// </summary>
		[JsonProperty(PropertyName = "ExtendPaymentIndicator")]
		public int? ExtendPaymentIndicator { get; set; }

		/// <summary>
		/// Card Holder's card Issuance country
		/// </summary>
		[JsonProperty(PropertyName = "CountryOfIssue")]
		public string CountryOfIssue { get; set; }

		/// <summary>
		/// If EPI is 'true' then set this to number of payments.
		/// </summary>
		[JsonProperty(PropertyName = "ExtendedPaymentQuantity")]
		public int? ExtendedPaymentQuantity { get; set; }

		/// <summary>
		/// Used to indicate that credit card holder provided signature on file or not.
		/// Valid Values:
		/// true
		/// false
		/// </summary>
		[JsonProperty(PropertyName = "SignatureOnFileIndicator")]
		public bool? SignatureOnFileIndicator { get; set; }

		/// <summary>
		/// Used to identify the company card name or company referencing number.  
		/// To identify the company name for the company cards
		/// </summary>
		[JsonProperty(PropertyName = "CompanyCardReference")]
		public string CompanyCardReference { get; set; }
		/// <summary>
		/// Free text carried through as the raw string from the response.
		/// </summary>
		[JsonProperty(PropertyName = "Remark")]
		public string Remark { get; set; }

		/// <summary>
		/// Encoded credit card infromation.
		/// </summary>
		[JsonProperty(PropertyName = "EncryptionKey")]
		public string EncryptionKey { get; set; }

		/// <summary>
		/// Effective Date of the card if available
		/// </summary>
		[JsonProperty(PropertyName = "EffectiveDate")]
		public string EffectiveDate { get; set; }

		/// <summary>
		/// The expiration date of the card in YYYY-MM format
		/// </summary>
		[JsonProperty(PropertyName = "ExpireDate")]
		public string ExpireDate { get; set; }

		/// <summary>
		/// This attribute is an indication whether data has been distributed to synchronization partners and can be 
		/// filled in by the distributing system at time of preparing the distributed data for sync partners.
		/// Valid Values:
		/// Empty - in this publication, the value will always be this value
		/// Two-digit integer - indicates that data has been shared with sync partners. The two digit number represents 
		/// the current version of the data.
		/// </summary>
		[JsonProperty(PropertyName = "ShareSynchInd")]
		public string ShareSynchInd { get; set; }

		/// <summary>
		/// This attribute is an indication whether data has been distributed to marketing partners and can be filled in
		/// by the distributing system at time of preparing the distributed data for marketing partners.
		/// Note: not applicable if general distribution has already occurred.
		/// Valid Values:
		/// Empty - in this publication the value will always be this value
		/// 2-digit integer - indicates the number code granted by the property to the system function initiating the 
		/// distribution to marketing partners who have approved transactions
		/// 9X - indicates this record has been flagged for distribution to marketing partners but data has not been sent
		/// 99 - indicates that data is has been distributed to the applicable marketing partners
		/// </summary>
		[JsonProperty(PropertyName = "ShareMarketInd")]
		public string ShareMarketInd { get; set; }
    }
	
}
