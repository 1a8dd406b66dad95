/*
 * Carries amenity filter settings: code lists for hotel amenities, room amenities, unsupported
 * codes and bed types, plus a priority order. The constructor starts every list empty, so callers
 * can add items without null checks.
 */
using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
	public class AmenityParameters : IAmenityParameters
	{
		public AmenityParameters()
		{
			UnsupportedCodes = new List<string>();
			HotelAmenities = new List<string>();
			RoomAmenities = new List<string>();
			BedTypeCodeNumberOfBeds = new List<BedTypeNumberOfBeds>();
		}

		public List<string> UnsupportedCodes { get; set; }

		public List<string> HotelAmenities { get; set; }

		public List<string> RoomAmenities { get; set; }

		public List<BedTypeNumberOfBeds> BedTypeCodeNumberOfBeds { get; set; }

		public int AmenitiesPriorityOrder { get; set; }
	}
}
