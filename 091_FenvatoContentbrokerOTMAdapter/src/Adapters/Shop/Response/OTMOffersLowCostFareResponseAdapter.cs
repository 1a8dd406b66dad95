/*
 * Builds a LowCostFareResponse from an OTM Offers reply by running sub-adapters in turn over one
 * shared response object, then adjusting what they filled. Host tokens, segments and offers are
 * converted first, because the two private steps read the Routings and FareQuotes those
 * conversions produce: segment keys are rewritten, and one session value is copied onto every
 * fare. Travelers, error and warning results and the factory name are added last.
 */
using System.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Extensions;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.Models;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{ 
    public class OTMOffersLowCostFareResponseAdapter
    {
        public static LowCostFareResponse PerformConversion(Offers offers)
        {
            // Initialize the LowCostFareResponse to return
            var fareResponse = new LowCostFareResponse();

            OTMExtensionPointHostTokensAdapter.PerformConversion(offers.ExtensionPoint_Summary, ref fareResponse);

            // Get array of all Segments
            OTMSegmentsLowCostFareSegmentsAdapter.PerformConversion(offers.Items1?.OfType<ReferenceList_Segment>().ToArray(), ref fareResponse);

            // Get array of all Offers
            OTMOfferLowCostFareAirFareQuoteAdapter.PerformConversion(offers.Items?.OfType<Offer>().ToArray(), ref fareResponse);

            // Must follow the segment conversion, since it rewrites the keys that conversion set
            // on the routings.
            RestoreAirSegmentsKey(ref fareResponse);

            // Must follow the offer conversion, which fills FareQuotes and each fare's session
            // data.
            PopulateSessionData(ref fareResponse);

            // Get all the travelers
            OTMTravelersLowCostFarePassengersAdapter.PerformConversion(offers.Items1?.OfType<ReferenceList_Traveler>().ToArray(), ref fareResponse);

            // Get all Results
            OTMResultLowCostFareResultAdapter.PerformConversion(offers.Result?.Items?.OfType<ErrorWarning>().ToArray(), ref fareResponse);

            fareResponse.FactoryName = offers.Identifier?.Value;
            return fareResponse;
        }

        private static void RestoreAirSegmentsKey(ref LowCostFareResponse response)
        {
            if (response.Routings != null && response.Routings.Any())
            {

                foreach (var segment in response.Routings.SelectMany(s => s))
                {
                    // Every segment across all routings is flattened and rewritten in place
                    // through GetSegmentKeyFromUK.
                    segment.Key = segment.Key.GetSegmentKeyFromUK();
                }
            }
        }

        private static void PopulateSessionData(ref LowCostFareResponse response)
        {
            var origSession = string.Empty;

            // The guard checks only that the first fare quote has fares before any quote is
            // searched.
            if (response.FareQuotes != null && response.FareQuotes.Any() &&
                response.FareQuotes.First().Fares != null && response.FareQuotes.First().Fares.Any())
            {
                // Takes the first quote in order holding a fare with non-empty session data, and
                // then the first such fare within it.
                var fareQuote = response.FareQuotes.FirstOrDefault(fq =>
                fq.Fares.Any(f => !string.IsNullOrEmpty(((ExtraDataContainer)f.ExtraDataContainer).SessionData)));

                if (fareQuote != null)
                {
                    origSession = ((ExtraDataContainer)fareQuote.Fares.First(f => !string.IsNullOrEmpty(((ExtraDataContainer)f.ExtraDataContainer).SessionData)).ExtraDataContainer).SessionData;
                }
            }

            // When no fare carries session data, origSession stays empty and no fare is changed.
            if (!string.IsNullOrEmpty(origSession))
            {
                // Copies the found value onto every fare of every quote; for example, if quote A's
                // fares have empty session data and quote B's first fare has "x", all fares in A
                // and B end up with "x".
                foreach (var fareQuote in response.FareQuotes.SelectMany(fq => fq.Fares))
                {
                    ((ExtraDataContainer)fareQuote.ExtraDataContainer).SessionData = origSession;
                }
            }
        }
    }
}
