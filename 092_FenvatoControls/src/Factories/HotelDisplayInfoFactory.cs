/*
 * Turns a HotelInfo into a HotelInfoDisplayModel for display. GetHotelInfoModel copies identity,
 * chain, rating and contact fields, picks the cheapest rate of each rate category for the hotel's
 * own currency, and derives amenity flags and a text summary. UpdateHotelRates reruns only the
 * rate part on an existing model, so rates that arrive later refresh it without rebuilding the
 * rest. Both paths rank rates through GetRateOfType and GetMinPrice by the Value of
 * DailyRate.FormatPrice(), and both use IsRefundable for the refundable flag. Each formatted rate
 * string is derived from its chosen best rate, so a null best rate gives a null string.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Entities;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Factories
{
    public class HotelDisplayInfoFactory : IHotelDisplayInfoFactory
    {
        /// <summary>
        /// Same as the two-argument overload with NTM as the default rating type.
        /// </summary>
        public HotelInfoDisplayModel GetHotelInfoModel(HotelInfo hotelInfo)
        {
            return GetHotelInfoModel(hotelInfo, RatingType.NTM);
        }

        public HotelInfoDisplayModel GetHotelInfoModel(HotelInfo hotelInfo, RatingType defaultRatingType)
        {
            // A null input yields a default-constructed model rather than null.
            if (hotelInfo == null)
                return new HotelInfoDisplayModel();

            // TripAdvisor rating and review count are forced to 0 when TripAdvisorId is null or
            // empty, so a score is never shown without an id. A missing Rating gives 0 for NTM and
            // AAA too, and IsVisible always starts false.
            var displayInfo = new HotelInfoDisplayModel
            {
                Chain = new Chain(hotelInfo.HotelChainName, hotelInfo.HotelChainCode, hotelInfo.HotelBrandInfo?.BrandName, hotelInfo.HotelBrandInfo?.BrandCode),
                Currency = hotelInfo.Currency,
                HotelId = hotelInfo.HotelId,
                LineNumber = hotelInfo.LineNumber,
                Location = hotelInfo.Location,
                Rating = new RatingInfoDisplayModel
                {
                    NtmRating = hotelInfo.Rating?.NtmRating ?? 0,
                    AaaRating = hotelInfo.Rating?.AaaRating ?? 0,
                    TripAdvisorId = hotelInfo.Rating?.TripAdvisorId,
                    TripAdvisorRating = !string.IsNullOrEmpty(hotelInfo.Rating?.TripAdvisorId) ? hotelInfo.Rating?.TripAdvisorRating : 0,
                    TripAdvisorReviews = !string.IsNullOrEmpty(hotelInfo.Rating?.TripAdvisorId) ? hotelInfo.Rating?.TripAdvisorReviews : 0,
                    DefaultRatingType = defaultRatingType
                },
                IsVisible = false,
                IsNew = hotelInfo.IsNew,
                HotelIdentifier = hotelInfo.HotelIdentifier,
                IsFeaturedProperty = hotelInfo.IsFeaturedProperty,
                PhoneNumber = hotelInfo.GetPrioritizedPhone()?.FormattedPhoneNumber,
                RatesLoadingFailed = hotelInfo.HasRatesLoadingError,
            };
            
            
            RateList rateList = null;
            // Rates are read only from the list stored under the hotel's own Currency. With no
            // currency or no matching entry, every rate field and HasLoadingRates keep their
            // defaults.
            if (hotelInfo.Currency != null && hotelInfo.RatesByCurrency != null &&
                hotelInfo.RatesByCurrency.TryGetValue(hotelInfo.Currency, out rateList))
            {
                displayInfo.ConsortiumBestRate = GetRateOfType(rateList, RateType.Consortium);
                displayInfo.ConsortiumRate = displayInfo.ConsortiumBestRate?.DailyRate.FormatPrice();
                
                displayInfo.CorporateNegotiatedBestRate = GetRateOfType(rateList, RateType.Negotiated);
                displayInfo.CorporateNegotiatedRate = displayInfo.CorporateNegotiatedBestRate?.DailyRate.FormatPrice();
                
                displayInfo.FenvatoExclusiveBestRate = GetRateOfType(rateList, RateType.Exclusive);
                displayInfo.FenvatoExclusiveRate = displayInfo.FenvatoExclusiveBestRate?.DailyRate.FormatPrice();
                
                // Other and WholesalePackageTour rates share one slot, and the cheaper of the two
                // best rates wins. On an equal price the Other rate is kept because OrderBy is
                // stable.
                displayInfo.OtherBestRate = GetMinPrice(GetRateOfType(rateList, RateType.Other), GetRateOfType(rateList, RateType.WholesalePackageTour));
                displayInfo.OtherRate = displayInfo.OtherBestRate?.DailyRate.FormatPrice();

                displayInfo.HasLoadingRates = rateList.HasRatesForLoading;
            }
            
            var contact = hotelInfo.Contact;
            // Address fields stay at their defaults when there is no contact.
            if (contact != null)
            {
                displayInfo.Address = contact.Address;
                displayInfo.Street = contact.Street;
                displayInfo.AddressCityName = contact.AddressCityName;
                displayInfo.CountryCode = contact.CountryCode;
            }

            // A ShortName of Grand with chain code XY gives "Grand (XY)". A null chain code gives
            // "Grand ()".
            displayInfo.ShortName = $"{hotelInfo.ShortName} ({hotelInfo.HotelChainCode})";

            var amenities = TopAmenityHelper.GetTopAmenities(hotelInfo.HotelAmenities, hotelInfo.HotelRecreations);

            // The dictionary indexer needs GetTopAmenities to return an entry for each of these
            // types; a missing key throws KeyNotFoundException.
            var breakfastAmenity = amenities[Core.Domain.TopAmenityType.BreakfastIncluded];
            var wiFiAmenity = amenities[Core.Domain.TopAmenityType.Wifi];
            var airportShuttleAmenity = amenities[Core.Domain.TopAmenityType.AirportShuttle];

            displayInfo.IsBreakfastIncluded = breakfastAmenity.HasAmenity;
            displayInfo.HasWiFi = wiFiAmenity.HasAmenity;
            displayInfo.HasAirportShuttle = airportShuttleAmenity.HasAmenity;
            // True when at least one rate in the first list yielded by RatesByCurrency.Values
            // passes IsRefundable. That list is not looked up by Currency, and a null or empty
            // dictionary gives false.
            displayInfo.OnlyRefundableRates = hotelInfo.RatesByCurrency?.Values.FirstOrDefault()?.Any(IsRefundable) == true;
            displayInfo.TopAmenitiesDescription = GetTopAmenitiesDescription(amenities);

            return displayInfo;
        }

        /// <summary>
        /// A rate counts as refundable in two ways. Either RefundableIndicator is true and the
        /// guarantee is hold-until-arrival prepay, prepay or Fenvato-defined payment, or the
        /// guarantee is Declinable or CreditCard whatever the indicator. For example, a PrePay rate
        /// with the indicator false is not refundable, but a CreditCard rate with it false is.
        /// </summary>
        public bool IsRefundable(RateInfo rateInfo)
        {
            return (rateInfo.RefundableIndicator == true &&
                     (rateInfo.GuaranteeType == GuaranteeType.AlwaysHoldUntilArrivalDayPrepayRequired ||
                      rateInfo.GuaranteeType == GuaranteeType.PrePay ||
                      rateInfo.GuaranteeType == GuaranteeType.FenvatoDefinedPayment) ||
                    (rateInfo.GuaranteeType == GuaranteeType.Declinable ||
                     rateInfo.GuaranteeType == GuaranteeType.CreditCard));
        }

        /// <summary>
        /// Expects non-null hotelModel and hotelInfo, as neither is checked before use.
        /// </summary>
        public void UpdateHotelRates(HotelInfoDisplayModel hotelModel, HotelInfo hotelInfo)
        {
            RateList rateList;
            // Without a rate list for Currency, the model's rates are left untouched and only
            // RatesLoadingFailed is taken from the hotel's HasRatesLoadingError.
            if (hotelInfo.Currency != null && hotelInfo.RatesByCurrency != null &&
                hotelInfo.RatesByCurrency.TryGetValue(hotelInfo.Currency, out rateList))
            {
                hotelModel.OtherBestRate = null;
                hotelModel.CorporateNegotiatedBestRate = null;
                hotelModel.FenvatoExclusiveBestRate = null;
                hotelModel.ConsortiumBestRate = null;

                hotelModel.OnlyRefundableRates = hotelInfo.RatesByCurrency?.Values.FirstOrDefault()?.Any(IsRefundable) == true;

                hotelModel.ConsortiumBestRate = GetRateOfType(rateList, RateType.Consortium);
                hotelModel.ConsortiumRate = hotelModel.ConsortiumBestRate?.DailyRate.FormatPrice();

                hotelModel.CorporateNegotiatedBestRate = GetRateOfType(rateList, RateType.Negotiated);
                hotelModel.CorporateNegotiatedRate = hotelModel.CorporateNegotiatedBestRate?.DailyRate.FormatPrice();

                hotelModel.FenvatoExclusiveBestRate = GetRateOfType(rateList, RateType.Exclusive);
                hotelModel.FenvatoExclusiveRate = hotelModel.FenvatoExclusiveBestRate?.DailyRate.FormatPrice();

                hotelModel.OtherBestRate = GetMinPrice(GetRateOfType(rateList, RateType.Other),
                    GetRateOfType(rateList, RateType.WholesalePackageTour));
                hotelModel.OtherRate = hotelModel.OtherBestRate?.DailyRate.FormatPrice();

                // Once the model has HasLoadedRates set, the loading and failure flags are left as
                // they are, while the rates above are still refreshed.
                if (!hotelModel.HasLoadedRates)
                {
                    hotelModel.HasLoadingRates = rateList.HasRatesForLoading;
                    hotelModel.RatesLoadingFailed = rateList.RatesLoadingFailed;
                }
            }
            else hotelModel.RatesLoadingFailed = hotelInfo.HasRatesLoadingError;
        }


        /// <summary>
        /// Builds a comma-separated list of the amenity labels present, sorted alphabetically.
        /// Wifi, Pool and Parking give "Free WiFi, Parking, Pool", and no amenities give an empty
        /// string. Every key checked must exist in the dictionary.
        /// </summary>
        private static string GetTopAmenitiesDescription(Dictionary<Core.Domain.TopAmenityType, TopAmenity> amenities)
        {
            var result = new List<string>();

            if (amenities[Core.Domain.TopAmenityType.Parking].HasAmenity)
            {
                result.Add("Parking");
            }

            if (amenities[Core.Domain.TopAmenityType.FitnessCenter].HasAmenity)
            {
                result.Add("Fitness Center");
            }

            if (amenities[Core.Domain.TopAmenityType.Pool].HasAmenity)
            {
                result.Add("Pool");
            }

            if (amenities[Core.Domain.TopAmenityType.AirportShuttle].HasAmenity)
            {
                result.Add("Airport Shuttle");
            }

            if (amenities[Core.Domain.TopAmenityType.BreakfastIncluded].HasAmenity)
            {
                result.Add("Breakfast");
            }

            if (amenities[Core.Domain.TopAmenityType.Wifi].HasAmenity)
            {
                result.Add("Free WiFi");
            }

            return string.Join(", ", result.Distinct().OrderBy(d => d));
        }

        /// <summary>
        /// Returns the cheapest rate of the given type by the Value of its formatted daily rate,
        /// skipping rates whose DailyRate or formatted price is null. Earlier rates win ties, and
        /// null comes back when nothing matches.
        /// </summary>
        private static RateInfo GetRateOfType(IEnumerable<RateInfo> rates, RateType type)
        {
            return rates
                .Where(rate => rate.RateType == type && rate.DailyRate?.FormatPrice() != null)
                .OrderBy(rate => rate.DailyRate.FormatPrice().Value)
                .DefaultIfEmpty(null)
                .FirstOrDefault();
        }

        /// <summary>
        /// Picks the lowest-priced non-null rate among the arguments, or null if all are null; ties
        /// go to the earliest argument.
        /// </summary>
        private static RateInfo GetMinPrice(params RateInfo[] rates)
        {
            if (rates == null)
            {
                return null;
            }

            return rates
                .Where(p => p != null)
                .OrderBy(p => p.DailyRate.FormatPrice().Value)
                .FirstOrDefault();
        }
    }
}
