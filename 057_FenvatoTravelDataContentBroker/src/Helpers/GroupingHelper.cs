using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    /// <summary>
    /// This class helps managing the different groupings that this content provider has
    /// </summary>
    public class GroupingHelper
    {
        /// <summary>
        /// This method groups the different results from low cost fare search when the Journeys are split and generates
        /// offers with Flexibility and Recommendation groups
        /// </summary>
        /// <param name="lowCostFareResponse"></param>
        /// <returns></returns>
        public static LowCostFareResponse GroupLowCostFareResponse(LowCostFareResponse lowCostFareResponse)
        {
            // The response is modified and returned in place, not copied.
            var returnValue = lowCostFareResponse;

            var fareQuotesList = lowCostFareResponse.FareQuotes.ToList();
            var allGroupedfareQuotes = new List<AirfareQuote>();

            // Each pass takes the first remaining quote, removes it and all its equivalents, and
            // keeps the cheapest. With five quotes in two equivalent sets, the loop produces two
            // grouped quotes. An empty FareQuotes list throws on the first index.
            do
            {
                allGroupedfareQuotes.Add(GroupFaresQuotes(fareQuotesList[0], ref fareQuotesList));
            }
            while (fareQuotesList.Any());

            returnValue.FareQuotes = new ReadOnlyCollection<AirfareQuote>(allGroupedfareQuotes);

            return returnValue;
        }

        /// <summary>
        /// This method changes the journeyRCS Token Ids to the real ones included in the JRef tokens
        /// </summary>
        /// <param name="lowCostFareResponse"></param>
        /// <returns></returns>
        public static LowCostFareResponse AssignRCSJourneyToOffer(LowCostFareResponse lowCostFareResponse)
        {
            // The first quote's JRef tokens are the lookup table for every quote in the response.
            var fareQuoteTemplate = lowCostFareResponse.FareQuotes.FirstOrDefault();

            if(fareQuoteTemplate != null)
            {
                var lstLCCTokens = ((Models.Rail.RailExtraDataContainer)fareQuoteTemplate.Fares.FirstOrDefault().ExtraDataContainer).TokenAry.LowCostTokens;

                lowCostFareResponse.FareQuotes.ToList().ForEach(fqCurrent =>
                {
                    List<Models.LowCostProviderToken> lstJourneyRCSTokens = ((Models.Rail.RailExtraDataContainer)fqCurrent.Fares.FirstOrDefault().ExtraDataContainer).TokenAry.LowCostTokens
                    .FindAll(lc => lc.LccTokenName.StartsWith("JourneyRCS_"));

                    if (lstJourneyRCSTokens != null)
                    {
                        lstJourneyRCSTokens.ForEach(lcToChange =>
                        {
                            // This length check does not guarantee an underscore. A name has one
                            // because of the "JourneyRCS_" prefix filter above.
                            if (lcToChange.LccTokenName.Length > 1)
                            {
                                // For "JourneyRCS_2" the key is "2", which is matched against the
                                // "2" in "JRef_2".
                                var journeyFromToken = lcToChange.LccTokenName.Split('_')[1];

                                foreach (var jrC in lstLCCTokens)
                                {
                                    if (!String.IsNullOrWhiteSpace(jrC.LccTokenName) && jrC.LccTokenName.StartsWith("JRef_") && jrC.LccTokenName.Length > 1)
                                    {
                                        var journeyRefRCSToken = jrC.LccTokenName.Split('_')[1];

                                        if (journeyFromToken.Equals(journeyRefRCSToken))
                                        {
                                            // Takes the value of the first matching JRef token and
                                            // overwrites the JourneyRCS token value in place.
                                            lcToChange.LccTokenValue = jrC.LccTokenValue;
                                            break;                                            
                                        }
                                    }
                                }
                            }
                        });
                    }

                });

            }
            
            return lowCostFareResponse;
        }

        /// <summary>
        /// This method generates the Flexibility and Recommendation groups for the fares
        /// </summary>
        /// <param name="fareQuote"></param>
        /// <returns></returns>
        private static AirfareQuote GroupFaresQuotes(AirfareQuote fareQuote, ref List<AirfareQuote> fareQuotesList)
        {
            AirfareQuote returnValue = fareQuote;
            //We save the current quote as the one to return since the first one, is the first in our local fare list

            //Now we get all the fares with the same journeys, but with other flexibilities
            var equivalentFareQuotesList = fareQuotesList.Where(r => AreFareQuoteEquivalent(returnValue, r)).ToList();
            //We remove the same ones from the full list of fares, since we're grouping them so we don't need them over there anymore
            foreach (var element in equivalentFareQuotesList)
            {
                // Removing from the caller's list is what makes the outer do-while loop end.
                fareQuotesList.Remove(element);
            }

            //First we order by price in case we have more than 1
            var fareQuoteCheapest = equivalentFareQuotesList.OrderBy(x => x.TotalFareAmount).FirstOrDefault();

            //We replace the current fare quote with the cheapest equivalent
            returnValue = fareQuoteCheapest;

            //And we remove it from the list so we don't need it later
            equivalentFareQuotesList.Remove(fareQuoteCheapest);


            // The remaining alternatives are ordered by departure time of the first segment, then
            // by price. A quote with no origin-destinations, solutions or segments throws here.
            equivalentFareQuotesList = equivalentFareQuotesList.OrderBy(x => x.OriginDestinations.FirstOrDefault().Solutions.FirstOrDefault().Segments.FirstOrDefault().StartDateTime).ThenBy(y => y.TotalFareAmount).ToList();

            //We set the group of equivalents as the air fare quotes
            ((Models.ExtraDataContainer)returnValue.Fares.First().ExtraDataContainer).AltGenQuoteDetails = new List<Airfare>();

            ((Models.ExtraDataContainer)returnValue.Fares.First().ExtraDataContainer).AirFareQuotes = equivalentFareQuotesList;
            //We are adding the fareQuote session data in the cheapest option fo the recommendation group             

            ((Models.ExtraDataContainer)returnValue.Fares.First().ExtraDataContainer).SessionData = ((Models.ExtraDataContainer)fareQuote.Fares.FirstOrDefault().ExtraDataContainer).SessionData;

            //When returning this we have the lowest cost flight quote and flexibilities into the response
            return returnValue;
        }

        /// <summary>
        /// This method looks if two fare quotes are equivalent among other fare quotes received
        /// </summary>
        /// <param name="currentRailFareQuote"></param>
        /// <param name="newRailFareQuote"></param>
        /// <returns></returns>
        private static bool AreFareQuoteEquivalent(AirfareQuote currentRailFareQuote, AirfareQuote newRailFareQuote)
        {
            // Equivalent means the same shape of origin-destinations, solutions and segments, with
            // equal origin, destination and flight number for each segment. Times and prices are
            // not compared.
            bool returnValue = true;

            //They have the same number of origindestinations. This is good for avoiding exceptions like index out of range later
            if (currentRailFareQuote.OriginDestinations.Count() == newRailFareQuote.OriginDestinations.Count())
            {
                //We first compare the origindestinations
                for (int i = 0; returnValue && i < currentRailFareQuote.OriginDestinations.Count(); i++)
                {
                    //If the number of solutions is the same
                    if (currentRailFareQuote.OriginDestinations[i].Solutions.Count == newRailFareQuote.OriginDestinations[i].Solutions.Count)
                    {
                        //And we compare each one of the solutions
                        for (int j = 0; j < currentRailFareQuote.OriginDestinations[i].Solutions.Count; j++)
                        {
                            //Each solution shall have the same number of segments
                            if (currentRailFareQuote.OriginDestinations[i].Solutions[j].Segments.Count == newRailFareQuote.OriginDestinations[i].Solutions[j].Segments.Count)
                            {
                                //Next we look at the segments themselves
                                for (int k = 0; k < currentRailFareQuote.OriginDestinations[i].Solutions[j].Segments.Count; k++)
                                {
                                    AirSegment currentSegment = currentRailFareQuote.OriginDestinations[i].Solutions[j].Segments[k];
                                    AirSegment newSegment = newRailFareQuote.OriginDestinations[i].Solutions[j].Segments[k];

                                    //If origin, destination, flight number evaluation fails, they are not equivalent
                                    if (currentSegment.Origin.Code != newSegment.Origin.Code
                                        || currentSegment.Destination.Code != newSegment.Destination.Code
                                        || currentSegment.FlightNumber != newSegment.FlightNumber)
                                        return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
