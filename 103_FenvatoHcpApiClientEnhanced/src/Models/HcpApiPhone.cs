/*
 * Models one telephone number with lower-camel-case JSON keys and renders it as a display string.
 * ToString joins the country access code, the area or city code and the number, trims each part
 * and skips any part that is blank.
 */
namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	using System;

	using RestSharp;
	using Fenvato.Core;
	using Newtonsoft.Json;
	using RestSharp.Serializers;
	using Fenvato.Hcp.ApiClientEnhanced;
	using Fenvato.Hcp.ApiClientEnhanced.Model;
	using Fenvato.Hcp.ApiClientEnhanced.Client;
	using Fenvato.Hcp.ApiClientEnhanced.Http;
	using Fenvato.Hcp.ApiClientEnhanced.Models;

	public class HcpApiPhone
    {
		[JsonProperty(PropertyName = "phoneLocationType")]
		public string PhoneLocationType { get; set; }
		[JsonProperty(PropertyName = "phoneTechType")]
		public string PhoneTechType { get; set; }
		[JsonProperty(PropertyName = "countryAccessCode")]
		public string CountryAccessCode { get; set; }
		[JsonProperty(PropertyName = "areaCityCode")]
		public string AreaCityCode { get; set; }
		[JsonProperty(PropertyName = "phoneNumber")]
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Format for a phone number
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Each present part gets its own prefix: '+', ' ' or '-'. The final Trim strips
			// leading or trailing spaces and dashes left behind when parts are missing. For
			// example, country 1, area 212 and number 5550100 give "+1 212-5550100". With only the
			// number, "-5550100" trims to "5550100", and when all parts are blank the result is an
			// empty string.
			return string.Format("{0}{1}{2}",
				!string.IsNullOrWhiteSpace(CountryAccessCode) ? string.Format("+{0}", CountryAccessCode.Trim()) : string.Empty,
				!string.IsNullOrWhiteSpace(AreaCityCode) ? string.Format(" {0}", AreaCityCode.Trim()) : string.Empty,
				!string.IsNullOrWhiteSpace(PhoneNumber) ? string.Format("-{0}", PhoneNumber.Trim()) : string.Empty).Trim(' ', '-');
		}
    }
	
}
