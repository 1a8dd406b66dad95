/*
 * Wrapper view of a hotel availability response: properties, places, messages, distance unit,
 * reference point and whether more results exist.
 */
using System.Collections.ObjectModel;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Models.Wrappers
{
	public interface IHotelResponse
	{
		bool AdditionalResultsAvailable { get; }

		ReadOnlyCollection<string> AdvertisingHeadlines { get; }

		string CityRefPointMatched { get; }

		DistanceUnit DistanceUnit { get; }

		ReadOnlyCollection<string> ErrorMessages { get; }

		string HeaderAlertMessage { get; }

		bool InsideAvailabilityResponse { get; }

		ReadOnlyCollection<Place> Places { get; }

		ReadOnlyCollection<HotelProperty> Properties { get; }

		string ReferencePoint { get; }

		TravelScreenPreferences TravelScreenPreferences { get; }

		/// <summary>
		/// SmartpointDesktopFactory calls this to hand an earlier response back to the SDK when
		/// fetching additional availability.
		/// </summary>
		HotelResponse ToHotelResponse();
	}
}
