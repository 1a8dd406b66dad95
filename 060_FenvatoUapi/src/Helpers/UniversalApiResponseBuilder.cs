/*
 * Converts hotel service responses (search, details, keywords, media links, rules and faults) into
 * the application's own info objects. Each public method takes one response and builds its result
 * through shared static helpers for contact, location, pricing and rate type. Several steps branch
 * on whether LaunchParameters.GdsProvider equals "1P": search error messages and minimum-distance
 * filtering, rate names, daily rate choice, rate type classification, the rate access code
 * fallback and rule post-processing. Rate classification rebuilds its code sets from the search
 * parameters for every rate. The only instance state is the two injected services; the patterns
 * and MediaSettings are static and read-only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Uapi.HotelService;
using Fenvato.Uapi.Interfaces;
using BedType = Fenvato.Core.Domain.BedType;
using DistanceUnits = Fenvato.Core.Domain.DistanceUnits;
using GuaranteeType = Fenvato.Core.Domain.GuaranteeType;
using HotelChain = Fenvato.Uapi.HotelService.HotelChain;
using ResponseMessage = Fenvato.Uapi.HotelService.ResponseMessage;
using ResponseMessageType = Fenvato.Uapi.HotelService.ResponseMessageType;
using typeHotelRateDescription = Fenvato.Uapi.HotelService.typeHotelRateDescription;
using typeTrinary = Fenvato.Uapi.HotelService.typeTrinary;

namespace Fenvato.Uapi.Helpers
{
    /// <summary>
    /// Maps hotel service responses to domain info objects, reading the provider setting through
    /// launchParametersService on each call that branches on it.
    /// </summary>
    public class UniversalApiResponseBuilder : IUniversalApiResponseBuilder
    {
        /// <summary>
        /// Matches a three-character prefix followed by a zero amount, such as "USD0.00". The whole
        /// string must match.
        /// </summary>
        private static readonly Regex ZeroPricePattern = new Regex("^(.{3})0\\.00$", RegexOptions.Compiled);

        /// <summary>
        /// Not anchored, so it can match inside a longer string. Group 1 is the three-character
        /// prefix and group 2 the amount, which must have one or two decimals: "USD125.50" gives
        /// "USD" and "125.50", while "USD125" does not match.
        /// </summary>
        private static readonly Regex PricePattern = new Regex("(.{3})(\\d+(\\.\\d{1,2}))", RegexOptions.Compiled);

        /// <summary>
        /// Callers lowercase text before calling ToTitleCase, because ToTitleCase leaves words that
        /// are entirely uppercase unchanged.
        /// </summary>
        private static readonly TextInfo RateTextInfo = new CultureInfo("en-US", false).TextInfo;

        /// <summary>
        /// Case-sensitive and captures exactly one digit: "AAA DIAMOND RATING-4 DIAMONDS" yields 4.
        /// </summary>
        private static readonly Regex AAAStarPattern = new Regex(@"AAA DIAMOND RATING-(\d{1}) DIAMONDS", RegexOptions.Compiled);

        /// <summary>
        /// Matches a parenthesised number anywhere in a rule name, such as "DEPOSIT (2)".
        /// TransformRateRules1P removes rules whose names match.
        /// </summary>
        private static readonly Regex RateRuleHeaderWithNumberPattern = new Regex(@"\(\d+\)", RegexOptions.Compiled);

        /// <summary>
        /// HotelRulesToInfo moves rules with this name, compared ignoring case, to the front of the
        /// list.
        /// </summary>
        public const string CancellationRule = "cancellation";

        public const string CommaSpaceDelimiter = ", ";

        /// <summary>
        /// HotelKeywordToInfo matches these keyword names exactly. Only the first keyword with each
        /// name is read.
        /// </summary>
        public const string KeywordAmenityDescription = "FACI";

        public const string KeywordPropertyDescription = "DESC";

        /// <summary>
        /// Under "1P", only room rate descriptions with exactly this name contribute to the rate
        /// name.
        /// </summary>
        private const string DescriptionName = "Description";

        /// <summary>
        /// Identifies the rule that AddRateCodeToDescription prefixes with the rate plan. Matching
        /// ignores case, so an uppercased "RATE DESCRIPTION" is found.
        /// </summary>
        private const string RateDescriptionName = "Rate Description";

        /// <summary>
        /// Every date parse uses ParseExact with this format, so any other layout throws
        /// FormatException.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        private readonly ILaunchParametersService launchParametersService;

        /// <summary>
        /// Used only for the brand lookup. It is accessed with ?., so a null provider gives a null
        /// brand and no exception.
        /// </summary>
        private readonly IReferencesProvider referencesProvider;

        public UniversalApiResponseBuilder(ILaunchParametersService launchParametersService, IReferencesProvider referencesProvider)
        {
            this.launchParametersService = launchParametersService;
            this.referencesProvider = referencesProvider;
        }

        /// <summary>
        /// Returns null, not an empty list, when the property has no amenities. Each code is
        /// converted to an int and kept only if that number is a defined HotelAmenityType.
        /// Convert.ToInt32 throws FormatException for a non-numeric code.
        /// </summary>
        public List<HotelAmenityInfo> HotelAmenitiesToInfo(HotelProperty property)
        {
            if (property.Amenities == null)
                return null;

            // Enum.Parse receives the numeric string, so it yields the member with that value. The
            // defined-value filter runs first, so the parse never produces an undefined member.
            return property.Amenities
                .Where(m => Enum.IsDefined(typeof(HotelAmenityType), Convert.ToInt32(m.Code)))
                .Select(amen => new HotelAmenityInfo(
                    (HotelAmenityType)Enum.Parse(typeof(HotelAmenityType), amen.Code, true),
                    ProviderType.UniversalApi
                ))
                .ToList();
        }

        /// <summary>
        /// Returns null for a null response. When there is no HotelSearchResult, it returns either
        /// a list of similar place names or an error-only result. Otherwise it flattens the
        /// properties of every search result into HotelInfo items with running line numbers and
        /// attaches the first next-result reference for paging. searchParameters must be non-null
        /// whenever results exist.
        /// </summary>
        public HotelSearchResponseInfo BaseHotelSearchRspToInfo(BaseHotelSearchRsp baseHotelsResponse, ISearchParameters searchParameters)
        {
            if (baseHotelsResponse == null)
            {
                return null;
            }

            if (baseHotelsResponse.HotelSearchResult == null)
            {
                // Only the first message with code "6125" is examined.
                var message = baseHotelsResponse.ResponseMessage?.FirstOrDefault(rs => rs.Code == "6125")?.Value;
                if (message?.Contains("The similar names returned in response - ") == true)
                {
                    var searchString = "The similar names returned in response - ";
                    // The text after the marker is split on commas. Empty entries are dropped but
                    // names are not trimmed, so "PARIS, PARISH" gives "PARIS" and " PARISH".
                    var startIndex = message.IndexOf(searchString, StringComparison.InvariantCulture) + searchString.Length;
                    var placesNames = message.Substring(startIndex).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // If nothing follows the marker, control falls through to the error-result
                    // branch below.
                    if (placesNames.Length > 0)
                    {
                        return new HotelSearchResponseInfo
                        {
                            SimilarNamedPlaces = placesNames.Select(n => new PlaceInfo { Name = n }).ToList()
                        };
                    }
                }
            }

            var worldspanSpecific = launchParametersService.LaunchParameters.GdsProvider == "1P";

            if (baseHotelsResponse.HotelSearchResult == null)
            {
                var errorInfo = new HotelSearchResponseInfo();
                if (worldspanSpecific)
                {
                    // Only under "1P" are error and warning texts copied, and blank texts are
                    // skipped. For other providers the returned info carries no messages.
                    var errorMessages = baseHotelsResponse.ResponseMessage?.Where(r =>
                        (r.Type == ResponseMessageType.Error ||
                        r.Type == ResponseMessageType.Warning) && !string.IsNullOrWhiteSpace(r.Value)).ToList();
                    if (errorMessages?.Any() == true)
                    {
                        errorInfo.ErrorMessages = errorMessages.Select(m => m.Value).ToList();
                    }
                }
                return errorInfo;
            }

            // Distance filtering happens only under "1P" with a non-zero MinDistance. Because of
            // the short-circuit, DistanceParameters is read only in that case.
            var worldspanDistanceRange = worldspanSpecific && searchParameters.DistanceParameters.MinDistance != 0;
            // One counter is shared by every search result. A hotel that is filtered out returns
            // before ++index runs, so kept hotels are numbered 1, 2, 3 with no gaps. The counter
            // changes as ToList enumerates.
            var index = 0;

            var hotels = baseHotelsResponse.HotelSearchResult.SelectMany(result =>
            {
                // TryParse writes this variable, and Any stops at the first item that parses. The
                // value shown is therefore the first integer rating item. It falls back to 0 when
                // no item parses or HotelRating is null.
                var ratingValue = 0;
                return result.HotelProperty.Select(property =>
                {
                    var hotelLocation = HotelPropertyToLocationInfo(property);
                    if (worldspanDistanceRange)
                    {
                        // With MinDistance 5, a hotel at distance 3 yields a null placeholder,
                        // which is removed after the list is built.
                        if (((hotelLocation.Distance.GetValueOrDefault()) < (decimal)searchParameters.DistanceParameters.MinDistance))
                        {
                            return null;
                        }
                    }
                    return new HotelInfo
                    {
                        LineNumber = ++index,
                        ShortName = property.Name.ToTitleCase(),
                        HotelChainCode = property.HotelChain,
                        HotelId = property.HotelCode,
                        Contact = HotelPropertyToContactInfo(property, true),
                        Location = hotelLocation,
                        Rating = new RatingInfo
                        {
                            NtmRating = property.HotelRating?.Any(x => x.Items?.Any(y => int.TryParse(y.ToString(), out ratingValue)) == true) == true ? ratingValue : 0
                        },
                        SearchContext = GetSearchContext(searchParameters.CheckinDate, searchParameters.CheckoutDate),
                        HotelAmenities = HotelAmenitiesToInfo(property),
                        IsFeaturedProperty = property.FeaturedPropertySpecified && property.FeaturedProperty,
                        HotelBrandInfo = GetHotelBrandInfo(property.HotelChain)
                    };
                });
            }).ToList();

            if (worldspanDistanceRange)
            {
                // Only filtering can produce nulls, so this cleanup runs only in that mode.
                hotels = hotels.Where(h => h != null).ToList();
            }

            // Only the first reference is used. The result is null when the reference or its Value
            // is missing.
            var nextResultReferenceInfo = NextResultReferenceToInfo(baseHotelsResponse.NextResultReference?.FirstOrDefault());

            return new HotelSearchResponseInfo
            {
                Hotels = hotels,
                NextResultReferenceInfo = nextResultReferenceInfo
            };
        }

        /// <summary>
        /// A missing coordinate location yields an empty LocationInfo rather than null.
        /// </summary>
        public LocationInfo CoordinateLocationToInfo(CoordinateLocation coordinateLocation)
        {
            if (coordinateLocation != null)
            {
                return new LocationInfo
                {
                    Latitude = coordinateLocation.latitude,
                    Longitude = coordinateLocation.longitude
                };
            }

            return new LocationInfo();
        }

        /// <summary>
        /// Reads only the first response item, and only if it is a RequestedHotelDetails. Returns a
        /// blank HotelInfo when that item is missing, or when ResponseMessage exists but contains
        /// no non-error message; this includes an empty array. A null ResponseMessage does not
        /// block the mapping.
        /// </summary>
        public HotelInfo HotelDetailsRspToInfo(HotelDetailsRsp detailsResponse, ISearchParameters searchParameters)
        {
            var hotelDetailsMessage = detailsResponse?.Items?.FirstOrDefault() as RequestedHotelDetails;
            if (hotelDetailsMessage == null || detailsResponse.ResponseMessage?.Any(rsp => rsp.Type != ResponseMessageType.Error) == false)
            {
                return new HotelInfo();
            }
            var hotelDetails = HotelPropertyToInfo(hotelDetailsMessage.HotelProperty);
            // This always replaces Rating, even when the details carry no awards item.
            FillRatingByHotelDetails(hotelDetails, hotelDetailsMessage.HotelDetailItem);
            if (hotelDetailsMessage.HotelRateDetail != null && hotelDetailsMessage.HotelRateDetail.Any())
            {
                // Rates are stored under the requested currency code. IsAvailable is set only when
                // at least one rate detail exists.
                hotelDetails.RatesByCurrency[searchParameters.Currency] = HotelRateDetailsToInfo(
                    hotelDetailsMessage.HotelRateDetail,
                    searchParameters, 
                    hotelDetails.HotelChainCode);

                hotelDetails.IsAvailable = true;
            }

            return hotelDetails;
        }

        /// <summary>
        /// Returns null only when the Keyword array exists and is empty. A null response or a null
        /// array continues, because the ?. chains and the empty fallback yield empty strings. The
        /// result is then an info with two empty descriptions.
        /// </summary>
        public KeywordResponseInfo HotelKeywordToInfo(HotelKeywordRsp keywordsResponse)
        {
            if (keywordsResponse?.Keyword?.Any() == false)
            {
                return null;
            }

            var descriptionJoinString = ". ";
            // The text lines of the first "DESC" keyword are joined with ". ". For example,
            // "LOVELY HOTEL" and "NEAR BEACH" become "LOVELY HOTEL. NEAR BEACH", then "Lovely
            // Hotel. Near Beach" after lowercasing and title-casing.
            var propertyDescription = string.Join(
                descriptionJoinString,
                keywordsResponse?.Keyword?.FirstOrDefault(x => x.Name == KeywordPropertyDescription)?.Text ??
                Enumerable.Empty<string>()
            );

            var amenitiesJoinString = ". ";

            var amenitiesDescription = string.Join(
                amenitiesJoinString,
                keywordsResponse?.Keyword?.FirstOrDefault(x => x.Name == KeywordAmenityDescription)?.Text ??
                Enumerable.Empty<string>()
            );

            return new KeywordResponseInfo
            {
                Description = RateTextInfo.ToTitleCase(propertyDescription.Trim().ToLower()),
                AmenitiesDescription = RateTextInfo.ToTitleCase(amenitiesDescription.Trim().ToLower())
            };
        }

        /// <summary>
        /// mediaLinksResponse must be non-null. Returns an empty list when no property has media.
        /// Otherwise only the first property's items are read. Types in MediaSettings.ExcludedMedia
        /// are skipped, ignoring case, and at most MediaLinksCount links are kept, in response
        /// order.
        /// </summary>
        public List<MediaInfo> HotelMediaLinksToInfo(HotelMediaLinksRsp mediaLinksResponse)
        {
            var mediaList = new List<MediaInfo>();
            var propertiesWithMedia = mediaLinksResponse.HotelPropertyWithMediaItems;
            if (propertiesWithMedia == null ||
                propertiesWithMedia.All(x => x.MediaItem == null))
            {
                return mediaList;
            }

            return propertiesWithMedia[0]
                .MediaItem.Where(mediaItem => !MediaSettings.ExcludedMedia.Contains(mediaItem.type))
                .Take(MediaSettings.MediaLinksCount)
                .Select(med => new MediaInfo
                {
                    MediaType = med.type,
                    Tooltip = med.caption,
                    Link = med.url
                })
                .ToList();
        }

        /// <summary>
        /// Address lines are trimmed and joined with ", ". Wrapping that string in a one-element
        /// array and joining again leaves it unchanged before the ToTitleCase extension runs. A
        /// null address gives an empty string. With ignorePhones set, PhoneNumbers is an empty
        /// list.
        /// </summary>
        public static ContactInfo HotelPropertyToContactInfo(HotelProperty hotelProperty, bool ignorePhones = false)
        {
            return new ContactInfo
            {
                PhoneNumbers = ignorePhones ? new List<PhoneInfo>(0) : GetPhoneNumbers(hotelProperty),
                Address = string.Join(CommaSpaceDelimiter, new[] { string.Join(CommaSpaceDelimiter, hotelProperty.PropertyAddress?.Select(txt => txt.Trim()) ?? new string[0]) }).ToTitleCase()
            };
        }

        /// <summary>
        /// Fills only identity, contact (with phones) and location. Rating, rates and availability
        /// are added by callers such as HotelDetailsRspToInfo. Unlike the search path, a null Name
        /// is tolerated here.
        /// </summary>
        public HotelInfo HotelPropertyToInfo(HotelProperty hotelProperty)
        {
            var hotelInfo = new HotelInfo
            {
                ShortName = hotelProperty.Name?.ToTitleCase(),
                HotelId = hotelProperty.HotelCode,
                HotelChainCode = hotelProperty.HotelChain,
                Contact = HotelPropertyToContactInfo(hotelProperty),
                Location = HotelPropertyToLocationInfo(hotelProperty)
            };

            return hotelInfo;
        }

        /// <summary>
        /// Distance.Value is parsed with int.Parse, so a fractional or non-numeric value throws,
        /// and a missing distance becomes 0. The unit is Miles only when the Units text equals the
        /// miles constant ignoring case. Otherwise, including when Distance is null, it is
        /// Kilometers. Latitude and longitude are null when CoordinateLocation is missing.
        /// </summary>
        public static LocationInfo HotelPropertyToLocationInfo(HotelProperty hotelProperty)
        {
            return new LocationInfo
            {
                LocationCode = hotelProperty.HotelLocation,
                Distance = (decimal)(hotelProperty.Distance != null ? int.Parse(hotelProperty.Distance.Value) : 0),
                DistanceUnit = string.Equals(hotelProperty.Distance?.Units.ToString(), DistanceUnitsConstants.Miles, StringComparison.OrdinalIgnoreCase) ? DistanceUnits.Miles : DistanceUnits.Kilometers,
                Latitude = hotelProperty.CoordinateLocation?.latitude == null ? (double?)null : hotelProperty.CoordinateLocation.latitude,
                Longitude = hotelProperty.CoordinateLocation?.longitude == null ? (double?)null : hotelProperty.CoordinateLocation.longitude
            };
        }

        /// <summary>
        /// searchParameters is required. A null rate array yields an empty RateList. Each rate gets
        /// its zero-based position, which HotelRateDetailToInfo turns into LineNumber index + 1.
        /// The lazy Select runs inside AddRange.
        /// </summary>
        public RateList HotelRateDetailsToInfo(HotelRateDetail[] hotelRates, ISearchParameters searchParameters, string chainCode)
        {
            Guard.ArgumentNull(searchParameters, nameof(searchParameters));

            var result = new RateList();

            IEnumerable<RateInfo> rates = hotelRates?.Select((rateDetail, i) => HotelRateDetailToInfo(rateDetail, i, searchParameters, chainCode));

            if (rates != null)
            {
                result.AddRange(rates);
            }

            return result;
        }

        public RateInfo HotelRateDetailToInfo(HotelRateDetail rateDetail, int index, ISearchParameters searchParameters, string chainCode)
        {
            // These sets are rebuilt from the search parameters for each rate.
            // ProcessRateAccessCode expands master codes into their sub-codes, and the sets
            // collapse duplicates.
            var consortiumCodes = new HashSet<string>();
            var negotiatedCodes = new HashSet<string>();
            var fenvatoExclusiveCodes = new HashSet<string>();
            var otherCodes = new HashSet<string>();
            searchParameters.ConsortiumCodes?.ForEach(ProcessRateAccessCode(consortiumCodes));
            searchParameters.NegotiatedCodes?.ForEach(ProcessRateAccessCode(negotiatedCodes));
            searchParameters.FenvatoExclusiveCodes?.ForEach(ProcessRateAccessCode(fenvatoExclusiveCodes));
            searchParameters.OtherCodes?.ForEach(ProcessRateAccessCode(otherCodes));
            // Null when there are no negotiated codes. It is passed to CanBeUsed to decide which
            // frequent guest preferences apply.
            var codesFromCommand = searchParameters.NegotiatedCodes?.Where(code => code.Source == RateAccessCodeSource.ConfigurableFareDisplay).ToList();

            // Preferences that have an access code become a code-to-description map, used to match
            // corporate IDs or the plan suffix. Two applicable preferences with the same code make
            // ToDictionary throw.
            var frequentGuestCodes = searchParameters.FrequentGuestPreferences?
                .Where(pref => !string.IsNullOrWhiteSpace(pref.RateAccessCode) && pref.CanBeUsed(codesFromCommand) && pref.IsActualForHotelChain(chainCode))
                .ToDictionary(p => p.RateAccessCode, p => p.Description) ?? new Dictionary<string, string>();
            // Preferences without an access code contribute descriptions, which are matched by
            // prefix against the room rate text. This is null when there are no preferences.
            var frequentGuestDescriptions = searchParameters.FrequentGuestPreferences?
                .Where(pref => string.IsNullOrWhiteSpace(pref.RateAccessCode) && pref.CanBeUsed(codesFromCommand) && pref.IsActualForHotelChain(chainCode))
                .Select(p => p.Description).ToList();

            // Precedence is ApproximateBase, then Base, then the first nightly Base, with empty
            // strings skipped. For example, an empty ApproximateBase with Base "USD100.00" gives
            // "USD100.00".
            var baseRate = string.IsNullOrEmpty(rateDetail.ApproximateBase)
                ? string.IsNullOrEmpty(rateDetail.Base)
                    ? rateDetail.HotelRateByDate?.FirstOrDefault()?.Base
                    : rateDetail.Base
                : rateDetail.ApproximateBase;

            // RoomRateDescription must be non-null here. Under "1P" only "Description" entries are
            // used, and their lines are trimmed.
            var allRateRoomDescriptions = launchParametersService.LaunchParameters.GdsProvider == "1P"
                ? rateDetail.RoomRateDescription.Where(el => el.Name == DescriptionName).SelectMany(x => x.Text).Select(el => el.Trim())
                : rateDetail.RoomRateDescription.SelectMany(x => x.Text);

            // For example, "KING BED" and "NON SMOKING" become "King Bed, Non Smoking".
            var rateName = RateTextInfo.ToTitleCase(string.Join(CommaSpaceDelimiter, allRateRoomDescriptions).ToLower());

            var isChangeIndicator = rateDetail.RateChangeIndicatorSpecified && rateDetail.RateChangeIndicator == typeTrinary.@true;

            string dailyRate = GetDailyRate(rateDetail, searchParameters, out var isCurrencyConverted);

            // The service guarantee type is mapped by member name. A name that the domain
            // GuaranteeType lacks makes Enum.Parse throw. A missing GuaranteeInfo gives None.
            var guaranteeType = (GuaranteeType)(rateDetail.GuaranteeInfo != null ? (int)Enum.Parse(typeof(GuaranteeType), rateDetail.GuaranteeInfo.GuaranteeType.ToString()) : (int)GuaranteeType.None);

            var rateType = launchParametersService.LaunchParameters.GdsProvider == "1P"
                ? GetRateType1P(rateDetail, negotiatedCodes, fenvatoExclusiveCodes, consortiumCodes, otherCodes, frequentGuestCodes, frequentGuestDescriptions)
                : GetRateType(rateDetail, negotiatedCodes, fenvatoExclusiveCodes, consortiumCodes, otherCodes, frequentGuestCodes, frequentGuestDescriptions);

            var rate = new RateInfo
            {
                LineNumber = index + 1,
                RateName = rateName,
                RatePlanType = rateDetail.RatePlanType,
                Base = baseRate,
                RateChangeIndicator = isChangeIndicator,
                DailyRate = dailyRate,
                Total = rateDetail.ApproximateTotal ?? rateDetail.Total,
                Tax = rateDetail.ApproximateTax ?? rateDetail.Tax,
                Commission = new RateCommission
                {
                    IsCommissionable = (rateDetail.Commission?.Indicator ?? typeTrinary.unknown) == typeTrinary.@true,
                    Percent = rateDetail.Commission != null && decimal.TryParse(rateDetail.Commission.Percent, out var percent)
                        ? percent
                        : (decimal?)null
                },
                GuaranteeType = guaranteeType,
                RateType = rateType,
                IsCurrencyConverted = isCurrencyConverted,
                RatePrices = new Dictionary<string, RatePrices>()
            };

            // RefundableIndicator stays unset unless the response states the non-refundable flag.
            if (rateDetail.CancelInfo != null && rateDetail.CancelInfo.NonRefundableStayIndicatorSpecified)
            {
                rate.RefundableIndicator = !rateDetail.CancelInfo.NonRefundableStayIndicator;
            }

            // Runs after rateType is known, because the "1P" fallback uses the classification.
            FillCorporateDiscountInfo(rateDetail, rate, rateType);

            // A rate without inclusions returns here, so breakfast, smoking, bed types and
            // Currency stay unset.
            if (rateDetail.Inclusions == null)
            {
                return rate;
            }
            // MealPlans is read without a null check, so it must be present whenever Inclusions
            // is.
            rate.BreakfastIncluded = rateDetail.Inclusions.MealPlans.BreakfastSpecified && rateDetail.Inclusions.MealPlans.Breakfast == typeTrinary.@true;

            rate.IsSmoking = rateDetail.Inclusions.SmokingRoomIndicatorSpecified && rateDetail.Inclusions.SmokingRoomIndicator == typeTrinary.@true;

            // Bed type codes become BedType keys and quantities become bytes. A repeated bed code
            // makes ToDictionary throw.
            rate.BedType = rateDetail.Inclusions?.BedTypes?.ToDictionary(t => (BedType)Convert.ToInt32(t.Code), t => Convert.ToByte(t.Quantity));

            rate.Currency = searchParameters.Currency;

            return rate;
        }

        /// <summary>
        /// Returns an empty list when there are no rate details or none has room rate descriptions.
        /// Rules come from the first rate detail's descriptions, with newlines kept, and then from
        /// the rule items, with newlines collapsed. All names and texts are uppercased. Under "1P"
        /// the list is then post-processed.
        /// </summary>
        public List<RateRuleInfo> HotelRulesToInfo(HotelRulesRsp baseRulesRsp, ISearchParameters searchParameters, string ratePlan)
        {
            var rateRules = new List<RateRuleInfo>();
            if (baseRulesRsp?.HotelRateDetail == null || !baseRulesRsp.HotelRateDetail.Any(x => x.RoomRateDescription.Any()))
            {
                return rateRules.ToList();
            }

            rateRules.AddRange(baseRulesRsp.HotelRateDetail.First().RoomRateDescription.Select(roomRate => new RateRuleInfo
            {
                Name = roomRate.Name.ToUpper(),
                Rules = string.Join(Environment.NewLine, roomRate.Text).Trim().ToUpper()
            }));

            rateRules.AddRange(baseRulesRsp.HotelRuleItem?.Select(item => new RateRuleInfo
            {
                Name = ConvertRateRuleName(item.Name),
                Rules = ReduceNewLines(string.Join(Environment.NewLine, item.Text).Trim().ToUpper())
            }) ?? Enumerable.Empty<RateRuleInfo>());

            if (rateRules.Any())
            {
                // OrderBy sorts false before true and is stable. [DEPOSIT, CANCELLATION, TAX]
                // becomes [CANCELLATION, DEPOSIT, TAX]. A "CANCEL" rule is renamed only later
                // under "1P", so it is not moved to the front.
                rateRules = rateRules.OrderBy(x => !x.Name.Equals(CancellationRule, StringComparison.InvariantCultureIgnoreCase)).ToList();
            }

            if (launchParametersService.LaunchParameters.GdsProvider == "1P")
            {
                // The rate comment is added before TransformRateRules1P, so its filters also apply
                // to it. AddRateCodeToDescription runs last, so a RATE DESCRIPTION rule it creates
                // is never filtered.
                rateRules.Add(BuildRateComment(baseRulesRsp, searchParameters));
                TransformRateRules1P(rateRules);
                AddRateCodeToDescription(rateRules, ratePlan);
            }

            return rateRules.ToList();
        }

        /// <summary>
        /// A fault carrying service error details keeps its code and type. Any other exception
        /// reports its runtime type name and message, with no code.
        /// </summary>
        public HotelErrorInfo ToErrorInfo(Exception error)
        {
            Guard.ArgumentNull(error, nameof(error));

            if (error is FaultException<HotelService.ErrorInfo> faultException)
            {
                return new HotelErrorInfo
                {
                    Code = faultException.Detail?.Code,
                    Type = faultException.Detail?.Type,
                    Message = faultException.Message
                };
            }

            return new HotelErrorInfo
            {
                Type = error.GetType().ToString(),
                Message = error.Message
            };
        }

        /// <summary>
        /// Single pass: each line break or run of two or more spaces becomes one space. "A\r\nB
        /// C" gives "A B C", but "A \nB" gives "A  B", because the space and the replacement are
        /// not merged again.
        /// </summary>
        private static string ReduceNewLines(string inputText) => Regex.Replace(inputText, @"\r\n|\n|\r|[ ]{2,}", " ");

        /// <summary>
        /// A null phone array gives an empty list. Each phone type becomes its description text
        /// through EnumHelper.
        /// </summary>
        private static List<PhoneInfo> GetPhoneNumbers(HotelProperty hotelProperty)
        {
            return hotelProperty.PhoneNumber == null
                ? new List<PhoneInfo>()
                : hotelProperty.PhoneNumber?.Select(phone => new PhoneInfo(
                    EnumHelper.ToDescriptionString(phone.Type),
                    phone.Number)).ToList();
        }

        private static NextResultReferenceInfo NextResultReferenceToInfo(NextResultReference nextResultReference)
        {
            if (nextResultReference?.Value == null)
            {
                return null;
            }
            return new NextResultReferenceInfo
            {
                ProviderCode = nextResultReference.ProviderCode,
                Value = nextResultReference.Value
            };
        }

        /// <summary>
        /// Tags the search dates with the UniversalApi provider.
        /// </summary>
        private static SearchContextInfo GetSearchContext(DateTime checkinDate, DateTime checkoutDate)
        {
            return new SearchContextInfo
            {
                CheckinDate = checkinDate,
                CheckoutDate = checkoutDate,
                SearchProvider = ProviderType.UniversalApi
            };
        }

        /// <summary>
        /// With corporate IDs, the access code is the first ID flagged as negotiated and the
        /// discount number is the first ID not flagged. Without IDs under "1P", the last three
        /// characters of RatePlanType become the access code, but only when the rate was classified
        /// as something other than Other or those characters are "AAA". Otherwise nothing is set.
        /// </summary>
        private void FillCorporateDiscountInfo(HotelRateDetail rateDetail, RateInfo rate, RateType rateType)
        {
            if (rateDetail.CorporateDiscountID != null)
            {
                rate.RateAccessCode = rateDetail.CorporateDiscountID.FirstOrDefault(x => x.NegotiatedRateCode == true)?.Value;
                rate.CorporateDiscountNumber = rateDetail.CorporateDiscountID.FirstOrDefault(x => x.NegotiatedRateCode != true)?.Value;
            }
            else if (launchParametersService.LaunchParameters.GdsProvider == "1P")
            {
                // RatePlanType must be non-null. "A1KXYZ" gives "XYZ", and a shorter value such as
                // "AB" is used whole.
                var pcc = rateDetail.RatePlanType.Substring(Math.Max(0, rateDetail.RatePlanType.Length - 3));
                if ((rateType != RateType.Other) || pcc == "AAA")
                {
                    rate.RateAccessCode = pcc;
                }
            }
        }

        /// <summary>
        /// Outside "1P", the first nightly entry with an ApproximateBase wins over the first
        /// nightly Base, and the flag compares their prefixes. Under "1P", approximate values are
        /// used only when the search currency is not the default, with a fallback to nightly totals
        /// when no base is found. For example, with a non-default currency, Base "EUR90.00" and
        /// ApproximateBase "USD99.00", it returns "USD99.00" and the flag is true.
        /// </summary>
        private string GetDailyRate(HotelRateDetail rateDetail, ISearchParameters searchParameters, out bool isCurrencyConverted)
        {
            string baseRate;
            string approximateRate;
            string resultRate;

            if (launchParametersService.LaunchParameters.GdsProvider != "1P")
            {
                baseRate = rateDetail.HotelRateByDate?.FirstOrDefault()?.Base;
                approximateRate = rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateBase))?.ApproximateBase;
                // The approximate value may come from a later night than the base value.
                resultRate = rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateBase)) != null ? approximateRate : baseRate;
                isCurrencyConverted = rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateBase)) != null &&
                                      IsCurrencyConverted(baseRate, approximateRate);
            }
            else
            {
                baseRate = rateDetail.HotelRateByDate?.FirstOrDefault()?.Base;
                approximateRate = rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateBase))?.ApproximateBase;
                resultRate = rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateBase)) != null && !searchParameters.IsDefaultCurrency ? approximateRate : baseRate;

                if (string.IsNullOrEmpty(resultRate))
                {
                    // This fallback reassigns baseRate and approximateRate, so the conversion
                    // check below compares the total pair instead.
                    baseRate = rateDetail.HotelRateByDate?.FirstOrDefault()?.Total;
                    approximateRate = rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateTotal))?.ApproximateTotal;
                    resultRate = rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateTotal)) != null && !searchParameters.IsDefaultCurrency ? approximateRate : baseRate;
                }

                // False when no night has any approximate base or total, or when the default
                // currency is used. Otherwise the prefixes of whichever pair was assigned last are
                // compared.
                isCurrencyConverted = (rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateBase)) == null &&
                                       rateDetail.HotelRateByDate?.FirstOrDefault(x => !string.IsNullOrEmpty(x.ApproximateTotal)) == null)
                                      ? false
                                      : (searchParameters.IsDefaultCurrency
                                          ? false
                                          : IsCurrencyConverted(baseRate, approximateRate));
            }

            return resultRate;
        }

        /// <summary>
        /// True only when both strings match PricePattern and their three-character prefixes
        /// differ. "USD100.00" against "EUR92.50" is true, while "USD100" does not match, so the
        /// result is false.
        /// </summary>
        private static bool IsCurrencyConverted(string baseRate, string approximateRate)
        {
            if (String.IsNullOrEmpty(baseRate) || String.IsNullOrEmpty(approximateRate))
            {
                return false;
            }
            var baseRateMatches = PricePattern.Match(baseRate);
            var approximateRateMatches = PricePattern.Match(approximateRate);
            return baseRateMatches.Success && approximateRateMatches.Success &&
                   baseRateMatches.Groups[1].Value != approximateRateMatches.Groups[1].Value;
        }

        /// <summary>
        /// Classifies non-"1P" rates; GetRateType1P also calls it. Corporate IDs decide first.
        /// Next, a frequent guest description prefix gives FrequentGuest. Finally, "AAA" or "CAA"
        /// anywhere in the room text, ignoring case, is treated as a negotiated "AAA" ID. That rate
        /// is Other unless "AAA" appears in one of the code sets.
        /// </summary>
        private static RateType GetRateType(HotelRateDetail rateDetail, HashSet<string> negotiatedCodes,
        HashSet<string> fenvatoExclusiveCodes, HashSet<string> consortiumCodes, HashSet<string> otherCodes,
        Dictionary<string, string> frequentGuestCodes, List<string> frequentGuestDescriptions)
        {

            var allRateRoomDescriptions = rateDetail.RoomRateDescription?.SelectMany(rrd => rrd.Text).ToList();

            if (rateDetail.CorporateDiscountID != null)
            {
                return GerRateTypeByCorporateDiscountIds(
                    rateDetail.CorporateDiscountID,
                    negotiatedCodes,
                    fenvatoExclusiveCodes,
                    consortiumCodes,
                    otherCodes,
                    frequentGuestCodes
                );
            }

            if (allRateRoomDescriptions != null && IsFrequentGuestDescription(frequentGuestDescriptions,
                    allRateRoomDescriptions))
            {
                return RateType.FrequentGuest;
            }

            var regexTripleA = new Regex("AAA|CAA", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            
            if (allRateRoomDescriptions != null && allRateRoomDescriptions.Any(str => regexTripleA.IsMatch(str)))
            {
                return GerRateTypeByCorporateDiscountIds(
                    new []
                    {
                        new CorporateDiscountID
                        {
                            NegotiatedRateCode = true,
                            Value = "AAA"
                        }
                    },
                    negotiatedCodes,
                    fenvatoExclusiveCodes,
                    consortiumCodes,
                    otherCodes,
                    frequentGuestCodes
                );
            }
            
            return RateType.Other;
        }

        /// <summary>
        /// Precedence is Other, Exclusive, Consortium, FrequentGuest, Negotiated; for each category
        /// every ID is checked before moving on. A negotiated ID "ABC" listed as both consortium
        /// and negotiated yields Consortium, and one also listed in otherCodes yields Other. The
        /// frequent guest check ignores the negotiated flag.
        /// </summary>
        private static RateType GerRateTypeByCorporateDiscountIds(CorporateDiscountID[] corporateDiscountIds, HashSet<string> negotiatedCodes,
        HashSet<string> fenvatoExclusiveCodes, HashSet<string> consortiumCodes, HashSet<string> otherCodes,
        Dictionary<string, string> frequentGuestCodes)
        {
            if (corporateDiscountIds.Any(x => x.NegotiatedRateCode && otherCodes.Contains(x.Value)))
            {
                return RateType.Other;
            }

            if (corporateDiscountIds.Any(x => x.NegotiatedRateCode && fenvatoExclusiveCodes.Contains(x.Value)))
            {
                return RateType.Exclusive;
            }

            if (corporateDiscountIds.Any(x => x.NegotiatedRateCode && consortiumCodes.Contains(x.Value)))
            {
                return RateType.Consortium;
            }

            if (corporateDiscountIds.Any(x => frequentGuestCodes.ContainsKey(x.Value)))
            {
                return RateType.FrequentGuest;
            }

            if (corporateDiscountIds.Any(x => x.NegotiatedRateCode && negotiatedCodes.Contains(x.Value)))
            {
                return RateType.Negotiated;
            }

            return RateType.Other;
        }

        /// <summary>
        /// Applies the same precedence to the last three characters of RatePlanType. Then it checks
        /// frequent guest descriptions, and finally corporate IDs through GetRateType. Missing room
        /// descriptions return Other before the corporate IDs are considered.
        /// </summary>
        private static RateType GetRateType1P(HotelRateDetail rateDetail, HashSet<string> negotiatedCodes,
        HashSet<string> fenvatoExclusiveCodes, HashSet<string> consortiumCodes, HashSet<string> otherCodes,
        Dictionary<string, string> frequentGuestCodes, List<string> frequentGuestDescriptions)
        {
            var pcc = rateDetail.RatePlanType.Substring(Math.Max(0, rateDetail.RatePlanType.Length - 3));

            if (otherCodes.Contains(pcc))
            {
                return RateType.Other;
            }

            if (fenvatoExclusiveCodes.Contains(pcc))
            {
                return RateType.Exclusive;
            }

            if (consortiumCodes.Contains(pcc))
            {
                return RateType.Consortium;
            }

            if (frequentGuestCodes.ContainsKey(pcc))
            {
                return RateType.FrequentGuest;
            }

            if (negotiatedCodes.Contains(pcc))
            {
                return RateType.Negotiated;
            }

            var allRateRoomDescriptions = rateDetail.RoomRateDescription?.SelectMany(rrd => rrd.Text).ToList();
            if (allRateRoomDescriptions == null)
            {
                return RateType.Other;
            }

            if (IsFrequentGuestDescription(frequentGuestDescriptions, allRateRoomDescriptions))
            {
                return RateType.FrequentGuest;
            }

            if (rateDetail.CorporateDiscountID != null)
            {
                return GetRateType(rateDetail, negotiatedCodes, fenvatoExclusiveCodes, consortiumCodes, otherCodes, frequentGuestCodes, frequentGuestDescriptions);
            }

            return RateType.Other;
        }

        /// <summary>
        /// A null description list gives false. Otherwise a match is a case-insensitive prefix:
        /// "GOLD MEMBER RATE" matches "gold member".
        /// </summary>
        private static bool IsFrequentGuestDescription(List<string> frequentGuestDescriptions, List<string> allRateRoomDescriptions)
        {
            return frequentGuestDescriptions != null && 
                allRateRoomDescriptions.Any(d =>
                    frequentGuestDescriptions.Any(fgDescription =>
                        d.StartsWith(fgDescription, StringComparison.InvariantCultureIgnoreCase)));
        }

        /// <summary>
        /// "PropertyText", in any case, becomes "PROPERTY TEXT". Every other name is only
        /// uppercased.
        /// </summary>
        private static string ConvertRateRuleName(string originalName)
        {
            var convertedName = originalName;
            if (originalName.Equals("PropertyText", StringComparison.InvariantCultureIgnoreCase))
            {
                convertedName = "Property Text";
            }

            return convertedName.ToUpper();
        }

        /// <summary>
        /// Called only under "1P", after HotelRulesToInfo has confirmed the rate details are
        /// non-empty. Each nightly entry adds a line: undated entries print Contents and Base, and
        /// dated ones print the start day and the night count. Summary lines for the total,
        /// subtotal and approximate total follow, and the text is uppercased.
        /// </summary>
        private static RateRuleInfo BuildRateComment(HotelRulesRsp baseRulesRsp, ISearchParameters searchParameters)
        {
            var rateCommentStringBuilder = new StringBuilder();
            if (baseRulesRsp.HotelRateDetail.First().HotelRateByDate != null && baseRulesRsp.HotelRateDetail.First().HotelRateByDate.Any())
            {
                var count = baseRulesRsp.HotelRateDetail.First().HotelRateByDate.Length;
                for (var i = 0; i < count; i++)
                {
                    var item = baseRulesRsp.HotelRateDetail.First().HotelRateByDate[i];
                    if (string.IsNullOrEmpty(item.EffectiveDate))
                    {
                        rateCommentStringBuilder.AppendLine($"{item.Contents} {item.Base}");
                    }
                    else
                    {
                        var effective = DateTime.ParseExact(item.EffectiveDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None);
                        // The stay segment ends at ExpireDate, else at the next entry's
                        // EffectiveDate, else at checkout for the last entry. An entry effective
                        // on day 3 whose successor starts on day 5 prints "FOR 2 NIGHT". The next
                        // entry must have an EffectiveDate when this one lacks an ExpireDate.
                        var expire = !string.IsNullOrEmpty(item.ExpireDate)
                            ? DateTime.ParseExact(item.ExpireDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                            : (i != count - 1)
                                ? DateTime.ParseExact(baseRulesRsp.HotelRateDetail.First().HotelRateByDate[i + 1].EffectiveDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                                : searchParameters.CheckoutDate;

                        rateCommentStringBuilder.AppendLine($"PER NIGHT STARTING {effective.ToString("ddMMM", CultureInfo.InvariantCulture)} FOR {(expire - effective).Days} NIGHT {item.Base}");
                    }
                }

                // When the last entry has an ExpireDate, the stay spans the first EffectiveDate to
                // that date, and the first entry must then be dated. Otherwise the search dates
                // are used.
                var checkin = !string.IsNullOrEmpty(baseRulesRsp.HotelRateDetail.First().HotelRateByDate.Last().ExpireDate)
                    ? DateTime.ParseExact(baseRulesRsp.HotelRateDetail.First().HotelRateByDate.First().EffectiveDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                    : searchParameters.CheckinDate;
                var checkout = !string.IsNullOrEmpty(baseRulesRsp.HotelRateDetail.First().HotelRateByDate.Last().ExpireDate)
                    ? DateTime.ParseExact(baseRulesRsp.HotelRateDetail.First().HotelRateByDate.Last().ExpireDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                    : searchParameters.CheckoutDate;
                // A Base that is exactly a zero amount, such as "USD0.00", is replaced by the sum
                // of the nightly rates. Base must be non-null for the match.
                var baseRate = ZeroPricePattern.IsMatch(baseRulesRsp.HotelRateDetail.First().Base)
                    ? GetTotalRate(baseRulesRsp.HotelRateDetail.First().HotelRateByDate, searchParameters)
                    : baseRulesRsp.HotelRateDetail.First().Base;
                // The same value appears as both total and subtotal, while the approximate total
                // uses the detail's Total.
                rateCommentStringBuilder.AppendLine($"TOTAL RATE STARTING {checkin.ToString("ddMMM", CultureInfo.InvariantCulture)} FOR {(checkout - checkin).Days} NIGHTS {baseRate}");
                rateCommentStringBuilder.AppendLine($"SUB TOTAL FOR STAY {baseRate}");
                rateCommentStringBuilder.AppendLine($"APPROX TOTAL INCL ALL KNOWN TAXES/FEES {baseRulesRsp.HotelRateDetail.First().Total}");
            }

            // Total is copied even when there are no nightly entries, in which case Rules is
            // empty.
            var rateCommentRateRule = new RateRuleInfo
            {
                Name = "Rate comment",
                Rules = rateCommentStringBuilder.ToString().ToUpper(),
                Total = baseRulesRsp.HotelRateDetail.First().Total
            };

            return rateCommentRateRule;
        }

        /// <summary>
        /// Adds rate times nights for each entry whose Base matches PricePattern and has an
        /// EffectiveDate. Nights are computed as in BuildRateComment. The prefix comes from the
        /// first counted entry. "USD100.00" for 2 nights plus "USD120.50" for 1 night gives
        /// "USD320.50". If no entry is counted, the result is "0.00" with no prefix.
        /// </summary>
        private static string GetTotalRate(HotelRateByDate[] hotelRateByDate, ISearchParameters searchParameters)
        {
            double total = 0;
            var currencySymbol = string.Empty;
            for (var i = 0; i < hotelRateByDate.Length; i++)
            {
                var item = hotelRateByDate[i];
                var matches = PricePattern.Match(item.Base);
                if (matches.Success && !string.IsNullOrEmpty(item.EffectiveDate))
                {
                    var effective = DateTime.ParseExact(item.EffectiveDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None);
                    var expire = !string.IsNullOrEmpty(item.ExpireDate)
                        ? DateTime.ParseExact(item.ExpireDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                        : (i != hotelRateByDate.Length - 1)
                            ? DateTime.ParseExact(hotelRateByDate[i + 1].EffectiveDate, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                            : searchParameters.CheckoutDate;

                    if (string.IsNullOrEmpty(currencySymbol))
                    {
                        currencySymbol = matches.Groups[1].Value;
                    }

                    var singleRate = 0.0;
                    // The invariant culture makes '.' the decimal separator. A failed parse leaves
                    // singleRate at 0.
                    double.TryParse(matches.Groups[2].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out singleRate);
                    total += singleRate * (expire - effective).Days;
                }
            }

            return currencySymbol + total.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Names arrive uppercased, so comparisons use lowercase. Removals run first: texts saying
        /// the provider did not return the data, names with a parenthesised number, and "cancel
        /// policy exist". Then "cancel" becomes "Cancellation" and "commissionable" becomes
        /// "COMMISSION".
        /// </summary>
        private static void TransformRateRules1P(List<RateRuleInfo> rateRules)
        {
            var rulesToRemove = new List<string>
            {
                "cancel policy exist"
            };

            rateRules.RemoveAll(r => r.Rules.ToLower().Contains("is not returned in this case by the provider"));
            rateRules.RemoveAll(r => r.Rules.ToLower().Contains("is not returned by the provider"));
            rateRules.RemoveAll(r => RateRuleHeaderWithNumberPattern.IsMatch(r.Name));
            rateRules.RemoveAll(r => rulesToRemove.Contains(r.Name.ToLower()));

            var rateRulesNameTransformations = new Dictionary<string, string>
            {
                { "cancel", "Cancellation" },
                { "commissionable", "COMMISSION" },
            };

            foreach (var rateRule in rateRules)
            {
                if (rateRulesNameTransformations.ContainsKey(rateRule.Name.ToLower()))
                {
                    rateRule.Name = rateRulesNameTransformations[rateRule.Name.ToLower()];
                }
            }
        }

        private static void FillRatingByHotelDetails(HotelInfo hotelDetails, HotelDetailItem[] detailsDataHotelDetailItem)
        {
            hotelDetails.Rating = new RatingInfo();
            // The first item whose Name contains "AWARDS", matched case-sensitively, is used.
            // Without one, Rating stays empty.
            var awardsType = detailsDataHotelDetailItem?.FirstOrDefault(el => el.Name.Contains("AWARDS"));
            if (awardsType == null)
            {
                return;
            }

            // The trimmed lines are combined with a single-space separator so the diamond pattern
            // can be matched against one string.
            var value = TextHelper.Join(awardsType.Text.Select(x => x.Trim()), " ");
            var match = AAAStarPattern.Match(value);
            if (match.Success)
            {
                int numberOfStars = int.Parse(match.Groups[1].Value);
                hotelDetails.Rating.AaaRating = numberOfStars;
            }
        }

        /// <summary>
        /// Returns a closure that fills the given set. A master code contributes its sub-codes
        /// instead of its own code: master "M1" with sub-codes "A" and "B" adds "A" and "B" only.
        /// </summary>
        private static Action<IRateAccessCode> ProcessRateAccessCode(HashSet<string> listOfCodes)
        {
            void ProcessRateCode(IRateAccessCode code)
            {
                if (code.IsMasterCode)
                {
                    listOfCodes.UnionWith(code.SubCodes);
                }
                else
                {
                    listOfCodes.Add(code.Code);
                }
            }

            return ProcessRateCode;
        }

        private HotelBrandInfo GetHotelBrandInfo(string vendorCode)
        {
            HotelBrandInfo hotelBrandInfo = null;

            // When nothing matches, FirstOrDefault gives a default pair with a null key. The key
            // check below then leaves the result null. A null provider or Brands also gives null.
            var brand = referencesProvider?.Brands?.FirstOrDefault(x => x.Value.Exists(y => y.ChainCode == vendorCode));
            if (!string.IsNullOrEmpty(brand?.Key))
            {
                hotelBrandInfo = brand?.Value.FirstOrDefault(x => x.ChainCode == vendorCode);
            }

            return hotelBrandInfo;
        }

        /// <summary>
        /// Prefixes an existing rate description rule with the plan code: plan "RAC" with "BEST
        /// RATE" becomes "RAC: BEST RATE". Otherwise a new "RATE DESCRIPTION" rule holding only the
        /// plan code is appended.
        /// </summary>
        private static void AddRateCodeToDescription(List<RateRuleInfo> rules, string ratePlanType)
        {
            var rateDescriptionItem = rules.FirstOrDefault(el => el.Name.Equals(RateDescriptionName, StringComparison.InvariantCultureIgnoreCase));
            if (rateDescriptionItem == null)
            {
                rules.Add(new RateRuleInfo { Name = RateDescriptionName.ToUpper(), Rules = ratePlanType });
            }
            else
            {
                rateDescriptionItem.Rules = ratePlanType + ": " + rateDescriptionItem.Rules;
            }
        }

        /// <summary>
        /// Media types in the excluded set are compared ignoring case, and at most six links are
        /// returned.
        /// </summary>
        internal class MediaSettings
        {
            internal const int MediaLinksCount = 6;

            internal static readonly HashSet<string> ExcludedMedia = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "RichMedia",
                "Gallery"
            };
        }
    }
}
