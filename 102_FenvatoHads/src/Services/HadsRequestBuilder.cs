/*
 * Turns a set of hotels, the search parameters and the requested codes into one HS3_HotelAvailRQ
 * object; nothing is sent here. The fixed request settings come from the IHadsConfiguration passed
 * in, so the same builder serves fast and common loading depending on which configuration the
 * caller hands over. Every hotel in the dictionary becomes one HotelRef carrying its chain,
 * property code and more-rate token.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Hads.Interfaces;
using Fenvato.Hads.Models;

namespace Fenvato.Hads.Services
{
    /// <summary>
    /// Builds the availability request for a set of hotels: the agency (PCC and currency asked
    /// for), the stay, the guests, and the rate codes and categories asked for.
    /// </summary>
    public class HadsRequestBuilder : IHadsRequestBuilder
    {
        private readonly ILoggingService loggingService;

        public HadsRequestBuilder(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        public HS3_HotelAvailRQ GetAvailRequestObject(
            Dictionary<IHotelIdentifier, string> hotelIdentifiers,
            ISearchParameters searchParameters,
            List<string> discountCodes,
            List<string> otherRateCodes,
            IHadsConfiguration configuration)
        {
            loggingService.LogInfo();

            // Rate access codes go as RatePlanCode, categories as RatePlanType; with neither, the
            // service returns the hotels' public rates.
            var ratePlanCandidates = (discountCodes ?? new List<string>())
                .Select(code => new RatePlanCandidateType { RatePlanCode = code })
                .Concat((otherRateCodes ?? new List<string>()).Select(category => new RatePlanCandidateType { RatePlanType = category }))
                .ToArray();

            // Null code lists count as empty, and discount codes come before categories:
            // discountCodes ["A1"] with otherRateCodes ["X"] gives two candidates, RatePlanCode A1
            // then RatePlanType X. An empty candidate array is replaced by null. Stay dates keep
            // only their date part, so a check-in at 14:00 sends midnight of that day. Hotels
            // appear in the dictionary's enumeration order.
            return new HS3_HotelAvailRQ
            {
                EchoToken = configuration.HotelAvailEchoToken,
                Target = configuration.HotelAvailTarget,
                Version = configuration.HotelAvailVersion,
                ExactMatchOnly = configuration.HotelAvailExactMatchOnly,
                SearchLiveOnly = configuration.HotelAvailSearchLiveOnly,
                MaxWaitTime = configuration.MaxWaitTime,
                NumberOfRatePlans = configuration.NumberOfRatePlans,
                Source = new SourceType
                {
                    PseudoCityCode = searchParameters.PccCode,
                    ISOCurrency = searchParameters.Currency
                },
                HotelSearchCriteria = new HotelSearchCriteriaType
                {
                    HotelRef = hotelIdentifiers.Select(pair => new HotelRefType
                    {
                        ChainCode = pair.Key.HotelChain,
                        HotelCode = pair.Key.PropertyIdentifier,
                        MoreRateToken = pair.Value
                    }).ToArray(),
                    StayDateRange = new DateRangeType
                    {
                        Start = searchParameters.CheckinDate.Date,
                        End = searchParameters.CheckoutDate.Date
                    },
                    RoomStayCandidate = new RoomStayCandidateType
                    {
                        GuestCounts = new[]
                        {
                            new GuestCountTypeGuestCount
                            {
                                // The configuration's numbers become strings, and only this one
                                // guest count entry is ever sent; for example, GuestCount 2 gives
                                // Count "2".
                                AgeQualifyingCode = configuration.AgeQualifyingCode.ToString(),
                                Count = configuration.GuestCount.ToString()
                            }
                        }
                    },
                    RatePlanCandidates = ratePlanCandidates.Length > 0 ? ratePlanCandidates : null
                }
            };
        }
    }
}
