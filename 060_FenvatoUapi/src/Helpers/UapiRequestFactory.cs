/*
 * Builds hotel-service request objects for details, rates, keywords, media links, rules,
 * availability search and super-shopper calls from an IHotelIdentifier and ISearchParameters;
 * nothing here sends them. Each public builder passes a lambda to ComposeRequest, which first sets
 * the header fields every request shares and then lets the lambda fill in the payload. The
 * provider code and target branch come from the launch GDS code and are cached for the life of the
 * instance, so every request it builds uses the same values. The details and rates builders all go
 * through one private method. On 1P, that method filters rate access codes, rate categories and
 * discounts, and writes the filtered lists back into the search parameters.
 */
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Uapi.HotelService;
using Fenvato.Uapi.Interfaces;
using Fenvato.Core.Domain;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DistanceUnits = Fenvato.Uapi.HotelService.DistanceUnits;

namespace Fenvato.Uapi.Helpers
{
    /// <summary>
    /// Holds no per-request state apart from the two lazily cached values below. One instance
    /// therefore reuses the same provider and target branch for every request it builds, whichever
    /// public method is called.
    /// </summary>
    public class UapiRequestFactory : IUapiRequestFactory
    {
        /// <summary>
        /// Required length for an ordinary rate access code on 1P. For example, a non-master "ABC"
        /// passes and "ABCD" does not.
        /// </summary>
        private const int ValidRateAccessCodeLength1P = 3;
        /// <summary>
        /// Required length for a master rate access code on 1P. The string overload of the validity
        /// check accepts 3 or 6 whatever the code's type. The IRateAccessCode overload accepts 6
        /// only when IsMasterCode is set, and 3 only when it is not.
        /// </summary>
        private const int ValidMasterRateAccessCodeLength1P = 6;
        /// <summary>
        /// Copied into the AuthorizedBy header of every request by ComposeRequest.
        /// </summary>
        private const string AuthorizedBy = "User";              

        private readonly ISettingsManager settingsManager;
        private readonly ILaunchParametersService launchParametersService;
        /// <summary>
        /// Backing cache for Provider. It stays null until the property is first read, then holds
        /// the same object for the life of this instance.
        /// </summary>
        private Provider provider;
        /// <summary>
        /// Backing cache for TargetBranch, filled on first read from the setting that matches the
        /// launch GDS code.
        /// </summary>
        private string targetBranch;

        /// <summary>
        /// Both dependencies are only stored here and read lazily. Launch parameters and client
        /// settings must therefore be available when the first request is built, not at
        /// construction time.
        /// </summary>
        public UapiRequestFactory(ISettingsManager settingsManager, ILaunchParametersService launchParametersService)
        {
            this.settingsManager = settingsManager;
            this.launchParametersService = launchParametersService;
        }

        /// <summary>
        /// Maps the launch GDS code to the provider used in PermittedProviders and in super-shopper
        /// vendor locations. "1P" and "1G" pass through unchanged, and any other value, null
        /// included, becomes "1V". The result is computed once, so later changes to the launch
        /// parameters do not reach this instance.
        /// </summary>
        private Provider Provider
        {
            get
            {
                if (provider == null)
                {
                    string providerCode;
                    switch (launchParametersService.LaunchParameters.GdsProvider)
                    {
                        case "1P":
                            providerCode = "1P";
                            break;
                        case "1G":
                            providerCode = "1G";
                            break;
                        default:
                            providerCode = "1V";
                            break;
                    }
                    provider = new Provider { Code = providerCode };
                }
                return provider;
            }
        }

        /// <summary>
        /// Picks the target branch setting with the same three-way split as Provider: the WorldSpan
        /// branch for "1P", the Elsavan branch for "1G", and the Apollo branch for every other
        /// code, null included.
        /// </summary>
        private string TargetBranch
        {
            get
            {
                // The cache test is a null check. If the chosen setting is itself null, it is read
                // again on every access instead of being stored once.
                if (targetBranch == null)
                {
                    string branch;
                    switch (launchParametersService.LaunchParameters.GdsProvider)
                    {
                        case "1P":
                            branch = settingsManager.UapiClientSettings.WorldSpanTargetBranch;
                            break;
                        case "1G":
                            branch = settingsManager.UapiClientSettings.ElsavanTargetBranch;
                            break;
                        default:
                            branch = settingsManager.UapiClientSettings.ApolloTargetBranch;
                            break;
                    }
                    targetBranch = branch;
                }
                return targetBranch;
            }
        }

        /// <summary>
        /// Plain details request with no discount codes, no rate categories and requestRates false.
        /// Outside 1P the rate rule detail level is therefore Descriptions; on 1P it is still Rate.
        /// </summary>
        public HotelDetailsReq GetHotelDetailsRequest(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters)
        {
            return GetHotelDetailsRequest(
                hotelIdentifier,
                searchParameters,
                new List<string>(),
                new List<string>(),
                false);
        }

        /// <summary>
        /// Rates request that sends every other code as a rate category and no corporate discounts.
        /// The code strings are captured before GetHotelDetailsRequest runs. That is why the shared
        /// builder filters this list again on 1P after pruning OtherCodes.
        /// </summary>
        public HotelDetailsReq GetHotelRatesRequestDefault(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters)
        {
            // A null OtherCodes is treated as an empty list, and an empty list leaves RateCategory
            // unset in the request.
            var otherCodes = searchParameters.OtherCodes ?? new List<IRateAccessCode>();
            return GetHotelDetailsRequest(
                        hotelIdentifier,
                        searchParameters,
                        new List<string>(),
                        otherCodes.Select(el => el.Code).ToList(),
                        true);
        }

        /// <summary>
        /// Same payload as the default rates request, but OtherCodes is read without a null
        /// fallback, so it must be non-null when this is called.
        /// </summary>
        public HotelDetailsReq GetHotelRatesRequestByOtherCodes(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters)
        {
            return GetHotelDetailsRequest(
                        hotelIdentifier,
                        searchParameters,
                        new List<string>(),
                        searchParameters.OtherCodes.Select(el => el.Code).ToList(),
                        true);
        }

        /// <summary>
        /// Rates request for one chunk of discount codes. The caller decides how the full list is
        /// split. Each chunk is turned into corporate discount entries by
        /// DiscountCodesProvider.GenerateDiscountCodes inside GetHotelDetailsRequest, and on 1P it
        /// is pruned by length there.
        /// </summary>
        public HotelDetailsReq GetHotelRatesRequestByDiscountChunk(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, List<string> discountCodesChunk)
        {
            var otherCodes = searchParameters.OtherCodes ?? new List<IRateAccessCode>();
            return GetHotelDetailsRequest(
                        hotelIdentifier,
                        searchParameters,
                        discountCodesChunk,
                        otherCodes.Select(el => el.Code).ToList(),
                        true);
        }

        /// <summary>
        /// Rates request that continues an earlier result page. The reference's rate access code
        /// list becomes the discount codes, and its continuation token is attached after the shared
        /// builder returns. OtherCodes is read without a null fallback here too.
        /// </summary>
        public HotelDetailsReq GetHotelRatesRequestByRateReference(IHotelIdentifier hotelIdentifier, ISearchParameters searchParameters, RateReference reference)
        {
            var hotelDetailsReq = GetHotelDetailsRequest(
                                                        hotelIdentifier,
                                                        searchParameters,
                                                        reference.RateAccessCodeList,
                                                        searchParameters.OtherCodes.Select(el => el.Code).ToList(),
                                                        true
                                                        );
            // Set afterwards because GetHotelDetailsRequest has no parameter for it. The provider
            // code is the search parameters' GdsProvider as given, not the mapped Provider, so a
            // code outside 1P and 1G is sent unchanged rather than as "1V".
            hotelDetailsReq.NextResultReference = new NextResultReference
            {
                ProviderCode = searchParameters.GdsProvider,
                Value = reference.NextResultReference
            };

            return hotelDetailsReq;
        }

        /// <summary>
        /// Keyword request for one property. It asks for the keyword list back and sends one
        /// Keyword per KeywordInfo, carrying only its name. keys is enumerated inside the payload
        /// lambda, so a null array fails when ComposeRequest runs it, and an empty one yields an
        /// empty Keyword array.
        /// </summary>
        public HotelKeywordReq GetHotelKeywordRequest(IHotelIdentifier hotelIdentifier, Core.Domain.KeywordInfo[] keys)
        {
            return ComposeRequest<HotelKeywordReq>(req =>
                                                       {
                                                           req.ReturnKeywordList = true;
                                                           // Follows the XmlSerializer Specified pattern:
                                                           // ReturnKeywordList is only written to the request
                                                           // when this companion flag is true.
                                                           req.ReturnKeywordListSpecified = true;
                                                           req.Keyword = keys.Select(key => new Keyword { Name = key.Name }).ToArray();
                                                           req.HotelChain = hotelIdentifier.HotelChain;
                                                           req.HotelCode = hotelIdentifier.PropertyIdentifier;
                                                           req.PermittedProviders = new PermittedProviders { Provider = Provider };
                                                       });
        }

        /// <summary>
        /// Media links request for a single property at the given size code, with rich media and
        /// gallery both switched off and the cached provider as the only permitted one.
        /// </summary>
        public HotelMediaLinksReq GetHotelMediaLinksRequest(IHotelIdentifier hotelIdentifier, string imageSize)
        {
            return ComposeRequest<HotelMediaLinksReq>(req =>
                                                          {
                                                              req.RichMedia = false;
                                                              req.Gallery = false;
                                                              req.HotelProperty = new[]
                                                                                      {
                                                                                          new HotelProperty
                                                                                              {
                                                                                                  HotelChain = hotelIdentifier.HotelChain,
                                                                                                  HotelCode = hotelIdentifier.PropertyIdentifier
                                                                                              }
                                                                                      };
                                                              req.PermittedProviders = new PermittedProviders { Provider = Provider };
                                                              req.SizeCode = imageSize;
                                                          });
        }

        /// <summary>
        /// Rules lookup for one rate, identified by its base rate and rate plan type at a single
        /// property, over the stay dates taken from the search parameters.
        /// </summary>
        public HotelRulesReq GetHotelRulesRequest(IHotelIdentifier hotelIdentifier, string baseRate, string ratePlan, ISearchParameters searchParameters)
        {
            return ComposeRequest<HotelRulesReq>(req =>
                                                     {
                                                         req.Item = new HotelRulesReqHotelRulesLookup
                                                                        {
                                                                            Base = baseRate,
                                                                            RatePlanType = ratePlan,
                                                                            HotelProperty = new HotelProperty
                                                                                                {
                                                                                                    HotelChain = hotelIdentifier.HotelChain,
                                                                                                    HotelCode = hotelIdentifier.PropertyIdentifier
                                                                                                },
                                                                            HotelStay = new HotelStay
                                                                                            {
                                                                                                CheckinDate = searchParameters.CheckinDate,
                                                                                                CheckoutDate = searchParameters.CheckoutDate
                                                                                            },
                                                                            HotelRulesModifiers = new HotelRulesModifiers
                                                                                                      {
                                                                                                          PermittedProviders = new PermittedProviders { Provider = Provider }
                                                                                                      },
                                                                        };

                                                         // An override pseudo city is added only when a PCC
                                                         // code is present, and an empty string counts as
                                                         // absent. The same rule appears in the search,
                                                         // super-shopper and details builders, each pairing
                                                         // the code with the search parameters' raw
                                                         // GdsProvider.
                                                         if (!string.IsNullOrEmpty(searchParameters.PccCode))
                                                         {
                                                             req.OverridePCC = new OverridePCC
                                                             {
                                                                 ProviderCode = searchParameters.GdsProvider,
                                                                 PseudoCityCode = searchParameters.PccCode
                                                             };
                                                         }
                                                     });
        }

        /// <summary>
        /// Builds the availability search. Location fields are filled first, then the stay, then
        /// the modifiers object that later steps extend. The order of blocks matters wherever two
        /// of them write the same field, as with PermittedChains.
        /// </summary>
        public HotelSearchAvailabilityReq GetHotelSearchAvailabilityRequest(ISearchParameters searchParameters,
                                                                             INextResultReferenceInfo nextResultsReference,
                                                                             bool requestAmenities)
        {
            return ComposeRequest<HotelSearchAvailabilityReq>(req =>
                                                                  {
                                                                      req.HotelSearchLocation = new HotelSearchLocation();

                                                                      // Despite its name, this holds the whole address
                                                                      // parameter object. The null-conditional reads below
                                                                      // let every address block be skipped when it is
                                                                      // null.
                                                                      var referencePoint = searchParameters?.HotelAddressParameters;
                                                                      // A reference point is sent with its country and
                                                                      // state only when ReferencePoint itself is non-null;
                                                                      // country and state alone add nothing.
                                                                      if (referencePoint?.ReferencePoint != null)
                                                                      {
                                                                          req.HotelSearchLocation.ReferencePoint = new typeHotelReferencePoint
                                                                                                                       {
                                                                                                                           Value = referencePoint.ReferencePoint,
                                                                                                                           Country = referencePoint.CountryCode,
                                                                                                                           State = referencePoint.State,
                                                                                                                       };
                                                                      }

                                                                      // Postal code search. The address object is created
                                                                      // by whichever of this block or the street block
                                                                      // runs first. Both write the same CountryCode into
                                                                      // Country, so the result is the same either way.
                                                                      if (!string.IsNullOrEmpty(referencePoint?.PostalCode))
                                                                      {
                                                                          if (req.HotelSearchLocation.HotelAddress == null)
                                                                          {
                                                                              req.HotelSearchLocation.HotelAddress = new typeStructuredAddress();
                                                                          }
                                                                          req.HotelSearchLocation.HotelAddress.PostalCode = referencePoint?.PostalCode;
                                                                          req.HotelSearchLocation.HotelAddress.Country = referencePoint?.CountryCode;  
                                                                      }

                                                                      // A street address is used only when both street and
                                                                      // city are non-empty, so a street alone is ignored.
                                                                      // For example, Street "1 Main St" with an empty City
                                                                      // adds nothing here, though a postal code above may
                                                                      // still be sent.
                                                                      if (!string.IsNullOrEmpty(referencePoint?.Street) && !string.IsNullOrEmpty(referencePoint?.City))
                                                                      {
                                                                          if (req.HotelSearchLocation.HotelAddress == null)
                                                                          {
                                                                              req.HotelSearchLocation.HotelAddress = new typeStructuredAddress();
                                                                          }
                                                                          req.HotelSearchLocation.HotelAddress.Street = new string[] { referencePoint?.Street };
                                                                          req.HotelSearchLocation.HotelAddress.State = new State { Value = referencePoint?.State };
                                                                          req.HotelSearchLocation.HotelAddress.Country = referencePoint?.CountryCode;
                                                                          req.HotelSearchLocation.HotelAddress.City = referencePoint?.City;
                                                                      }

                                                                      // The airport takes precedence. When Airport is set,
                                                                      // the city code is not sent; otherwise the location
                                                                      // is the city code, which may be null if no address
                                                                      // parameters were given.
                                                                      if (!string.IsNullOrEmpty(searchParameters?.Airport))
                                                                      {
                                                                          req.HotelSearchLocation.HotelLocation = new HotelLocation
                                                                          {
                                                                              Location = searchParameters.Airport,
                                                                              LocationType = typeHotelLocation.Airport
                                                                          };
                                                                      }
                                                                      else
                                                                      {
                                                                          req.HotelSearchLocation.HotelLocation = new HotelLocation
                                                                          {
                                                                              Location = searchParameters?.HotelAddressParameters?.CityCode,
                                                                              LocationType = typeHotelLocation.City
                                                                          };
                                                                      }

                                                                      // Stay dates are copied straight from the search
                                                                      // parameters, with no ordering or range check in
                                                                      // this method.
                                                                      req.HotelStay = new HotelStay()
                                                                                          {
                                                                                              CheckinDate = searchParameters.CheckinDate,
                                                                                              CheckoutDate = searchParameters.CheckoutDate,
                                                                                          };

                                                                      // Created unconditionally, so every later block can
                                                                      // write into HotelSearchModifiers directly.
                                                                      // AvailableHotelsOnlySpecified is already true here,
                                                                      // while AvailableHotelsOnly keeps its default until
                                                                      // the OnlyAvailable check further down.
                                                                      req.HotelSearchModifiers = new HotelSearchModifiers
                                                                                                     {
                                                                                                         PermittedProviders = new PermittedProviders { Provider = Provider },
                                                                                                         AvailableHotelsOnlySpecified = true,
                                                                                                         AggregateResults = true,
                                                                                                         ReturnAmenities = requestAmenities,
                                                                                                         ReturnPropertyDescription = true
                                                                                                     };

                                                                      // When AmenityParameters exists, both RoomAmenities
                                                                      // and HotelAmenities are enumerated, so each must be
                                                                      // non-null in that case.
                                                                      if (searchParameters.AmenityParameters != null)
                                                                      {
                                                                          var roomAmenities =
                                                                              searchParameters.AmenityParameters.RoomAmenities.Select(
                                                                                  ra => new Amenity { AmenityType = "RA", Code = ra });
                                                                          var hotelAmenities =
                                                                              searchParameters.AmenityParameters.HotelAmenities.Select(
                                                                                  ha => new Amenity { AmenityType = "HA", Code = ha });

                                                                          // Room amenities tagged "RA" and hotel amenities
                                                                          // tagged "HA" are joined into one array. Union also
                                                                          // drops elements that compare equal under the
                                                                          // Amenity type's equality.
                                                                          var amenities = roomAmenities.Union(hotelAmenities).ToArray();
                                                                          if (req.HotelSearchModifiers == null)
                                                                          {
                                                                              req.HotelSearchModifiers = new HotelSearchModifiers();
                                                                          }

                                                                          req.HotelSearchModifiers.Amenities = amenities;
                                                                      }

                                                                      // Each bed type and count pair becomes one
                                                                      // HotelBedding entry, with its count flagged as
                                                                      // specified so the number is serialized.
                                                                      if (searchParameters.AmenityParameters?.BedTypeCodeNumberOfBeds != null)
                                                                      {
                                                                          var hotelBedding =
                                                                              searchParameters.AmenityParameters?.BedTypeCodeNumberOfBeds.Select(
                                                                                  bt => new HotelBedding
                                                                                            {
                                                                                                NumberOfBedsSpecified = true,
                                                                                                NumberOfBeds = bt.NumberOfBeds,
                                                                                                Type = bt.BedType,
                                                                                            })
                                                                                  .ToArray();
                                                                          req.HotelSearchModifiers.HotelBedding = hotelBedding;
                                                                      }

                                                                      // Only the first requested property name is searched
                                                                      // by name, and further names are ignored. A null or
                                                                      // empty list leaves HotelName null.
                                                                      req.HotelSearchModifiers.HotelName = searchParameters.PropertyNamesForSearch?.FirstOrDefault();

                                                                      // The preferred currency is set only when the search
                                                                      // is not in the default currency; otherwise the
                                                                      // field is left unset.
                                                                      if (!searchParameters.IsDefaultCurrency)
                                                                      {
                                                                          req.HotelSearchModifiers.PreferredCurrency = searchParameters.Currency;
                                                                      }

                                                                      // Zero adults is sent as one; any other value, for
                                                                      // example 3, is sent unchanged.
                                                                      req.HotelSearchModifiers.NumberOfAdults = searchParameters.NumberOfAdults == 0 ? 1 : searchParameters.NumberOfAdults;

                                                                      req.HotelSearchModifiers.NumberOfAdultsSpecified = true;

                                                                      // Single-chain filter. It is replaced further down
                                                                      // when ChainCodesForSearch has entries, so that list
                                                                      // wins over this single code.
                                                                      if (!string.IsNullOrEmpty(searchParameters.HotelChain))
                                                                      {
                                                                          req.HotelSearchModifiers.PermittedChains = new[]
                                                                                                                          {
                                                                                                                              new HotelChain { Code = searchParameters.HotelChain }
                                                                                                                          };
                                                                      }

                                                                      // Paging. A non-null reference asks for the next
                                                                      // page of an earlier search and is sent as a
                                                                      // one-element array carrying the provider code and
                                                                      // value exactly as received.
                                                                      if (nextResultsReference != null)
                                                                      {
                                                                          req.NextResultReference = new[]
                                                                          {
                                                                           new Fenvato.Uapi.HotelService.NextResultReference
                                                                              {
                                                                                  ProviderCode = nextResultsReference.ProviderCode,
                                                                                  Value = nextResultsReference.Value
                                                                              }
                                                                      };

                                                                      }

                                                                      if (!string.IsNullOrEmpty(searchParameters.PccCode))
                                                                      {
                                                                          req.OverridePCC = new OverridePCC
                                                                          {
                                                                              ProviderCode = searchParameters.GdsProvider,
                                                                              PseudoCityCode = searchParameters.PccCode
                                                                          };
                                                                      }

                                                                      // A frequent guest card is attached through
                                                                      // GetLoyaltyCard, which turns the domain supplier
                                                                      // type into Hotel or Other.
                                                                      if (searchParameters.FrequentGuest != null)
                                                                      {
                                                                          req.HotelSearchModifiers.LoyaltyCard = new[]
                                                                          {
                                                                              GetLoyaltyCard(
                                                                                  searchParameters.FrequentGuest.Code, 
                                                                                  searchParameters.FrequentGuest.Number,
                                                                                  searchParameters.FrequentGuest.Type)
                                                                          };
                                                                      }

                                                                      // A distance limit is sent only for a non-zero
                                                                      // maximum, and DistanceParameters itself must be
                                                                      // non-null. For example, MaxDistance 10 with
                                                                      // UseKilometers false sends Value "10" in MI along
                                                                      // with the requested direction.
                                                                      if (searchParameters.DistanceParameters.MaxDistance != 0)
                                                                      {
                                                                          req.HotelSearchLocation.Distance = new Distance
                                                                          {
                                                                              Direction = searchParameters.DistanceParameters.DistanceDirection,
                                                                              Value = searchParameters.DistanceParameters.MaxDistance.ToString(),
                                                                              Units =
                                                                                  searchParameters.DistanceParameters.UseKilometers
                                                                                      ? DistanceUnits.KM
                                                                                      : DistanceUnits.MI
                                                                          };
                                                                      }

                                                                      // Only an explicit true switches the filter on.
                                                                      // Otherwise AvailableHotelsOnly stays false and is
                                                                      // still sent, because its Specified flag was set
                                                                      // when the modifiers were created.
                                                                      if (searchParameters.OnlyAvailable == true)
                                                                      {
                                                                          req.HotelSearchModifiers.AvailableHotelsOnly = true;
                                                                      }

                                                                      // Replaces any single chain set earlier with one
                                                                      // HotelChain per listed code; an empty or null list
                                                                      // keeps the earlier value.
                                                                      if (searchParameters.ChainCodesForSearch != null && searchParameters.ChainCodesForSearch.Count > 0)
                                                                      {
                                                                          req.HotelSearchModifiers.PermittedChains = searchParameters.ChainCodesForSearch
                                                                                                  .Select(c => new HotelChain
                                                                                                  {
                                                                                                      Code = c
                                                                                                  })
                                                                                                  .ToArray();
                                                                      }

                                                                      // Ratings from two independent scales are collected
                                                                      // here and attached only if at least one range
                                                                      // qualifies.
                                                                      var hotelRatings = new List<HotelRating>();

                                                                      // An AAA range is added only when both bounds are
                                                                      // non-zero. For example, min 3 and max 5 give a
                                                                      // RatingRange from "3" to "5", while min 0 and max 5
                                                                      // add no AAA filter at all.
                                                                      if (searchParameters.RatingParameters != null &&
                                                                          searchParameters.RatingParameters.AaaMinRating != 0 &&
                                                                          searchParameters.RatingParameters.AaaMaxRating != 0)
                                                                      {
                                                                          hotelRatings.Add(new HotelRating
                                                                          {
                                                                              RatingProvider = "AAA",
                                                                              Items = new object[]
                                                                              {
                                                                                    new RatingRange
                                                                                    {
                                                                                        MinimumRating = searchParameters
                                                                                                            .RatingParameters.AaaMinRating
                                                                                                            .ToString(),
                                                                                        MaximumRating = searchParameters
                                                                                                            .RatingParameters.AaaMaxRating
                                                                                                            .ToString()
                                                                                    }
                                                                              }
                                                                          });
                                                                      }

                                                                      // Same rule for the NTM scale, checked
                                                                      // independently, so a request can carry AAA, NTM,
                                                                      // both or neither.
                                                                      if (searchParameters.RatingParameters != null &&
                                                                          searchParameters.RatingParameters.NtmMinRating != 0 &&
                                                                          searchParameters.RatingParameters.NtmMaxRating != 0)
                                                                      {
                                                                          hotelRatings.Add(new HotelRating
                                                                          {
                                                                              RatingProvider = "NTM",
                                                                              Items =
                                                                                  new object[]
                                                                                  {
                                                                                    new RatingRange
                                                                                    {
                                                                                        MinimumRating =
                                                                                                searchParameters.RatingParameters
                                                                                                    .NtmMinRating.ToString(),
                                                                                        MaximumRating =
                                                                                                searchParameters.RatingParameters
                                                                                                    .NtmMaxRating.ToString()
                                                                                    }
                                                                                  }
                                                                          });
                                                                      }

                                                                      // HotelRating is left null, rather than set to an
                                                                      // empty array, when no range qualified.
                                                                      if (hotelRatings.Count > 0)
                                                                      {
                                                                          req.HotelSearchModifiers.HotelRating = hotelRatings.ToArray();
                                                                      }

                                                                      // TransportationParameters must be non-null. When
                                                                      // its filter flag is set, the fixed transportation
                                                                      // type code "7" is sent.
                                                                      if (searchParameters.TransportationParameters.ApplyTransportationFilter)
                                                                      {
                                                                          req.HotelSearchModifiers.HotelTransportation = new HotelSearchModifiersHotelTransportation
                                                                          {
                                                                              Type = "7"
                                                                          };
                                                                      }

                                                                      // Searching specific properties: each identifier
                                                                      // becomes a vendor location, using the search
                                                                      // parameters' GdsProvider as its provider code
                                                                      // rather than the mapped Provider. The billing info
                                                                      // set here has the same origin as the default from
                                                                      // ComposeRequest, so it replaces that value with an
                                                                      // equal one.
                                                                      if(searchParameters.SearchPropertyIdentifiers != null && searchParameters.SearchPropertyIdentifiers.Count > 0)
                                                                      {
                                                                          req.BillingPointOfSaleInfo = new BillingPointOfSaleInfo
                                                                          {
                                                                              OriginApplication = "UAPI",
                                                                          };
                                                                          req.HotelSearchLocation.VendorLocation = searchParameters.SearchPropertyIdentifiers.Select(c => new VendorLocation
                                                                          {
                                                                              VendorCode = c.HotelChain,
                                                                              VendorLocationID = c.PropertyIdentifier,
                                                                              ProviderCode = searchParameters.GdsProvider
                                                                          })
                                                                          .ToArray();
                                                                      }

                                                                  });
        }


        /// <summary>
        /// Builds one shopping request across several properties, applying the given corporate
        /// discounts to all of them. Unlike GetHotelDetailsRequest, no 1P length filtering is
        /// applied to these discount codes.
        /// </summary>
        public HotelSuperShopperReq GetHotelSuperShopperRequest(IEnumerable<IHotelIdentifier> hotelIdentifiers, ISearchParameters searchParameters, List<string> discountCodes)
        {
            // Discounts are generated once, outside the payload lambda, and the resulting array is
            // assigned to CorporateDiscountID even when it is empty.
            var supportedDiscounts = DiscountCodesProvider.GenerateDiscountCodes(discountCodes).ToArray();

            return ComposeRequest<HotelSuperShopperReq>(req =>
                                                        {

                                                            // Deferred query: hotelIdentifiers is enumerated
                                                            // only when ToArray runs below. The provider code
                                                            // here is the mapped Provider.Code, so a GDS code
                                                            // outside 1P and 1G appears as "1V".
                                                            var vendorLocations = hotelIdentifiers
                                                                                        .Select(x => new VendorLocation
                                                                                                         {
                                                                                                             ProviderCode = Provider.Code,
                                                                                                             VendorLocationID = x.PropertyIdentifier,
                                                                                                             VendorCode = x.HotelChain
                                                                                                         });

                                                            req.HotelSearchLocation = new HotelSearchLocation
                                                            {
                                                                VendorLocation = vendorLocations.ToArray()
                                                            };
                                                            req.HotelStay = new HotelStay()
                                                            {
                                                                CheckinDate = searchParameters.CheckinDate,
                                                                CheckoutDate = searchParameters.CheckoutDate
                                                            };
                                                            // AvailableHotelsOnly is sent explicitly as false,
                                                            // so this flag does not restrict results to
                                                            // available properties.
                                                            req.HotelSearchModifiers = new HotelSearchModifiers
                                                            {
                                                                PermittedProviders = new PermittedProviders { Provider = Provider },
                                                                AvailableHotelsOnly = false,
                                                                AvailableHotelsOnlySpecified = true,
                                                                CorporateDiscountID = supportedDiscounts
                                                            };

                                                            if (!searchParameters.IsDefaultCurrency)
                                                            {
                                                                req.HotelSearchModifiers.PreferredCurrency = searchParameters.Currency;
                                                            }

                                                            if (!string.IsNullOrEmpty(searchParameters.PccCode))
                                                            {
                                                                req.OverridePCC = new OverridePCC
                                                                                      {
                                                                                          ProviderCode = searchParameters.GdsProvider, 
                                                                                          PseudoCityCode = searchParameters.PccCode
                                                                                      };
                                                            }

                                                            if (searchParameters.FrequentGuest != null)
                                                            {
                                                                req.HotelSearchModifiers.LoyaltyCard = new[]
                                                                                                           {
                                                                                                               GetLoyaltyCard(
                                                                                                                   searchParameters.FrequentGuest.Code,
                                                                                                                   searchParameters.FrequentGuest.Number,
                                                                                                                   searchParameters.FrequentGuest.Type)
                                                                                                           };
                                                            }                                                          
                                                        });
        }

        /// <summary>
        /// Shared builder behind every details and rates request. discountCodes become corporate
        /// discount IDs, otherCodes become rate categories, and requestRates chooses Rate over
        /// Descriptions outside 1P. On 1P it first filters the codes and writes the filtered lists
        /// back into searchParameters, so callers see the pruned lists afterwards and later calls
        /// start from them.
        /// </summary>
        private HotelDetailsReq GetHotelDetailsRequest(
                                IHotelIdentifier hotelIdentifier,
                                ISearchParameters searchParameters,
                                List<string> discountCodes,
                                List<string> otherCodes,
                                bool requestRates)
        {
            // Generated before the 1P check so that the filter below can prune the resulting
            // discount entries by their Value.
            var supportedDiscounts = DiscountCodesProvider.GenerateDiscountCodes(discountCodes).ToArray();

            // notice: ConsortiumCodes, NegotiatedCodes, FenvatoExclusiveCodes, OtherCodes
            // are marked as DisplayOnly in metadata for schema 8.0
            // so they will appear only in groups:
            // ConsortiumCode
            //  - RateAccessCode
            // NegotiatedCode
            // - RateAccessCode
            // OtherCode
            //  - RateAccessCode
            //  - RateCategory
            // FenvatoExclusiveCode
            //  - RateAccessCode
            if (launchParametersService.LaunchParameters.GdsProvider == "1P")
            {
                //we are making sure that user does not abuse our app with 
                //incorectly written codes
                searchParameters.ConsortiumCodes = searchParameters.ConsortiumCodes?.Where(IsRateAccessCodeValid1P).ToList();
                // Overload resolution picks the check that matches the element type. For
                // IRateAccessCode, the required length depends on IsMasterCode.
                searchParameters.NegotiatedCodes = searchParameters.NegotiatedCodes?.Where(IsRateAccessCodeValid1P).ToList();
                // An other code survives if it is a valid rate access code or an all-digit rate
                // category. For example, a non-master "ABC" passes by length, "12345" passes as
                // digits, and "AB" fails both checks.
                searchParameters.OtherCodes = searchParameters.OtherCodes?.Where(c => IsRateAccessCodeValid1P(c) || IsRateCategoryCodeValid1P(c.Code)).ToList();
                // The incoming otherCodes list was built by the caller before this filtering, so
                // it is cut down to codes still present in OtherCodes. If OtherCodes is null, the
                // comparison with true fails and every code is dropped.
                otherCodes = otherCodes?.Where(c => searchParameters.OtherCodes?.Any(o => o.Code == c) == true).ToList();
                // Exclusive codes are pruned by the same length rule as consortium and negotiated
                // codes.
                searchParameters.FenvatoExclusiveCodes = searchParameters.FenvatoExclusiveCodes?.Where(IsRateAccessCodeValid1P).ToList();
                // Discount entries go through the string overload, so values of 3 or 6 characters
                // both pass whatever their master status.
                supportedDiscounts = supportedDiscounts.Where(el => IsRateAccessCodeValid1P(el.Value)).ToArray();
            }

            return ComposeRequest<HotelDetailsReq>(
                req =>
                {
                    req.ReturnMediaLinks = true;
                    req.HotelProperty = new HotelProperty
                    {
                        HotelChain = hotelIdentifier.HotelChain,
                        HotelCode = hotelIdentifier.PropertyIdentifier
                    };
                    // RateRuleDetail is always Rate on 1P; elsewhere requestRates chooses between
                    // Rate and Descriptions. Unlike the availability search, NumberOfAdults is
                    // sent as given here, zero included.
                    req.HotelDetailsModifiers = new HotelDetailsModifiers
                    {
                        HotelStay = new HotelStay
                        {
                            CheckinDate = searchParameters.CheckinDate,
                            CheckoutDate = searchParameters.CheckoutDate
                        },
                        RateRuleDetail = (launchParametersService.LaunchParameters.GdsProvider == "1P") ? typeRateRuleDetail.Rate
                                            : (requestRates ? typeRateRuleDetail.Rate : typeRateRuleDetail.Descriptions),
                        PermittedProviders = new PermittedProviders { Provider = Provider },
                        NumberOfAdults = searchParameters.NumberOfAdults,
                        NumberOfAdultsSpecified = true
                    };

                    // Rate categories are set only when the list is non-empty; an empty or null
                    // list leaves the field null.
                    if (otherCodes != null && otherCodes.Any())
                    {
                        req.HotelDetailsModifiers.RateCategory = otherCodes.ToArray();
                    }

                    // Likewise, corporate discounts are attached only when at least one entry
                    // remains after generation and any 1P pruning.
                    if (supportedDiscounts != null && supportedDiscounts.Any())
                    {
                        req.HotelDetailsModifiers.CorporateDiscountID = supportedDiscounts;
                    }

                    if (!searchParameters.IsDefaultCurrency)
                    {
                        req.HotelDetailsModifiers.PreferredCurrency = searchParameters.Currency;
                    }

                    if (!string.IsNullOrEmpty(searchParameters.PccCode))
                    {
                        req.OverridePCC = new OverridePCC
                        {
                            ProviderCode = searchParameters.GdsProvider, 
                            PseudoCityCode = searchParameters.PccCode
                        };
                    }

                    // The loyalty card is built through GetLoyaltyCard, the same helper used by
                    // the search and super-shopper builders.
                    if (searchParameters.FrequentGuest != null)
                    {
                        req.HotelDetailsModifiers.LoyaltyCard = new[]
                                                                    {
                                                                        GetLoyaltyCard(
                                                                            searchParameters.FrequentGuest.Code,
                                                                            searchParameters.FrequentGuest.Number,
                                                                            searchParameters.FrequentGuest.Type)
                                                                    };
                    }

                });
        }

        /// <summary>
        /// Creates the request, sets the header shared by every request type, then runs fillPayload
        /// on it. Because the header is set first, the payload action can overwrite any header
        /// field, as the availability search does with BillingPointOfSaleInfo. Each call draws a
        /// new GUID as TraceId, so no two requests built here share one.
        /// </summary>
        private TRequest ComposeRequest<TRequest>(Action<TRequest> fillPayload)
            where TRequest : BaseReq, new()
        {
            var request = new TRequest
            {
                TargetBranch = TargetBranch,
                TraceId = Guid.NewGuid().ToString(),
                AuthorizedBy = AuthorizedBy,
                BillingPointOfSaleInfo = new BillingPointOfSaleInfo
                {
                    OriginApplication = "UAPI"
                }
            };

            fillPayload(request);

            return request;
        }

        /// <summary>
        /// String check used for discount entry values. It reads Length directly, so the value must
        /// be non-null.
        /// </summary>
        private static bool IsRateAccessCodeValid1P(string rateAccessCode)
        {
            //only 3char and 6char rate access codes are valid on 1P
            return rateAccessCode.Length == ValidRateAccessCodeLength1P || rateAccessCode.Length == ValidMasterRateAccessCodeLength1P;
        }

        /// <summary>
        /// Object check used for consortium, negotiated, other and exclusive codes: a master code
        /// needs exactly 6 characters and any other code exactly 3. For example, "ABCDEF" passes as
        /// a master code but fails as a non-master one.
        /// </summary>
        private bool IsRateAccessCodeValid1P(IRateAccessCode rateAccessCode)
        {
            //only 3char and 6char rate access codes are valid on 1P
            return rateAccessCode.IsMasterCode ?
                ValidMasterRateAccessCodeLength1P == rateAccessCode.Code.Length : ValidRateAccessCodeLength1P == rateAccessCode.Code.Length;
        }

        /// <summary>
        /// Accepts a non-empty run of digits, such as "204"; both "" and "20A" fail.
        /// </summary>
        private static bool IsRateCategoryCodeValid1P(string rateCategoryCode)
        {
            return Regex.IsMatch(rateCategoryCode, @"^\d+$");
        }

        /// <summary>
        /// Maps the domain supplier type to the service product type: Hotel stays Hotel and every
        /// other value becomes Other. The returned card always has its supplier type marked as
        /// specified, alongside the given number and supplier code.
        /// </summary>
        private LoyaltyCard GetLoyaltyCard(string code, string number, SupplierType type)
        {
            typeProduct supplierType;
            if (type == SupplierType.Hotel)
            {
                supplierType = typeProduct.Hotel;
            }
            else
            {
                supplierType = typeProduct.Other;
            }

            return new LoyaltyCard
            {
                SupplierType = supplierType,
                SupplierTypeSpecified = true,
                CardNumber = number,
                SupplierCode = code
            };
        }
    }
}
