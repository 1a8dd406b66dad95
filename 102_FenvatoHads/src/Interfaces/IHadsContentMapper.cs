/*
 * Declares the step that reads a RestSharp availability response back into one RateList per
 * requested hotel. It uses the rate code block, the frequent guest codes and descriptions kept per
 * chain, and the rate access codes first asked for.
 */
using System.Collections.Generic;
using RestSharp;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Hads.Interfaces
{
    /// <summary>
    /// Turns an availability response into rate lists per hotel.
    /// </summary>
    public interface IHadsContentMapper
    {
        Dictionary<IHotelIdentifier, RateList> GetHotelRates(
            IRestResponse response,
            List<IHotelIdentifier> hotelIdentifiers,
            RateAccessCodesBlock rateCodesBlock,
            Dictionary<string, Dictionary<string, string>> frequentGuestCodesPerChain,
            Dictionary<string, List<string>> frequentGuestDescriptionsPerChain,
            List<string> originalRateAccessCodes);
    }
}
