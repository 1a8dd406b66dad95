/*
 * Hotel search driven by terminal entries: it validates an entry with a message, parses it into
 * search parameters or a HotelSearch plus segment number, and runs availability searches,
 * optionally continuing from a next-results reference.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Services.Interfaces
{
	public interface ISmartpointSearchService
	{
		HotelSearchResponseInfo GetHotelAvailability(ISearchParameters searchParameters,
																								 INextResultReferenceInfo nextResultsReference = null);

		HotelSearch GetHotelSearchByTerminalEntry(string terminalEntry,
																							out int segmentNumber);

		ISearchParameters ParseTerminalEntry(string terminalEntry);

		ISearchParameters PopulateSearchParameters(HotelSearch hotelSearch,
																							 string terminalEntry);

		bool ValidateSearchTerminalEntry(string terminalEntry,
																		 out string validationMessage);
	}
}
