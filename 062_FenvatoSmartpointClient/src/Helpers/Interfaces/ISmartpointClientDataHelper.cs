/*
 * Declares helpers for agency and booking context: client-file lines and codes filtered by a
 * prefix, the current booking file, default origin city, PCC, GDS, agency account and currency,
 * and vendor and location objects built from codes.
 */
using System.Collections.Generic;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Helpers.Interfaces
{
	/// <summary>
	/// A helper interface for SmartpointClientDataHelper functionality.
	/// </summary>
	public interface ISmartpointClientDataHelper
	{
		List<string> ParseLinesForPrefix(ClientFile clientFile, string prefix);

		List<string> ParseCodesFromClientFile(ClientFile clientFile, string prefix);

		IBookingFile RetrieveCurrentBookingFileInfo();

		IataLocation GetDefaultAvailabilityOriginCity();

		string GetCurrentPcc();

		Gds GetGds();

		string GetAgencyAccountNumber();

		string GetAgencyCurrency();

		HotelVendor CreateVendorProxy(string code);

		IataLocation CreateLocation(string code, LocationType locationType);
	}
}
