/*
 * Builds an OTM Offers object from a LowCostFareResponse. It creates an empty Offers and passes it
 * by reference to one converter per response section, skipping any section that is null. Fare
 * quotes feed two converters, one for offers and one for travelers.
 */
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
    public class LowCostFareResponseOTMOffersAdapter
    {
        public static Offers PerformConversion(LowCostFareResponse response)
        {
            Offers offers = new Offers();

            if (response.HostTokens is not null)
            { 
                offers.ExtensionPoint_Summary = LowCostFareHostTokensOTMExtensionPointAdapter.PerformConversion(response.HostTokens);
            }

            if (response.Routings is not null)
            {
                LowCostFareSegmentsOTMSegmentsAdapter.PerformConversion(response.Routings, ref offers);
            }

            if (response.FareQuotes is not null)
            {
                LowCostFareAirFareQuoteOTMOfferAdapter.PerformConversion(response.FareQuotes, ref offers);
                LowCostFarePassengersOTMTravelersAdapter.PerformConversion(response.FareQuotes, ref offers);
            }

            if (response.ResponseMessages is not null)
            {
                LowCostFareResultOTMResultAdapter.PerformConversion(response.ResponseMessages, ref offers);
            }

            // The identifier is set whether or not any section was present, so even a response
            // whose sections are all null yields Offers carrying only FactoryName.
            offers.Identifier = new Identifier() { Value = response.FactoryName };

            return offers;
        }
    }
}
