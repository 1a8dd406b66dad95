/*
 * Turns HCP hotel API responses carried in RestSharp responses into lists of HotelInfo domain
 * objects. Both public methods log the raw JSON and deserialize it with Newtonsoft.Json, into
 * either a property detail list or a geo search response. The result then goes to a
 * ConvertToListHotelInfo overload, which first asks CheckResponseStatus whether a single error
 * entry should be returned instead. Each search result passes through a ConvertToHotelInfo
 * overload that fills names, identifiers, location, contact, amenities, images and ratings through
 * smaller private helpers, most of which wrap failures in HcpApiClientException. The GdsProvider
 * launch parameter decides which property number becomes the hotel ID, and the references provider
 * supplies brand data for geo search results.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fenvato.Core;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces;
using Newtonsoft.Json;
using Fenvato.Hcp.ApiClientEnhanced.Models;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Fenvato.Hcp.ApiClientEnhanced.Services
{
    /// <summary>
    /// Stateless apart from its three injected services and a compiled regex, so one instance can
    /// map any number of responses in turn.
    /// </summary>
    public class HcpApiContentMapper : IHcpApiContentMapper
    {
        private readonly ILaunchParametersService launchParametersService;
        private readonly IReferencesProvider referencesProvider;
        private readonly ILoggingService loggingService;
        /// <summary>
        /// Value of a detail list item's SearchResult that marks a found property; any other value
        /// turns the item into an error entry.
        /// </summary>
        private const string SuccessfulSearchCode = "OK";
        /// <summary>
        /// Restaurants count toward RestaurantsCount only when their ProximityCode equals this
        /// value.
        /// </summary>
        private const string OnsiteRestaurantProximityCode = "1";
        /// <summary>
        /// Address UseType that is preferred when picking the address for ContactInfo; without a
        /// match, the first address is used.
        /// </summary>
        private const string PhysicalHotelAddressType = "7";
        /// <summary>
        /// Message of the exception CheckResponseStatus throws when deserialization produced no
        /// response object.
        /// </summary>
        private const string NoHcpResponse = "No HCP data came from host";
        /// <summary>
        /// Matches a run of digits followed directly by letters, such as "21St";
        /// ConvertToContactInfo lowercases each match after title-casing the street, giving "21st".
        /// </summary>
        private readonly Regex addressPartStartingFromDigit = new Regex("\\d+[a-zA-Z]+");

        /// <summary>
        /// Creates an instance of <see cref="HcpApiContentMapper"/>.
        /// </summary>
        /// <param name="launchParametersService">Service for accessing agent configuration.</param>
        /// <param name="referencesProvider">Provider of GDS vision reference data.</param>
        /// <param name="loggingService">Service for logging.</param>
        public HcpApiContentMapper(ILaunchParametersService launchParametersService, IReferencesProvider referencesProvider, ILoggingService loggingService)
        {
            // Dependencies are stored as given. LaunchParameters is read during every conversion,
            // so the GdsProvider value in effect at mapping time decides identifier handling.
            this.launchParametersService = launchParametersService;
            this.referencesProvider = referencesProvider;
            this.loggingService = loggingService;
        }

        #region IHcpApiContentMapper implementation

        /// <summary>
        /// Parse json to <see cref="HcpApiGetHotelInfoListResponse"/>.
        /// </summary>
        /// <param name="response"><see cref="IRestResponse"/>.</param>
        /// <returns>List of <see cref="HotelInfo"/> from <see cref="HcpApiGetHotelInfoListResponse"/>.</returns>
        public List<HotelInfo> GetListHotelDetails(IRestResponse response)
        {
            // Guard.ArgumentNull is called with the parameter name, so a null response is rejected
            // before its Content is touched.
            Guard.ArgumentNull(response, "response");
            // The raw body is logged before parsing, so the payload is in the log even when
            // deserialization or mapping fails later.
            loggingService.LogInfo("Response *Attached", response.Content);

            // There is no null check here, unlike GetListHotels: if deserialization yields null,
            // CheckResponseStatus throws with the NoHcpResponse message instead of returning an
            // empty list.
            HcpApiGetHotelInfoListResponse apiResponse = JsonConvert.DeserializeObject<HcpApiGetHotelInfoListResponse>(response.Content);
            return ConvertToListHotelInfo(apiResponse);
        }

        /// <summary>
        /// Parse json to <see cref="HcpApiGeoSearchResponse"/>.
        /// </summary>
        /// <param name="response"><see cref="IRestResponse"/>.</param>
        /// <returns>List of <see cref="HotelInfo"/> from <see cref="HcpApiGeoSearchResponse"/>.</returns>
        public List<HotelInfo> GetListHotels(IRestResponse response)
        {
            // Same guard and logging as GetListHotelDetails.
            Guard.ArgumentNull(response, "response");
            loggingService.LogInfo("Response *Attached", response.Content);

            HcpApiGeoSearchResponse apiResponse = JsonConvert.DeserializeObject<HcpApiGeoSearchResponse>(response.Content);
            // A null deserialization result is treated as no hotels, not as an error. This differs
            // from the detail list path, which throws in that case.
            if (apiResponse == null)
            {
                // The capacity of 0 only sizes the empty list returned to the caller.
                return new List<HotelInfo>(0);
            }

            return ConvertToListHotelInfo(apiResponse);
        }
        #endregion IHcpApiContentMapper implementation

        #region Private methods

        /// <summary>
        /// Conversion from <see cref="HcpApiGetHotelInfoListResponse"/> to <see cref="List{HotelInfo}"/>.
        /// </summary>
        /// <param name="response"><see cref="HcpApiGetHotelInfoListResponse"/>.</param>
        /// <returns><see cref="List{HotelInfo}"/>.</returns>
        private List<HotelInfo> ConvertToListHotelInfo(HcpApiGetHotelInfoListResponse response)
        {
            // The null-conditional read lets CheckResponseStatus receive a null response and throw
            // its own message. A non-null result means the HTTP status was not 200 and replaces
            // the whole mapping.
            List<HotelInfo> hotelErrors = CheckResponseStatus(response?.HttpStatusCode, response);

            if (hotelErrors != null)
            {
                return hotelErrors;
            }

            List<HotelInfo> hotelInfoes = new List<HotelInfo>();

            // A 200 response without SearchResults maps to an empty list.
            if (response.SearchResults != null)
            {
                // The method group resolves to the HcpApiPropertyDetailListItem overload, which
                // yields an error entry or a full hotel per item. Unlike the geo search path, no
                // duplicates are removed here.
                hotelInfoes.AddRange(response.SearchResults.Select(ConvertToHotelInfo));
            }

            return hotelInfoes;
        }

        /// <summary>
        /// Conversion from <see cref="HcpApiGeoSearchResponse"/> to <see cref="List{HotelInfo}"/>.
        /// </summary>
        /// <param name="response"><see cref="HcpApiGeoSearchResponse"/>.</param>
        /// <returns><see cref="List{HotelInfo}"/>.</returns>
        private List<HotelInfo> ConvertToListHotelInfo(HcpApiGeoSearchResponse response)
        {
            // Same status check as the detail list overload: it throws on a null response and
            // returns a one-element error list when the status is not 200.
            List<HotelInfo> hotelErrors = CheckResponseStatus(response?.HttpStatusCode, response);
            if (hotelErrors != null)
            {
                return hotelErrors;
            }

            List<HotelInfo> hotelInfoes = new List<HotelInfo>();

            if (response.SearchResults == null)
            {
                return hotelInfoes;
            }

            // Results are kept in arrival order, and only the first result for each
            // HotelIdentifier survives. With three results whose identifiers are A, B and A, the
            // list ends as A, B. The Any scan makes this quadratic in the number of results.
            foreach (var property in response.SearchResults)
            {
                HotelInfo convertedHotelInfo = ConvertToHotelInfo(property);
                if (!hotelInfoes.Any(el => el.HotelIdentifier.Equals(convertedHotelInfo.HotelIdentifier)))
                {
                    hotelInfoes.Add(convertedHotelInfo);
                }
            }

            return hotelInfoes;
        }

        /// <summary>
        /// Conversion from <see cref="HcpApiPropertyDetailListItem"/> to <see cref="HotelInfo"/>.
        /// </summary>
        /// <param name="item"><see cref="HcpApiPropertyDetailListItem"/>.</param>
        /// <returns><see cref="HotelInfo"/>.</returns>
        private HotelInfo ConvertToHotelInfo(HcpApiPropertyDetailListItem item)
        {
            // Read before the status check, but used only when the item's SearchResult is the
            // success code.
            HcpApiResponseBody property = item.Property;

            // A failed item still yields an entry, carrying the chain code, the processed
            // identifier and the item's SearchResult as the error code. This lets callers see
            // which requested property failed.
            if (item.SearchResult != SuccessfulSearchCode)
            {
                return new HotelInfo
                {
                    HotelChainCode = item.ChainCode,
                    HotelId = this.ProcessHotelIdentifier(item.ChainCode, item.PropertyNumber),
                    Errors = new List<HotelErrorInfo>()
                    {
                        new HotelErrorInfo()
                        {
                            Code = item.SearchResult
                        }
                    }
                };
            }
            // A successful item is mapped from its nested Property body by the HcpApiResponseBody
            // overload.
            return ConvertToHotelInfo(property);
        }


        /// <summary>
        /// Conversion from <see cref="HcpApiGeoSearchResponseListItem"/> to <see cref="HotelInfo"/>.
        /// </summary>
        /// <param name="property"><see cref="HcpApiGeoSearchResponseListItem"/>.</param>
        /// <returns><see cref="HotelInfo"/>.</returns>
        private HotelInfo ConvertToHotelInfo(HcpApiGeoSearchResponseListItem property)
        {
            // Geo search results carry only summary data, so this overload fills location, name,
            // chain, identifier, an empty rating and brand info; amenities, contact details and
            // images stay unset.
            HotelInfo hotel = new HotelInfo();
            try
            {
                // The distance is rounded to one decimal, so 2.37 becomes 2.4, and a missing
                // distance becomes 0. Any unit other than the Miles constant, including a missing
                // one, is taken as kilometers.
                hotel.Location = new LocationInfo
                {
                    Distance = Math.Round(property.Distance?.Value ?? 0, 1),
                    DistanceUnit = property.Distance?.Unit == DistanceUnitsConstants.Miles
                        ? DistanceUnits.Miles
                        : DistanceUnits.Kilometers
                };
                // Process Trim
                hotel.ShortName = TextHelper.ToTitleCase(property.HotelName.Trim());
                // The chain code is used again for the brand lookup a few lines below.
                hotel.HotelChainCode = property.ChainCode;
                // When GdsProvider is not "1P", the plain PropertyNumber is the ID. For "1P",
                // PropertyNumber1P goes through ProcessHotelIdentifier, which calls
                // TextHelper.Replace with the chain code, an empty replacement and a count of 1.
                hotel.HotelId = (launchParametersService.LaunchParameters.GdsProvider != "1P")
                        ? property.PropertyNumber
                        : this.ProcessHotelIdentifier(property.ChainCode, property.PropertyNumber1P);
                // The rating is an empty RatingInfo, since geo search items carry no award or
                // TripAdvisor data here.
                hotel.Rating = new RatingInfo();
                // The brand comes from reference data by chain code and is null when no provider's
                // brand list contains that code.
                hotel.HotelBrandInfo = GetHotelBrandInfo(property.ChainCode);
            }
            catch (HcpApiClientException e)
            {
                // Only HcpApiClientException is caught and re-wrapped with the property number and
                // chain code; exceptions of other types leave the method unchanged.
                throw new HcpApiClientException($"Failed to parse property ID = {property.PropertyNumber}, ChainCode = {property.ChainCode}. See inner exception.", e);
            }

            return hotel;
        }

        /// <summary>
        /// Conversion from <see cref="HcpApiResponseBody"/> to <see cref="HotelInfo"/>.
        /// </summary>
        /// <param name="property"><see cref="HcpApiResponseBody"/>.</param>
        /// <returns><see cref="HotelInfo"/>.</returns>
        private HotelInfo ConvertToHotelInfo(HcpApiResponseBody property)
        {
            // Detail responses fill the full HotelInfo. Each section helper returns an empty list,
            // null or a default when its input is missing, rather than failing.
            HotelInfo hotel = new HotelInfo();
            try
            {
                // Without HotelDescriptiveContent, only the TripAdvisor block below can add data,
                // so the hotel may come back with just a rating or entirely empty.
                if (property?.HotelDescriptiveContent != null)
                {
                    // Each helper receives its own section of the descriptive content; a null
                    // section yields an empty list from the amenity and recreation helpers.
                    hotel.RoomAmenities = ConvertToAmenitiesInfo(property.HotelDescriptiveContent?.FacilityInfo?.GuestRooms?.GuestRooms);
                    hotel.HotelAmenities = ConvertToHotelAmenities(property.HotelDescriptiveContent?.HotelInfo?.Services?.Services);
                    hotel.HotelRecreations = ConvertToHotelRecreations(property.HotelDescriptiveContent?.AreaInfo?.Recreations);
                    // ConvertToContactInfo returns null when no contact entry has addresses, so
                    // Contact may be null even for a found property.
                    hotel.Contact = ConvertToContactInfo(property.HotelDescriptiveContent.ContactInfos?.ContactInfo);

                    // Distance, unit and coordinates come from the descriptive content's
                    // HotelInfo, and coordinate parse failures surface as HcpApiClientException.
                    hotel.Location = ConvertToLocationInfo(property.HotelDescriptiveContent);

                    // Only the first multimedia description's image items are mapped.
                    hotel.Images = GetImages(property.HotelDescriptiveContent?.MultimediaDescriptions?.MultimediaDescription?
                        .FirstOrDefault()?.ImageItems?.ImageItem);

                    // GetLatestRatingFromAwards always returns a RatingInfo, at least with
                    // NtmRating 0, so Rating is non-null from here on.
                    hotel.Rating = GetLatestRatingFromAwards(property.HotelDescriptiveContent?.AffiliationInfo?.Awards);
                    // A blank or whitespace description becomes an empty string, while a present
                    // one is trimmed.
                    hotel.Description = string.IsNullOrWhiteSpace(property.HotelDescriptiveContent?.HotelInfo?.Descriptions?.DescriptiveText)
                      ? string.Empty
                      : property.HotelDescriptiveContent?.HotelInfo?.Descriptions?.DescriptiveText?.Trim();
                    // The short name is trimmed but, unlike the geo search overload, not
                    // title-cased, and it stays null when absent.
                    hotel.ShortName = property.HotelDescriptiveContent?.HotelInfo?.HotelName?.HotelShortName?.Trim();
                    hotel.HotelChainCode = property.ChainCode;
                    hotel.HotelChainName = property.HotelDescriptiveContent.ChainName;
                    // Same identifier rule as the geo search overload: PropertyNumber unless
                    // GdsProvider is "1P", in which case PropertyNumber1P is processed.
                    hotel.HotelId = (launchParametersService.LaunchParameters.GdsProvider != "1P")
                            ? property.PropertyNumber
                            : this.ProcessHotelIdentifier(property.ChainCode, property.PropertyNumber1P);
                    hotel.Currency = property.HotelDescriptiveContent.CurrencyCode;
                    // Only restaurants whose ProximityCode equals OnsiteRestaurantProximityCode
                    // are counted; a missing restaurant list gives 0.
                    hotel.RestaurantsCount = property.HotelDescriptiveContent?.FacilityInfo?.Restaurants?.Restaurant?.Count(t => t.ProximityCode == OnsiteRestaurantProximityCode) ?? 0;
                    // Every listed meeting room counts, whatever its content.
                    hotel.MeetingRoomsCount = property.HotelDescriptiveContent?.FacilityInfo?.MeetingRooms?.MeetingRoom?.Length ?? 0;
                    // Category codes are strings, so the enum value is formatted with "D":
                    // TotalRooms (12) is searched for as "12". The first matching entry wins.
                    HcpApiGuestRoomInfo guestRoomsInfo = property.HotelDescriptiveContent?.HotelInfo?.CategoryCodes?.GuestRoomInfo?.FirstOrDefault(t => t.Code == ((int)GuestRoomInfoCodes.TotalRooms).ToString("D"));

                    // int.Parse runs only on a non-empty Quantity, and a missing entry or quantity
                    // gives 0. A non-numeric quantity throws FormatException, which the catch
                    // below does not wrap.
                    hotel.RoomsCount = !string.IsNullOrEmpty(guestRoomsInfo?.Quantity)
                        ? int.Parse(guestRoomsInfo.Quantity)
                        : 0;
                    // Same lookup as the total rooms, using the NumberOfFloors code (5), which is
                    // searched for as "5".
                    HcpApiGuestRoomInfo floorsInfo = property.HotelDescriptiveContent?.HotelInfo?.CategoryCodes?.GuestRoomInfo?.FirstOrDefault(t => t.Code == ((int)GuestRoomInfoCodes.NumberOfFloors).ToString("D"));
                    hotel.FloorsCount = !string.IsNullOrEmpty(floorsInfo?.Quantity)
                        ? int.Parse(floorsInfo.Quantity)
                        : 0;

                    // Brand data here comes from the response itself, not from the references
                    // provider used by the geo search overload.
                    hotel.HotelBrandInfo = new HotelBrandInfo
                    {
                        ChainCode = property.ChainCode,
                        BrandCode = property.HotelDescriptiveContent.BrandCode,
                        BrandName = property.HotelDescriptiveContent.BrandName
                    };
                }

                // TripAdvisor data is read even when there is no descriptive content, which is why
                // Rating may still need creating.
                if (property?.TripAdvisorRating != null)
                {
                    // Rating is null only when the descriptive content block was skipped.
                    if (hotel.Rating == null)
                    {
                        hotel.Rating = new RatingInfo();
                    }

                    hotel.Rating.TripAdvisorId = property.TripAdvisorRating.TripAdvisorId;
                    hotel.Rating.TripAdvisorRating = property.TripAdvisorRating.Rating;
                    hotel.Rating.TripAdvisorReviews = property.TripAdvisorRating.NumberOfReviews;

                    // A zero review count becomes null, so zero and absent look the same to
                    // readers of RatingInfo.
                    if (hotel.Rating.TripAdvisorReviews == 0)
                    {
                        hotel.Rating.TripAdvisorReviews = null;
                    }

                    // Same treatment for a zero TripAdvisor rating.
                    if (hotel.Rating.TripAdvisorRating == 0)
                    {
                        hotel.Rating.TripAdvisorRating = null;
                    }
                }
            }
            catch (HcpApiClientException e)
            {
                // The property is read with null-conditionals because this overload accepts a null
                // body and then the message should still be built.
                throw new HcpApiClientException($"Failed to parse property ID = {property?.PropertyNumber}, ChainCode = {property?.ChainCode}. See inner exception.", e);
            }

            return hotel;
        }

        /// <summary>
        /// Selects an award with the lowest interval between AwardDate and SystemDate.
        /// If there are no awards with value AwardDate then selects an award with provider "NTM".
        /// </summary>
        /// <param name="awards">Hotel awards.</param>
        /// <returns><see cref="NtmRating"/>.</returns>
        private RatingInfo GetLatestRatingFromAwards(HcpApiAwards awards)
        {
            // NtmRating starts at 0, which means no rating found; a missing award list returns
            // this default.
            RatingInfo ratingInfo = new RatingInfo
            {
                NtmRating = 0
            };

            if (awards?.Award == null)
            {
                return ratingInfo;
            }

            try
            {
                // The smallest interval seen so far; only an award dated closer to now than every
                // earlier one may replace the rating.
                TimeSpan minTimeSpan = TimeSpan.MaxValue;
                // The current time is taken once, so every award is compared against the same
                // instant.
                DateTime nowUtcDate = DateTime.UtcNow;

                // Null award entries are skipped; the remaining ones are visited in response
                // order.
                foreach (var award in awards.Award.Where(el => el != null))
                {
                    DateTime providerDate;
                    // DateTime.TryParse uses the current culture. A date in the future gives a
                    // negative interval, which beats any past date.
                    if (DateTime.TryParse(award.Date, out providerDate))
                    {
                        TimeSpan currentTimeSpan = nowUtcDate - providerDate;

                        // A closer award updates minTimeSpan even when ParseNtmRating leaves the
                        // rating unchanged, since it is not an NTM award or its rating is not
                        // numeric. Example: an NTM award two days old with rating 4, then a
                        // non-NTM award one day old, still leaves NtmRating at 4.
                        if (currentTimeSpan < minTimeSpan)
                        {
                            minTimeSpan = currentTimeSpan;
                            ParseNtmRating(award, ratingInfo);
                        }
                    }
                    else
                    {
                        // If the date is not specified, the award provider name is “NTM”
                        if (ratingInfo.NtmRating == 0)
                        {
                            // An undated award fills in only while no nonzero NTM rating has been
                            // taken. A later, closer dated NTM award can still overwrite it.
                            ParseNtmRating(award, ratingInfo);
                        }
                    }
                }

                return ratingInfo;
            }
            catch (Exception e)
            {
                // Any failure during the award scan is wrapped so the caller's catch adds the
                // property number and chain code.
                throw new HcpApiClientException("Failed to map Ratings.", e);
            }
        }

        /// <summary>
        /// Parses NTM rating from award.
        /// </summary>
        /// <param name="award">Hotel award.</param>
        /// <param name="rating">NTM rating.</param>
        private void ParseNtmRating(HcpApiAward award, RatingInfo rating)
        {
            int ntmRating;
            // Both conditions must hold: the provider must be exactly "NTM" and the rating must
            // parse as an integer. Otherwise the RatingInfo is left as it was.
            if (award.Provider == "NTM" && int.TryParse(award.Rating, out ntmRating))
            {
                rating.NtmRating = ntmRating;
            }
        }

        /// <summary>
        /// Conversion from <see cref="HcpApiServices"/> to <see cref="List<HotelAmenityInfo>"/>.
        /// </summary>
        /// <param name="amenities">List of <see cref="HcpApiServices"/>.</param>
        /// <returns><see cref="List<HotelAmenityInfo>"/>.</returns>
        private List<HotelAmenityInfo> ConvertToHotelAmenities(HcpApiServices[] amenities)
        {
            // Every exception is wrapped as HcpApiClientException, which the calling
            // ConvertToHotelInfo re-wraps with the property identity.
            try
            {
                List<HotelAmenityInfo> hotelAmenities = new List<HotelAmenityInfo>();
                if (amenities != null)
                {
                    foreach (HcpApiServices amenity in amenities)
                    {
                        HotelAmenityInfo hotelAmenityInfo = null;
                        // Enum.TryParse accepts either a member name or a numeric string. Code is
                        // tried as a hotel amenity first, and BusinessServiceCode is consulted
                        // only when that fails.
                        if (Enum.TryParse(amenity.Code, out HotelAmenityType amenityType))
                        {
                            hotelAmenityInfo = new HotelAmenityInfo(amenityType);
                        }
                        else if (Enum.TryParse(amenity.BusinessServiceCode, out BusinessServiceType businessService))
                        {
                            hotelAmenityInfo = new HotelAmenityInfo(businessService);
                        }

                        // A service matching neither enum is dropped, not reported.
                        if (hotelAmenityInfo != null)
                        {
                            // Proximity and Included are optional: unparsable values leave the
                            // amenity's own defaults in place.
                            if (Enum.TryParse(amenity.ProximityCode, out ProximityType proximity))
                            {
                                hotelAmenityInfo.Proximity = proximity;
                            }

                            // bool.TryParse accepts "true" or "false" in any letter case; anything
                            // else leaves Included unset.
                            if (bool.TryParse(amenity.Included, out bool included))
                            {
                                hotelAmenityInfo.Included = included;
                            }

                            hotelAmenities.Add(hotelAmenityInfo);
                        }
                    }
                }

                return hotelAmenities;
            }
            catch (Exception e)
            {
                throw new HcpApiClientException("Failed to map Hotel Amenities.", e);
            }
        }

        /// <summary>
        /// Conversion from <see cref="HcpApiRecreations"/> to <see cref="List<HotelRecreationInfo>"/>.
        /// </summary>
        /// <param name="recreations"><see cref="HcpApiRecreations"/>.</param>
        /// <returns><see cref="List<HotelRecreationInfo>"/>.</returns>
        private List<HotelRecreationInfo> ConvertToHotelRecreations(HcpApiRecreations recreations)
        {
            try
            {
                // A null recreations section yields an empty list.
                List<HotelRecreationInfo> hotelRecreations = new List<HotelRecreationInfo>();
                if (recreations != null)
                {
                    foreach (var recreation in recreations.Recreation)
                    {
                        // Recreations whose code does not parse as RecreationType are skipped.
                        // Included is copied as given, and proximity is set only when it parses.
                        if (Enum.TryParse(recreation.Code, out RecreationType recreationType))
                        {
                            HotelRecreationInfo hotelRecreationInfo = new HotelRecreationInfo(recreationType)
                            {
                                Included = recreation.Included
                            };

                            if (Enum.TryParse(recreation.ProximityCode, out ProximityType proximity))
                            {
                                hotelRecreationInfo.Proximity = proximity;
                            }

                            hotelRecreations.Add(hotelRecreationInfo);
                        }
                    }
                }

                return hotelRecreations;
            }
            catch (Exception e)
            {
                throw new HcpApiClientException("Failed to map Hotel Recreations.", e);
            }
        }

        /// <summary>
        /// Conversion from <see cref="HcpApiGuestRoom[]"/> to <see cref="List<RoomAmenityInfo>"/>.
        /// </summary>
        /// <param name="guestRooms"><see cref="HcpApiGuestRoom[]"/>.</param>
        /// <returns><see cref="List<RoomAmenityInfo>"/>.</returns>
        private List<RoomAmenityInfo> ConvertToAmenitiesInfo(HcpApiGuestRoom[] guestRooms)
        {
            // The list is flat: amenities from all guest rooms are appended in order, with no
            // duplicates removed.
            List<RoomAmenityInfo> roomAmenities = new List<RoomAmenityInfo>();

            if (guestRooms == null)
            {
                return roomAmenities;
            }

            foreach (HcpApiGuestRoom guestRoom in guestRooms)
            {
                // A null room or a missing amenity list contributes nothing.
                HcpApiAmenity[] amenities = guestRoom?.Amenities?.Amenity;
                int amenityCode = 0;
                try
                {
                    // amenityCode is shared by the two lambdas. Where and Select run one element
                    // at a time during ToList, so each Select reads the code that TryParse just
                    // stored for the same amenity. A code such as "5" becomes (RoomAmenityType)5,
                    // and non-numeric codes are skipped.
                    List<RoomAmenityInfo> roomAmenityInfo = amenities?.Where(amenity => int.TryParse(amenity.RoomAmenityCode, out amenityCode)).Select(amenity => new RoomAmenityInfo((RoomAmenityType)amenityCode)).ToList();
                    if (roomAmenityInfo != null)
                    {
                        roomAmenities.AddRange(roomAmenityInfo);
                    }
                }
                catch (Exception e)
                {
                    // Wrapped per room, so the first room that fails stops the whole mapping.
                    throw new HcpApiClientException("Failed to map Room Amenities.", e);
                }
            }

            return roomAmenities;
        }

        /// <summary>
        /// Conversion from <see cref="HcpApiHotelDescriptiveContent"/> to <see cref="LocationInfo"/>.
        /// </summary>
        /// <param name="property"><see cref="HcpApiHotelDescriptiveContent"/>.</param>
        /// <returns><see cref="LocationInfo"/>.</returns>
        private LocationInfo ConvertToLocationInfo(HcpApiHotelDescriptiveContent property)
        {
            try
            {
                // Only the first relative position gives distance and unit, with 0 and kilometers
                // when absent. Latitude and longitude are null when their strings are blank.
                LocationInfo location = new LocationInfo
                {
                    Distance = property.HotelInfo?.RelativePositions?.RelativePosition?.FirstOrDefault()?.Distance ?? 0,
                    DistanceUnit = property.HotelInfo?.RelativePositions?.RelativePosition?.FirstOrDefault()?.UnitOfMeasureCode == DistanceUnitsConstants.Miles ?
                    DistanceUnits.Miles : DistanceUnits.Kilometers,
                    Latitude = ParseCoordinate(property.HotelInfo?.Position?.Latitude),
                    Longitude = ParseCoordinate(property.HotelInfo?.Position?.Longitude)
                };

                return location;
            }
            catch (Exception e)
            {
                // FormatException from ParseCoordinate ends up here as the inner exception.
                throw new HcpApiClientException("Failed to map Location info.", e);
            }
        }

        /// <summary>
        /// Converts contact information from <see cref="HcpApiContactInfo[]"/>
        /// to <see cref="ContactInfo"/>.
        /// </summary>
        /// <param name="addressList">List of address contacts.</param>
        /// <returns><see cref="ContactInfo"/>.</returns>
        private ContactInfo ConvertToContactInfo(HcpApiContactInfo[] addressList)
        {
            // The first contact entry that has an address array supplies the addresses; with none,
            // the hotel gets no ContactInfo.
            HcpApiAddress[] addresses = addressList?.FirstOrDefault(t => t.Addresses?.Address != null)?.Addresses?.Address;
            if (addresses == null)
            {
                return null;
            }

            ContactInfo contactInfo = null;

            // An address with the physical UseType is preferred; otherwise the first address is
            // taken, whatever its type.
            HcpApiAddress physicalAddress = addresses.FirstOrDefault(x => x.UseType == PhysicalHotelAddressType) ?? addresses.FirstOrDefault();

            if (physicalAddress != null)
            {
                try
                {
                    // Address lines are joined with ", " and each ", ," left by an empty line
                    // collapses to ",". For example, "12 Main St", "" and "Suite 3" give "12 Main
                    // St, Suite 3" before title-casing.
                    string street = TextHelper.ToTitleCase(string.Join(", ", physicalAddress.AddressLine ?? new string[] { }).Replace(", ,", ","));

                    // Title-casing capitalizes letters after digits, as in "21St"; this lowercases
                    // each digit-and-letters run back to "21st".
                    street = addressPartStartingFromDigit.Replace(street, (Match m) => { return m.Value.ToLowerInvariant(); });

                    // The city is title-cased; it fills the display address and both city fields
                    // of ContactInfo.
                    string cityName = TextHelper.ToTitleCase(physicalAddress.CityName?.Trim());
                    // This holds the state name from StateProv.Value, title-cased, while
                    // addressStateCode holds StateProv.StateCode in upper case. Both may appear in
                    // the address.
                    string stateCode = TextHelper.ToTitleCase(physicalAddress.StateProv?.Value?.Trim());
                    string addressStateCode = physicalAddress.StateProv?.StateCode?.Trim().ToUpper();
                    string postalCode = physicalAddress.PostalCode?.Trim().ToUpper();
                    string countryName = TextHelper.ToTitleCase(physicalAddress.CountryName?.Value?.Trim());
                    // The upper-cased country code is kept for CountryCode, while the title-cased
                    // country name goes into the display address.
                    string code = physicalAddress.CountryName?.Code?.Trim().ToUpper();

                    // Example with all parts present: "1 Main St, Springfield, Illinois, IL 62701,
                    // United States".
                    StringBuilder stringBuilder = new StringBuilder(street);

                    if (!string.IsNullOrWhiteSpace(cityName))
                    {
                        stringBuilder.Append($", {cityName}");
                    }

                    if (!string.IsNullOrWhiteSpace(stateCode))
                    {
                        stringBuilder.Append($", {stateCode}");
                    }

                    if (!string.IsNullOrWhiteSpace(addressStateCode))
                    {
                        stringBuilder.Append($", {addressStateCode}");
                    }

                    // The postal code follows the state code after a space. Without a state code,
                    // a comma is added first, giving "Illinois, 62701".
                    if (!string.IsNullOrWhiteSpace(postalCode))
                    {
                        if (string.IsNullOrWhiteSpace(addressStateCode))
                        {
                            stringBuilder.Append(",");
                        }
                        stringBuilder.Append($" {postalCode}");
                    }

                    if (!string.IsNullOrWhiteSpace(countryName))
                    {
                        stringBuilder.Append($", {countryName}");
                    }

                    // Trimming leading spaces and commas removes the separator left when the
                    // street is empty, so ", Springfield" becomes "Springfield".
                    string fullAddress = stringBuilder.ToString().TrimStart(' ', ',');

                    // Address and FullAddress receive the same string. Phones are gathered from
                    // every contact entry, not only the one that supplied the address.
                    contactInfo = new ContactInfo
                    {
                        Address = fullAddress,
                        FullAddress = fullAddress,
                        PhoneNumbers = GetPhones(addressList),
                        CityName = cityName,
                        AddressCityName = cityName,
                        CountryCode = code,
                        Street = street,
                        StateCode = addressStateCode
                    };
                }
                catch (Exception e)
                {
                    throw new HcpApiClientException("Failed to get address.", e);
                }
            }
            // Null here only when the chosen address array held no usable first element.
            return contactInfo;
        }

        /// <summary>
        /// Retrieves phone number from appropriate phone type.
        /// </summary>
        /// <param name="addressList">List of IHcpApiAddressResponse.</param>
        /// <returns><see cref="PhoneInfo"/>.</returns>
        private List<PhoneInfo> GetPhones(HcpApiContactInfo[] addressList)
        {
            // Phones from all contact entries are collected in order; duplicates are kept.
            List<PhoneInfo> phones = new List<PhoneInfo>();

            foreach (HcpApiContactInfo hcpApiAddressResponse in addressList)
            {
                HcpApiPhone[] hcpApiPhones = hcpApiAddressResponse?.Phones?.Phone;

                if (hcpApiPhones == null)
                {
                    continue;
                }

                foreach (HcpApiPhone hcpApiPhone in hcpApiPhones)
                {
                    if (hcpApiPhone == null)
                    {
                        continue;
                    }

                    // Phones whose type cannot be determined are skipped, not reported.
                    var phoneType = GetPhoneType(hcpApiPhone);

                    if (!phoneType.HasValue)
                    {
                        continue;
                    }

                    // The stored number is the phone object's ToString text; blank text drops the
                    // phone.
                    string value = hcpApiPhone.ToString();

                    if (string.IsNullOrWhiteSpace(value))
                    {
                        continue;
                    }

                    phones.Add(new PhoneInfo(phoneType.Value, value));
                }
            }

            return phones;
        }

        /// <summary>
        /// Gets the type of a phone by technological and location type.
        /// </summary>
        /// <param name="hcpApiPhone">HCP Api phone.</param>
        /// <returns>PhoneType.</returns>
        private PhoneType? GetPhoneType(HcpApiPhone hcpApiPhone)
        {
            int locationType;

            // A non-numeric tech type means the phone is skipped by GetPhones.
            if (!int.TryParse(hcpApiPhone.PhoneTechType, out int techType))
            {
                return null;
            }

            // An unparsable location type falls back to Unspecified, which lands in the default
            // branch of either switch below.
            if (!int.TryParse(hcpApiPhone.PhoneLocationType, out locationType))
            {
                locationType = (int)PhoneLocationType.Unspecified;
            }

            // Voice and fax share one location mapping. Business locations give the plain type,
            // Home and Alternate their own types, and any other location the reservations variant.
            // Other tech types yield null.
            switch (techType)
            {
                case (int)PhoneTechType.Voice:
                    switch (locationType)
                    {
                        case (int)PhoneLocationType.Business:
                        case (int)PhoneLocationType.Business2:
                        case (int)PhoneLocationType.Business3:
                            return PhoneType.Phone;
                        case (int)PhoneLocationType.Home:
                            return PhoneType.HomePhone;
                        case (int)PhoneLocationType.Alternate:
                            return PhoneType.AlternatePhone;
                        default: return PhoneType.Reservations;
                    }
                case (int)PhoneTechType.Fax:
                    switch (locationType)
                    {
                        case (int)PhoneLocationType.Business:
                        case (int)PhoneLocationType.Business2:
                        case (int)PhoneLocationType.Business3:
                            return PhoneType.Fax;
                        case (int)PhoneLocationType.Home:
                            return PhoneType.HomeFax;
                        case (int)PhoneLocationType.Alternate:
                            return PhoneType.AlternateFax;
                        default: return PhoneType.ReservationsFax;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Parses coordinates into double format.
        /// </summary>
        /// <param name="coords">The string for parsing.</param>
        /// <returns><see cref="double"/>.</returns>
        private double? ParseCoordinate(string coords)
        {
            // A blank coordinate gives null, so the hotel simply has no position.
            if (string.IsNullOrWhiteSpace(coords))
            {
                return null;
            }

            // Trailing whitespace is removed first, so the last character is the hemisphere letter
            // the value is expected to end with.
            coords = coords.TrimEnd();
            // All but the last character is parsed with the invariant culture, so the decimal
            // point must be ".". Text that does not parse throws FormatException.
            double result = Convert.ToDouble(
                coords.Substring(0, coords.Length - 1),
                CultureInfo.InvariantCulture);
            // South and west values are negated, in any letter case: "74.0060W" gives -74.006 and
            // "40.7128N" gives 40.7128.
            if (coords.EndsWith("S", StringComparison.OrdinalIgnoreCase)
                || coords.EndsWith("W", StringComparison.OrdinalIgnoreCase))
            {
                return result * -1;
            }

            return result;
        }

        /// <summary>
        /// Converts collection of <see cref="HcpApiImageItem"/> objects to collection of <see cref="MediaInfo"/> objects.
        /// </summary>
        /// <param name="items">Collection of <see cref="HcpApiImageItem"/>.</param>
        /// <returns>List of <see cref="MediaInfo"/>.</returns>
        private List<MediaInfo> GetImages(HcpApiImageItem[] items)
        {
            try
            {
                List<MediaInfo> images = new List<MediaInfo>();
                if (items != null)
                {
                    // Each image uses only its first format for link and media type and its first
                    // description for the tooltip. A missing first entry leaves those fields null.
                    images.AddRange(items.Select(image =>
                    {
                        HcpApiImageFormat imageFormat = image.ImageFormat.FirstOrDefault();
                        return new MediaInfo
                        {
                            Link = imageFormat?.URL,
                            MediaType = imageFormat?.Format,
                            Tooltip = image.Description.FirstOrDefault()?.Caption,
                            ImageCategory = GetImageCategory(image.Category)
                        };
                    }));
                }
                return images;
            }
            catch (Exception e)
            {
                // Failures, such as an image without a format or description array, are wrapped
                // for the caller.
                throw new HcpApiClientException("Failed to map Images.", e);
            }
        }

        /// <summary>
        /// Gets the image category.
        /// </summary>
        /// <param name="category">The category number.</param>
        /// <returns>ImageCategories.</returns>
        private ImageCategories GetImageCategory(string category)
        {
            // Blank or non-numeric categories map to NoCategorySpecified.
            if (string.IsNullOrWhiteSpace(category))
            {
                return ImageCategories.NoCategorySpecified;
            }

            int categoryNumber;

            if (!int.TryParse(category, out categoryNumber))
            {
                return ImageCategories.NoCategorySpecified;
            }

            // Any integer is cast, including one with no named ImageCategories member.
            return (ImageCategories)categoryNumber;
        }

        /// <summary>
        /// Removes chain code from values of hotel property numbers in 1P case.
        /// </summary>
        /// <param name="chainCode">Hotel chain code.</param>
        /// <param name="hotelIdentifier">Hotel identifier value.</param>
        /// <returns>Hotel identifier value.</returns>
        private string ProcessHotelIdentifier(string chainCode, string hotelIdentifier)
        {
            // The setting is read on each call, so identifiers follow the current GdsProvider
            // value.
            string gdsProvider = launchParametersService.LaunchParameters.GdsProvider;
            if (gdsProvider == "1P")
            {
                // For "1P", TextHelper.Replace is given the chain code, an empty replacement and a
                // count of 1; other providers get the identifier back unchanged.
                return TextHelper.Replace(hotelIdentifier, chainCode, string.Empty, 1);
            }
            else
            {
                return hotelIdentifier;
            }
        }

        /// <summary>
        /// Retrieves hotel brand information for specified hotel chain code.
        /// </summary>
        /// <param name="vendorCode">Hotel chain code.</param>
        /// <returns>Hotel brand information.</returns>
        private HotelBrandInfo GetHotelBrandInfo(string vendorCode)
        {
            HotelBrandInfo hotelBrandInfo = null;
            // Brands is searched for the first provider whose brand list has an entry with this
            // chain code. When none does, FirstOrDefault gives a default pair whose Key is null.
            string gdsProvider = this.referencesProvider?.Brands?.FirstOrDefault(x => x.Value.Exists(y => y.ChainCode == vendorCode)).Key;
            if (!string.IsNullOrEmpty(gdsProvider))
            {
                // Within that provider's list, the first brand with the chain code is returned;
                // with no provider found, the result stays null.
                hotelBrandInfo = this.referencesProvider.Brands[gdsProvider].FirstOrDefault(x => x.ChainCode == vendorCode);
            }

            return hotelBrandInfo;
        }

        /// <summary>
        /// Gets HotelInfo with error code if remote service error is detected.
        /// </summary>
        /// <param name="httpStatucCode"><see cref="IRestResponse"/> HttpStatusCode.</param>
        /// <param name="response">Remote service response.</param>
        /// <returns>Body wrapper.</returns>
        private List<HotelInfo> CheckResponseStatus(int? httpStatucCode, object response)
        {
            // A missing response object is a hard failure, raised as a plain Exception rather than
            // HcpApiClientException.
            if (response == null)
            {
                throw new Exception(NoHcpResponse);
            }

            // Any status other than 200, including a missing one, produces a single HotelInfo
            // whose only content is the error code: 503 gives "503" and a null status gives "0".
            if (httpStatucCode != 200)
            {
                List<HotelInfo> hotelErrors = new List<HotelInfo>();
                hotelErrors.Add(new HotelInfo()
                {
                    Errors = new List<HotelErrorInfo>()
                    {
                        new HotelErrorInfo()
                        {
                            Code = $"{httpStatucCode ?? 0}"
                        }
                    }
                });
                return hotelErrors;
            }

            // Null tells the caller to go on mapping the response.
            return null;
        }

        #region Nested type: GuestRoomInfoCodes

        /// <summary>
        /// Category codes looked up in GuestRoomInfo by their number written as text; only
        /// TotalRooms and NumberOfFloors are used here.
        /// </summary>
        private enum GuestRoomInfoCodes
        {
            PhysicallyChallengedRooms = 1,
            NonsmokingRooms = 2,
            Suites = 3,
            NumberOfFloors = 5,
            DoubleBedrooms = 10,
            TotalRooms = 12,
            SmokingRooms = 18,
            SingleBeddedAccommodations = 37
        }

        #endregion Nested type: GuestRoomInfoCodes

        #endregion Private methods
    }
}
