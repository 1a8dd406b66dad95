/*
 * Builds and holds one current set of hotel search parameters. A lazily created provider parses a
 * terminal entry into it, and later calls reshape it for currency, rate code, availability,
 * travelscreen, location and nearby-hotel searches. Initialize replaces the held object outright,
 * a few methods change it in place, and most others swap in a shallow copy, so an object handed
 * out earlier keeps its values. Several methods push the result and its search coordinates to the
 * location description service; the coordinates are geocoded from the /AD- address part when an
 * entry has no city code or a hotel has no stored location. Rate access codes are split into
 * chunks no larger than the provider's limit, with each master code in a chunk of its own. Methods
 * that read the held parameters without a null check expect GetNewSearchParameters,
 * GetNewSearchParametersTerminalEntry or GetNewSearchParametersLocation to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Services.SearchParser.Worldspan;
using Fenvato.DataServices.GeoLocation;

namespace Fenvato.DataServices.NewSearchBookService.SearchParameters
{
	public class SearchParametersFactory : ISearchParametersFactory
	{
		/// <summary>
		/// Captures the text after "/AD-" in an entry that has HOA before it, stopping at the first
		/// $, /, @ or ¤; a trailing slash is kept only when it ends the line. For
		/// "HOA12JUN-14JUNLON/AD-1 MAIN ST*US*BOSTON" the address group is "1 MAIN ST*US*BOSTON".
		/// </summary>
		private readonly Regex addressRegex;
		/// <summary>
		/// After HOA, skips an optional check-in part (two digits, three letters) and an optional
		/// "-" check-out part (one or two digits, two or three letters), then captures three
		/// letters as the city code. "HOA12JUN-14JUNLON" yields LON; "HOA12JUN-14JUN/AD-..." gives
		/// no match, since no three letters follow the dates before the slash.
		/// </summary>
		private readonly Regex cityCodeRegex;
		private readonly ILoggingService loggingService;
		private readonly IProvidersFactory providersFactory;
		private readonly ILaunchParametersService launchParametersService;
		private readonly IGeoLocationService geoLocationService;
		private readonly ILocationDescriptionService locationDescriptionService;
		private const string AddressGroupName = "address";
		private const string CityCodeGroupName = "cityCode";
		/// <summary>
		/// The current parameters that every public method reads or replaces; null until Initialize
		/// produces a result.
		/// </summary>
		private ISearchParameters searchParameters;
		/// <summary>
		/// Created on first use through SearchParametersProvider and reused afterwards.
		/// </summary>
		private ISearchParametersProvider searchParametersProvider;

		public SearchParametersFactory(ILoggingService loggingService, IProvidersFactory providersFactory, ILaunchParametersService launchParametersService, IGeoLocationService geoLocationService, ILocationDescriptionService locationDescriptionService)
		{
			this.loggingService = loggingService;
			this.providersFactory = providersFactory;
			this.launchParametersService = launchParametersService;
			this.geoLocationService = geoLocationService;
			this.locationDescriptionService = locationDescriptionService;
			this.addressRegex = new Regex("(?<=HOA).*\\/AD-(?<address>([^$\\/@¤])*(\\/(?!.))?)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			this.cityCodeRegex = new Regex("HOA(\\d{2}[A-Za-z]{3})?([-](\\d{1,2}[A-Za-z]{2,3}))?(?'cityCode'[a-zA-Z]{3})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		}

		/// <summary>
		/// Creates the provider from the providers factory on first access and caches it, so
		/// parsing, updating and chunk sizing all go through one instance.
		/// </summary>
		private ISearchParametersProvider SearchParametersProvider
		{
			get
			{
				return searchParametersProvider ?? (searchParametersProvider = providersFactory.CreateSearchParametersProvider());
			}
		}

		public ISearchParameters CurrentSearchParameters
		{
			get
			{
				return searchParameters;
			}
		}

		/// <summary>
		/// Reading this creates the provider if it does not exist yet.
		/// </summary>
		public int MaxRateAccessCodesCount { get => SearchParametersProvider.MaxRateAccessCodesCount; }

		/// <summary>
		/// Re-parses the launch terminal entry into fresh parameters and marks them as a simple
		/// hotel search.
		/// </summary>
		public ISearchParameters GetNewSearchParameters()
		{
			loggingService.LogInfo();

			ILaunchParameters launchParameters = launchParametersService.LaunchParameters;

			Initialize(launchParameters, SearchTypes.SimpleHotelSearch);

			searchParameters.SearchType = SearchTypes.SimpleHotelSearch;

			return searchParameters;
		}

		/// <summary>
		/// Changes the currency on the held object itself rather than on a copy, so anyone holding
		/// the returned reference sees the change.
		/// </summary>
		public ISearchParameters GetCurrencySearchParameters(string currency)
        {
			loggingService.LogInfo();
			searchParameters.Currency = currency;
			return searchParameters;
		}

		/// <summary>
		/// Works like GetNewSearchParameters but parses the given entry. Initialize also writes
		/// that entry back as the launch terminal entry, so later rebuilds start from it.
		/// </summary>
		public ISearchParameters GetNewSearchParametersTerminalEntry(string terminalEntry)
		{
			loggingService.LogInfo();
			ILaunchParameters launchParameters = launchParametersService.LaunchParameters;

			Initialize(launchParameters, SearchTypes.SimpleHotelSearch, terminalEntry);

			searchParameters.SearchType = SearchTypes.SimpleHotelSearch;

			return searchParameters;
		}

		public ISearchParameters GetNewSearchParametersLocation(DescriptiveLocation location, SearchTypes searchType, bool isSimilarNamesSearch)
		{
			loggingService.LogInfo();

			ILaunchParameters launchParameters = launchParametersService.LaunchParameters;

			// The currency must be read before Initialize, because the object Initialize builds
			// from the previous parameters does not carry Currency. For "1P" the earlier currency
			// is kept, and nothing is set if there was none; every other provider gets "Default".
			string currency = launchParameters.GdsProvider == "1P" ? searchParameters?.Currency : "Default";

			// For SearchByCity and SearchByCoordinates, Initialize takes only the rate code lists
			// from the parsed entry and copies the other listed fields from the previous
			// parameters.
			Initialize(launchParameters, searchType);

			if (!string.IsNullOrEmpty(currency))
            {
				searchParameters.Currency = currency;
			}

			this.searchParameters.GeoCoordinatesForSearch = location?.Coordinates;
			this.searchParameters.HotelAddressParameters = new AddressParameters
			{
				City = location?.CityName,
				State = location?.StateCode,
				AddressLine = location?.AddressLine,
				CountryCode = location?.CountryCode,
				PostalCode = location?.PostalCode,
				ReferencePoint = location?.ReferencePoint,
				Street = location?.Street
			};

			this.searchParameters.SearchType = searchType;
			this.searchParameters.HotelAddressParameters.IsSimilarNamesSearch = isSimilarNamesSearch;

			// Coordinate searches, and city searches that are not similar-name searches, get fresh
			// distance settings that keep only the kilometre choice. CurrentSearchParameters now
			// reads that choice from the freshly initialized object. Any earlier warning is
			// cleared.
			if (searchType == SearchTypes.SearchByCoordinates || (searchType == SearchTypes.SearchByCity && !isSimilarNamesSearch))
			{
				this.searchParameters.DistanceParameters = new DistanceParameters
				{
					UseKilometers = CurrentSearchParameters?.DistanceParameters?.UseKilometers == true
				};

				this.searchParameters.SearchParametersWarning = string.Empty;
			}

			// Published to the location description service; a null location sets it to null.
			locationDescriptionService.SearchCoordinates = location?.Coordinates;

			return searchParameters;
		}

		public ISearchParameters ModifyCurrentSearchParametersWithCurrency(string currency)
		{
			loggingService.LogInfo();

			searchParameters.Currency = currency;

			return searchParameters;
		}

		/// <summary>
		/// Builds chunks from the given codes alone, treating them as the negotiated list, and
		/// turns off searching without rate codes, all on a copy that then becomes current.
		/// </summary>
		public ISearchParameters ModifySearchParametersWithRateCodeChunks(List<IRateAccessCode> rateCodes)
		{
			loggingService.LogInfo();

			var modifiedSearchParameters = searchParameters.GetShallowCopy();

			modifiedSearchParameters.RateCodeChunksForSearch = GetRateCodeChunks(rateCodes, null, null);
			modifiedSearchParameters.SearchType = SearchTypes.WithRateCodes;
			modifiedSearchParameters.EnableHotelsSearchWithoutRateCodes = false;

			this.searchParameters = modifiedSearchParameters;

			return searchParameters;
		}

		/// <summary>
		/// A true flag makes IgnoreTravelscreenPreferences false, and a false flag makes it true.
		/// </summary>
		public ISearchParameters ModifySearchParametersWithTravelscreenPreferences(bool travelscreenPreferencesEnabled)
		{
			loggingService.LogInfo();

			var modifiedSearchParameters = searchParameters.GetShallowCopy();

			modifiedSearchParameters.SearchType = SearchTypes.WithTravelscreenPreferences;
			modifiedSearchParameters.IgnoreTravelscreenPreferences = !travelscreenPreferencesEnabled;

			this.searchParameters = modifiedSearchParameters;

			return searchParameters;
		}

		/// <summary>
		/// The copy becomes current and is registered with the location description service before
		/// the provider applies the command to it.
		/// </summary>
		public ISearchParameters GetNewSearchParametersByUpdatingCommand(string command)
		{
			loggingService.LogInfo();

			var modifiedSearchParameters = searchParameters.GetShallowCopy();

			searchParameters = modifiedSearchParameters;

			locationDescriptionService.SetCurrentSearchParameters(searchParameters);

			SearchParametersProvider.UpdateParameters(searchParameters, command);

            return searchParameters;
		}

		/// <summary>
		/// Narrows the current search to one hotel with the given stay dates and adult count; all
		/// other fields come over from the copy.
		/// </summary>
		public ISearchParameters ReplaceCurrentParametersWithAvailabilityData(IHotelIdentifier hotelIdentifier, DateTime checkIn, DateTime checkOut, int numberOfAdults)
		{
			loggingService.LogInfo();

			var modifiedSearchParameters = searchParameters.GetShallowCopy();

			modifiedSearchParameters.CheckinDate = checkIn;
			modifiedSearchParameters.CheckoutDate = checkOut;
			modifiedSearchParameters.NumberOfAdults = numberOfAdults;
			modifiedSearchParameters.SearchPropertyIdentifiers = new List<IHotelIdentifier> { hotelIdentifier };

			searchParameters = modifiedSearchParameters;

			locationDescriptionService.SetCurrentSearchParameters(searchParameters);

			// The warning is cleared on the object just registered with the location description
			// service.
			searchParameters.SearchParametersWarning = string.Empty;
			return searchParameters;
		}

		/// <summary>
		/// Only the returned copy gets the currency; the held parameters stay as they are.
		/// </summary>
		public ISearchParameters GetCopyOfSearchParametersWithCurrency(string currency)
		{
			loggingService.LogInfo();

			var modifiedSearchParameters = searchParameters.GetShallowCopy();

			modifiedSearchParameters.Currency = currency;

			return modifiedSearchParameters;
		}

		/// <summary>
		/// Builds a search around the given hotel from the current parameters. It uses a query with
		/// the hotel's city code and address, the hotel's stored coordinates or geocoded ones, and
		/// the original rate code chunks. Null current parameters, a missing contact, or a blank
		/// street, country code or city name all throw.
		/// </summary>
		public ISearchParameters GetCopySearchParametersNearby(HotelInfo hotel)
		{
			loggingService.LogInfo();

			if (CurrentSearchParameters == null)
			{
				throw new NullReferenceException("Current search parameters is null");
			}

			ContactInfo hotelContact = hotel.Contact;

			if (hotelContact == null)
			{
				throw new ArgumentException("Provided contact info is null");
			}

			var streetWithoutComma = hotelContact.Street.Replace(",", " ");

			var addressParts = new List<string>
			{
				streetWithoutComma,
				hotelContact.CountryCode,
				hotelContact.AddressCityName
			};

			if (addressParts.Any(string.IsNullOrWhiteSpace))
			{
				throw new ArgumentException("Contact address (street, CountryCode, AddressCityName has whitespace parts");
			}

			// The state code is optional and, when present, comes last in the address.
			if (!string.IsNullOrWhiteSpace(hotelContact.StateCode))
			{
				addressParts.Add(hotelContact.StateCode);
			}

			string searchQuery = CreateHotelsSearchQuery(hotelContact.CityCode, includeMultilevelRateAccessCodes: true);

			// Only the /AD- part is upper-cased. Street "1 Main St, Suite 2", country "us", city
			// "Boston" and state "MA" give "/AD-1 MAIN ST  SUITE 2*US*BOSTON*MA", appended after
			// the query built from the city code.
			searchQuery += $"/AD-{string.Join("*", addressParts)}"
				.ToUpper();

			ISearchParameters modifiedSearchParameters = this.CurrentSearchParameters.GetShallowCopy();

			// Restores the chunks built in Initialize, undoing any chunks set by
			// ModifySearchParametersWithRateCodeChunks.
			modifiedSearchParameters.RateCodeChunksForSearch = modifiedSearchParameters.OriginalRateCodeChunks;
			modifiedSearchParameters.SearchPropertyIdentifiers?.Clear();
			modifiedSearchParameters.TerminalEntry = searchQuery;
			modifiedSearchParameters.HotelAddressParameters = new AddressParameters();
			modifiedSearchParameters.SearchType = SearchTypes.SearchByCoordinates;
			modifiedSearchParameters.DistanceParameters = new DistanceParameters
			{
				UseKilometers = CurrentSearchParameters?.DistanceParameters?.UseKilometers == true
			};

			modifiedSearchParameters.HotelAddressParameters.AddressLine = hotelContact.FullAddress;

			// The hotel's stored location is preferred over geocoding.
			double? latitude = hotel.Location?.Latitude;
			double? longitude = hotel.Location?.Longitude;

			if (latitude.HasValue && longitude.HasValue)
			{
				modifiedSearchParameters.GeoCoordinatesForSearch = new GeoCoordinates(latitude.Value, longitude.Value);
			}
			else
			{
				// When the hotel has no stored location, the /AD- part of the built query is
				// geocoded. The 1P query has no HOA form, so its address parts are geocoded directly.
				modifiedSearchParameters.GeoCoordinatesForSearch = launchParametersService?.LaunchParameters?.GdsProvider == "1P"
					? geoLocationService.FindLocationCoordinates(string.Join("*", addressParts).ToUpper())
					: GetSearchCoordinates(searchQuery);
			}

			// Publishes the coordinates to the location description service and, once the copy
			// becomes current, the parameters themselves.
			locationDescriptionService.SearchCoordinates = modifiedSearchParameters.GeoCoordinatesForSearch;

			searchParameters = modifiedSearchParameters;

            locationDescriptionService.SetCurrentSearchParameters(searchParameters);

            return modifiedSearchParameters;
		}

		/// <summary>
		/// Replaces the held parameters from a terminal entry, then completes them from the launch
		/// parameters. It falls back to the previous parameters when parsing yields nothing, or
		/// when a city or coordinate search wants only the rate codes from the entry.
		/// </summary>
		private void Initialize(ILaunchParameters launchParameters, SearchTypes searchType, string terminalEntry = null)
		{
			loggingService.LogInfo();

			if (launchParameters == null)
			{
				throw new ArgumentException("Launch parameters are not initialized");
			}

			this.locationDescriptionService.SearchCoordinates = null;

			ISearchParameters parsedSearchParameters = null;

			// If parsing throws, the finally block still rebuilds searchParameters from the
			// previous state before the exception leaves the method, and none of the steps after
			// it run.
			try
			{
				if (terminalEntry == null)
				{
					parsedSearchParameters = SearchParametersProvider.ParseParameters(launchParameters.TerminalEntry);
				}
				else
				{
					parsedSearchParameters = SearchParametersProvider.ParseParameters(terminalEntry);

					launchParameters.TerminalEntry = terminalEntry;
				}
			}
			finally
			{
				ISearchParameters multiLevelRateAccessParameters = null;

				// City and coordinate searches use the parsed result only for its four rate code
				// lists; dates, guests, filters and the terminal entry come from the previous
				// parameters. With no previous parameters the result is null.
				if (searchType == SearchTypes.SearchByCity || searchType == SearchTypes.SearchByCoordinates)
				{
					multiLevelRateAccessParameters = parsedSearchParameters;
					parsedSearchParameters = null;
				}

				// Only the listed fields carry over; currency, coordinates, address and property
				// identifiers are not copied.
				if (parsedSearchParameters == null && searchParameters != null)
				{
					parsedSearchParameters = new Fenvato.Core.Domain.SearchParameters
					{
						ConsortiumCodes = multiLevelRateAccessParameters?.ConsortiumCodes ?? searchParameters.ConsortiumCodes,
						NegotiatedCodes = multiLevelRateAccessParameters?.NegotiatedCodes ?? searchParameters.NegotiatedCodes,
						FrequentGuestPreferences = multiLevelRateAccessParameters?.FrequentGuestPreferences ?? searchParameters.FrequentGuestPreferences,
						FenvatoExclusiveCodes = multiLevelRateAccessParameters?.FenvatoExclusiveCodes ?? searchParameters.FenvatoExclusiveCodes,
						OtherCodes = searchParameters.OtherCodes,
						TerminalEntry = searchParameters.TerminalEntry,
						CheckinDate = searchParameters.CheckinDate,
						CheckoutDate = searchParameters.CheckoutDate,
						NumberOfAdults = searchParameters.NumberOfAdults,
						NumberOfRooms = searchParameters.NumberOfRooms,
						DistanceParameters = searchParameters.DistanceParameters,
						ChainCodesForSearch = searchParameters.ChainCodesForSearch,
						PropertyNamesForSearch = searchParameters.PropertyNamesForSearch,
						AmenityParameters = searchParameters.AmenityParameters,
						TransportationParameters = searchParameters.TransportationParameters,
						RatingParameters = searchParameters.RatingParameters,
						PropertyTypeParameters = searchParameters.PropertyTypeParameters
					};
				}

				if (parsedSearchParameters != null)
				{
					// The same chunk list is stored as the original, so
					// GetCopySearchParametersNearby can restore it after other methods replace the
					// search chunks.
					var rateCodeChunksForSearch = GetRateCodeChunks(parsedSearchParameters.NegotiatedCodes, parsedSearchParameters.ConsortiumCodes, parsedSearchParameters.FenvatoExclusiveCodes);

					parsedSearchParameters.RateCodeChunksForSearch = rateCodeChunksForSearch;
					parsedSearchParameters.OriginalRateCodeChunks = rateCodeChunksForSearch;
					parsedSearchParameters.EnableHotelsSearchWithoutRateCodes = true;
				}

				searchParameters = parsedSearchParameters;
			}

            // Called before the null check, so the service is also told when there are no
            // parameters.
            locationDescriptionService.SetCurrentSearchParameters(searchParameters);

			if (searchParameters == null)
			{
				return;
			}

			// The launch entry overwrites any entry copied from the previous parameters. For
			// GetNewSearchParametersTerminalEntry, it is the entry just parsed.
			searchParameters.TerminalEntry = launchParameters.TerminalEntry;
			
			searchParameters.GdsProvider = launchParameters.GdsProvider;

			// Geocoding runs only when the entry has no city code and no coordinates are set yet.
			// Both regexes need HOA, so an entry without HOA counts as having no city code and
			// yields no address, which leaves the coordinates null.
			if (!CheckCityCode(launchParameters.TerminalEntry) && searchParameters.GeoCoordinatesForSearch == null)
			{
				searchParameters.GeoCoordinatesForSearch = GetSearchCoordinates(launchParameters.TerminalEntry);
				
				// For "1P", the coordinates are also published and the /AD- text becomes the
				// address line.
				if (launchParameters.GdsProvider == "1P" && searchParameters.GeoCoordinatesForSearch != null)
				{
					if (searchParameters.HotelAddressParameters == null)
					{
						searchParameters.HotelAddressParameters = new AddressParameters();
					}

					locationDescriptionService.SearchCoordinates = searchParameters.GeoCoordinatesForSearch;
					searchParameters.HotelAddressParameters.AddressLine = GetAddress(launchParameters.TerminalEntry);
				}
			}

			// A room count of zero defaults to one room.
			if (searchParameters.NumberOfRooms == 0)
			{
				searchParameters.NumberOfRooms = 1;
			}
			searchParameters.ShowAverageDailyRates = launchParameters.ShowAverageDailyRates;
		}

		/// <summary>
		/// Consortia-rate codes are dropped from all three lists. Non-master negotiated and
		/// consortium codes, then exclusive codes, are merged with Union, which drops duplicates,
		/// and split by the provider's maximum count. Each master code then gets a one-code chunk
		/// inserted among them. With a maximum of 2 and negotiated codes A, M, B, C, D where M is a
		/// master code, the chunks [A,B],[C,D] become [A,B],[M],[C,D].
		/// </summary>
		private List<List<IRateAccessCode>> GetRateCodeChunks(List<IRateAccessCode> negotiatedCodes, List<IRateAccessCode> consortiumCodes, List<IRateAccessCode> exclusiveCodes)
		{
			loggingService.LogInfo();

			negotiatedCodes = negotiatedCodes?.Where(code => code.UsageType != RateAccessCodeUsageType.ConsortiaRate).ToList();
			consortiumCodes = consortiumCodes?.Where(code => code.UsageType != RateAccessCodeUsageType.ConsortiaRate).ToList();
			exclusiveCodes = exclusiveCodes?.Where(code => code.UsageType != RateAccessCodeUsageType.ConsortiaRate).ToList();

			var masterCodesWithIndex = new List<KeyValuePair<int, IRateAccessCode>>();
			var usualCodes = new List<IRateAccessCode>();

			List<IRateAccessCode> rateAccessCodes;

			if (negotiatedCodes != null && negotiatedCodes.Any())
			{
				for (int i = 0; i < negotiatedCodes.Count; i++)
				{
					var code = negotiatedCodes[i];

					if (code.IsMasterCode)
					{
						// The key is the master code's index minus the number of master codes
						// already taken from both lists. For M at index 1 with none taken before,
						// the key is 1.
						masterCodesWithIndex.Add(new KeyValuePair<int, IRateAccessCode>(i - masterCodesWithIndex.Count, code));
					}
					else
					{
						usualCodes.Add(code);
					}
				}
			}

			// Starts from the negotiated non-master codes; usualCodes is then reused for the
			// consortium list.
			rateAccessCodes = usualCodes.ToList();

			if (consortiumCodes != null && consortiumCodes.Any())
			{
				usualCodes.Clear();

				for (int i = 0; i < consortiumCodes.Count; i++)
				{
					var code = consortiumCodes[i];

					if (code.IsMasterCode)
					{
						masterCodesWithIndex.Add(new KeyValuePair<int, IRateAccessCode>(i - masterCodesWithIndex.Count, code));
					}
					else
					{
						usualCodes.Add(code);
					}
				}

				if (usualCodes != null && usualCodes.Any())
				{
					rateAccessCodes = rateAccessCodes.Union(usualCodes).ToList();
				}
			}

			if (exclusiveCodes != null && exclusiveCodes.Any())
			{
				rateAccessCodes = rateAccessCodes.Union(exclusiveCodes).ToList();
			}

			var chunks = rateAccessCodes.Partition(SearchParametersProvider.MaxRateAccessCodesCount)
				.Select(chunk => chunk.ToList())
				.ToList();

			int shift = 0;

			foreach (var markedCode in masterCodesWithIndex)
			{
				// The key is rounded up to a chunk count: key 1 with a maximum of 2 gives 0 + 1 =
				// 1, and key 4 gives 2. Each earlier insertion adds a chunk, so shift moves every
				// later master code one place further per insertion.
				int partitionIndex = markedCode.Key / SearchParametersProvider.MaxRateAccessCodesCount + (markedCode.Key % SearchParametersProvider.MaxRateAccessCodesCount > 0 ? 1 : 0);
				partitionIndex += shift;
				shift++;
				chunks.Insert(partitionIndex, new List<IRateAccessCode> { markedCode.Value });
			}

			return chunks;
		}

		private string CreateHotelsSearchQuery(string cityCode, bool includeMultilevelRateAccessCodes = false)
		{
			loggingService.LogInfo();

			if (launchParametersService?.LaunchParameters?.GdsProvider == "1P")
			{
				return $"HL{cityCode}/D{searchParameters.CheckinDate.ToWorldspanDateString()}{searchParameters.CheckoutDate.ToWorldspanDateString()}{searchParameters.NumberOfAdults}{HotelSearchParser1P.GetPlanCodesAndCategoriesPart(searchParameters.TerminalEntry)}";
			}

			// Matches an optional slash, then @ or ¤, a code of one to six letters or digits, and
			// any number of "+code" repeats.
			Regex multiLevelRateAccessCode = new Regex(@"/?(@|¤)([a-zA-Z0-9]{1,6})(\+([a-zA-Z0-9]{1,6}))*", RegexOptions.IgnoreCase | RegexOptions.Compiled);

			string checkInDate = searchParameters.CheckinDate.ToSmartpointDateString();
			string checkOutDate = searchParameters.CheckoutDate.ToSmartpointDateString();

			var query = $"{"HOA" + checkInDate}-{checkOutDate + cityCode}".ToUpper();

			if (!includeMultilevelRateAccessCodes)
			{
				return query;
			}

			string terminalEntry = searchParameters.TerminalEntry;

			if (string.IsNullOrWhiteSpace(terminalEntry))
			{
				return query;
			}

			var multiLevelRateAccessCodePart = multiLevelRateAccessCode.Match(terminalEntry);

			if (multiLevelRateAccessCodePart.Success)
			{
				query += multiLevelRateAccessCodePart.Value;
			}

			return query;
		}

		private bool CheckCityCode(string terminalEntry)
		{
			loggingService.LogInfo();

			// A failed match gives an empty group value, so the result is false; a null entry
			// makes Regex.Match throw.
			return !string.IsNullOrEmpty(cityCodeRegex.Match(terminalEntry).Groups[CityCodeGroupName].Value);
		}

		private string GetAddress(string terminalEntry)
		{
			loggingService.LogInfo();

			var addressGroup = addressRegex.Match(terminalEntry).Groups[AddressGroupName];

			// An empty capture and a failed match both come back as null.
			if (string.IsNullOrEmpty(addressGroup.Value))
			{
				return null;
			}

			return addressGroup.Value;
		}



		/// <summary>
		/// Returns null without calling the geolocation service when the entry has no /AD- address.
		/// </summary>
		private GeoCoordinates GetSearchCoordinates(string terminalEntry)
		{
			loggingService.LogInfo();

			string address = GetAddress(terminalEntry);

			return string.IsNullOrEmpty(address)
				? null
				: geoLocationService.FindLocationCoordinates(address);
		}
	}
}
