/*
 * Builds the domain HotelInfo from an SDK hotel property.
 */
using Fenvato.Core.Domain;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Factories.Interfaces
{
	public interface IHotelInfoFactory
	{
		HotelInfo Create(HotelProperty property);
	}
}
