/*
 * Turns a HotelSearch request into an ISearchParameters object for a Smartpoint hotel availability
 * search. PopulateSearchParameters fills one fresh SearchParameters by calling a fixed series of
 * Set methods. Most of them map request fields straight across. SetAddress also writes search
 * coordinates into the shared location description service. SetCodes collects rate access codes
 * from the request and from client files in this order: business files, then agency file, then
 * reference profile, then multi-level codes. UniqueUnion keeps the first entry seen for each code,
 * so that order decides which source wins when two give the same code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Helpers.Interfaces;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Helpers
{
    /// <summary>
    /// Holds no per-search state: each call to PopulateSearchParameters builds a new
    /// SearchParameters object. The only outside state it writes is SearchCoordinates on the
    /// injected location description service.
    /// </summary>
    public class SearchParametersPopulator : ISmartpointSearchParametersPopulator
    {
        /// <summary>
        /// Anchored pattern of one digit, three uppercase letters and two digits. For example,
        /// "1ABC23" matches, while "1abc23" and "12ABC3" do not.
        /// </summary>
        private static readonly Regex MasterCodeCheck = new Regex("^[0-9]{1}[A-Z]{3}[0-9]{2}$", RegexOptions.Compiled);

        /// <summary>
        /// Line prefixes looked up in client files through ParseCodesFromClientFile, along with the
        /// two constants below and DefaultRateCategoryLine.
        /// </summary>
        private const string HotelPrefLine = "HOTEL PREF";
        private const string FenvatoExclusivePrefLine = "FENVATO EXCLUSIVE PREF";
        private const string ConsortiaPrefLine = "CONSORTIA PREF";
        /// <summary>
        /// Together with ReferenceProfileFilename, names the business client file that
        /// ProcessReferenceProfile reads.
        /// </summary>
        private const string ReferenceProfilePcc = "HTL";
        private const string ReferenceProfileFilename = "HOTEL INTERFACE";
        /// <summary>
        /// Used only when the request gives zero adults.
        /// </summary>
        private const int DefaultNumberOfAdults = 1;
        private const string DefaultRateCategoryLine = "RATE CATEGORY DEFAULT";

        private readonly ISmartpointClientDataHelper _smartpointClientDataHelper;
        private readonly ILocationDescriptionService _locationDescriptionService;
        /// <summary>
        /// Created per populator instead of injected. It only turns rate categories into other rate
        /// codes in GetOtherRateCodes.
        /// </summary>
        private readonly OtherRatesService _otherRatesService = new OtherRatesService();
        private readonly IReferencesProvider _referencesProvider;
        private readonly IDesktopFactory _desktopFactory;

        /// <summary>
        /// Only stores the four dependencies. Nothing is fetched until PopulateSearchParameters
        /// runs.
        /// </summary>
        public SearchParametersPopulator(ISmartpointClientDataHelper smartpointClientDataHelper,
            ILocationDescriptionService locationDescriptionService, IReferencesProvider referencesProvider,
            IDesktopFactory desktopFactory)
        {
            _smartpointClientDataHelper = smartpointClientDataHelper;
            _locationDescriptionService = locationDescriptionService;
            _referencesProvider = referencesProvider;
            _desktopFactory = desktopFactory;
        }

        public ISearchParameters PopulateSearchParameters(HotelSearch search)
        {
            var searchParameters = new SearchParameters();

            // SetCodes must come after SetBasics, because SetCodesFromFiles reads PccCode, which
            // it sets itself. Within SetCodes, OtherCodes is filled before the agency file checks
            // it for "913".
            SetBasics(searchParameters, search);
            SetFrequentGuest(searchParameters, search);
            SetAddress(searchParameters, search);
            SetCodes(searchParameters, search);
            SetDistanceParameters(searchParameters, search);
            SetPropertyTypesForSearch(searchParameters, search);
            SetRoomTypesForSearch(searchParameters, search);
            SetChainsForSearch(searchParameters, search);
            SetPropertyNamesForSearch(searchParameters, search);
            SetPropertyIdentifiersForSearch(searchParameters, search);
            SetRatingForSearch(searchParameters, search);
            SetTransportationOptionsForSearch(searchParameters, search);
            SetAmenitiesForSearch(searchParameters, search);

            return searchParameters;
        }

        /// <summary>
        /// Used to flag rate access codes as master codes. It is also used to drop master codes
        /// from the reference profile's exclusive list.
        /// </summary>
        internal static bool IsMasterCode(string code)
        {
            return MasterCodeCheck.IsMatch(code);
        }

        private void SetBasics(ISearchParameters searchParameters, HotelSearch search)
        {
            // The currency code is kept only if it appears in the reference currency list. An
            // unknown code such as "XYZ" becomes "Default", and a blank or missing code leaves
            // Currency unset.
            var currencies = _referencesProvider.Currencies;

            var currency = search.Currency?.Code;

            if (!string.IsNullOrWhiteSpace(currency))
            {
                if (currencies.All(c => c.Code != currency))
                {
                    currency = "Default";
                }

                searchParameters.Currency = currency;
            }

            searchParameters.AgencyCurrency = _smartpointClientDataHelper.GetAgencyCurrency();
            searchParameters.CheckinDate = search.CheckInDate;
            searchParameters.CheckoutDate = search.CheckOutDate;
            // A zero adult count falls back to DefaultNumberOfAdults, so 0 becomes 1. Any other
            // value, including a negative one, passes through unchanged.
            searchParameters.NumberOfAdults = search.NumberOfAdults != 0
                ? search.NumberOfAdults
                : DefaultNumberOfAdults;
            searchParameters.NumberOfChildren = search.NumberOfChildren;
            searchParameters.NumberOfRooms = search.NumberOfRooms;
            searchParameters.IgnoreTravelscreenPreferences = false;

            // ChildrenAges is assigned only when there is at least one age, and then as a new list
            // copied from the request. A null or empty list leaves the property as it was.
            if (search.ChildAges?.Count > 0)
            {
                searchParameters.ChildrenAges = new List<int>(search.ChildAges);
            }
        }

        private void SetDistanceParameters(ISearchParameters searchParameters, HotelSearch search)
        {
            // Without a distance search, DistanceParameters and its priority order are left as
            // SearchParameters created them.
            if (search.DistanceSearch == null)
            {
                return;
            }

            searchParameters.DistanceParameters.UseKilometers = search.DistanceSearch.Unit == DistanceUnit.Kilometers;

            // The "greater than" option turns the maximum into a lower bound with no upper limit.
            // For example, a maximum of 10 gives the range 10 to int.MaxValue, and MinimumDistance
            // is ignored.
            if (search.DistanceSearch.DistanceGreaterThanMaximumDistance)
            {
                searchParameters.DistanceParameters.MinDistance = search.DistanceSearch.MaximumDistance;
                searchParameters.DistanceParameters.MaxDistance = int.MaxValue;
            }
            else
            {
                searchParameters.DistanceParameters.MinDistance = search.DistanceSearch.MinimumDistance;
                searchParameters.DistanceParameters.MaxDistance = search.DistanceSearch.MaximumDistance;
            }

            searchParameters.DistanceParameters.DistancePriorityOrder = search.DistancePriorityOrder;
        }

        private void SetPropertyTypesForSearch(ISearchParameters searchParameters, HotelSearch search)
        {
            // Each request value is mapped to the PropertyType of the same name. Values with no
            // case become null and are filtered out. The order and any duplicates of mapped values
            // are kept.
            var propertyTypes = search.PropertyTypes.Select(option =>
                {
                    switch (option)
                    {
                        case HotelPropertyType.Hotel:
                            return (PropertyType?)PropertyType.Hotel;
                        case HotelPropertyType.Motel:
                            return (PropertyType?)PropertyType.Motel;
                        case HotelPropertyType.ResortHotel:
                            return (PropertyType?)PropertyType.ResortHotel;
                        case HotelPropertyType.Inn:
                            return (PropertyType?)PropertyType.Inn;
                        case HotelPropertyType.AllPropertyTypes:
                            return (PropertyType?)PropertyType.AllPropertyTypes;
                    }

                    return (PropertyType?)null;
                })
                .Where(x => x.HasValue)
                .Select(x => x.Value)
                .ToList();

            searchParameters.PropertyTypeParameters = new PropertyTypeParameters
            {
                PropertyTypes = propertyTypes,
                PropertyTypesPriorityOrder = search.PropertyTypePriorityOrder
            };
        }

        private void SetRoomTypesForSearch(ISearchParameters searchParameters, HotelSearch search)
        {
            // Same pattern as property types: any HotelRoomType not listed maps to null and is
            // dropped. Unlike the other mappers, this one sets no priority order.
            searchParameters.RoomTypesForSearch = search.RoomTypes.Select(option =>
                {
                    switch (option)
                    {
                        case HotelRoomType.All:
                            return (RoomType?)RoomType.All;
                        case HotelRoomType.Handicapped:
                            return (RoomType?)RoomType.Handicapped;
                        case HotelRoomType.Suites:
                            return (RoomType?)RoomType.Suites;
                        case HotelRoomType.Studio:
                            return (RoomType?)RoomType.Studio;
                        case HotelRoomType.Standard:
                            return (RoomType?)RoomType.Standard;
                        case HotelRoomType.View:
                            return (RoomType?)RoomType.View;
                        case HotelRoomType.NonSmoking:
                            return (RoomType?)RoomType.NonSmoking;
                    }

                    return (RoomType?)null;
                })
                .Where(x => x.HasValue)
                .Select(x => x.Value)
                .ToList();
        }

        private void SetChainsForSearch(ISearchParameters searchParameters, HotelSearch search)
        {
            // Copies only the chain codes, in request order, with duplicates kept.
            searchParameters.ChainCodesForSearch = search.Chains.Select(x => x.Code).ToList();
        }

        private void SetPropertyNamesForSearch(ISearchParameters searchParameters, HotelSearch search)
        {
            searchParameters.PropertyNamesForSearch = search.HotelNames.ToList();
        }

        private void SetPropertyIdentifiersForSearch(ISearchParameters searchParameters, HotelSearch search)
        {
            // A blank identifier leaves SearchPropertyIdentifiers unset. Otherwise the list holds
            // exactly one HotelIdentifier, with only its second argument filled.
            var propertyIdentifier = PropertyIdentifierHelper.GetPropertyIdentifier(search);

            if (string.IsNullOrWhiteSpace(propertyIdentifier))
            {
                return;
            }

            searchParameters.SearchPropertyIdentifiers = new List<IHotelIdentifier>()
            {
                new HotelIdentifier(null, propertyIdentifier)
            };
        }

        private void SetRatingForSearch(ISearchParameters searchParameters, HotelSearch search)
        {
            // Copies the AAA and NTM bounds and priorities unchanged. No check is made that a
            // minimum is below its maximum.
            searchParameters.RatingParameters = new RatingParameters
            {
                AaaMaxRating = search.AaaMaximumRating,
                AaaMinRating = search.AaaMinimumRating,
                AaaPriorityOrder = search.AaaPriorityOrder,
                NtmMinRating = search.NtmMinimumRating,
                NtmMaxRating = search.NtmMaximumRating,
                NtmPriorityOrder = search.NtmPriorityOrder
            };
        }

        private void SetTransportationOptionsForSearch(ISearchParameters searchParameters, HotelSearch search)
        {
            // HotelTransportation values with no case are dropped, as in the other mappers.
            var transportationOptions = search.TransportationOptions.Select(option =>
                {
                    switch (option)
                    {
                        case HotelTransportation.All:
                            return (TransportationType?)TransportationType.All;
                        case HotelTransportation.FreePkgAirportShuttle:
                            return (TransportationType?)TransportationType.FreePkgAirportShuttle;
                        case HotelTransportation.FreePkgLimoAside:
                            return (TransportationType?)TransportationType.FreePkgLimoAside;
                        case HotelTransportation.OrganizedSportServices:
                            return (TransportationType?)TransportationType.OrganizedSportServices;
                        case HotelTransportation.RentalCarsOnSite:
                            return (TransportationType?)TransportationType.RentalCarsOnSite;
                        case HotelTransportation.ShuttleToConcert:
                            return (TransportationType?)TransportationType.ShuttleToConcert;
                        case HotelTransportation.ShuttleToMall:
                            return (TransportationType?)TransportationType.ShuttleToMall;
                        case HotelTransportation.ArrangeTransportation:
                            return (TransportationType?)TransportationType.ArrangeTransportation;
                        case HotelTransportation.NoTransportation:
                            return (TransportationType?)TransportationType.NoTransportation;
                        case HotelTransportation.AirportShuttle:
                            return (TransportationType?)TransportationType.AirportShuttle;
                    }

                    return (TransportationType?)null;
                })
                .Where(x => x.HasValue)
                .Select(x => x.Value)
                .ToList();

            searchParameters.TransportationParameters = new TransportationParameters
            {
                TransportationOptions = transportationOptions,
                TransportationPriorityOrder = search.TransportationTypePriorityOrder
            };
        }

        private void SetAmenitiesForSearch(ISearchParameters searchParameters, HotelSearch search)
        {
            // Each amenity is sent as the decimal string of its enum's underlying number. An
            // amenity whose value is 12 becomes "12", so changing the enum's numbers changes what
            // is sent.
            var hotelAmenities = search.Amenities.Select(amenity => ((int)amenity).ToString()).ToList();

            searchParameters.AmenityParameters = new AmenityParameters
            {
                HotelAmenities = hotelAmenities,
                AmenitiesPriorityOrder = search.AmenityPriorityOrder
            };
        }

        private void SetAddress(ISearchParameters searchParameters, HotelSearch search)
        {
            // Read only to compare against the search location when setting
            // HasOriginal3LettersCityCode below.
            var originalLocation = _smartpointClientDataHelper.GetDefaultAvailabilityOriginCity();
            var addressParameters = new AddressParameters();
            var searchSelectedHotelAddress = search?.HotelAddress;
            // Stays true only while neither a street address, a reference point nor a postal code
            // has narrowed the search. Search coordinates are set only while it is true.
            var isCityDefined = true;

            if (searchSelectedHotelAddress != null)
            {
                // A street makes the search address-based. All non-blank parts are joined with
                // single spaces. For example, street "1 Main St", city "Lyon", country "FR", with
                // location city "Lyon", gives "1 Main St Lyon FR Lyon", because the location city
                // is appended only when it equals the address city exactly.
                if (!string.IsNullOrWhiteSpace(searchSelectedHotelAddress.Street))
                {
                    var cityName = search.Location?.CityName?.Equals(search.HotelAddress.City) == true
                        ? search.Location?.CityName
                        : null;

                    addressParameters.AddressLine = string.Join(" ",
                        new[]
                        {
                            searchSelectedHotelAddress.Street,
                            searchSelectedHotelAddress.City,
                            searchSelectedHotelAddress.State,
                            searchSelectedHotelAddress.CountryCode,
                            searchSelectedHotelAddress.PostalCode,
                            cityName
                        }.Where(part => !string.IsNullOrWhiteSpace(part)));


                    addressParameters.IsAddressDefined = true;
                    isCityDefined = false;
                }

                // The separate address fields are copied even without a street. A location found
                // below then overwrites City and State, and overwrites CountryCode only if it is
                // empty.
                addressParameters.City = searchSelectedHotelAddress.City;
                addressParameters.Street = searchSelectedHotelAddress.Street;
                addressParameters.PostalCode = searchSelectedHotelAddress.PostalCode;
                addressParameters.CountryCode = searchSelectedHotelAddress.CountryCode;
                addressParameters.State = searchSelectedHotelAddress.State;
            }

            var location = search?.Location;

            // A reference point (POI) is used only if it is non-blank, differs case-insensitively
            // from the location name, and no street address set up an address search. Using it
            // also stops the coordinate lookup below.
            if (!string.IsNullOrWhiteSpace(search?.ReferencePoint) &&
                    //this will demand that in case we have both POI location name and hotel location name, only hotel location name will apply to search
                    location?.Name?.Equals(search.ReferencePoint, StringComparison.InvariantCultureIgnoreCase) != true
            &&
                    //this will demand that in case we have no selected hotel address we should search by POI location name
                    isCityDefined
            )
            {
                addressParameters.ReferencePoint = search?.ReferencePoint;
                isCityDefined = false;
            }

            // A postal code on the hotel address also counts as a narrower search, even when there
            // is no street.
            isCityDefined = isCityDefined && string.IsNullOrWhiteSpace(search?.HotelAddress?.PostalCode);

            if (location != null)
            {
                addressParameters.City = location.CityName;
                addressParameters.CityCode = location.CityCode;

                if (string.IsNullOrEmpty(addressParameters.CountryCode))
                {
                    addressParameters.CountryCode = location?.CountryCode;
                }

                addressParameters.State = location.StateCode;
                addressParameters.SearchLocationCode = location.Code;

                // Coordinates go to the shared location description service only for a plain city
                // search with a city code. With the WithinMiles option, a fresh IATA airport
                // location built from the city code is used instead of the search location.
                if (isCityDefined && !string.IsNullOrEmpty(location.CityCode))
                {
                    IataLocation locationForSearch = search.HotelLocations?.Contains(HotelLocation.WithinMiles) == true
                        ? _smartpointClientDataHelper.CreateLocation(location.CityCode, LocationType.IataAirport)
                        : location;

                    // A latitude or longitude of exactly 0 is treated as having no coordinates. In
                    // that case SearchCoordinates is not assigned and keeps whatever value it held
                    // before.
                    if (locationForSearch != null &&
                        locationForSearch.Latitude != 0
                        && locationForSearch.Longitude != 0)
                    {
                        _locationDescriptionService.SearchCoordinates = new GeoCoordinates(locationForSearch.Latitude,
                            locationForSearch.Longitude);
                    }
                }
            }

            // True only when there is a search location with a non-empty city code that differs,
            // by the != comparison, from the default availability origin city.
            searchParameters.HasOriginal3LettersCityCode = search?.Location != null && search.Location != originalLocation &&
                                                           !string.IsNullOrEmpty(search.Location.CityCode);
            
            searchParameters.HotelAddressParameters = addressParameters;
        }

        private void SetFrequentGuest(ISearchParameters searchParameters, HotelSearch search)
        {
            // Only the first frequent guest identifier is used. Any others in the list are
            // ignored.
            if (search.FrequentGuestIdentifiers != null && search.FrequentGuestIdentifiers.Any())
            {
                var fgInfo = search.FrequentGuestIdentifiers.First();

                searchParameters.FrequentGuest = new FrequentGuestInfo
                {
                    Code = fgInfo.Vendor.Code,
                    Number = fgInfo.GuestNumber
                };
            }
        }

        private void SetCodesFromFiles(ISearchParameters searchParameters)
        {
            // All brand lists from the reference provider are flattened into one list. Frequent
            // guest preference lines are parsed against that list.
            var brands = _referencesProvider.Brands.SelectMany(b => b.Value).ToList();
            var pcc = _smartpointClientDataHelper.GetCurrentPcc();
            // Without a current PCC, no client file is read: PccCode stays unset and no codes or
            // preferences come from files.
            if (string.IsNullOrWhiteSpace(pcc))
            {
                return;
            }

            searchParameters.PccCode = pcc;

            // Supplies the client file associations that ProcessBussinessFiles resolves into
            // business files.
            var bookingFile = _smartpointClientDataHelper.RetrieveCurrentBookingFileInfo();

            // Adding codes from other files first
            // So all associations must be processed before agency file
            ProcessBussinessFiles(searchParameters, bookingFile);

            // Then we process agency file
            ProcessAgencyFile(searchParameters, brands);

            // And only after that we process reference profile
            ProcessReferenceProfile(searchParameters, brands);
        }

        private void SetCodes(ISearchParameters searchParameters, HotelSearch search)
        {
            // Rate categories from the request become OtherCodes, with source Other and not
            // flagged as master codes. Nothing is assigned when the service returns null or an
            // empty list.
            var otherCodes = GetOtherRateCodes(search);

            if (otherCodes != null && otherCodes.Any())
            {
                searchParameters.OtherCodes = otherCodes
                    .Select(el => new RateAccessCode(el, RateAccessCodeSource.Other, false) as IRateAccessCode)
                    .ToList();
            }

            SetCodesFromFiles(searchParameters);
            
            // Multi-level codes are merged after the files, because they need the consortium codes
            // the agency file supplies.
            if (search.MultiLevelRateAccessCodes != null && search.MultiLevelRateAccessCodes.Any())
            {
                var consortiumCodes = searchParameters.ConsortiumCodes.Select(c => c.Code).ToList();
                // Codes that are not consortium codes are added with source MultiLevelRate. The
                // second list adds the rest as Negotiated, since UniqueUnion skips codes already
                // present. For example, multi-level ["ABC","XYZ"] with consortium ["XYZ"] gives
                // ABC as MultiLevelRate and XYZ as Negotiated.
                var negotiatedCodes = UniqueUnion(
                    search.MultiLevelRateAccessCodes.Except(consortiumCodes).Select(el => new RateAccessCode(el, RateAccessCodeSource.MultiLevelRate, IsMasterCode(el))),
                    search.MultiLevelRateAccessCodes.Select(el => new RateAccessCode(el, RateAccessCodeSource.Negotiated, IsMasterCode(el)))
                    );

                // Multi-level codes come first here, so a negotiated code from a file with the
                // same code is dropped rather than kept.
                searchParameters.NegotiatedCodes = UniqueUnion(negotiatedCodes, searchParameters.NegotiatedCodes);
            }
        }

        private List<string> GetOtherRateCodes(HotelSearch search)
        {
            // A null category list is passed on as an empty list.
            var otherCodes = search.RateCategories?.ToList() ?? new List<string>();
            return _otherRatesService.GetOtherRateCodesList(otherCodes);
        }

        private void ProcessAgencyFile(ISearchParameters searchParameters, List<HotelBrandInfo> brands)
        {
            // The agency file is looked up by the PCC stored in SetCodesFromFiles. A missing file
            // ends processing with no agency codes or preferences.
            var agencyFile = _desktopFactory.RetrieveAgencyClientFile(searchParameters.PccCode)?.AgencyFile;

            if (agencyFile == null)
            {
                return;
            }

            var defaultRateCategoryCodes = _smartpointClientDataHelper.ParseCodesFromClientFile(agencyFile, DefaultRateCategoryLine);

            if (defaultRateCategoryCodes != null)
            {
                // A default rate category line adds "913" only if OtherCodes has no "913" yet.
                // This covers one coming from the request or from a business file processed
                // earlier.
                if (!searchParameters.OtherCodes.Any(otherRate => !string.IsNullOrWhiteSpace(otherRate.Code) && otherRate.Code.Equals("913")))
                {
                    SetOtherCode(searchParameters, defaultRateCategoryCodes);
                }
            }

            var negotiatedCodes = _smartpointClientDataHelper.ParseCodesFromClientFile(agencyFile, HotelPrefLine);

            if (negotiatedCodes != null)
            {
                // Existing codes come first, so business-file codes with the same code win over
                // agency ones.
                searchParameters.NegotiatedCodes = UniqueUnion(searchParameters.NegotiatedCodes,
                    negotiatedCodes.Select(el => new RateAccessCode(el, RateAccessCodeSource.Negotiated, IsMasterCode(el))));
            }

            var consortiumCodes = _smartpointClientDataHelper.ParseCodesFromClientFile(agencyFile, ConsortiaPrefLine);
            if (consortiumCodes != null)
            {
                // Consortium codes are stored with source Negotiated. Here, too, codes already
                // present are kept and agency duplicates are skipped.
                searchParameters.ConsortiumCodes = UniqueUnion(searchParameters.ConsortiumCodes,
                    consortiumCodes.Select(el => new RateAccessCode(el, RateAccessCodeSource.Negotiated, IsMasterCode(el))));
            }

            // Agency preferences are merged after any already gathered. Merging then puts them
            // into the groups described in MergeFrequentGuestPreferences.
            searchParameters.FrequentGuestPreferences = MergeFrequentGuestPreferences(searchParameters.FrequentGuestPreferences,
                ParseFrequentGuestPreferencesFromClientFile(agencyFile, brands));
        }

        private void ProcessBussinessFiles(ISearchParameters searchParameters, IBookingFile bookingFile)
        {
            // A missing booking file or association list means no business files are read.
            var associations = bookingFile?.ClientFileAssociations;
            if (associations == null)
            {
                return;
            }

            // Each association is resolved into a business file. Associations whose file is not
            // found are skipped.
            var businessFiles = associations
                .Select(association =>
                {
                    var businessFile = _desktopFactory.RetrieveBusinessClientFiles(
                        association.AgencyTitle,
                        association.BusinessTitle,
                        false
                    );

                    return businessFile?.BusinessFile;
                })
                .Where(x => x != null)
                .ToList();

            // Files are processed in association order, so an earlier file's code wins over a
            // later file's code with the same value.
            foreach (var businessFile in businessFiles)
            {
                var defaultRateCategoryCodes = _smartpointClientDataHelper.ParseCodesFromClientFile(businessFile, DefaultRateCategoryLine);

                if (defaultRateCategoryCodes != null)
                {
                    // Unlike the agency file, there is no check for an existing "913" here. Each
                    // business file with an "ALL" entry adds another one.
                    SetOtherCode(searchParameters, defaultRateCategoryCodes);
                }

                var negotiatedCodes = _smartpointClientDataHelper.ParseCodesFromClientFile(businessFile, HotelPrefLine);

                if (negotiatedCodes != null)
                {
                    searchParameters.NegotiatedCodes = UniqueUnion(searchParameters.NegotiatedCodes,
                        negotiatedCodes.Select(el => new RateAccessCode(el, RateAccessCodeSource.Negotiated, IsMasterCode(el))));
                }
            }
        }

        private void ProcessReferenceProfile(ISearchParameters searchParameters, List<HotelBrandInfo> brands)
        {
            // Always reads the same fixed reference profile, whatever the current PCC is.
            var businessFile = _desktopFactory.RetrieveBusinessClientFiles(ReferenceProfilePcc, ReferenceProfileFilename, false)
                ?.BusinessFile;

            if (businessFile == null)
            {
                return;
            }

            searchParameters.FrequentGuestPreferences = MergeFrequentGuestPreferences(searchParameters.FrequentGuestPreferences,
                ParseFrequentGuestPreferencesFromClientFile(businessFile, brands));

            // Master codes are removed from the exclusive list, and the remaining codes are stored
            // as Negotiated and not master.
            var fenvatoExclusiveCodes = _smartpointClientDataHelper.ParseCodesFromClientFile(businessFile, FenvatoExclusivePrefLine)
                                                ?.Where(el => !IsMasterCode(el))
                                                .Select(el => new RateAccessCode(el, RateAccessCodeSource.Negotiated, false));

            if (fenvatoExclusiveCodes != null)
            {
                searchParameters.FenvatoExclusiveCodes = UniqueUnion(searchParameters.FenvatoExclusiveCodes, fenvatoExclusiveCodes);
                // Every code in the exclusive list gets this usage type, including codes that were
                // already there before this merge.
                searchParameters.FenvatoExclusiveCodes.ForEach(code => code.UsageType = RateAccessCodeUsageType.TryLowestWhenChoosedDoesNotExist);
            }
        }

        private void SetOtherCode(ISearchParameters searchParameters, List<string> otherCodes)
        {
            // Only entries equal to "ALL" (case-sensitive) have an effect, each adding a "913"
            // code with every other property at its default. All other values are ignored.
            foreach (var otherCode in otherCodes)
            {
                if (otherCode == "ALL")
                {
                    searchParameters.OtherCodes.Add(new RateAccessCode
                    {
                        Code = "913",
                    });
                }
            }
        }

        private List<IFrequentGuestPreference> ParseFrequentGuestPreferencesFromClientFile(ClientFile clientFile, List<HotelBrandInfo> brands)
        {
            // Lines from the three prefixes are combined with Union, which also drops duplicate
            // lines.
            var lines = _smartpointClientDataHelper.ParseLinesForPrefix(clientFile, "FREQUENT GUEST PREF")
                .Union(_smartpointClientDataHelper.ParseLinesForPrefix(clientFile, "FREQUENT GUEST DESCRIPTION"))
                .Union(_smartpointClientDataHelper.ParseLinesForPrefix(clientFile, "RESTRICTED FREQUENT GUEST PREF"));

            var allBrandsInfos = brands;

            // Lines that FromPreferenceLine cannot turn into a preference come back as null and
            // are discarded.
            return lines.Select(line => FrequentGuestPreference.FromPreferenceLine(line, allBrandsInfos))
                .Where(pref => pref != null)
                .Cast<IFrequentGuestPreference>()
                .ToList();
        }

        /// <summary>
        /// Preferences without a rate access code are grouped by description and name, and those
        /// with one are grouped by that code. Each group becomes its first member, with every
        /// member's hotel chains added to it.
        /// </summary>
        private List<IFrequentGuestPreference> MergeFrequentGuestPreferences(List<IFrequentGuestPreference> preferences,
            List<IFrequentGuestPreference> anotherPreferences)
        {
            var concatPreferences = new List<IFrequentGuestPreference>();

            if (preferences != null)
            {
                concatPreferences.AddRange(preferences);
            }

            if (anotherPreferences != null)
            {
                concatPreferences.AddRange(anotherPreferences);
            }

            // The key is the description, a space, then the name, with null read as empty. So a
            // preference with description "A" and no name has the key "A ".
            var groupedByNameAndDescription = concatPreferences
                .Where(el => string.IsNullOrEmpty(el.RateAccessCode))
                .GroupBy(el => $"{el.Description ?? string.Empty} {el.Name ?? string.Empty}")
                .ToList();

            var unionedGroupedPreferences = new List<IGrouping<string,IFrequentGuestPreference>>();
            unionedGroupedPreferences.AddRange(groupedByNameAndDescription);
            // Groups keyed by rate access code come after the name and description groups in the
            // result, so order follows group kind first and input order second.
            unionedGroupedPreferences.AddRange(concatPreferences
                .Where(el => !string.IsNullOrEmpty(el.RateAccessCode))
                .GroupBy(el => el.RateAccessCode));

            var result = new List<IFrequentGuestPreference>();

            foreach (var unifiedGroup in unionedGroupedPreferences)
            {
                // The first preference of each group is changed in place rather than copied, so
                // the object passed in ends up holding the merged chain list.
                var unified = unifiedGroup.FirstOrDefault();
                
                if (unified != null)
                {
                    if (unified.HotelChains == null)
                    {
                        unified.HotelChains = new List<string>();
                    }

                    // For example, two preferences with code "ABC" and chains ["HI"] and
                    // ["HI","MC"] merge into the first one with ["HI","MC"] after Distinct.
                    foreach (var preference in unifiedGroup.Skip(1).ToList())
                    {
                        if (preference.HotelChains != null)
                        {
                            unified.HotelChains.AddRange(preference.HotelChains);
                        }
                    }

                    unified.HotelChains = unified.HotelChains?.Distinct().ToList();
                    result.Add(unified);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps all of initial in order, then adds each code from toUnion whose Code string
        /// (compared case-sensitively) is not yet in the result. This also removes duplicates
        /// within toUnion. initial must not be null, since ToList throws on null.
        /// </summary>
        private List<IRateAccessCode> UniqueUnion(IEnumerable<IRateAccessCode> initial, IEnumerable<IRateAccessCode> toUnion)
        {
            var result = initial.ToList();
            foreach (var rateAccessCode in toUnion)
            {
                if (result.All(el => el.Code != rateAccessCode.Code))
                {
                    result.Add(rateAccessCode);
                }
            }

            return result;
        }
    }
}
