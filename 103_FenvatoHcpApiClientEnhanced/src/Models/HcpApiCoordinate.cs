/*
 * Copies latitude and longitude from an IGeoCoordinates once, at construction, into an internal
 * object that writes them under lowercase latitude and longitude keys.
 */
using Fenvato.Core.Interfaces;

using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	internal class HcpApiCoordinate
	{
		public HcpApiCoordinate(IGeoCoordinates coordinate)
		{
			Latitude = coordinate.Latitude;
			Longitude = coordinate.Longitude;
		}

		[JsonProperty(PropertyName = "latitude")]
		public double Latitude { get; set; }

		[JsonProperty(PropertyName = "longitude")]
		public double Longitude { get; set; }
	}
}
