/*
 * Converts terminal command text into hotel search and sell objects, checks whether a terminal
 * entry is acceptable, and derives a local date-time for a hotel search.
 */
using System;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Factories.Interfaces
{
	public interface IConversionFactory
	{
		HotelSearch GetHotelAvailabilitySearch(string command);
		void PopulateHotelObjectsForSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom);
		bool ValidateTerminalCommand(string terminalEntry);

		DateTime GetLocalDateTime(HotelSearch hotelSearch);
	}
}
