/*
 * Holds a geographic position with every value kept as a string. Coordinates, altitude and
 * accuracy pass through unparsed, so any numeric conversion falls to the caller.
 */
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

	public class HcpApiPosition
    {
		/// <summary>
		/// Unlike the other keys, this one is written in lower case, so serialized output emits
		/// "latitude".
		/// </summary>
		[JsonProperty(PropertyName = "latitude")]
		public string Latitude { get; set; }
		[JsonProperty(PropertyName = "Longitude")]
		public string Longitude { get; set; }
		[JsonProperty(PropertyName = "Altitude")]
		public string Altitude { get; set; }
		[JsonProperty(PropertyName = "AltitudeUnitOfMeasureCode")]
		public string AltitudeUnitOfMeasureCode { get; set; }
		[JsonProperty(PropertyName = "PositionAccuracy")]
		public string PositionAccuracy { get; set; }
    }
	
}
