/*
 * Maps an SDK hotel room to a domain RateInfo, given the search parameters.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Factories.Interfaces
{
	public interface IRateInfoFactory
	{
		RateInfo Create(HotelRoom room, ISearchParameters searchParameters);
	}
}
