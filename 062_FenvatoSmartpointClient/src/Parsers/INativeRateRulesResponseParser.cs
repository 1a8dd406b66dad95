/*
 * Turns a native rate rules response into RateRuleInfo entries, using the supplied currency list
 * for currency data.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.SmartpointClient.Models.Responses;

namespace Fenvato.SmartpointClient.Parsers
{
	public interface INativeRateRulesResponseParser
	{
		List<RateRuleInfo> ParseResponse(NativeRateRulesResponse response,
																		 List<CurrencyInfo> allCurrencies);
	}
}
