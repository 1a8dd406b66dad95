/*
 * Declares the sending side of availability: one configuration for fast loading and one for common
 * loading, and a send method for each that returns the raw RestSharp response for the content
 * mapper to read.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Hads.Interfaces
{
    /// <summary>
    /// Builds availability requests for fast or full loading and sends them.
    /// </summary>
    public interface IHadsRequestService
    {
        IHadsConfiguration FastLoadingConfiguration { get; }

        IHadsConfiguration CommonLoadingConfiguration { get; }

        /// <summary>
        /// Each dictionary value is the more-rate token that HadsRequestBuilder places on that
        /// hotel's reference.
        /// </summary>
        Task<IRestResponse> GetHotelRatesFast(Dictionary<IHotelIdentifier, string> hotelIdentifiersWithMoreRateTokens, ISearchParameters searchParameters, List<string> discountCodes, List<string> otherRateCodes, CancellationToken token, ZToken zToken, string correlationId);

        Task<IRestResponse> GetHotelRates(Dictionary<IHotelIdentifier, string> hotelIdentifiersWithMoreRateTokens, ISearchParameters searchParameters, List<string> discountCodes, List<string> otherRateCodes, CancellationToken token, ZToken zToken, string correlationId);
    }
}
