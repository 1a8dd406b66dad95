/*
 * Builds a native rate rules request for one hotel and rate from its identifier, rate data and
 * search parameters.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.SmartpointClient.Models.Requests;

namespace Fenvato.SmartpointClient.Factories.Interfaces
{
	public interface INativeRateRulesRequestFactory
	{
		NativeRateRulesRequest CreateRequest(IHotelIdentifier hotelIdentifier,
																				 RateInfo rateInfo,
																				 ISearchParameters searchParameters);
	}
}
