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
	/// A list of policies together with three room-type guarantee flags. Each flag is nullable, so
	/// null means the response did not say.
	/// </summary>
	public class HcpApiPolicies
    {
		/// <summary>
		/// The array is null when the key is absent, and empty when the JSON holds an empty list.
		/// </summary>
		[JsonProperty(PropertyName = "Policy")]
		public HcpApiPolicy[] Policy { get; set; }

		/// <summary>
		/// Used to designate  that  a customer must be guaranteed with respect to the specific room type associated with the booking 
		/// (not just the property name) through a GDS-held booking. In this case, the hotel would be unlikely to have bookings made 
		/// through its Chain Reservations Center (CRC), nor via a direct call or a compliant website without the opportunity to 
		/// influence that booking. However, this is quite standard practice in the industry. 
		/// Restrict CRC distribution of particular rooms based on the sales policy of that particular property. e.g. limited 
		/// rooms for short notice bookings.
		/// Valid Values:
		/// true 
		/// false
		/// </summary>
		[JsonProperty(PropertyName = "GuaranteeRoomTypeViaGDS")]
		public bool? GuaranteeRoomTypeViaGds { get; set; }

		/// <summary>
		/// Used to designate that a customer does NOT need to be guaranteed with respect to the specific room type 
		/// associated with the booking (not just the property name) through a GDS-held booking;  i.e. the CRC has permission 
		/// to book the customer while saving a specific room for them.  Not very likely to apply when your specific room 
		/// is not in inventory in the CRC, however perhaps the hotel would want to release the room dynamically through CRC-mimic the company using
		/// the public website.  Also, depending on what internet price you provide (e.g. not limited to rates that do not 
		/// require guarantee) they are saying it's OK to internet bookings of specific rooms -- so a wide open door 
		/// for limited allocation operations.
		/// Valid Values:
		/// true
		/// false
		/// </summary>
		[JsonProperty(PropertyName = "GuaranteeRoomTypeViaCRC")]
		public bool? GuaranteeRoomTypeViaCrc { get; set; }

		/// <summary>
		/// Restrict distribution via internet (through company access to publish rates) for particular rooms based on 
		/// the sales policy of that particular property. e.g. limited rooms for short notice bookings.
		/// Valid Values:
		/// true
		/// false
		/// </summary>
		[JsonProperty(PropertyName = "GuaranteeRoomTypeViaProperty")]
		public bool? GuaranteeRoomTypeViaProperty { get; set; }
    }
}
